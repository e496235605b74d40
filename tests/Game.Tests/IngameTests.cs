/*
 * Drives the in-game scene through its buttons and the engine clock, then checks the resulting
 * player data, labels and popups: taps filling the ball, fever, Aphrodite, the cat's timed
 * collection, booster, cat paw, accessory and potion upgrades, quests, cash buffs, the wing,
 * drinking and the shelves. Each test builds the scene with Ingame or Load. It acts with Press (by
 * path under the scene) or Click (by name), and lets time pass with EngineHost.Step, Run or
 * RunUntil before asserting. Chance rewrites crit rows of the shared shop-upgrade table, so
 * Dispose copies the table's values back after every test.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FenbeNia;
using UnityEngine;
using Xunit;

/// <summary>
/// The in-game screen of a player past the first tutorial; the crit chances are set in the shop table.
/// </summary>
public class IngameTests : GameTest, IDisposable
{
    /// <summary>
    /// Clears tutorial step 0 before loading, so the scene opens past the first tutorial; the cat
    /// test shows that without it the tutorial panel comes up and no BP is collected. bp and cash
    /// go into the wallet before the scene reads it.
    /// </summary>
    static Scene_ingame Ingame(ulong bp = 0, ulong cash = 0)
    {
        PDataBase.ClearTutorial(0);
        PDataBase.AddWealth(bp, WealthInfo.Type.BP);
        PDataBase.AddWealth(cash, WealthInfo.Type.cash);
        return Load(UIManager.Scene.ingame).GetComponent<Scene_ingame>();
    }

    /// <summary>
    /// A click on the scene's button at that path (names repeat across the tabs and popups).
    /// </summary>
    static void Press(Scene_ingame s, string path)
    {
        // Goes through OnClick as a real tap would. Transform.Find returns null for a wrong path,
        // so a misspelled path fails with a null reference rather than an assertion.
        s.OnClick(s.transform.Find(path).gameObject);
    }

    static void UpgradePotion(Scene_ingame s, int grade)
    {
        // grade picks the row under the first potion style's grid; the tests use 0 and 1.
        Press(s, "bot/potion/Content0/grid/" + grade + "/upgrade");
    }

    static void OpenPotionTab(Scene_ingame s)
    {
        // tab2 is the potion tab; the single Step lets a frame pass before anything in its grid is
        // pressed.
        Press(s, "bot/tabs/tab2");
        EngineHost.Step();
    }

    static string Toast(Scene_ingame s)
    {
        // Reads the toast's child label, which holds the last message shown.
        return s.puToast.GetComponentInChildren<UILabel>().text;
    }

    static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }

    /// <summary>
    /// The level-0 value of an upgrade: crit percents are (0, 1) for a tap and (1, 2) for the cat.
    /// </summary>
    static void Chance(int mainType, int subType, string percent)
    {
        // Changes the in-memory row that later crit rolls read. The change stays until Dispose
        // restores it, and First throws if no row matches the two types.
        XMLTableManager.shopUpgradeTable.First(t => t.mainType == mainType && t.subType == subType).value = percent;
    }

    [Fact]
    public void TapFillsTheBallWithCritAndFeverOnTheTenthTapAndTheBallPaysIntoTheWallet()
    {
        Scene_ingame s = Ingame();
        int ball = PData.BallBP;

        // A plain tap adds 10 BP to the ball, and the label shows the total out of 100.
        Click(s, "touch");
        Assert.Equal(ball + 10, PData.BallBP);
        Assert.Equal(ball + 10 + " / 100", s.lblBallBP.text);
        // Catching the ball moves its BP into wealth 0 and empties it; wallet and label are
        // checked after one second of engine time.
        Click(s, "ball");
        EngineHost.Run(1f);
        Assert.Equal((ulong)(ball + 10), PDataBase.wealth[0].Value);
        Assert.Equal((ball + 10).ToString(), Text("lblWealth0"));
        Assert.Equal("0 / 100", s.lblBallBP.text);

        // With a 100 percent tap crit, the second tap pays 20 instead of 10, so the ball goes from
        // 0 to 20.
        Chance(0, 1, "100");
        Click(s, "touch");
        Assert.Equal(20, PData.BallBP);
        Chance(0, 1, "0");
        // Taps three to nine are made at 0 percent crit: 20 + 7 × 10 = 90, and fever has not
        // started.
        for (int i = 3; i < 10; i++)
        {
            Click(s, "touch");
        }
        Assert.Equal(90, PData.BallBP);
        Assert.False(s.goFeverBg.activeSelf);

        // The tenth tap starts fever. The banner shows, tutorial step 1 is marked cleared, the
        // ball jumps from 90 to 140 and the cat's face sprite changes.
        Click(s, "touch");
        Assert.True(s.goFeverBanner.activeSelf);
        Assert.True(PDataBase.isClearTutorial[1]);
        Assert.Equal(140, PData.BallBP);
        Assert.Equal("cat_face1", s.cat.spItem[4].spriteName);
    }

    [Fact]
    public void AphroditeComesOnTheHundredthTapOnceAndPaysFiftyTapsWhenCaught()
    {
        // Step 1 is cleared beforehand; Aphrodite's arrival then marks step 2 and her catch marks
        // step 3.
        PDataBase.ClearTutorial(1);
        Scene_ingame s = Ingame();
        // Taps 1 to 99, 0.1 s apart, bring neither fever nor Aphrodite.
        for (int i = 1; i < 100; i++)
        {
            Click(s, "touch");
            EngineHost.Run(0.1f);
        }
        Assert.False(s.goFeverBg.activeSelf);
        Assert.False(s.goAphrodite.activeSelf);

        // The hundredth tap shows her after one step, with her first child visible.
        Click(s, "touch");
        EngineHost.Step();
        Assert.True(s.goAphrodite.activeSelf);
        Assert.True(s.goAphrodite.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(PDataBase.isClearTutorial[2]);

        // The ball is emptied first, so the catch leaves 500 BP in it, which is 50 taps of 10 BP.
        // The range allows one BP more, and the toast names 500.
        Click(s, "ball");
        Click(s, "aphrodite");
        Assert.True(EngineHost.RunUntil(() => !s.goAphrodite.activeSelf, 5f));
        Assert.InRange(PData.BallBP, 500, 501);
        Assert.Equal("아프로디테의 축복! 500 BP", Toast(s));
        Assert.True(PDataBase.isClearTutorial[3]);

        // The next Aphrodite is seen again.
        s.AphroditeAni();
        // Both active state and full alpha are checked, so a later appearance must be visible and
        // not transparent.
        EngineHost.Run(0.1f);
        Assert.True(s.goAphrodite.activeSelf);
        Assert.Equal(1f, s.goAphrodite.GetComponent<UISprite>().alpha);
    }

    [Fact]
    public void CatCollectsWithItsBellsOnlyOnceTheTutorialIsCleared()
    {
        // The bell is bought before any scene loads. With tutorial step 0 still open, six seconds
        // collect nothing and the tutorial panel is up.
        PData.cat.BuySpecialItem(0);
        Load(UIManager.Scene.ingame);
        EngineHost.Run(6f);
        Assert.Equal(0, PData.BallBP);
        Assert.NotNull(Find("Panel_Tutorial(Clone)"));

        PDataBase.ClearTutorial(0);
        // ACTION_REPLACE swaps the first scene out. With the tutorial cleared and the bell owned,
        // the cat pays 3 BP at once and the label reads 3 BP every 5 s.
        Scene_ingame s = Load(UIManager.Scene.ingame, BCSceneManager.ACTION.ACTION_REPLACE).GetComponent<Scene_ingame>();
        Assert.Equal(3, PData.BallBP);
        Assert.Equal("5초마다 3 BP", s.lblGetBP0[0].text);
        EngineHost.Run(0.1f);
        // Paws 0 and 1 are shown, paw 1 tinted 3a8eff, and paw 2 stays hidden.
        Transform paws = s.catpawParent.transform;
        Assert.True(paws.GetChild(0).gameObject.activeSelf);
        Assert.True(paws.GetChild(1).gameObject.activeSelf);
        Assert.Equal(Lumi.HexToColor("3a8eff", 255), paws.GetChild(1).GetComponent<UISprite>().color);
        Assert.False(paws.GetChild(2).gameObject.activeSelf);

        // Timing: 0.1 + 4.9 = 5.0 s brings no second pay-out yet, while 5.4 s does, so BP goes
        // from 3 to 6.
        EngineHost.Run(4.9f);
        Assert.Equal(3, PData.BallBP);
        EngineHost.Run(0.4f);
        Assert.Equal(6, PData.BallBP);

        // With the cat crit at 100 percent, the next pay-out doubles, taking BP from 6 to 12
        // within six seconds.
        Chance(1, 2, "100");
        Assert.True(EngineHost.RunUntil(() => PData.BallBP > 6, 6f));
        Assert.Equal(12, PData.BallBP);
    }

    [Fact]
    public void BoosterCatPawAndAccessoryUpgradesArePaidAndShortWealthIsRefused()
    {
        // Booster 0 costs 10 of the 100 BP and raises the tap from 10 to 15; its name, label and
        // sprite move to the next level.
        Scene_ingame s = Ingame(bp: 100, cash: 5);
        Press(s, "bot/booster/0/upgrade");
        Assert.Equal(1, PData.BoosterLv[0]);
        Assert.Equal(90UL, PDataBase.wealth[0].Value);
        Assert.Equal("탭 BP가 15!", Toast(s));
        Assert.Equal("탭당 15 BP", s.lblGetBP1[0].text);
        Assert.Equal("Lv.2 체력 촉진제", s.transform.Find("bot/booster/0/lblName").GetComponent<UILabel>().text);
        Assert.Equal("b_item0_1", s.goBooster0[0].GetComponentInChildren<UISprite>().spriteName);

        // tab1 holds the cat paws. Paws 0 and 1 take the remaining 90 BP, paw 1 scales to 0.7 and
        // the interval becomes 4.6 s per BP.
        Press(s, "bot/tabs/tab1");
        Press(s, "bot/catPaw/0/upgrade");
        Press(s, "bot/catPaw/1/upgrade");
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, PData.cat.catPawLv);
        Assert.Equal(0UL, PDataBase.wealth[0].Value);
        Assert.Equal(new Vector3(0.7f, 0.7f, 0f), s.catpawParent.transform.GetChild(1).localScale);
        Assert.Equal("4.6초마다 1 BP", s.lblGetBP0[0].text);
        // Table numbers read the same under a locale that writes decimals with a comma.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal(4.6f, PData.cat.TimeSecAuto);
        // CurrentCulture is per thread, so it is put back right away before later labels are
        // formatted.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // With 0 BP left, paw 2 is refused: its level stays 0 and the shortage toast shows.
        Press(s, "bot/catPaw/2/upgrade");
        Assert.Equal(0, PData.cat.catPawLv[2]);
        Assert.Equal("BP가 부족해요.", Toast(s));

        // tab3 holds accessories. Accessory 0 takes all 5 cash, shows its toggle and sets the
        // player's accessory sprite.
        Press(s, "bot/tabs/tab3");
        Press(s, "bot/accessory/0/upgrade");
        Assert.Equal(1, PData.AccLv[0]);
        Assert.Equal(0UL, PDataBase.wealth[1].Value);
        Assert.True(s.goAccToggle[0].activeSelf);
        Assert.NotNull(s.player.sp2dAcc[1].sprite2D);

        // Accessory 1 with no cash opens the framework's confirm popup instead of a toast, and OK
        // on it opens the charge panel.
        UIFramework framework = PrinoToSingletonGameObject<UIFramework>.Instance;
        Press(s, "bot/accessory/1/upgrade");
        Assert.Equal(0, PData.AccLv[1]);
        Assert.True(framework.popup.activeSelf);
        Assert.Equal("보석이 부족해요. 충전할까요?", framework.lblPopupMsg.text);
        Click(framework, "popupOk");
        Assert.True(UIManager.IsPuName("Panel_puCharge"));
    }

    [Fact]
    public void PotionUpgradeIsPaidOpensTheNextStoryAndShowsItsPopup()
    {
        // 35 BP pays for level 1 (10) and level 2 (20), leaving 5, which is too little for a third
        // level.
        Scene_ingame s = Ingame(bp: 35);
        OpenPotionTab(s);
        Assert.Equal(4, s.potionParent[0].transform.GetChild(0).childCount);

        // Level 1 opens boy 0's episode 0 and shows the share popup. The popup is closed so the
        // next upgrade's popup can be checked by name.
        UpgradePotion(s, 0);
        Assert.Equal(1, PData.potion[0].Lv);
        Assert.Equal(25UL, PDataBase.wealth[0].Value);
        Assert.Equal((int)Enums.StoryState.opened, PDataBase.storyState[0, 0]);
        Assert.True(UIManager.IsPuName("Panel_puPotionShare"));
        Assert.Equal("[FFFF92]귀여운 흔녀 물약[-]\n귀여운 매력이 흔녀 등급으로!", Text("puPotionShare_lblDesc"));
        Assert.Equal("cute1_1", Find<UISprite>("puPotionShare_spPotion").spriteName);
        UIManager.ClosePu();

        // Level 2 opens episode 1 and shows the level popup instead; after 1.1 s its level sprite
        // reads level 2.
        UpgradePotion(s, 0);
        Assert.Equal(2, PData.potion[0].Lv);
        Assert.Equal(5UL, PDataBase.wealth[0].Value);
        Assert.Equal((int)Enums.StoryState.opened, PDataBase.storyState[0, 1]);
        Assert.Equal(1, PData.boy[0].nextEpisode);
        Assert.True(UIManager.IsPuName("Panel_puPotion"));
        Assert.Equal("LV.2", Text("puPotion_lblLv"));
        Assert.True(s.puPotion_goUp.activeSelf);
        EngineHost.Run(1.1f);
        Assert.Equal("image_lv_2", s.puPotion_goLv.GetComponent<UISprite>().spriteName);
        UIManager.ClosePu();

        // The third try is refused with 5 BP, and grade 1's upgrade collider stays disabled.
        UpgradePotion(s, 0);
        Assert.Equal(2, PData.potion[0].Lv);
        Assert.Equal("BP가 부족해요.", Toast(s));
        Assert.False(s.transform.Find("bot/potion/Content0/grid/1/upgrade").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void QuestStartsAtTheThirdPotionLevelCompletesAndPaysCash()
    {
        Scene_ingame s = Ingame(bp: 1000);
        OpenPotionTab(s);
        // ClosePu before each upgrade drops the popup left by the one before. After the third
        // upgrade, quest 0's popup is up and grade 1's upgrade button is enabled.
        for (int i = 0; i < 3; i++)
        {
            UIManager.ClosePu();
            UpgradePotion(s, 0);
        }
        Assert.Equal(0, PData.QuestIdx);
        Assert.True(UIManager.IsPuName("Panel_puQuest"));
        Assert.Equal("귀여운 훈녀 물약을 Lv.1로 만들어라냥", s.puQuest_lblInfo[0].text);
        Assert.Equal("x10", s.puQuest_lblInfo[1].text);
        Assert.Equal("부탁이다냥!", Find("cat4Pu").GetComponentInChildren<UILabel>().text);
        Assert.True(s.transform.Find("bot/potion/Content0/grid/1/upgrade").GetComponent<BoxCollider>().enabled);

        // Accepting shows the level-3 potion popup and puts the quest marker on the cat.
        Click(s, "okQuest");
        Assert.True(UIManager.IsPuName("Panel_puPotion"));
        Assert.Equal("LV.3", Text("puPotion_lblLv"));
        Assert.True(s.cat.transform.Find("quest").gameObject.activeSelf);
        UIManager.ClosePu();

        // One upgrade of grade 1 completes quest 0. Confirming pays 10 cash, moves QuestIdx to 1
        // and opens the next quest's popup.
        UpgradePotion(s, 1);
        Assert.True(UIManager.IsPuName("Panel_puQuest"));
        Assert.Equal("퀘스트 완료!", s.puQuest_lblInfo[0].text);
        Assert.Equal("popup_p0_2_3", s.puQuest_sp2d.transform.Find("title").GetComponent<UISprite>().spriteName);
        Click(s, "okQuest");
        Assert.Equal(10UL, PDataBase.wealth[1].Value);
        Assert.Equal(1, PData.QuestIdx);
        Assert.True(UIManager.IsPuName("Panel_puQuest"));
        Assert.Equal("귀여운 훈녀 물약을 Lv.3로 만들어라냥", s.puQuest_lblInfo[0].text);
    }

    [Fact]
    public void BuffIsBoughtWithCashRunsAndSavesItsTimeAndShortCashOffersTheCharge()
    {
        // With 7 cash, buff item 6 costs 5 and leaves 2, which is too little for item 7.
        Scene_ingame s = Ingame(cash: 7);
        Press(s, "bot/special/items/6/puBuyItem");
        UI_PuBuyItem pu = Find<UI_PuBuyItem>("Panel_puBuyItem");
        Assert.True(UIManager.IsPuName("Panel_puBuyItem"));
        Assert.Equal("탭 버프 S", pu.lbl.text);
        Assert.Equal("item_s_3", pu.sp[1].spriteName);
        Assert.Equal(7UL, PDataBase.wealth[1].Value);

        // Buying closes the buy popup, sets 180 s on timer 1, doubles the tap from 10 to 20 and
        // disables spTimer[3]'s collider.
        Click(s, "buyItem");
        Assert.Equal(2UL, PDataBase.wealth[1].Value);
        Assert.False(UIManager.IsPuContains("Panel_puBuyItem"));
        Assert.Equal("3분간 탭 2배!", Toast(s));
        Assert.Equal(180, PData.SpecialItemTimer[1]);
        Assert.Equal("buff_p4_2_on", s.spTimer[1].spriteName);
        Assert.StartsWith("00:0", s.lblTimer[1].text);
        Assert.False(s.spTimer[3].GetComponent<BoxCollider>().enabled);
        int ball = PData.BallBP;
        Click(s, "touch");
        Assert.Equal(ball + 20, PData.BallBP);

        // Item 7 is refused before its buy popup opens, and the charge question is shown instead.
        Press(s, "bot/special/items/7/puBuyItem");
        Assert.False(UIManager.IsPuContains("Panel_puBuyItem"));
        Assert.Equal("보석이 부족해요. 충전할까요?", UIFramework.Instance.lblPopupMsg.text);

        // The buff timers run on the wall clock (their time left is saved every 5 s): it is moved on 6 s.
        FenbeNia.Timer timer = ((FenbeNia.Timer[])typeof(Scene_ingame).GetField("specialItemTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s))[1];
        timer.expirationDateTime = timer.expirationDateTime.AddSeconds(-6);
        // The 1.1 s run lets the scene save before Restart. The saved time is then about 180 − 6
        // less the elapsed run, so the range 170 to 175 is used.
        EngineHost.Run(1.1f);
        Restart();
        Assert.InRange(PData.SpecialItemTimer[1], 170, 175);
    }

    [Fact]
    public void WingOffersItsPurchaseThenTogglesAndRaisesTapBP()
    {
        // While the wing is not owned, its button opens the purchase popup.
        Scene_ingame s = Ingame();
        Click(s, "btnWing");
        Assert.True(UIManager.IsPuName("Panel_puWing"));
        UIManager.ClosePu();

        // Once the wing is wearable, a click wears it, shows it and its particles, sets the label
        // to OFF and raises the tap from 10 to 15.
        PData.WingState = Enums.ItemState.wearable;
        Click(s, "btnWing");
        Assert.Equal(Enums.ItemState.wearing, PData.WingState);
        Assert.True(s.player.sp2dWing.activeSelf);
        Assert.Equal("OFF", Find("btnWing").GetComponentInChildren<UILabel>().text);
        Assert.True(s.particleDress.activeSelf);
        int ball = PData.BallBP;
        Click(s, "touch");
        Assert.Equal(ball + 15, PData.BallBP);

        // Taking the wing off is saved: after Restart the state is wearable again and the label
        // reads ON.
        Click(s, "btnWing");
        Restart();
        Assert.Equal(Enums.ItemState.wearable, PData.WingState);
        Assert.False(s.player.sp2dWing.activeSelf);
        Assert.Equal("ON", Find("btnWing").GetComponentInChildren<UILabel>().text);
    }

    [Fact]
    public void DrinkWearsTheNewPotionAndOpensItsStoryPopup()
    {
        // 10 BP buys level 1 of potion 0; after drinking, the share popup is no longer open.
        Scene_ingame s = Ingame(bp: 10);
        OpenPotionTab(s);
        UpgradePotion(s, 0);
        Click(s, "drink");
        Assert.Equal(0, PData.CurPotion);
        Assert.Equal(1, PData.CurPotionLv);
        Assert.Equal("Lv.1", s.GetComponentInChildren<UI_Top>().lblInfo[0].text);
        Assert.False(UIManager.IsPuContains("Panel_puPotionShare"));
        Assert.True(s.particleDrink.activeSelf);

        // After 4.1 s the white overlay is on and the player wears the level-1 sprite; boy 0's
        // story popup follows within 1.5 s.
        EngineHost.Run(4.1f);
        Assert.True(s.transform.Find("goWhite/white").gameObject.activeSelf);
        Assert.Equal("cute1_bl1", s.player.sp[4].spriteName);
        Assert.True(EngineHost.RunUntil(() => UIManager.IsPuName("Panel_puStory"), 1.5f));
        Assert.Equal("이도형의 이야기가 열렸어요!지금 보러 갈까요?", s.puStory_lbl.text);
        Assert.Equal(0, Find<UI_Boy>("boy").chIdx);
    }

    [Fact]
    public void ShelvesShowOwnedLevelsPerStyleAndDrinkingThereOpensNoStory()
    {
        // Level 2 is saved before the scene loads, so the shelves show it from stored data.
        PData.potion[0].Lv = 2;
        PData.SavePotion();
        Scene_ingame s = Ingame();
        // In style 0 the first two shelves are unlocked and the next two are locked; buttons for
        // the two owned levels are enabled and the third is not.
        Click(s, "shelves");
        Assert.True(UIManager.IsPuName("Panel_puShelves"));
        Assert.Equal("귀여운 흔녀 물약", s.puShelves_lblName[0].text);
        Assert.Equal(new[] { false, false, true, true }, s.puShelves_spLock.Take(4).Select(l => l.activeSelf));
        Assert.Equal(new[] { true, true, false }, s.puShelves_btn.Take(3).Select(b => b.GetComponent<BoxCollider>().enabled));
        Assert.Equal("cute1_2", s.puShelves_btn[1].normalSprite);

        // tab1 switches to the next style, whose names start at potion row 4 and whose shelves are
        // all locked.
        Press(s, "Panel_puShelves/content/tabs/tab1");
        Assert.Equal(XMLTableManager.potionTable[4].name, s.puShelves_lblName[0].text);
        Assert.True(s.puShelves_spLock.All(l => l.activeSelf));
        Press(s, "Panel_puShelves/content/tabs/tab0");
        // Opening a shelf shows the level popup without the level-up sprite.
        Press(s, "Panel_puShelves/content/Grid sign/1/puPotion");
        Assert.True(UIManager.IsPuName("Panel_puPotion"));
        Assert.Equal("LV.2", Text("puPotion_lblLv"));
        Assert.False(s.puPotion_goLv.activeSelf);

        // Drinking from a shelf sets level 2 and closes the shelves, and six seconds later no
        // story popup has opened.
        Click(s, "drink");
        Assert.Equal(2, PData.CurPotionLv);
        Assert.False(UIManager.IsPuContains("Panel_puShelves"));
        EngineHost.Run(6f);
        Assert.Equal("cute1_bl2", s.player.sp[4].spriteName);
        Assert.False(UIManager.IsPuContains("Panel_puStory"));
    }

    /// <summary>
    /// The crit chances set by a test go back to the table's.
    /// </summary>
    public new void Dispose()
    {
        // Reloading the table gives back the values Chance overwrote. Rows are copied by index,
        // matching shopUpgradeTable's order. Because IngameTests lists IDisposable itself, this
        // hiding Dispose is the one xUnit calls, and it passes on to base.Dispose.
        XMLTable.ShopUpgradeTable[] rows = XMLTableManager.Load<XMLTable.ShopUpgradeTable>(null);
        for (int i = 0; i < rows.Length; i++)
        {
            XMLTableManager.shopUpgradeTable[i].value = rows[i].value;
        }
        base.Dispose();
    }
}
