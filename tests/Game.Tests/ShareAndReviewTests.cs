/*
 * Checks that one-time rewards stay one-time. The Twitter share of the bought boy dress pays 10
 * cash, and the review button opens the store page and pays 30 cash. In both cases a repeat, even
 * after Restart reloads saved data, pays nothing more.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class ShareAndReviewTests : GameTest
{
    static ulong Cash { get { return PDataBase.wealth[(int)WealthInfo.Type.cash].Value; } }

    public ShareAndReviewTests()
    {
        PDataBase.ClearTutorial(0);
    }

    static UIManager UI { get { return Find("UI Root").GetComponent<UIManager>(); } }

    [Fact]
    public void SharingTheBoughtBoyDressPaysTheShareRewardOnceEvenAfterARestart()
    {
        Scene_storyList list = Load(UIManager.Scene.storyList).GetComponent<Scene_storyList>();
        // 1000 cash covers the dress price, so the gift leads to the share popup rather than the
        // charge offer.
        PDataBase.AddWealth(1000, WealthInfo.Type.cash);
        Click(list, "sDate");
        Click(list, "gift");
        Assert.True(UIManager.IsPuName("Panel_snsShare"));
        ulong cash = Cash;

        Click(UI, "shareTW");
        Assert.Equal(cash + 10, Cash);
        Assert.True(PDataBase.isSNSShare[(int)Enums.SNSShareList.bDress_0, (int)Enums.SNSType.twitter, (int)Enums.SNSShareState.reward]);
        Assert.Equal((cash + 10).ToString("n0"), Find<UILabel>("lblWealth1").text);

        // Neither this repeat tap nor the tap after Restart may add to the 10 already paid.
        Click(UI, "shareTW");
        Restart();
        Click(UI, "shareTW");
        Assert.Equal(cash + 10, Cash);
    }

    [Fact]
    public void ReviewButtonOpensTheStoreAndPaysOnce()
    {
        // This static flag makes the story list open the review popup when it loads.
        Scene_storyList.review = true;
        Load(UIManager.Scene.storyList);
        Assert.True(UIManager.IsPuName("Panel_puReview"));

        Click(UI, "review");
        Assert.Contains(Constants.storeURL[1], EngineHost.OpenedUrls);
        Assert.True(PDataBase.IsClearReview);
        Assert.Equal(30UL, Cash);
        Assert.False(Find("Panel_puReview").activeSelf);

        Restart();
        Assert.True(PDataBase.IsClearReview);
        Click(UI, "review");
        Assert.Equal(30UL, Cash);
    }
}
