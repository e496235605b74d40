// The album scene: the illustration locks and reward buttons, the profile, the boy tabs, the book's pages and popups.
using UnityEngine;

public static partial class GameScenes
{
    static void album(GameObject root)
    {
        Scene_album album = root.AddComponent<Scene_album>();
        Add(root, "back");
        GameObject tab0 = Add(root, "tab0");
        album.goLock = new GameObject[16];
        for (int i = 0; i < 16; i++)
        {
            album.goLock[i] = Add(tab0, "lock" + i);
        }
        album.goReward = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            album.goReward[i] = AlbumButton<UISprite>(tab0, "reward" + i).gameObject;
            Add<UILabel>(album.goReward[i], "lbl");
        }

        GameObject tab1 = Add(root, "tab1");
        album.profile_lbl = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            album.profile_lbl[i] = Add<UILabel>(tab1, "profile_lbl" + i);
            Add(tab1, "boy" + i);
        }
        album.profile_sp = Add<UISprite>(tab1, "profile_sp");
        album.spAlbum = new UIButton[2];
        album.ui2dAlbumPrev = AlbumPage(tab1, "pagePrev", album.spAlbum, 0);
        album.ui2dAlbumNext = AlbumPage(tab1, "pageNext", album.spAlbum, 1);
        Add<Animator>(root, "Panel_ani");

        GameObject full = Content(Popup(root, "Panel_illustFull"));
        Add<UI2DSprite>(full, "illust");
        Add(full, "closeIllust");
        GameObject mini = Content(Popup(root, "Panel_illustMini"));
        Add(mini, "frame", false);
        Add<UI2DSprite>(mini, "illustMini");
        Add(mini, "closeIllust", false);
    }

    /// <summary>
    /// One page of the book: the happy ending, the two dates, the special date and the sad ending
    /// (in the script's order), and the boy's normal ending button.
    /// </summary>
    static UIButton[] AlbumPage(GameObject parent, string name, UIButton[] spAlbum, int idx)
    {
        GameObject page = Add(parent, name);
        UIButton[] buttons = new UIButton[5];
        string[] names = { "endingHappy", "dateN0", "dateN1", "dateS", "endingSad" };
        for (int i = 0; i < 5; i++)
        {
            buttons[i] = AlbumButton<UI2DSprite>(page, names[i]);
        }
        spAlbum[idx] = AlbumButton<UISprite>(page, "endingNormal");
        return buttons;
    }

    /// <summary>
    /// A button with its sprite and a collider that the script turns on.
    /// </summary>
    static UIButton AlbumButton<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = Add(parent, name);
        go.AddComponent<T>();
        go.AddComponent<BoxCollider>().enabled = false;
        return go.AddComponent<UIButton>();
    }
}
