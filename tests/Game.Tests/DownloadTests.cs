/*
 * Follows the download scene that sits between main and the chosen mode. Entering a name downloads
 * 17 bundles and opens the prologue. With the prologue cleared, the mode picked on main opens
 * instead. With no server nothing is counted, a popup shows, and its OK returns to main.
 */
using System.Collections.Generic;
using System.Linq;
using FenbeNia;
using UnityEngine;
using Xunit;

public class DownloadTests : GameTest
{
    // Runs the download scene until it is left; returns the counts its label showed, frame by frame.
    static List<string> RunDownload()
    {
        Assert.Equal("download", BCSceneManager.Instance.CurrentSceneName);
        UILabel cnt = Find<UILabel>("lblCnt");
        List<string> counts = new List<string>();
        // The predicate runs every frame for up to 5 s of simulated time. It records the count
        // label whenever its text changes and stops once another scene is current.
        EngineHost.RunUntil(() =>
        {
            if (counts.LastOrDefault() != cnt.text)
            {
                counts.Add(cnt.text);
            }
            return BCSceneManager.Instance.CurrentSceneName != "download";
        }, 5f);
        // Blank texts are dropped, so a download that never counts gives an empty list.
        return counts.Where(c => !string.IsNullOrEmpty(c)).ToList();
    }

    [Fact]
    public void NameEntryDownloadsEveryBundleThenOpensThePrologue()
    {
        StartServer();
        Scene_main main = Load(UIManager.Scene.main).GetComponent<Scene_main>();
        Click(main, "ingame");
        UI_puName puName = Object.FindObjectOfType<UI_puName>();
        puName.myname[0].value = "김";
        puName.myname[1].value = "하나";
        Click(puName, "ok");

        Assert.Equal(Enumerable.Range(1, 17).Select(i => i + "/17"), RunDownload());
        Assert.Equal("prolog", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(17, AssetBundleManager.Instance.bundles.Count);
    }

    [Fact]
    public void ClearedPrologueOpensTheModeChosenOnMain()
    {
        StartServer();
        PDataBase.IsClearProlog = true;
        Click(Load(UIManager.Scene.main).GetComponent<Scene_main>(), "album");

        Assert.Equal("17/17", RunDownload().Last());
        Assert.Equal("album", BCSceneManager.Instance.CurrentSceneName);
        Assert.Equal(2, BCSceneManager.Instance.SceneCount());
    }

    [Fact]
    public void FailedDownloadReportsItAndGoesBackToMain()
    {
        // StartServer is not called here, so ServerUrl stays null and each WWW request fails with
        // "no network".
        PDataBase.IsClearProlog = true;
        Click(Load(UIManager.Scene.main).GetComponent<Scene_main>(), "lobby");

        Assert.Empty(RunDownload());
        Assert.Equal("download", BCSceneManager.Instance.CurrentSceneName);
        Assert.True(Find("Panel_popup").activeSelf);
        Click(UIFramework.Instance, "popupOk");
        Assert.Equal("main", BCSceneManager.Instance.CurrentSceneName);
    }
}
