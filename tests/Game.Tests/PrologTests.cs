/*
 * Drives the prologue by simulated leaflet clicks. Two of those clicks each push a story scene
 * over the prologue, and each story pops back to the following page. The last page replaces
 * everything with the ingame scene and leaves the cleared flag to be confirmed after a restart.
 */
using UnityEngine;
using Xunit;

public class PrologTests : GameTest
{
    // Taps through the pushed prologue story to its end.
    static void PlayStory(string firstLine, int rows)
    {
        Scene_story story = Object.FindObjectOfType<Scene_story>();
        EngineHost.Run(1.5f);
        // rows counts the taps after the first line, so each story must end after exactly that
        // many taps for the caller's scene check to hold.
        Assert.Equal(firstLine, story.lblLine.text);
        for (int i = 0; i < rows; i++)
        {
            Click(story, "next");
            EngineHost.Run(1.5f);
        }
    }

    [Fact]
    public void LeafletPushesBothPrologueStoriesReturningToTheNextPageThenClearsItAndPlays()
    {
        Scene_prolog prolog = Load(UIManager.Scene.prolog).GetComponent<Scene_prolog>();
        Click(prolog, "leaflet");
        Assert.True(prolog.step[1].activeSelf);
        Click(prolog, "leaflet");
        EngineHost.Step();
        Assert.Equal("story", BCSceneManager.Instance.CurrentSceneName);
        Assert.False(prolog.gameObject.activeSelf);
        PlayStory("오늘도 평범한 하루...", 6);
        Assert.Equal("prolog", BCSceneManager.Instance.CurrentSceneName);
        Assert.True(prolog.step[2].activeSelf);

        Click(prolog, "leaflet");
        EngineHost.Step();
        PlayStory("여기에 사인하라냥.", 5);
        Assert.True(prolog.step[4].activeSelf);
        Click(prolog, "leaflet");
        Assert.True(prolog.step[6].activeSelf);

        Animator page = prolog.step[6].GetComponent<Animator>();
        // With the page animator halfway through, the first leaflet2 click is expected only to
        // play the page animation, and the prologue is not yet cleared.
        page.normalizedTime = 0.5f;
        Click(prolog, "leaflet2");
        Assert.Equal("prologp7Animation", page.played[0]);
        Assert.False(PDataBase.IsClearProlog);
        Click(prolog, "leaflet2");
        EngineHost.Step();
        Assert.Equal("ingame", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(1, BCSceneManager.Instance.SceneCount());
        Restart();
        Assert.True(PDataBase.IsClearProlog);
    }
}
