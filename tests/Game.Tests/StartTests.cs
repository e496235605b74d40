/*
 * Checks the logo scene's timed chain into main. Left alone, it stays on logo for at least nine
 * seconds and reaches main within three more. Clicking intro jumps to main at once, and the chain
 * does not later load main a second time.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LogoWaitsOutBrandCoverAndIntroThenFadesIntoMainOnce()
    {
        Load(UIManager.Scene.logo);

        EngineHost.Run(9f);
        Assert.Equal("logo", BCSceneManager.Instance.CurrentSceneName);

        Assert.True(EngineHost.RunUntil(() => BCSceneManager.Instance.CurrentSceneName == "main", 3f));
        Assert.NotNull(GameObject.Find("main").GetComponent<Scene_main>());
        Assert.Equal(1, BCSceneManager.Instance.SceneCount());
    }

    [Fact]
    public void ClickOnIntroSkipsAheadAndTheRunningChainDoesNotLoadMainAgain()
    {
        Scene_logo logo = Load(UIManager.Scene.logo).GetComponent<Scene_logo>();

        Click(logo, "intro");
        EngineHost.Step();
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
        Scene_main main = Object.FindObjectOfType<Scene_main>();

        // Twelve seconds outlasts the chain's timers, yet the same main must still exist and be
        // the only scene.
        EngineHost.Run(12f);
        Assert.True(main);
        Assert.Equal(1, BCSceneManager.Instance.SceneCount());
    }
}
