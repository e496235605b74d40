/*
 * Drives boy B's story list through its episode, date, special date and ending paths. Each test
 * clears tutorial 0, sets story states with Page and potion or dress data on PData, and opens the
 * list with Open. Card clicks episode cards, while other buttons are clicked by name. A purchase
 * is tried first without enough cash, where AssertChargeOffer expects the charge message. It is
 * then tried with cash added, where AssertStory expects the story scene with the matching type,
 * boy and page. Restart confirms the results were saved.
 */
using FenbeNia;
using UnityEngine;
using Xunit;
using static Enums;

public class StoryListTests : GameTest
{
    /// <summary>
    /// Every helper and assertion uses this boy index, and his potions are addressed as B * 4 plus
    /// an offset.
    /// </summary>
    const int B = 1;

    public StoryListTests()
    {
        PDataBase.ClearTutorial(0);
    }

    static Scene_storyList Open()
    {
        // The boy is selected through PData.curBoyIdx before the scene loads.
        PData.curBoyIdx = B;
        return Load(UIManager.Scene.storyList).GetComponent<Scene_storyList>();
    }

    static void Page(int page, StoryState state)
    {
        PDataBase.UpdateStoryState((ChrList)B, page, state);
    }

    static void Card(Scene_storyList list, int page)
    {
        // Episode cards are objects named by their page number, and the click goes to the card's
        // first child.
        Click(list, Find(page.ToString()).transform.GetChild(0).gameObject);
    }

    static string Text(string label)
    {
        return Find<UILabel>(label).text;
    }

    static string Price(int page)
    {
        // The price is the potion table row that PotionParse gives for boy B and the page. It is
        // kept as the string the price label is expected to show, and callers parse it when adding
        // cash.
        return XMLTableManager.potionTable[PData.PotionParse(B, page)].priceDisposable;
    }

    static void AssertStory(StoryType type, int page)
    {
        // One step lets the pushed story scene load before DialogManager's type, boy and page are
        // compared.
        EngineHost.Step();
        Assert.Equal("story", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(type, DialogManager.storyType);
        Assert.Equal((ChrList)B, DialogManager.chrIdx);
        Assert.Equal(page, DialogManager.typeIdx);
    }

    static void AssertChargeOffer()
    {
        Assert.True(Find("Panel_popup").activeSelf);
        // text34 is the message expected whenever a purchase lacks cash.
        Assert.Equal(Localization.Get("text34"), Text("popup_lblMsg"));
    }

    [Fact]
    public void ScrollTargetPicksTheBoyAndChoiceOpensHisStoryList()
    {
        Scene_choice choice = Load(UIManager.Scene.choice).GetComponent<Scene_choice>();
        SpringPanel spring = Find<SpringPanel>("scroll");
        // Moving the spring panel two cells left is expected to select boy 2. The bubble is still
        // hidden after the first step and appears after the second.
        spring.target = new Vector3(-2 * Find<UIGrid>("grid").cellWidth, 0, 0);
        spring.enabled = true;
        EngineHost.Step();
        Assert.False(Find("bubble").activeSelf);
        EngineHost.Step();

        Assert.True(Find("bubble").activeSelf);
        Assert.Equal(PData.boy[2].choiceMent, Text("ment"));
        // Dot 2, the selected boy's, uses spDot[1], while dot 0 keeps spDot[0].
        Assert.Same(choice.spDot[1], Find<UI2DSprite>("dot2").sprite2D);
        Assert.Same(choice.spDot[0], Find<UI2DSprite>("dot0").sprite2D);

        Click(choice, "choice");
        EngineHost.Step();
        Assert.Equal("storyList", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(2, PData.curBoyIdx);
        Assert.EndsWith(XMLTableManager.boyTable[2].name, Text("profile_lbl0"));
    }

    [Fact]
    public void OpenEpisodeStartsItsStoryOnlyWithItsPotionAndLevel()
    {
        Page(4, StoryState.opened);
        Page(5, StoryState.opened);
        // With page 5's potion at level 1, the first click only opens the potion check popup.
        // Level 2 then starts the story.
        PData.CurPotion = PData.PotionParse(B, 5);
        PData.CurPotionLv = 1;
        Scene_storyList list = Open();
        Assert.Equal(XMLTableManager.potionTable[PData.PotionParse(B, 5)].name, Find("5").GetComponentInChildren<UILabel>().text);
        // Page 6 has no state set here, and its card collider is expected off.
        Assert.False(Find("6").GetComponentInChildren<BoxCollider>().enabled);

        Card(list, 5);
        Assert.True(Find("Panel_puPotionCheck").activeSelf);
        Assert.Equal("storyList", BCSceneManager.Instance.CurrentSceneName);

        PData.CurPotionLv = 2;
        Card(list, 5);
        AssertStory(StoryType.normal, 5);
    }

    [Fact]
    public void ClosedEpisodeIsBoughtWithCashAndStaysBought()
    {
        // Pages 0 and 2 are read and page 1 is left closed, so card 1 offers its potion for cash.
        Page(0, StoryState.read);
        Page(2, StoryState.read);
        Scene_storyList list = Open();
        // Page 4 follows page 2, past the date on page 3.
        Assert.True(Find("4").GetComponentInChildren<BoxCollider>().enabled);
        Card(list, 1);
        Assert.True(Find("Panel_puBuyPotion").activeSelf);
        Assert.Equal(Price(1), Text("puBP_lblPrice"));

        // This first buy has no cash, so page 1 must stay closed.
        Click(list, "buyPotion");
        AssertChargeOffer();
        Assert.Equal((int)StoryState.closed, PDataBase.storyState[B, 1]);

        // The price plus 5 is added, so exactly 5 cash is expected to remain after the purchase
        // and a restart.
        PDataBase.AddWealth(ulong.Parse(Price(1)) + 5, WealthInfo.Type.cash);
        Click(list, "buyPotion");
        AssertStory(StoryType.normal, 1);
        Restart();
        Assert.Equal((int)StoryState.opened, PDataBase.storyState[B, 1]);
        Assert.Equal(0, PData.boy[B].nextEpisode);
        Assert.Equal(5UL, PDataBase.wealth[(int)WealthInfo.Type.cash].Value);
    }

    [Fact]
    public void NormalDateWithoutPotionIsBoughtWithCashForAOneTimeRarePotion()
    {
        Page(2, StoryState.read);
        Scene_storyList list = Open();
        // With page 2 read, nDate1 (the date on page 3) is open and nDate2 stays locked.
        Assert.True(Find("nDate1").GetComponent<BoxCollider>().enabled);
        Assert.False(Find("nDate2").GetComponent<BoxCollider>().enabled);

        Click(list, "nDate1");
        Assert.True(Find("Panel_puBuyPotionDate").activeSelf);
        Assert.Equal(Price(3), Text("puBPD_lblPrice"));
        Click(list, "buyPotionDate");
        AssertChargeOffer();

        // Exactly the price is added, so the purchase leaves zero cash. A cash-bought date sets
        // the static date style to potion B * 4 at rare grade.
        PDataBase.AddWealth(ulong.Parse(Price(3)), WealthInfo.Type.cash);
        Click(list, "buyPotionDate");
        AssertStory(StoryType.dateN, 3);
        Assert.Equal((int)StoryState.opened, PDataBase.storyState[B, 3]);
        Assert.Equal(0UL, PDataBase.wealth[(int)WealthInfo.Type.cash].Value);
        Assert.Equal(B * 4, Scene_storyList.curStylePotionIdx4Date);
        Assert.Equal((int)StyleGrade.rare, Scene_storyList.curStylePotionLv4Date);
    }

    [Fact]
    public void OwnedPotionOpensTheDatePageAndTheDateAsksForHisStyleThenUsesTheHighestOwned()
    {
        // He owns potion offsets 0 and 2 at levels 1 and 3 and holds no current potion. With page
        // 10 read, loading is expected to open page 11, show a toast and give potion button 2 the
        // sprite btn_p7_6.
        PData.potion[B * 4].Lv = 1;
        PData.potion[B * 4 + 2].Lv = 3;
        PData.CurPotion = 0;
        Page(10, StoryState.read);
        Scene_storyList list = Open();
        Assert.Equal((int)StoryState.opened, PDataBase.storyState[B, 11]);
        Assert.True(Find("Panel_puToast").activeSelf);
        Assert.Equal("btn_p7_6", list.potion_btn[2].normalSprite);
        Assert.True(Find("nDate2").transform.GetChild(1).gameObject.activeSelf);

        Click(list, "nDate2");
        Assert.Equal(string.Format(Localization.Get("text4"), (StyleTypeKor)B), Text("puPCD_lbl"));
        Click(list, "drinkDate");
        AssertStory(StoryType.dateN, 11);
        // The date takes the higher-level owned potion, offset 2 at level 3, over offset 0 at
        // level 1.
        Assert.Equal(B * 4 + 2, Scene_storyList.curStylePotionIdx4Date);
        Assert.Equal(3, Scene_storyList.curStylePotionLv4Date);
    }

    [Fact]
    public void SpecialDatePromptOffersHisDressBoughtWithCashThenAsksForHisStyle()
    {
        // With page 6 read and no current potion, the special date prompt is expected on load,
        // with text built from text9 and constants row 14.
        Page(6, StoryState.read);
        PData.CurPotion = 0;
        Scene_storyList list = Open();
        Assert.True(UIManager.IsPuName("Panel_puSDate"));
        Assert.Equal(string.Format(Localization.Get("text9"), XMLTableManager.constantsTable[14].Value), Text("puSDate_lbl"));

        Click(list, "sDate");
        Assert.True(UIManager.IsPuName("Panel_puBuyDress"));
        Assert.False(Find("Panel_puSDate").activeSelf);
        Assert.Equal(XMLTableManager.boyTable[B].dressName, Text("dressName"));
        // This first gift has no cash, so dressState stays 0.
        Click(list, "gift");
        AssertChargeOffer();
        Assert.Equal(0, PData.boy[B].dressState);

        // Adding exactly the dress price from the boy table lets the gift go through to the share
        // popup for his dress, bDress_0 offset by B.
        PDataBase.AddWealth(ulong.Parse(XMLTableManager.boyTable[B].dressPrice), WealthInfo.Type.cash);
        Click(list, "gift");
        Assert.True(UIManager.IsPuName("Panel_snsShare"));
        Assert.True(list.boySNS.gameObject.activeSelf);
        Assert.Equal(SNSShareList.bDress_0 + B, UIManager.snsShareInfo.idx);
        Assert.Equal("btn_p7_7", list.potion_btn[1].normalSprite);
        Restart();
        // After restart, dressState 2 and page 7 opened are expected. The special date then asks
        // for his style potion and uses offset 1.
        Assert.Equal(2, PData.boy[B].dressState);
        Assert.Equal((int)StoryState.opened, PDataBase.storyState[B, 7]);

        Click(list, "sDate");
        Assert.True(UIManager.IsPuName("Panel_puPotionCheckSDate"));
        Click(list, "drinkSDate");
        AssertStory(StoryType.dateS, 7);
        Assert.Equal(B * 4 + 1, Scene_storyList.curStylePotionIdx4Date);
    }

    [Fact]
    public void OwnedDressIsPutOnBeforeTheSpecialDateWithHisPotion()
    {
        // SetDress(false) sets up his dress before the list opens. Page 6 is opened rather than
        // read, so the special date prompt is not expected on load.
        PData.boy[B].SetDress(false);
        PData.CurPotion = B * 4;
        Page(6, StoryState.opened);
        Page(7, StoryState.read);
        Scene_storyList list = Open();
        Assert.False(Find("Panel_puSDate").activeSelf);
        Click(list, "sDate");
        Assert.True(UIManager.IsPuName("Panel_puDressCheck"));
        Assert.Equal(XMLTableManager.boyTable[B].dressName, Text("puDC_lbl"));

        Click(list, "onBoy");
        Assert.Equal(2, PData.boy[B].dressState);
        AssertStory(StoryType.dateS, 7);
    }

    [Fact]
    public void EndingNeedsHisEndingPotionAndRecordsTheEndingTheFavorReaches()
    {
        Page(14, StoryState.opened);
        // Favor one above endingPoint[0] is expected to reach the sad ending and not the normal
        // one.
        PData.boy[B].AddFavor(int.Parse(Constants.endingPoint[0]) + 1);
        Scene_storyList list = Open();
        Assert.True(Find("puEnding").GetComponent<BoxCollider>().enabled);

        Click(list, "puEnding");
        Click(list, "ending");
        Assert.True(UIManager.IsPuName("Panel_puPotionCheck"));
        Assert.Equal((int)StoryState.opened, PDataBase.storyState[B, 14]);

        Click(list, "drink");
        AssertStory(StoryType.ending, 16);
        Restart();
        Assert.True(PDataBase.isOpenEnding[B, (int)EndingType.sad]);
        Assert.False(PDataBase.isOpenEnding[B, (int)EndingType.normal]);
        Assert.True(PData.boy[B].isClearEnding);
        // Finishing the ending is expected to reset his favor to 0 and close page 14 again.
        Assert.Equal(0, PData.boy[B].Favor);
        Assert.Equal((int)StoryState.closed, PDataBase.storyState[B, 14]);
    }

    [Fact]
    public void ReturnFromAnEpisodeShowsTheFavorCheckOnce()
    {
        // Half of endingPoint[2] gives a favor slider of 0.5. The episode count text, with
        // nextEpisode at 4, is expected to replace $1 with 7. episodeEnd is reset to false, so the
        // popup shows only once.
        PData.boy[B].AddFavor(int.Parse(Constants.endingPoint[2]) / 2);
        PData.boy[B].nextEpisode = 4;
        Scene_storyList.episodeEnd = true;
        Open();
        Assert.True(UIManager.IsPuName("Panel_puFavorCheck"));
        Assert.Equal(0.5f, Find<UISlider>("favor").value, 2);
        Assert.Equal(Localization.Get("text142").Replace("$1", "7"), Text("epiCnt"));
        Assert.False(Scene_storyList.episodeEnd);
    }
}
