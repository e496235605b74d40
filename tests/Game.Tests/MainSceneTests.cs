/*
 * Checks the title scene: the mode buttons, the daily reward popup and saved volume sliders, and
 * the name popup opened fresh or from settings. LoadMain loads the scene, and OpenName clicks
 * puName and steps one frame before finding the popup.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class MainSceneTests : GameTest
{
    static Scene_main LoadMain()
    {
        return Load(UIManager.Scene.main).GetComponent<Scene_main>();
    }

    static UI_puName OpenName(Scene_main main)
    {
        Click(main, "puName");
        EngineHost.Step();
        return Find<UI_puName>("Panel_puName");
    }

    [Fact]
    public void ModeButtonsOpenNameUntilPrologueClearedThenDownload()
    {
        // Before the prologue is cleared, each mode button opens the name popup, which ClosePu(1)
        // closes, and the scene stays main.
        Scene_main main = LoadMain();
        foreach (string mode in new[] { "album", "lobby", "ingame" })
        {
            Click(main, mode);
            Assert.True(UIManager.IsPuContains("Panel_puName"));
            UIManager.ClosePu(1);
        }
        Assert.Equal(Enums.StartType.렌탈샵방문, Scene_main.startType);
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);

        // With the prologue cleared, album pushes the download scene on top of main, so two scenes
        // are stacked.
        PDataBase.IsClearProlog = true;
        Click(main, "album");
        Assert.Equal(Enums.StartType.앨범, Scene_main.startType);
        Assert.Equal("download", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(2, BCSceneManager.Instance.SceneCount());
    }

    [Fact]
    public void DailyRewardOncePerDayAndVolumesSurviveRestart()
    {
        Scene_main main = LoadMain();
        // The first load of the day shows the daily popup and pays 10 cash.
        Assert.True(Find("Panel_puDaily").activeSelf);
        Assert.Equal("꾸준히 오네...", Find<UILabel>("lbl").text);
        Assert.Equal(10UL, PDataBase.wealth[(int)WealthInfo.Type.cash].Value);
        main.sliderOption[0].value = 0.25f;
        main.sliderOption[2].value = 0f;
        EngineHost.Step();

        // After Reset and Restart the popup is gone and cash stays 10. Sliders 0 and 2 keep 0.25
        // and 0, and the untouched middle one reads 1.
        EngineHost.Reset();
        Restart();
        GameScenes.CreateUIRoot();
        main = LoadMain();
        Assert.False(Find("Panel_puDaily").activeSelf);
        Assert.Equal(10UL, PDataBase.wealth[(int)WealthInfo.Type.cash].Value);
        Assert.Equal(new[] { 0.25f, 1f, 0f }, System.Array.ConvertAll(main.sliderOption, s => s.value));
    }

    [Fact]
    public void NameEntryNeedsBothPartsThenSavesAndStartsDownload()
    {
        UI_puName pu = OpenName(LoadMain());
        // With only the first part filled, ok shows the text30 toast and stays on main. Filling
        // both parts starts download, and the name is saved as one full name.
        pu.myname[0].value = "김";
        Click(pu, "ok");
        EngineHost.Run(1.5f);
        Click(pu, "ok");
        EngineHost.Run(1f);
        Assert.Equal(Localization.Get("text30"), UIFramework.Instance.lblToast.text);
        Assert.True(UIFramework.Instance.lblToast.gameObject.activeSelf);
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);

        pu.myname[1].value = "하나";
        Click(pu, "ok");
        Assert.Equal("download", BCSceneManager.Instance.CurrentSceneName);
        Restart();
        Assert.Equal("김하나", PData.FullName);
    }

    [Fact]
    public void NameFromSettingsRefreshesTheSettingLabelAndCloses()
    {
        PDataBase.SetName("이", "봄");
        Scene_main main = LoadMain();
        Click(UIManager.Instance, "puSetting");
        Click(main, "puSetting");
        // The setting label shows the saved name, and the popup opens with its two parts filled
        // in.
        Assert.Equal("이봄", Find<UILabel>("name").text);

        UI_puName pu = OpenName(main);
        Assert.Equal("이봄", pu.myname[0].value + pu.myname[1].value);
        pu.myname[0].value = "박";
        pu.myname[1].value = "여름";
        // ok with a new name updates the setting label and closes the popup without leaving main.
        Click(pu, "ok");
        Assert.Equal("박여름", Find<UILabel>("name").text);
        Assert.False(pu.gameObject.activeSelf);
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
    }
}
