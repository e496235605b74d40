/*
 * Plays boy 0's stories in the story scene and checks line text, favor gains, story states and
 * purchases. Taps are spaced by 1.5-second runs. Open loads main first, so the story is pushed
 * over it and returns there. Open then sets the dialog in DialogManager and lifts the cover. The
 * tests depend on a fixed script in which the question and the item offer come after known numbers
 * of taps. The purchase tests count on cash starting at zero.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    Scene_story story;

    // Opens a story of boy 0 over main (its daily cash spent), lifts the cover and runs to the first line.
    void Open(Enums.StoryType type, int typeIdx)
    {
        Load(UIManager.Scene.main);
        // The check is passed the current cash from wealth[1]. Afterwards only the cash a test
        // adds is spendable: adding 6 before a hint leaves 1, and adding 5 before an item leaves
        // 0.
        WealthInfo.CheckWealth(new WealthInfo(WealthInfo.Type.cash, (int)PDataBase.wealth[1].Value));
        DialogManager.SetDialog(type, Enums.ChrList.이도형, typeIdx);
        story = Load(UIManager.Scene.story).GetComponent<Scene_story>();
        Click(story, "closeCover");
        EngineHost.Run(3f);
    }

    // A normal date of boy 0 (a style chosen on the story list) up to the cat's item offer.
    void OpenItemOffer()
    {
        // Sets the static style level that a date reads. dateN page 3 then reaches the item offer
        // after five taps.
        Scene_storyList.curStylePotionLv4Date = 2;
        Open(Enums.StoryType.dateN, 3);
        Next(5);
    }

    void Next(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Click(story, "next");
            EngineHost.Run(1.5f);
        }
    }

    [Fact]
    public void ChoiceAddsFavorOnceMarksReadOpensNextEpisodeAndTheEndReturnsThroughTheFavorPopup()
    {
        PData.potion[0].Lv = 2;
        PDataBase.UpdateStoryState(Enums.ChrList.이도형, 0, Enums.StoryState.opened);
        Open(Enums.StoryType.normal, 0);
        Assert.False(Find("Panel_cover").activeSelf);
        Assert.False(Find("skip").activeSelf);
        Assert.Equal("안녕, .", story.lblLine.text);

        Next(4);
        Assert.Equal("오늘 시간 있어?", story.lblLine.text);
        Assert.Equal("글쎄...", story.lblChoice[1].text);
        // The choice is clicked twice before the run, and favor still ends at 10, so the second
        // click adds nothing.
        Click(story, "choice0");
        Click(story, "choice0");
        EngineHost.Run(1.5f);
        Assert.Equal("정말? 기뻐!", story.lblLine.text);
        Assert.Equal(10, PData.boy[0].Favor);
        Assert.Equal((int)Enums.StoryState.read, PDataBase.storyState[0, 0]);
        Assert.Equal((int)Enums.StoryState.opened, PDataBase.storyState[0, 1]);

        Next(3);
        // After three more taps the favor popup shows the gain. Closing it pops back to main as
        // the only scene, and the 10 favor survives a restart.
        Assert.Equal("+10", Find<UILabel>("puFavor_lbl1").text);
        Click(story, "closePuFavor");
        EngineHost.Step();
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(1, BCSceneManager.Instance.SceneCount());
        Restart();
        Assert.Equal(10, PData.boy[0].Favor);
    }

    [Fact]
    public void SkipIsShownOnlyForAReadStoryRunsToTheQuestionAndAReplayedChoiceAddsNothing()
    {
        // A read story shows skip and replays with no reward: the choice adds no favor and page 1
        // stays closed.
        PDataBase.UpdateStoryState(Enums.ChrList.이도형, 0, Enums.StoryState.read);
        Open(Enums.StoryType.normal, 0);
        Assert.True(Find("skip").activeSelf);

        Click(story, "skip");
        EngineHost.Run(1.5f);
        Assert.Equal("오늘 시간 있어?", story.lblLine.text);
        Assert.Equal("응, 좋아!", story.lblChoice[0].text);
        Click(story, "choice0");
        EngineHost.Run(1.5f);
        Assert.Equal("정말? 기뻐!", story.lblLine.text);
        Assert.Equal(0, PData.boy[0].Favor);
        Assert.Equal((int)Enums.StoryState.closed, PDataBase.storyState[0, 1]);
        Next(3);
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
    }

    [Fact]
    public void HintIsBoughtOnlyWithEnoughCashAndMarksTheAnswer()
    {
        Open(Enums.StoryType.normal, 0);
        Next(3);
        Click(story, "pageBuyHint");
        // The first buy has no cash, so the charge message shows, and popupOk leads on to the
        // charge popup.
        Click(story, "buyHint");
        Assert.Equal(Localization.Get("text34"), Find<UILabel>("popup_lblMsg").text);
        Assert.False(PData.boy[0].hint);
        Click(UIFramework.Instance, "popupOk");
        Assert.True(UIManager.IsPuName("Panel_puCharge"));
        Click(UIManager.Instance, "closePuCharge");

        // Six cash buys the hint and leaves 1. choice0 is then expected with sprite btn_p9_2 and
        // choice2 with btn_p9_1.
        PDataBase.AddWealth(6, WealthInfo.Type.cash);
        Click(story, "buyHint");
        Assert.Equal(1UL, PDataBase.wealth[1].Value);
        Assert.True(PData.boy[0].hint);
        Assert.False(Find("Panel_buyHint").activeSelf);
        Assert.False(Find("pageBuyHint").activeSelf);
        Assert.Equal("btn_p9_2", Find<UIButton>("choice0").normalSprite);
        Assert.Equal("btn_p9_1", Find<UIButton>("choice2").normalSprite);
    }

    [Fact]
    public void DateItemIsBoughtWithCashAndTheGiftAddsItsBonusToTheDateFavorAfterTheIllustration()
    {
        OpenItemOffer();
        Assert.Equal("꽃다발", Find<UILabel>("puIAB_lblItem").text);
        Click(story, "buyItem");
        // Without cash the item is not bought, and share flag [0,0,0] stays false.
        Assert.False(PDataBase.isSNSShare[0, 0, 0]);

        PDataBase.AddWealth(5, WealthInfo.Type.cash);
        Click(story, "buyItem");
        // 6.5 seconds covers the purchase reaction before the cat's line is read.
        EngineHost.Run(6.5f);
        Assert.Equal(0UL, PDataBase.wealth[1].Value);
        Assert.True(PDataBase.isSNSShare[0, 0, 0]);
        Assert.Equal("좋은 선택이다냥!", Find<UI_Cat>("cat4Pu").ment.GetComponentInChildren<UILabel>().text);
        Click(story, "closeItem0");
        EngineHost.Run(1.5f);
        Assert.Equal("고마워! 정말 좋아.", story.lblLine.text);

        Next(3);
        EngineHost.Run(4f);
        Assert.True(Find("illustMiniButtons").activeInHierarchy);
        Click(story, "closeIllust");
        // The expected favor is the normal date base plus the buy-item bonus from the constants
        // table, checked once the illustration is closed.
        int favor = XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpDateNormal].Value + XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpDateNormalbuyItem].Value;
        Assert.Equal(favor, PData.boy[0].Favor);
        Assert.Equal("+" + favor, Find<UILabel>("puFavor_lbl1").text);
        Assert.Equal((int)Enums.StoryState.read, PDataBase.storyState[0, 3]);
        Click(story, "closePuFavor");
        EngineHost.Step();
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
    }

    [Fact]
    public void DeclinedDateItemIsOfferedAgainThenEndsOnTheOtherBranchWithTheDateFavorOnly()
    {
        OpenItemOffer();
        // The first decline brings a second offer from the cat. The second decline moves on to the
        // other branch.
        Click(story, "closeItem1");
        Assert.Equal("정말 안 줄 거냥?", Find<UI_Cat>("cat4Pu").ment.GetComponentInChildren<UILabel>().text);
        Click(story, "closeItem1");
        EngineHost.Run(1.5f);
        Assert.Equal("그래, 괜찮아.", story.lblLine.text);
        Next(2);
        // Without the item, only the normal date base favor is given.
        int favor = XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpDateNormal].Value;
        Assert.Equal("+" + favor, Find<UILabel>("puFavor_lbl1").text);
        Assert.Equal(favor, PData.boy[0].Favor);
    }

    [Fact]
    public void HisStylesDressAddsTheBuffToAChoiceAndShowsItApart()
    {
        // Dress index style * 4 is built from boy 0's style in the boy table, and favorBuffOn is
        // expected at the start.
        PData.CurDress = XMLTableManager.boyTable[0].style * 4;
        Open(Enums.StoryType.normal, 0);
        Assert.True(Find("favorBuffOn").activeSelf);
        Next(3);
        Click(story, "choice1");
        EngineHost.Run(1.5f);
        // choice1 gives 5 favor plus the fpBuff constant, but lblFavor shows only the 5. The buff
        // is shown apart by the sprite buff_p9_c1.
        Assert.Equal(5 + XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpBuff].Value, PData.boy[0].Favor);
        Assert.Equal("5", Find<UILabel>("lblFavor").text);
        Assert.Equal("buff_p9_c1", Find<UISprite>("buff").spriteName);
        Assert.True(Find("buff").activeSelf);
    }
}
