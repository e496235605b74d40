/*
 * Buys packages and gems through UI buttons and checks both the rewards and the follow-up UI
 * state. Billing.PayNext is called before any click that should succeed, and without it the first
 * test expects no grant at all. Cash is read straight from the wealth table. Two tests restart to
 * confirm the purchase was saved.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    public PurchaseTests()
    {
        // Marks tutorial 0 as cleared before each test, so the tutorial's button gating seen in
        // the tutorial tests is not in play.
        PDataBase.ClearTutorial(0);
    }

    static ulong Cash { get { return PDataBase.wealth[(int)WealthInfo.Type.cash].Value; } }

    static UIManager UI { get { return Find("UI Root").GetComponent<UIManager>(); } }

    static Scene_ingame Ingame()
    {
        return Load(UIManager.Scene.ingame).GetComponent<Scene_ingame>();
    }

    [Fact]
    public void UnpaidPackageGrantsNothingAndThePaidOneDressesTheHeroineAndOffersItsShare()
    {
        Scene_ingame s = Ingame();
        Click(UI, "rental_package_witch");
        Assert.False(PDataBase.buyPkg[0]);
        Assert.False(PData.SDress);
        Assert.Equal(0UL, Cash);

        // Without this call the click above granted nothing. With it, the same click is expected
        // to give 15000 cash, set the special dress and switch to dress 16.
        Billing.PayNext();
        Click(UI, "rental_package_witch");
        Assert.True(PDataBase.buyPkg[0]);
        Assert.True(PData.SDress);
        Assert.Equal(15000UL, Cash);
        Assert.Equal(16, PData.CurDress);
        Assert.False(s.pkg[0].transform.GetChild(0).GetComponent<BoxCollider>().enabled);
        Assert.False(Find("puPkgAll").activeSelf);
        Assert.True(UIManager.IsPuName("Panel_snsShare"));
        Assert.Equal(Enums.SNSShareList.pDress_special, UIManager.snsShareInfo.idx);
    }

    [Fact]
    public void PaidConfessionPackageAndGemsInTheLobbyAreKeptAndShownInTheChargePopup()
    {
        Scene_lobby lobby = Load(UIManager.Scene.lobby).GetComponent<Scene_lobby>();
        Click(lobby, "puPkgAll");
        Billing.PayNext();
        Click(UI, "rental_package_confession");
        Assert.False(UIManager.IsPuContains("Panel_puPkgAll"));

        // Opens the charge popup directly with a null argument. Gem 165000 then adds 1650 cash,
        // and the label shows it with a thousands separator once a frame has run.
        UIManager.OpenChargePu(null);
        Billing.PayNext();
        Click(UI, "rental_gem_165000");
        EngineHost.Step();
        Assert.Equal(1650UL, Cash);
        Assert.Equal("1,650", Find<UILabel>("lblWealth1").text);
        // The confession package entry in the charge tab is expected to have its first child
        // active after the purchase.
        Assert.True(Find("puChargeTab0Pkg_rental_package_confession").transform.GetChild(0).gameObject.activeSelf);

        Restart();
        Assert.True(PDataBase.buyPkgExtra.ContainsKey("rental_package_confession"));
        Assert.Equal(1650UL, Cash);
    }

    [Fact]
    public void RewardedVideoGivesItsBuffAndLocksItsButtonAndTheVideoSkuGivesTheCatItems()
    {
        Scene_ingame s = Ingame();
        UILabel toast = s.puToast.GetComponentInChildren<UILabel>(true);
        // The video buff needs no PayNext. It is expected to set timers 0 and 2 to 600 and put the
        // ment of special item 5 in the toast.
        Click(UI, "videoBuff2");
        Assert.Equal(600, PData.SpecialItemTimer[0]);
        Assert.Equal(600, PData.SpecialItemTimer[2]);
        Assert.Equal(XMLTableManager.specialItemTable[5].puMent, toast.text);
        EngineHost.Step();
        Assert.False(s.spTimer[2].GetComponent<BoxCollider>().enabled);
        Assert.Equal("buff_p4_1_on", s.spTimer[0].GetComponent<UIButton>().normalSprite);

        // hero_catfoot3 also goes through without PayNext and is expected to grant every cat
        // special item and set buyPkg[3].
        Click(UI, "hero_catfoot3");
        Assert.All(PData.cat.specialItem, Assert.True);
        Assert.True(PDataBase.buyPkg[3]);
        Assert.Equal(Localization.Get("text26"), s.specialTablblBtn[0].text);
        Assert.Equal(XMLTableManager.specialItemTable[0].puMent, toast.text);
    }
}
