/*
 * Opens the charge popup over the lobby with the first tutorial cleared, then checks paying cash
 * for BP and how owned items are marked.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class ChargeTests : GameTest
{
    static UI_puCharge Open()
    {
        PDataBase.ClearTutorial(0);
        Load(UIManager.Scene.lobby);
        UIManager.OpenChargePu(null);
        EngineHost.Step();
        return Object.FindObjectOfType<UI_puCharge>();
    }

    [Fact]
    public void ChargeRowIsPaidInCashAndAddsItsBPAndTooLittleCashChargesNothing()
    {
        // With 15 cash the test expects charge1 to be refused with text35 and nothing taken.
        // charge0 costs 10 cash, leaving 5, and adds 1,000 BP to wealth[0].
        PDataBase.AddWealth(15, WealthInfo.Type.cash);
        UI_puCharge charge = Open();
        Click(charge, "charge1");
        Assert.Equal(Localization.Get("text35"), UIFramework.Instance.lblPopupMsg.text);
        Assert.Equal(15UL, PDataBase.wealth[1].Value);
        Assert.Equal(0UL, PDataBase.wealth[0].Value);

        Click(charge, "charge0");
        Assert.Equal(5UL, PDataBase.wealth[1].Value);
        Assert.Equal(1000UL, PDataBase.wealth[0].Value);
        Assert.Equal("1,000" + Localization.Get("text37"), UIFramework.Instance.lblPopupMsg.text);
        Assert.Equal("1,000", Find<UILabel>("lblWealth0").text);

        Click(UIManager.Instance, "closePuCharge");
        Assert.False(Find("Panel_puCharge").activeSelf);
        Assert.False(UIManager.isClickBtn);
    }

    [Fact]
    public void BoughtPackagesAndWingShowAsOwned()
    {
        // Package 2 is bought and the wing made wearable. Each owned row shows its first child and
        // hides its second, while the unbought Pkg1 keeps its first child hidden.
        PDataBase.BuyInappPackage(2);
        PData.WingState = Enums.ItemState.wearable;
        Open();
        Assert.Equal(XMLTable.StringTable.GetMent(Enums.StringTableType.chargePuWing, 1), Find<UILabel>("lblWing").text);
        foreach (string owned in new[] { "Pkg2", "Wing" })
        {
            Assert.True(Find("puChargeTab0" + owned).transform.GetChild(0).gameObject.activeSelf);
            Assert.False(Find("puChargeTab0" + owned).transform.GetChild(1).gameObject.activeSelf);
        }
        Assert.False(Find("puChargeTab0Pkg1").transform.GetChild(0).gameObject.activeSelf);
    }
}
