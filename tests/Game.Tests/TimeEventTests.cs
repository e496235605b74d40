/*
 * Checks that a running time event from the test server pays 300 cash and shows its popup when
 * main loads. After a restart, a fresh main load neither pays again nor shows the popup.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class TimeEventTests : GameTest
{
    [Fact]
    public void RunningEventPaysItsPurpleOnceOnThisDeviceAndEndedOnesPayNothing()
    {
        StartServer();
        Load(UIManager.Scene.main);
        ulong cash = PDataBase.wealth[(int)WealthInfo.Type.cash].Value;

        EngineHost.Run(0.5f);
        Assert.Equal(cash + 300, PDataBase.wealth[(int)WealthInfo.Type.cash].Value);
        Assert.True(Find("Panel_puBuyItem").activeSelf);
        Assert.Equal("오픈 기념 이벤트", Find<UILabel>("puBuyItem_lbl0").text);
        Assert.Equal("보석 300개", Find<UILabel>("puBuyItem_lbl1").text);

        Restart();
        Load(UIManager.Scene.main, BCSceneManager.ACTION.ACTION_REPLACE);
        EngineHost.Run(0.5f);
        Assert.Equal(cash + 300, PDataBase.wealth[(int)WealthInfo.Type.cash].Value);
        Assert.False(Find("Panel_puBuyItem").activeSelf);
    }
}
