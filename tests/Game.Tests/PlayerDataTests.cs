/*
 * Checks the player-data layer directly, without scenes: progress saved across Restart, paying
 * through CheckWealth, dress SP and story opening by potion, special item timers and the
 * once-a-day reward. Pay asserts that CheckWealth returns S_OK; in these tests that call also
 * takes the price from the wallet.
 */
using System;
using System.Linq;
using FenbeNia;
using UnityEngine;
using Xunit;

public class PlayerDataTests : GameTest
{
    static void Pay(WealthInfo price)
    {
        Assert.Equal(Enums.ErrorCode.S_OK, WealthInfo.CheckWealth(price));
    }

    [Fact]
    public void ProgressOfEveryKindSurvivesARestart()
    {
        PDataBase.ClearTutorial(0);
        PDataBase.AddWealth(700, WealthInfo.Type.BP);
        PDataBase.AddWealth(90, WealthInfo.Type.cash);
        PDataBase.SetName("김", "하나");
        // The two prices take 10 BP and 10 cash between them, leaving 690 BP and 80 cash.
        Pay(XMLTableManager.dressTable[4].PriceInfo);
        PData.BuyDress(1);
        PData.CurDress = 4;
        Pay(XMLTableManager.potionTable[0].PriceInfo[0]);
        PData.potion[0].Upgrade();
        PData.CurPotion = 0;
        // Favor reads back as the string 15, and boy 2's dress opens his story slot 7.
        PData.boy[0].AddFavor(15);
        PData.boy[2].BuyDress();
        PData.cat.UpgradeCatPaw(3);
        PData.UpgradeBooster(1);
        PData.AddBallBP(7);

        EngineHost.Reset();
        Restart();
        GameScenes.CreateUIRoot();

        Assert.Equal(new ulong[] { 690, 80 }, PDataBase.wealth.Select(w => w.Value));
        Assert.Equal("김하나", PData.FullName);
        Assert.Equal(new[] { 0, 1, 0, 0 }, PData.DressLv);
        Assert.Equal(XMLTableManager.dressTable[4].SP, PData.SP[1]);
        Assert.Equal(4, PData.CurDress);
        Assert.Equal((1, 0), (PData.potion[0].Lv, PData.CurPotion));
        Assert.Equal((int)Enums.StoryState.opened, PDataBase.storyState[0, 0]);
        Assert.Equal((int)Enums.StoryState.opened, PDataBase.storyState[2, 7]);
        Assert.Equal(("15", 0, 2), (PData.boy[0].favor, PData.boy[0].nextEpisode, PData.boy[2].dressState));
        Assert.Equal(new[] { 0, 0, 0, 1, 0 }, PData.cat.catPawLv);
        Assert.Equal(new[] { 0, 1, 0, 0, 0 }, PData.BoosterLv);
        Assert.Equal(7, PData.BallBP);
    }

    [Fact]
    public void CheckWealthPaysOnlyWhatTheBalanceCoversAndCallsBackOnRefusal()
    {
        PDataBase.AddWealth(100, WealthInfo.Type.BP);
        int calls = 0;
        Action<object> onFail = o => calls++;

        // With false, CheckWealth only checks: S_OK, and the balance stays 100. The default call
        // pays 60 and updates the wallet label to 40. The 41 BP and 1 cash refusals each call
        // onFail and the S_OK call does not, so calls ends at 2.
        Assert.Equal(Enums.ErrorCode.S_OK, WealthInfo.CheckWealth(new WealthInfo(WealthInfo.Type.BP, 100), false, onFail));
        Assert.Equal(100UL, PDataBase.wealth[0].Value);
        Assert.Equal(Enums.ErrorCode.S_OK, WealthInfo.CheckWealth(new WealthInfo(WealthInfo.Type.BP, 60)));
        Assert.Equal("40", GameObject.Find("lblWealth0").GetComponent<UILabel>().text);
        Assert.Equal(Enums.ErrorCode.E_NoBP, WealthInfo.CheckWealth(new WealthInfo(WealthInfo.Type.BP, 41), true, onFail));
        Assert.Equal(Enums.ErrorCode.E_NoCash, WealthInfo.CheckWealth(new WealthInfo(WealthInfo.Type.cash, 1), true, onFail));
        Assert.Equal(2, calls);
    }

    [Fact]
    public void DressPurchasesAddSpAndPotionUpgradesOpenAStoryOnlyAfterTheOneBefore()
    {
        // Dress row 4 is style 1's first level. BuyAllDress(1) takes style 1 to level 4, so SP[1]
        // becomes the sum over all style-1 rows while SP[0] stays 0.
        PData.BuyDress(1);
        Assert.Equal(XMLTableManager.dressTable[4].SP, PData.SP[1]);
        PData.BuyAllDress(1);
        Assert.Equal(4, PData.DressLv[1]);
        Assert.Equal(XMLTableManager.dressTable.Where(t => t.style == 1).Sum(t => t.SP), PData.SP[1]);
        Assert.Equal(0, PData.SP[0]);

        // Potion 0's second upgrade opens episode 1 because episode 0 was read. Potion 1's upgrade
        // then leaves episode 4 closed and sets nonReadPrevStory while episode 1 is unread.
        PData.potion[0].Upgrade();
        PDataBase.UpdateStoryState((Enums.ChrList)0, 0, Enums.StoryState.read);
        PData.potion[0].Upgrade();
        Assert.Equal((int)Enums.StoryState.opened, PDataBase.storyState[0, 1]);
        Assert.Equal(1, PData.boy[0].nextEpisode);
        Assert.False(Scene_ingame.nonReadPrevStory);

        PData.potion[1].Upgrade();
        Assert.Equal((int)Enums.StoryState.closed, PDataBase.storyState[0, 4]);
        Assert.Equal(1, PData.boy[0].nextEpisode);
        Assert.True(Scene_ingame.nonReadPrevStory);
    }

    [Fact]
    public void SpecialItemsStackOrSetTheirTimersAndBellsGoToTheCat()
    {
        PDataBase.AddWealth(100, WealthInfo.Type.cash);
        // Item 4 is bought twice and its times add up to 180 + 180 on timer 0. The cash drop lists
        // each price in buy order, 37 in all.
        foreach (int idx in new[] { 4, 4, 5, 6, 1 })
        {
            Pay(new WealthInfo(WealthInfo.Type.cash, XMLTableManager.specialItemTable[idx].Price));
            PData.BuySpecialItem(idx);
        }

        Restart();
        Assert.Equal(new[] { 180 + 180 + 600, 180, 600, 180 }, PData.SpecialItemTimer);
        Assert.Equal(new[] { true, false, false }, PData.cat.specialItem);
        Assert.Equal(100UL - 5 - 5 - 12 - 5 - 10, PDataBase.wealth[1].Value);
    }

    [Fact]
    public void DailyRewardIsGrantedOnceADayAndAgainTheNextDay()
    {
        ulong reward = (ulong)XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.rewardDaily].Value;
        // Reading IsDailyReward grants the reward on the first read of the day and returns false
        // after that. Saving yesterday's date under the hashed key makes the next read a new day,
        // which pays the reward a second time.
        Assert.True(PDataBase.IsDailyReward);
        Assert.False(PDataBase.IsDailyReward);

        ES2.Save(DateTime.Now.AddDays(-1).ToString("yyyyMMdd"), SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_dailyReward"));
        Restart();
        Assert.True(PDataBase.IsDailyReward);
        Assert.Equal(2 * reward, PDataBase.wealth[1].Value);
    }
}
