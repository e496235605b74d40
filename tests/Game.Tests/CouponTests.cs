/*
 * Runs coupon redemption against the local test server. The paths covered are the main scene's
 * coupon input, direct checkCoupon calls from Scene_main and RewardSample, and CouponManager's
 * partner coupons. The tests check which codes pay, that each pays only once, and what the
 * server's refusals and a missing server show.
 */
using System.Collections.Generic;
using FenbeNia;
using UnityEngine;
using Xunit;

public class CouponTests : GameTest
{
    Scene_main main;

    static ulong Wealth(WealthInfo.Type type)
    {
        return PDataBase.wealth[(int)type].Value;
    }

    static string PopupText()
    {
        Assert.True(Find("Panel_popup").activeSelf);
        return Find<UILabel>("popup_lblMsg").text;
    }

    void LoadMain()
    {
        // Half a second of simulated time lets main's start-up frames and coroutines run before
        // any coupon is entered.
        StartServer();
        main = Load(UIManager.Scene.main).GetComponent<Scene_main>();
        EngineHost.Run(0.5f);
    }

    void EnterCoupon(string code)
    {
        Find<UIInput>("couponInput").value = code;
        Click(main, "coupon");
    }

    [Fact]
    public void CouponButtonPaysAValidCodeOnceAndShowsTheServersRefusals()
    {
        LoadMain();
        // With the user id deleted, the first redemption has to obtain a new one, which the assert
        // below checks.
        CouponID.Instance.DeleteBecomeUserID();
        ulong cash = Wealth(WealthInfo.Type.cash);

        EnterCoupon("WELCOME100");
        Assert.NotEqual(string.Empty, CouponID.Instance.UserID);
        Assert.Equal(cash + 500, Wealth(WealthInfo.Type.cash));
        Assert.Equal(string.Format(Localization.Get("text36"), "보석 100개"), PopupText());

        EnterCoupon("WELCOME100");
        Assert.Equal("이미 사용한 쿠폰입니다.\n", PopupText());
        EnterCoupon("NOSUCHCODE");
        Assert.Equal("존재하지 않는 쿠폰입니다.\n", PopupText());
        // Another second of frames must not pay WELCOME100 again.
        EngineHost.Run(1f);
        Assert.Equal(cash + 500, Wealth(WealthInfo.Type.cash));

        // Without any answer, the last retry reports the failure too.
        EngineHost.ServerUrl = null;
        EnterCoupon("WELCOME100");
        EngineHost.Run(1f);
        Assert.Equal("\n", PopupText());
    }

    [Fact]
    public void CheckCouponPaysEveryRewardOfTheCodeAndRewardSampleLogsThem()
    {
        LoadMain();
        RewardSample sample = new GameObject("RewardSample").AddComponent<RewardSample>();
        ulong cash = Wealth(WealthInfo.Type.cash);

        main.checkCoupon("STARTER");
        Assert.Equal(cash + 3000 + 15000, Wealth(WealthInfo.Type.cash));
        Assert.True(PDataBase.buyPkg[0]);

        // PREORDER adds 50 cash to the 18,000 from STARTER, so cash ends at its start plus 18,050.
        // It also raises DressLv[0] to 1.
        sample.checkCoupon("PREORDER");
        Assert.Contains("Log: 1 엽전을 획득했습니다.", Debug.Entries);
        Assert.Equal(cash + 18050, Wealth(WealthInfo.Type.cash));
        Assert.Equal(1, PData.DressLv[0]);
        Assert.True(Find("Panel_puPreOrder").activeSelf);
    }

    [Fact]
    public void PartnerCouponGetsAUserIdPaysCpnRewardOnceAndAnswersRefusals()
    {
        StartServer();
        List<object> answers = new List<object>();
        ulong bp = Wealth(WealthInfo.Type.BP), cash = Wealth(WealthInfo.Type.cash);

        foreach (string code in new[] { "STARTER", "STARTER", "NOSUCHCODE" })
        {
            // Each answer comes back through the callback within half a second. The first STARTER
            // gets Y, its repeat gets AUC and the unknown code gets NEC, so CpnReward is paid
            // once.
            FenbeNia.CouponManager.Instance.ChkCoupon(code, answers.Add);
            EngineHost.Run(0.5f);
        }
        Assert.NotNull(PDataBase.UserID);
        Assert.Equal(new object[] { "Y", "AUC", "NEC" }, answers);
        Assert.Equal(bp + Constants.CpnReward[0], Wealth(WealthInfo.Type.BP));
        Assert.Equal(cash + Constants.CpnReward[1], Wealth(WealthInfo.Type.cash));
    }
}
