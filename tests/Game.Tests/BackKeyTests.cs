using FenbeNia;
using UnityEngine;
using Xunit;

public class BackKeyTests : GameTest
{
    static void Back()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
    }

    [Fact]
    public void BackClosesTopLayerFirstFavorWaitsForItsAnimationThenSceneReturns()
    {
        PDataBase.ClearTutorial(0);
        Load(UIManager.Scene.main);
        Scene_lobby lobby = Load(UIManager.Scene.lobby).GetComponent<Scene_lobby>();
        UIFramework.Instance.OpenPopup("msg");
        Click(lobby, "puFavor");
        GameObject favor = Find("Panel_puFavor").transform.GetChild(0).gameObject;
        favor.GetComponent<Animator>().normalizedTime = 0f;

        Back();
        EngineHost.Run(1.1f);
        Assert.True(favor.activeInHierarchy);
        Back();
        EngineHost.Run(1.1f);
        Assert.False(favor.activeInHierarchy);
        Click(lobby, "puFavor");
        Back();
        EngineHost.Run(1.1f);
        Assert.False(favor.activeInHierarchy);
        Assert.True(UIFramework.Instance.popup.activeSelf);

        Back();
        Assert.False(UIFramework.Instance.popup.activeSelf);
        Assert.Equal("lobby", BCSceneManager.Instance.CurrentSceneName);
        Back();
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);

        Click(UIManager.Instance, "puSetting");
        EngineHost.Step();
        Back();
        Assert.False(Find("Panel_puSetting").activeSelf);
        Back();
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(1, BCSceneManager.Instance.SceneCount());
    }
}
