/*
 * Checks the scrolling panel, tutorial panel and height-triggered group components by building
 * scenes by hand and stepping the test host one frame at a time. Each test wires public fields
 * directly and asserts positions and `activeSelf` flags after a known number of frames. The panel
 * test collects the image name each panel shows every time it changes, then checks that each run
 * of three picks has no repeat and that `Sequence` ends in exact values. The group tests move one
 * shared `RectTransform` through a set of heights and read whether each component's images are
 * shown.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : EngineTest
{
    [Fact]
    public void C3_PanelsWrapWithImagesThatDoNotRepeatUntilAllAreUsed()
    {
        GameObject root = Make("Panels");
        SequenceManager sq = root.AddComponent<SequenceManager>();
        sq.Sequence = new int[12];
        // Builds three arrays of three prefabs named E0..E2, M0..M2 and H0..H2, one array per
        // letter of "EMH".
        GameObject[][] images = "EMH".Select(k => Enumerable.Range(0, 3).Select(i => Prefab(k + "" + i)).ToArray()).ToArray();
        moveDown[] panels = new moveDown[3];
        for (int i = 0; i < 3; i++)
        {
            panels[i] = Make("Panel" + i, root.transform, true).AddComponent<moveDown>();
            panels[i].sq = sq;
            // Each panel gets a shallow copy of the arrays, so reordering inside one panel's array
            // leaves the others' arrays as they were, while the prefab objects stay shared.
            panels[i].interiorImgsEasy = (GameObject[])images[0].Clone();
            panels[i].interiorImgsMedium = (GameObject[])images[1].Clone();
            panels[i].interiorImgsHard = (GameObject[])images[2].Clone();
            panels[i].EasyParent = panels[i].MediumParent = panels[i].HardParent = panels[i].gameObject;
            panels[i].orginalYVal = 500 * i;
            panels[i].DownLimit = -300;
            panels[i].UpliftVal = 1500;
        }
        for (int i = 0; i < 3; i++)
        {
            // Links the panels in a ring: panel 2 gets panel 0 as other1 and panel 1 as other2.
            panels[i].other1 = panels[(i + 1) % 3];
            panels[i].other2 = panels[(i + 2) % 3];
        }
        root.transform.SetParent(null);
        // The three images chosen at start are the first round of picks, so twelve picks make four
        // rounds.
        List<string> picks = panels.Select(p => p.interiorImg.name).ToList();
        Assert.Equal(1200, panels[0].transform.localPosition.y);

        Host.Frame();
        // One frame moves panel 0 from 1200 to 1187, a 13-unit step per frame in this host.
        Assert.Equal(1187, panels[0].transform.localPosition.y, 3);
        while (picks.Count < 12)
        {
            GameObject[] shown = panels.Select(p => p.interiorImg).ToArray();
            Host.Frame();
            for (int i = 0; i < 3; i++)
                if (panels[i].interiorImg != shown[i])
                {
                    picks.Add(panels[i].interiorImg.name);
                    // A panel whose image just changed must sit within one step of the 1200 start
                    // height.
                    Assert.InRange(panels[i].transform.localPosition.y, 1187, 1200);
                }
        }
        for (int round = 0; round < 4; round++)
            Assert.Equal(3, picks.Skip(3 * round).Take(3).Distinct().Count());
        Assert.Equal(new[] { 0, 2, 1, 0, 0, 0, 1, 0, 0, 0, 2, 0 }, sq.Sequence);
    }

    [Fact]
    public void C4_TutorialPanelMovesUntilTheTutorialStops()
    {
        TutorialController tutorial = new GameObject("Tutorial").AddComponent<TutorialController>();
        GameObject panel = new GameObject("TutorialPanel", typeof(RectTransform), typeof(moveDown1));
        Host.Frame();
        Assert.Equal(-13, panel.transform.localPosition.y, 3);
        tutorial.enabled = false;
        Host.Frame();
        Assert.Equal(-13, panel.transform.localPosition.y, 3);
    }

    /// <summary>
    /// Returns two inactive items that each carry an Image and the given component type, parented
    /// under one holder object.
    /// </summary>
    GameObject[] Group(System.Type part)
    {
        GameObject holder = new GameObject("Group");
        return Enumerable.Range(0, 2).Select(i =>
        {
            GameObject go = new GameObject("Item" + i, typeof(Image), part);
            go.transform.SetParent(holder.transform);
            go.SetActive(false);
            return go;
        }).ToArray();
    }

    // Moves the tracked transform to y, runs a frame and tells whether the group is shown.
    static bool ShownAt(Transform rct, GameObject[] group, float y)
    {
        rct.position = new Vector3(0, y, 0);
        Host.Frame();
        // All over an empty group returns true.
        return group.All(g => g.activeSelf);
    }

    [Fact]
    public void C5_GroupsShowBelowTheirThresholdAndHideAbove()
    {
        RectTransform rct = (RectTransform)new GameObject("Track", typeof(RectTransform)).transform;
        GameObject host = Make("Groups");

        ActivatorObjects1 activator = host.AddComponent<ActivatorObjects1>();
        (activator.rct, activator.inImgs) = (rct, Group(typeof(Marker)));
        BalloonAni balloons = host.AddComponent<BalloonAni>();
        (balloons.rct, balloons.inImgs) = (rct, Group(typeof(DOTweenPath)));
        foreach (GameObject b in balloons.inImgs)
            b.GetComponent<DOTweenPath>().waypoints = new[] { new Vector3(5, 0, 0), new Vector3(5, 100, 0) };
        birdsani birds = host.AddComponent<birdsani>();
        (birds.rct, birds.inImgs) = (rct, Group(typeof(DOTweenAnimation)));
        birdsani1 birds1 = host.AddComponent<birdsani1>();
        (birds1.rct, birds1.inImgs, birds1.limit) = (rct, Group(typeof(DOTweenAnimation)), 40);
        BucketCont bucket = host.AddComponent<BucketCont>();
        (bucket.rct, bucket.inImgs, bucket.pos) = (rct, Group(typeof(Marker)), new Vector3[2]);
        bucket.Bucket = bucket.inImgs[0].transform;
        bucket.wedge = bucket.inImgs[1].transform;
        bucket.inImgs[1].transform.localPosition = new Vector3(1, 2, 3);
        host.transform.SetParent(null);

        // The activator's group is hidden at y 5000, shown at 50 and 2900, and hidden again at
        // 4000.
        Assert.False(ShownAt(rct, activator.inImgs, 5000));
        Assert.True(ShownAt(rct, activator.inImgs, 50));
        Assert.True(balloons.inImgs.Concat(birds.inImgs).Concat(bucket.inImgs).All(g => g.activeSelf));
        // birds1 has limit 40, so its group stays hidden at 50, shows at 30 and hides at 65.
        Assert.False(birds1.inImgs[0].activeSelf);
        Assert.True(ShownAt(rct, birds1.inImgs, 30));
        // A balloon sits at x 5, the x of its first waypoint.
        Assert.Equal(5, balloons.inImgs[0].transform.position.x);
        Assert.True(birds.inImgs[0].GetComponent<Image>().color.a < 1);

        // Once shown, the bucket's local x lies between -266 and 54.
        Assert.InRange(bucket.Bucket.localPosition.x, -266, 54);
        Assert.False(ShownAt(rct, birds1.inImgs, 65) || bucket.inImgs[0].activeSelf);
        Assert.True(birds.inImgs[0].activeSelf);
        // Moves the wedge away so the next frame must put it back.
        bucket.wedge.localPosition = new Vector3(0, 99, 0);
        Assert.True(ShownAt(rct, bucket.inImgs, 50));
        Assert.Equal(bucket.Bucket.localPosition.x - 30, bucket.wedge.localPosition.x);
        // The expected y and z are the 2 and 3 from before the first frame, not the 99 and 0 set
        // just above, so the wedge keeps its earlier y and z.
        Assert.Equal((2f, 3f), (bucket.wedge.localPosition.y, bucket.wedge.localPosition.z));
        Assert.True(ShownAt(rct, activator.inImgs, 2900));
        Assert.False(ShownAt(rct, activator.inImgs, 4000));
        Assert.DoesNotContain(balloons.inImgs.Concat(birds.inImgs), g => g.activeSelf);
    }

    [Fact]
    public void C5_StaticBucketSitsAtMinus267OrMinus266()
    {
        GameObject host = Make("Bucket");
        BucketCont bucket = host.AddComponent<BucketCont>();
        bucket.rct = (RectTransform)new GameObject("Track", typeof(RectTransform)).transform;
        bucket.inImgs = new[] { new GameObject("Bucket"), new GameObject("Wedge") };
        bucket.pos = new Vector3[2];
        (bucket.Bucket, bucket.wedge, bucket.StaticPos) = (bucket.inImgs[0].transform, bucket.inImgs[1].transform, true);
        host.transform.SetParent(null);
        HashSet<float> seen = new HashSet<float>();
        // Forty hide-and-show cycles give repeated placements, and the set must end up holding
        // exactly -267 and -266, both of them.
        for (int i = 0; i < 40; i++)
        {
            Assert.False(ShownAt(bucket.rct, bucket.inImgs, 100));
            Assert.True(ShownAt(bucket.rct, bucket.inImgs, 0));
            seen.Add(bucket.Bucket.localPosition.x);
        }
        Assert.Equal(new[] { -267f, -266f }, seen.OrderBy(v => v));
    }
}
