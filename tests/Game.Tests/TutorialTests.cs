/*
 * Walks the tutorial overlay over ingame and the scenes that follow it. Tutorial waits 0.6 seconds
 * for the overlay and returns it. Next taps its next button with the same wait, and Arrow picks a
 * child of steps. The tests check which buttons UIManager lets through at each step and jump to
 * late steps through the static idx. Skipping or finishing sets isClearTutorial[0], and the first
 * test confirms it after a restart.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    static UI_Tutorial Tutorial()
    {
        EngineHost.Run(0.6f);
        return Object.FindObjectOfType<UI_Tutorial>();
    }

    static void Next(UI_Tutorial tutorial, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Click(tutorial, "nextTutorial");
            EngineHost.Run(0.6f);
        }
    }

    static GameObject Arrow(int i)
    {
        return Find("steps").transform.GetChild(i).gameObject;
    }

    [Fact]
    public void IngameStepsOnlyLetTheArrowButtonThroughAndSkipEndsItForGood()
    {
        Scene_ingame ingame = Load(UIManager.Scene.ingame).GetComponent<Scene_ingame>();
        UI_Tutorial tutorial = Tutorial();
        Assert.Equal(XMLTableManager.tutorialTable[0].ment_delay, tutorial.puTutorial_lbl.text);
        // At step 0 even the touch button is not let through.
        Assert.False(UIManager.IsTutorialBtn("touch"));

        Next(tutorial, 3);
        Assert.False(tutorial.puTutorial_go.activeSelf);
        Assert.True(Arrow(0).activeSelf);
        // Back to the speech step before it and on again shows the same arrow.
        tutorial.PrevTutorial();
        EngineHost.Run(0.6f);
        Assert.False(Arrow(0).activeSelf);
        Next(tutorial, 1);
        Assert.True(Arrow(0).activeSelf);
        Assert.True(UIManager.IsTutorialBtn("touch"));
        Assert.False(UIManager.IsTutorialBtn("ball"));
        // Of these two clicks only touch is allowed at this step. Afterwards idx is 4 and the
        // arrow is hidden.
        Click(ingame, "ball");
        Click(ingame, "touch");
        EngineHost.Run(0.6f);
        Assert.Equal(4, UI_Tutorial.idx);
        Assert.False(Arrow(0).activeSelf);
        Assert.Equal(XMLTableManager.tutorialTable[4].ment_delay, tutorial.puTutorial_lbl.text);

        Click(tutorial, "skipTutorial");
        EngineHost.Step();
        Assert.False(Object.FindObjectOfType<UI_Tutorial>());
        Assert.True(UIManager.IsTutorialBtn("ball"));
        Restart();
        Assert.True(PDataBase.isClearTutorial[0]);
    }

    [Fact]
    public void TutorialGoesOnThroughLobbyChoiceAndStoryListAndClearsOnTheWayBack()
    {
        Load(UIManager.Scene.main);
        Scene_ingame ingame = Load(UIManager.Scene.ingame).GetComponent<Scene_ingame>();
        Tutorial();
        // Setting idx to 70 jumps to the late steps. One tap and the lobby click then land on step
        // 72.
        UI_Tutorial.idx = 70;
        Next(Tutorial(), 1);
        Click(ingame, "lobby");
        UI_Tutorial tutorial = Tutorial();
        Assert.Equal(72, UI_Tutorial.idx);

        Next(tutorial, 3);
        Click(Object.FindObjectOfType<Scene_lobby>(), "choice");
        Next(Tutorial(), 1);
        Assert.Equal(77, UI_Tutorial.idx);
        Assert.False(UIManager.IsTutorialBtn("back"));
        Click(Object.FindObjectOfType<Scene_choice>(), "choice");

        Next(Tutorial(), 3);
        Assert.True(Arrow(3).activeSelf);
        Click(Object.FindObjectOfType<Scene_storyList>(), "ingame");
        EngineHost.Step();
        Assert.True(PDataBase.isClearTutorial[0]);
        Assert.Equal("ingame", BCSceneManager.Instance.CurrentSceneName);
        // Finishing on the story list returns to ingame with two scenes on the stack and no
        // tutorial overlay.
        Assert.Equal(2, BCSceneManager.Instance.SceneCount());
        Assert.False(Object.FindObjectOfType<UI_Tutorial>());
    }
}
