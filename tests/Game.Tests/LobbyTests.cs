/*
 * Checks the lobby's dress shop, boys' dress gifts, favor popup and daily package popup through
 * clicks, the cash balance and player data, some after a Restart. The constructor runs before
 * every test, so each starts past tutorial step 0 with 1000 cash. Open loads the scene into lobby,
 * and Button reaches a control in a row of the tab0 or tab1 item list by name.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    Scene_lobby lobby;

    public LobbyTests()
    {
        PDataBase.ClearTutorial(0);
        PDataBase.AddWealth(1000, WealthInfo.Type.cash);
    }

    void Open(BCSceneManager.ACTION action = BCSceneManager.ACTION.ACTION_PUSH)
    {
        lobby = Load(UIManager.Scene.lobby, action).GetComponent<Scene_lobby>();
    }

    // The button of a dress row (tab 0) or a boy's row (tab 1), under its current name.
    GameObject Button(int tab, int row, string name)
    {
        return Find("tab" + tab + "Items").transform.GetChild(row).Find(name).gameObject;
    }

    /// <summary>
    /// In these tests wealth index 1 holds cash.
    /// </summary>
    static ulong Cash { get { return PDataBase.wealth[1].Value; } }

    [Fact]
    public void DressLevelThenBundleAreBoughtWithCashAndWorn()
    {
        Open();
        // One dress level costs 10 cash, is worn at once as dress 0 and opens the SNS share panel.
        Click(lobby, Button(0, 0, "puStyleUp"));
        Assert.True(Find("Panel_puStyleup").activeSelf);
        Assert.Equal(XMLTableManager.dressTable[0].name, lobby.puStyleUp_lblNext[0].text);
        Click(lobby, "puStyleUpT0");
        Click(lobby, "buyItem");
        Assert.Equal(1000UL - 10, Cash);
        Assert.Equal(0, PData.CurDress);
        Assert.True(Find("Panel_snsShare").activeSelf);
        Assert.Equal(Enums.SNSShareList.pDress_0_0, UIManager.snsShareInfo.idx);

        // The bundle fills the row for 72 more cash: level 4, worn dress 3 (row 0's fourth level)
        // and a full slider. Both the level and the worn dress survive Restart.
        Click(lobby, Button(0, 0, "puStyleUp"));
        Assert.Equal("+90", lobby.puStyleUp_lblLast[1].text);
        Click(lobby, "puStyleUpT1");
        Click(lobby, "buyPkg");
        Assert.Equal(1000UL - 10 - 72, Cash);
        Assert.Equal(new[] { 4, 0, 0, 0 }, PData.DressLv);
        Assert.Equal(3, PData.CurDress);
        Assert.Equal(1f, lobby.sliderSp[0].value);
        Assert.Equal(Localization.Get("text21"), Button(0, 0, "off").GetComponentInChildren<UILabel>().text);
        Restart();
        Assert.Equal(3, PData.CurDress);
        Assert.Equal(4, PData.DressLv[0]);
    }

    [Fact]
    public void TooLittleCashBuysNothingAndOffersTheChargePopup()
    {
        // 15 cash is short for row 1's bundle, so no level changes; with 5 cash the single-level
        // panel does not even open.
        PDataBase.wealth[1].Value = 15;
        Open();
        Click(lobby, Button(0, 1, "puStyleUp"));
        Click(lobby, "puStyleUpT1");
        Click(lobby, "buyPkg");
        Assert.Equal(new[] { 0, 0, 0, 0 }, PData.DressLv);
        Assert.Equal(Localization.Get("text34"), UIFramework.Instance.lblPopupMsg.text);
        PDataBase.wealth[1].Value = 5;
        Click(lobby, Button(0, 1, "puStyleUp"));
        Click(lobby, "puStyleUpT0");
        Assert.False(Find("Panel_puStyleUpT0").activeSelf);

        // The boy's gift is refused the same way, and OK on the popup opens the charge panel.
        Click(lobby, Button(1, 2, "puGift"));
        Click(lobby, "gift");
        Assert.Equal(0, PData.boy[2].dressState);
        Assert.Equal(Localization.Get("text34"), UIFramework.Instance.lblPopupMsg.text);
        Click(UIFramework.Instance, "popupOk");
        Assert.True(Find("Panel_puCharge").activeSelf);
    }

    [Fact]
    public void OwnedLevelsAreWornAndTakenOffAndTheSpecialDressSwitchesThemOff()
    {
        PData.BuyDress(1);
        PData.SDress = true;
        Open();
        Assert.False(lobby.goSDressBtn.transform.GetChild(0).gameObject.activeSelf);
        Click(lobby, Button(0, 1, "nextDress"));
        // Wearing row 1's first level gives dress 4, after row 0's 0 to 3, and shows the favor
        // buff mark; taking it off gives -1 and hides the mark.
        Click(lobby, Button(0, 1, "on"));
        Assert.Equal(4, PData.CurDress);
        Assert.True(Find("favorBuffOn").activeSelf);
        Click(lobby, Button(0, 1, "off"));
        Assert.Equal(-1, PData.CurDress);
        Assert.False(Find("favorBuffOn").activeSelf);

        Click(lobby, Button(0, 1, "on"));
        // sDress1 wears dress 16 and renames the button to sDress0; sDress0 takes it off and
        // renames the button back.
        Click(lobby, "sDress1");
        Assert.Equal(16, PData.CurDress);
        Assert.Equal("sDress0", lobby.goSDressBtn.name);
        Assert.NotNull(Button(0, 1, "on"));
        Click(lobby, "sDress0");
        Assert.Equal(-1, PData.CurDress);
        Assert.Equal("sDress1", lobby.goSDressBtn.name);
    }

    [Fact]
    public void BoysDressIsGivenForCashThenWornAndTakenOff()
    {
        Open();
        // The gift costs 30 cash, sets dressState 2, opens boy 2's story slot 7 and shows the boy
        // SNS panel.
        Click(lobby, Button(1, 2, "puGift"));
        Assert.Equal(XMLTableManager.boyTable[2].dressName, Find<UILabel>("puBuyDress_lblName").text);
        Click(lobby, "gift");
        Assert.Equal(1000UL - 30, Cash);
        Assert.Equal(2, PData.boy[2].dressState);
        Assert.Equal(Enums.StoryState.opened, (Enums.StoryState)PDataBase.storyState[2, 7]);
        Assert.False(Find("Panel_puBuyDress").activeSelf);
        Assert.True(lobby.boySNS.gameObject.activeSelf);

        // offBoy drops dressState to 1 and onBoy restores 2, with the share text set and goShareTW
        // hidden.
        Click(lobby, Button(1, 2, "offBoy"));
        Assert.Equal(1, PData.boy[2].dressState);
        Click(lobby, Button(1, 2, "onBoy"));
        Assert.Equal(2, PData.boy[2].dressState);
        Assert.Equal(Localization.Get("text18"), Find<UILabel>("snsShareMent").text);
        Assert.False(lobby.goShareTW.activeSelf);
    }

    [Fact]
    public void FavorPopupShowsEachBoysFavorAndEndingLabel()
    {
        // Boy 1 gets 250 favor and boy 3 gets 380. 380 fills a slider, so boy 1's slider reads
        // 250/380, and the labels read normal, sad, normal, happy.
        PData.boy[1].AddFavor(250);
        PData.boy[3].AddFavor(380);
        Open();
        Click(lobby, "puFavor");
        Assert.True(Find("Panel_puFavor").activeSelf);
        Assert.Equal(new[] { "normal", "sad", "normal", "happy" }, System.Array.ConvertAll(lobby.lblFavor, l => l.text));
        Assert.Equal(250f / 380f, lobby.sliderFavor[1].value, 4);
        Assert.Equal(1f, lobby.sliderFavor[3].value);
    }

    [Fact]
    public void DailyPackagePopupOpensUntilClosedForToday()
    {
        Open();
        // The package popup opens on its own after 3 s. After closeToday it stays shut through
        // Restart, while the puPkgAll button still opens it with the check shown.
        EngineHost.Run(3.1f);
        Assert.True(Find("Panel_puPkgAll").activeSelf);
        Click(lobby, "closeToday");
        Assert.False(Find("Panel_puPkgAll").activeSelf);

        Restart();
        Open(BCSceneManager.ACTION.ACTION_REPLACE);
        EngineHost.Run(3.1f);
        Assert.False(Find("Panel_puPkgAll").activeSelf);
        Click(lobby, "puPkgAll");
        Assert.True(Find("Panel_puPkgAll").activeSelf);
        Assert.True(Find("check").activeSelf);
    }
}
