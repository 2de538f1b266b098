/*
 * Checks the track builder against a small level text and checks the container spawner on its own.
 * `Build` registers a three-line level asset with prefab assets, selects level 2 and runs one
 * frame, after which each placed prefab can be found through `Marker.all` by name and position.
 * The assertions cover item names with their suffixes removed, parsed pickup and breakable fields,
 * z spacing along the track, and the lanes and rows that a container spawns before removing itself
 * about one second later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : EngineTest
{
    static Vector3[] Placed(string name) =>
        Marker.all.Where(m => m && m.name == name).Select(m => m.transform.position).ToArray();

    static Level_Design Build(string line)
    {
        // The asserted item list matches the middle line, so level 2 reads that line, and three
        // lines give totalLevels 3.
        Host.AddAsset("Game_Levels", new TextAsset("C_Start\n" + line + "\nC_Start"));
        foreach (string name in new[] { "C_Start", "C_SG", "GAP", "Rod", "C_SM_HL", "C_Coins", "C_Blade1", "C", "Brl" })
            Host.AddAsset(name, Prefab(name));
        PlayerPrefs.SetInt("current_level", 2);
        Level_Design track = new GameObject("Track").AddComponent<Level_Design>();
        Host.Frame();
        return track;
    }

    [Fact]
    public void C1_TrackLineIsBuiltEndToEnd()
    {
        Level_Design track = Build("C_Start,C_SG&LC2,GAP_12,Rod_3,C_SM_HL,C_Missing,C_SG_Brl_MI");

        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(new[] { "C_Start", "C_SG", "GAP", "Rod", "C_SM_HL", "C_Missing", "C_SG" }, track.GameItem_List.Select(g => g.cont_Obj_Name));
        Assert.Equal(new[] { new Vector3(0, 0, 18), new Vector3(-27.4f, 0, 125.1f) }, Placed("C_SG"), new Tolerance());
        Assert.Equal(new Vector3(0, 0, 47.1f), Placed("GAP").Single(), new Tolerance());
        // The rod is 12 past the GAP at 47.1, which matches the 12 in "GAP_12".
        Assert.Equal(new Vector3(0, 0, 59.1f), Placed("Rod").Single(), new Tolerance());
        Assert.Equal(3, Marker.all.Single(m => m.name == "Rod").transform.localScale.z);
        Assert.Equal(new Vector3(0, 0, 125.1f), Placed("C_SM_HL").Single(), new Tolerance());
        // C_Missing has no prefab asset, and the builder logs that its length was not found.
        Assert.Contains("C_Missing Length Not Found!", output.ToString());

        // "LC2" gives two coins at x -2.1, 2 apart in z.
        Assert.Equal(new[] { new Vector3(-2.1f, 0.8f, 20), new Vector3(-2.1f, 0.8f, 22) }, Placed("C"), new Tolerance());
        // Barrels go in one row 3.7 apart, starting at z 135.1.
        Assert.Equal(new[] { 135.1f, 138.8f, 142.5f }, Placed("Brl").Select(p => p.z), new Tolerance());
        Assert.All(Placed("Brl"), p => Assert.Equal((-27.4f, 0.1f), (p.x, p.y)));
    }

    [Fact]
    public void C1_SuffixFormsAreReadAndCleaned()
    {
        Level_Design track = Build("C_Coins_LC5,Rod_2_C3,C_Blade1_SP3,C_SG&Brl_LR,C_SG&RC4");
        var items = track.GameItem_List;
        Assert.Equal(new[] { "C_Coins", "Rod", "C_Blade1", "C_SG", "C_SG" }, items.Select(g => g.cont_Obj_Name));
        Assert.Equal(("L", "C", 5), (items[0].pickUp_Pos, items[0].pickUp_Name, items[0].pickUp_Value));
        // "Rod_2_C3" gives bridge scale 2, a middle-lane pickup of 3 coins and a length of 44.
        Assert.Equal(("M", "C", 3, 2, 44f), (items[1].pickUp_Pos, items[1].pickUp_Name, items[1].pickUp_Value, items[1].bridge_Scale, items[1].cont_LengthFloat));
        Assert.Equal(3, items[2].animationSpeed);
        Assert.Equal(("Brl", "LR"), (items[3].breakAble_Name, items[3].breakAble_Pos));
        Assert.Equal(("R", "C", 4), (items[4].pickUp_Pos, items[4].pickUp_Name, items[4].pickUp_Value));
    }

    [Fact]
    public void C2_ContainerSpawnsLanesAndRowsThenRemovesItself()
    {
        Host.AddAsset("C", Prefab("C"));
        Host.AddAsset("Brl", Prefab("Brl"));
        GameObject spawner = new GameObject("Spawner");
        spawner.transform.position = new Vector3(10, 0, 50);
        spawner.AddComponent<Container_Properties>().Set_Value("R", "C", 3);
        // "R" puts coins at x 10 + 2.1 = 12.1, 2 apart in z starting at z 52.
        Assert.Equal(new[] { new Vector3(12.1f, 0.8f, 52), new Vector3(12.1f, 0.8f, 54), new Vector3(12.1f, 0.8f, 56) }, Placed("C"), new Tolerance());

        GameObject spawner2 = new GameObject("Spawner2");
        spawner2.transform.position = new Vector3(10, 0, 50);
        spawner2.AddComponent<Container_Properties>().Set_Value("LR", "Brl", 5);
        float[] row = { 58, 61.7f, 65.4f };
        // "LR" fills two lanes at x 8 and 12, each with three barrel rows 3.7 apart.
        Assert.Equal(row.Select(z => new Vector3(8, 0.1f, z)).Concat(row.Select(z => new Vector3(12, 0.1f, z))), Placed("Brl"), new Tolerance());
        Host.Run(0.95f);
        // The spawner removes its component just after 1 s: it is still there at 0.95 s and gone
        // by 1.05 s.
        Assert.NotNull(spawner.GetComponent<Container_Properties>());
        Host.Run(0.1f);
        Assert.Null(spawner.GetComponent<Container_Properties>());
        Assert.Null(spawner2.GetComponent<Container_Properties>());
    }

    class Tolerance : System.Collections.Generic.IEqualityComparer<Vector3>, System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(Vector3 a, Vector3 b) => Equals(a.x, b.x) && Equals(a.y, b.y) && Equals(a.z, b.z);
        /// <summary>
        /// Values differ by under 0.01 to count as equal.
        /// </summary>
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.01f;
        /// <summary>
        /// A constant hash puts every value in one bucket, so the tolerance check is what decides
        /// equality.
        /// </summary>
        public int GetHashCode(Vector3 v) => 0;
        public int GetHashCode(float v) => 0;
    }
}
