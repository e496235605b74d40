/*
 * Presses Escape through the engine host and checks the order in which back handling closes
 * things. The favor panel closes before the message popup, the popup before the lobby scene, the
 * lobby scene returns to main, and the settings panel closes. Back on main with nothing open
 * leaves the single main scene. A second test covers the daily-reward and event panels on main.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class BackKeyTests : GameTest
{
    /// <summary>
    /// One frame after the key press lets the game's update read Escape.
    /// </summary>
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
        // With the favor animation rewound to its start, the first Back only waits. After 1.1 s of
        // run time, the second Back closes the panel.
        favor.GetComponent<Animator>().normalizedTime = 0f;

        Back();
        EngineHost.Run(1.1f);
        Assert.True(favor.activeInHierarchy);
        Back();
        EngineHost.Run(1.1f);
        Assert.False(favor.activeInHierarchy);
        Assert.False(UIManager.IsPuContains("Panel_puFavor"));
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

    [Fact]
    public void BackClosesTheDailyRewardThenTheEventPopupWhichMarksTheClearedEventsFromTheFourthOn()
    {
        Scene_main main = Load(UIManager.Scene.main).GetComponent<Scene_main>();
        Assert.True(UIManager.IsPuName("Panel_puDaily"));
        Back();
        Assert.False(UIManager.IsPuContains("Panel_puDaily"));

        // The marks start at the fourth event. Event 4 lights goClearEvent[1] and event 2 lights
        // none. For each unlit mark, its parent's child at index 1 shows instead.
        PDataBase.isClearWealthEvent[2] = true;
        PDataBase.isClearWealthEvent[4] = true;
        Click(main, "puEvent");
        Click(UIManager.Instance, "puEvent");
        PuWealthEvent pu = Find<PuWealthEvent>("Panel_puEvent");
        Assert.Equal(new[] { false, true, false, false, false }, System.Array.ConvertAll(pu.goClearEvent, g => g.activeSelf));
        Assert.Equal(new[] { true, false, true, true, true }, System.Array.ConvertAll(pu.goClearEvent, g => g.transform.parent.GetChild(1).gameObject.activeSelf));
        // Emptying the log first means the Contains check below only matches what this Back
        // logged.
        Debug.Entries.Clear();
        Back();
        Assert.False(pu.gameObject.activeSelf);
        Assert.False(UIManager.IsPuContains("Panel_puEvent"));
        Assert.Contains("Log: BC21ADLib: icon hidden", Debug.Entries);
        Back();
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
    }
}
