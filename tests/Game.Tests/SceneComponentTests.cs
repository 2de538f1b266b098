/*
 * Checks the smaller scene components one at a time: timed hiding, camera switching, delegate
 * order, colour retargeting, fixed-rate printing, scene reloading and loading, click placement,
 * interpolation, axis printing and the type-check extension. Most tests add the component to a
 * fresh object, advance the host by frames or seconds, and then read object state or the captured
 * console output. Tests that print clear or split `output`, because it collects all writes made
 * during a test. The scene tests register builder callbacks by name, and `StartFirstScene` then
 * builds the first one registered.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using Xunit;

public class SceneComponentTests : EngineTest
{
    [Fact]
    public void C6_AutoDisableHidesItsObjectTimSecondsAfterEachEnable()
    {
        GameObject go = new GameObject("Popup");
        go.SetActive(false);
        go.AddComponent<AutoDisable>().tim = 0.5f;
        // Two rounds show that the timer starts again on each enable: the object is still active
        // at 0.45 s and hidden by 0.55 s.
        for (int i = 0; i < 2; i++)
        {
            go.SetActive(true);
            Host.Run(0.45f);
            Assert.True(go.activeSelf);
            Host.Run(0.1f);
            Assert.False(go.activeSelf);
        }
    }

    [Fact]
    public void C7_CameraSwitchLeavesOnlyTheNextObjectActiveAndWraps()
    {
        GameObject root = Make("Switcher");
        GameObject[] cams = { Make("Front", root.transform), Make("Side", root.transform) };
        CameraSwitch cs = root.AddComponent<CameraSwitch>();
        cs.objects = cams;
        cs.text = Make("Label", root.transform).AddComponent<Text>();
        root.transform.SetParent(null);
        // With two objects, NextCamera moves to the second and then wraps back to the first, and
        // the label follows.
        Assert.Equal("Front", cs.text.text);

        cs.NextCamera();
        Assert.Equal("Side", cs.text.text);
        Assert.False(cams[0].activeSelf);
        Assert.True(cams[1].activeSelf);
        cs.NextCamera();
        Assert.Equal("Front", cs.text.text);
        Assert.True(cams[0].activeSelf);
        Assert.False(cams[1].activeSelf);
    }

    [Fact]
    public void C10_DelegateRunsTheEnabledRegistersInOrder()
    {
        GameObject go = new GameObject("Delegates");
        DelegateTest test = go.AddComponent<DelegateTest>();
        DelegateRegister first = go.AddComponent<DelegateRegister>();
        DelegateRegister2 second = go.AddComponent<DelegateRegister2>();
        Host.Frame();

        test.CallDelegate();
        // Both registers added their handlers in component order, so delegate1 prints first.
        Assert.Equal("called from delegate1\ncalled from delegate2\n", output.ToString().Replace("\r", ""));
        output.GetStringBuilder().Clear();
        first.enabled = false;
        test.CallDelegate();
        Assert.Equal("called from delegate2\n", output.ToString().Replace("\r", ""));
        output.GetStringBuilder().Clear();
        first.enabled = true;
        test.CallDelegate();
        // Re-enabling first adds its handler after delegate2's, so the order is now reversed.
        Assert.Equal("called from delegate2\ncalled from delegate1\n", output.ToString().Replace("\r", ""));
        first.enabled = second.enabled = false;
        // With no handler registered, the call only has to complete without throwing.
        test.CallDelegate();
    }

    /// <summary>
    /// Drops carriage returns and blank entries so each printed line is one element.
    /// </summary>
    string[] Lines() => output.ToString().Replace("\r", "").Split('\n', System.StringSplitOptions.RemoveEmptyEntries);

    [Fact]
    public void C8_ColourSwitcherRetargetsTheTweenEvery10_5Seconds()
    {
        GameObject sky = Make("Sky");
        Image image = sky.AddComponent<Image>();
        DOTweenAnimation dtm = sky.AddComponent<DOTweenAnimation>();
        dtm.animationType = DOTweenAnimation.AnimationType.Color;
        ColourSwitcher cs = sky.AddComponent<ColourSwitcher>();
        cs.dtm = dtm;
        cs.clr = new[] { new Color(1, 0, 0, 1), new Color(0, 0, 1, 1) };
        sky.transform.SetParent(null);

        Host.Run(10.45f);
        // At 10.45 s the tween's end colour is still neither palette colour; by 10.55 s it is one
        // of them.
        Assert.DoesNotContain(dtm.endValueColor, cs.clr);
        Host.Run(0.1f);
        Assert.Contains(dtm.endValueColor, cs.clr);
        Host.Run(1);
        // One second later the image has reached that end colour.
        Assert.Equal(dtm.endValueColor, image.color);
    }

    [Fact]
    public void C9_CustomFixedUpdatePrintsFixedFrameRateTimesASecond()
    {
        new GameObject("Fixed").AddComponent<CustomFixedUpdate>().FixedFrameRate = 4;
        Host.Run(2);
        string[] lines = Lines();
        Assert.Equal(8, lines.Length);
        Assert.All(lines, l => Assert.StartsWith("fixed", l));
        // Four calls a second over 2 s gives 8 lines, and the stamps after the five-letter "fixed"
        // prefix are 1/4 = 0.25 s apart.
        Assert.Equal(0.25f, float.Parse(lines[1].Substring(5)) - float.Parse(lines[0].Substring(5)), 2);
    }

    [Fact]
    public void C11_LevelResetReloadsTheLoadedScene()
    {
        int builds = 0;
        LevelReset reset = null;
        Host.AddScene("Menu", () => { });
        Host.AddScene("Level", () => { builds++; reset = new GameObject("Reset").AddComponent<LevelReset>(); });
        Host.StartFirstScene();
        // Index 1 is "Level", the second scene registered, so builds becomes 1 here.
        SceneManager.LoadScene(1);
        Host.Frame();
        LevelReset first = reset;

        first.OnPointerClick(new PointerEventData());
        Host.Frame();
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        // The click rebuilt the scene, so there have been two builds, the old LevelReset is
        // destroyed and a new one exists.
        Assert.Equal(2, builds);
        Assert.False(first);
        Assert.True(reset);
    }

    [Fact]
    public void C12_MenuSceneLoaderCreatesOneMenu()
    {
        GameObject menu = Prefab("MenuUI");
        GameObject loader = Make("Loader");
        loader.AddComponent<MenuSceneLoader>().menuUI = menu;
        loader.transform.SetParent(null);
        Host.Frame();
        // Exactly one marked object exists and it is named MenuUI, so the loader created a single
        // menu.
        Assert.Equal("MenuUI", Marker.all.Single().name);
    }

    [Fact]
    public void C13_SceneLoadTurnsThePauseOffAndLoads_LoadUrlOpensTheAddress()
    {
        SceneAndURLLoader loader = null;
        Host.AddScene("Game", () =>
        {
            GameObject go = Make("Loader");
            Make("Pause", go.transform).AddComponent<PauseMenu>();
            loader = go.AddComponent<SceneAndURLLoader>();
            go.transform.SetParent(null);
        });
        Host.AddScene("Credits", () => { });
        Host.StartFirstScene();
        // Pausing first shows that SceneLoad resets timeScale to 1 at once, while the scene change
        // waits for the next frame.
        Time.timeScale = 0;

        loader.SceneLoad("Credits");
        Assert.Equal(1, Time.timeScale);
        Host.Frame();
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
        loader.LoadURL("https://example.com/kite");
        Assert.Contains("OpenURL https://example.com/kite", output.ToString());
    }

    /// <summary>
    /// SetTarget is private and is not called in this file, so a set target means
    /// PlaceTargetWithMouse reached it without a direct call.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public Transform target;
        void SetTarget(Transform t) => target = t;
    }

    [Fact]
    public void C14_ClickPlacesTheTargetOffTheSurfaceItHits()
    {
        new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject wall = new GameObject("Wall");
        // The box is 2 deep and centred at z 10, so its near face is at z 9.
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 2);
        wall.transform.position = new Vector3(0, 0, 10);
        Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
        PlaceTargetWithMouse place = new GameObject("Target").AddComponent<PlaceTargetWithMouse>();
        place.setTargetOn = receiver.gameObject;

        Host.SetMouse(new Vector3(540, 960, 0));
        Host.PressLeftButton();
        Host.Frame();
        // The ray hits the near face at z 9, and the target lands at z 7.5, 1.5 in front of it.
        Assert.Equal((0f, 0f, 7.5f), (place.transform.position.x, place.transform.position.y, place.transform.position.z));
        Assert.Same(place.transform, receiver.target);

        place.transform.position = Vector3.zero;
        // A click at the screen origin misses the wall, and the target stays at z 0.
        Host.SetMouse(Vector3.zero);
        Host.PressLeftButton();
        Host.Frame();
        Assert.Equal(0f, place.transform.position.z);
    }

    [Fact]
    public void C15_LinearInterpolationPrintsTheLerpEachFrame()
    {
        GameObject go = Make("Lerp");
        linearInterpolation lerp = go.AddComponent<linearInterpolation>();
        (lerp.min, lerp.max, lerp.duration) = (2, 8, 1);
        go.transform.SetParent(null);
        Host.Run(0.5f);
        // Half a second gives 30 printed lines, so the host runs 60 frames a second.
        Assert.Equal(30, Lines().Length);
        // The first frame prints 2 + (8 − 2) × 1/60 = 2.1, and the frame at 0.5 s prints 2 + 6 ×
        // 0.5 = 5.
        Assert.Equal(2.1f, float.Parse(Lines()[0]), 3);
        Assert.Equal(5f, float.Parse(Lines().Last()), 3);
        Host.Run(1);
        // Past the duration the value stops at max and prints as 8.
        Assert.Equal("8", Lines().Last());
    }

    [Fact]
    public void C16_MelvavexTestPrintsTheHorizontalAxis()
    {
        new GameObject("Axis").AddComponent<melvavexTest>();
        Host.SetAxis("Horizontal", 0.5f);
        Host.Frame();
        Assert.Equal("0.5", Lines().Single());
    }

    [Fact]
    public void C17_IsSameOrSubclassOf()
    {
        GameObject go = new GameObject("Parts");
        Assert.True(go.AddComponent<Image>().IsSameOrSubclassOf<Image>());
        Assert.True(go.AddComponent<CircleCollider2D>().IsSameOrSubclassOf<Collider2D>());
        Assert.True(go.AddComponent<LevelReset>().IsSameOrSubclassOf<IPointerClickHandler>());
        // No Text was added, so GetComponent returns null and the check is false.
        Assert.False(go.GetComponent<Text>().IsSameOrSubclassOf<Text>());
        Assert.False(go.GetComponent<Image>().IsSameOrSubclassOf<Text>());
    }
}
