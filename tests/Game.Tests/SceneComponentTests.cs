using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneComponentTests : EngineTest
{
    [Fact]
    public void C6_AutoDisableHidesItsObjectTimSecondsAfterEachEnable()
    {
        GameObject go = new GameObject("Popup");
        go.SetActive(false);
        go.AddComponent<AutoDisable>().tim = 0.5f;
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
    public void C10_DelegateRunsBothRegistersInOrderUntilOneIsDisabled()
    {
        GameObject go = new GameObject("Delegates");
        DelegateTest test = go.AddComponent<DelegateTest>();
        DelegateRegister first = go.AddComponent<DelegateRegister>();
        go.AddComponent<DelegateRegister2>();
        Host.Frame();

        test.CallDelegate();
        Assert.Equal("called from delegate1\ncalled from delegate2\n", output.ToString().Replace("\r", ""));
        output.GetStringBuilder().Clear();
        first.enabled = false;
        test.CallDelegate();
        Assert.Equal("called from delegate2\n", output.ToString().Replace("\r", ""));
    }
}
