/*
 * Drives the album scene through its buttons. One test completes a single reward column and claims
 * it, then checks that the constant cash reward is paid and that the button stays off after player
 * data is reloaded from the saves. The other test opens an ending and records an SNS share. It
 * then checks that the boy tab animates and unlocks that boy's entries, that the illustrations
 * open and close, and that replaying the ending runs a story scene which returns to the album.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class AlbumTests : GameTest
{
    static Scene_album Open()
    {
        Load(UIManager.Scene.main);
        return Load(UIManager.Scene.album).GetComponent<Scene_album>();
    }

    [Fact]
    public void OnlyACompleteColumnsRewardIsPaidAndOnlyOnce()
    {
        // With these five potions at level 3 the test expects column 1 to count as complete and
        // column 0 not. So lock1 is hidden and only reward1's collider is enabled.
        foreach (int i in new[] { 0, 1, 5, 9, 13 })
        {
            PData.potion[i].Lv = 3;
        }
        Scene_album album = Open();
        ulong cash = PDataBase.wealth[1].Value;
        Assert.False(Find("lock1").activeSelf);
        Assert.False(Find<BoxCollider>("reward0").enabled);
        Assert.True(Find<BoxCollider>("reward1").enabled);

        Click(album, "reward1");
        Assert.Equal(cash + (ulong)XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.rewardAlbum].Value, PDataBase.wealth[1].Value);
        Assert.False(Find<BoxCollider>("reward1").enabled);
        // Restart rebuilds PData from the saves, and ACTION_REPLACE reloads the album in place. A
        // still-disabled reward1 showing the claimed sprite therefore shows that the claim was
        // saved.
        Restart();
        Load(UIManager.Scene.album, BCSceneManager.ACTION.ACTION_REPLACE);
        Assert.False(Find<BoxCollider>("reward1").enabled);
        Assert.Equal("btn_p12_3", Find<UIButton>("reward1").normalSprite);
    }

    [Fact]
    public void BoyTabTurnsToThatBoysPageWhoseIllustrationsOpenAndWhoseEndingReplaysAsAStory()
    {
        PDataBase.OpenEnding(Enums.ChrList.천양환, Enums.EndingType.sad);
        PDataBase.ShareSNS(Enums.SNSShareList.nDate_1_0, Enums.SNSType.twitter, Enums.SNSShareState.show);
        Scene_album album = Open();
        Assert.False(album.ui2dAlbumNext[4].GetComponent<BoxCollider>().enabled);

        Click(album, "boy1");
        Assert.Equal("albumAnimation", Find<Animator>("Panel_ani").played[0]);
        Assert.True(album.ui2dAlbumNext[4].GetComponent<BoxCollider>().enabled);
        Assert.Equal("date1_2", album.ui2dAlbumNext[1].normalSprite2D.name);
        Assert.False(album.ui2dAlbumNext[2].GetComponent<BoxCollider>().enabled);
        Assert.Equal(Localization.Get("text6") + XMLTableManager.boyTable[1].name, album.profile_lbl[0].text);

        Click(album, "dateN0");
        Assert.Equal("illust_mini_3", Find<UI2DSprite>("illustMini").sprite2D.name);
        Click(album, "closeIllust");
        Click(album, "dateS");
        Assert.Equal("illust_full_4", Find<UI2DSprite>("illust").sprite2D.name);
        Click(album, "closeIllust");
        Assert.False(Find("Panel_illustFull").activeSelf);

        Click(album, "endingSad");
        // One frame lets the ending's story scene load before FindObjectOfType looks for it.
        EngineHost.Step();
        Scene_story story = Object.FindObjectOfType<Scene_story>();
        Click(story, "closeCover");
        EngineHost.Run(3f);
        Assert.Equal("드디어 이 날이 왔어.", story.lblLine.text);
        for (int i = 0; i < 5; i++)
        {
            Click(story, "next");
            EngineHost.Run(1.5f);
        }
        EngineHost.Run(4f);
        Assert.True(Find("Panel_illustFull").activeSelf);
        Click(story, "closeIllust");
        EngineHost.Step();
        Assert.Equal("album", BCSceneManager.Instance.CurrentSceneName);
    }
}
