// The story scene: background, speakers, cover, dialog box, choices, effect layers and popups; the heroine and boy builders.
using UnityEngine;

public static partial class GameScenes
{
    static void story(GameObject root)
    {
        // Scene_story gets its references from this builder: only the objects assigned to story
        // fields below can be reached through it, and the rest are found only by their names.
        Scene_story story = root.AddComponent<Scene_story>();
        Add(root, "Camera");
        story.sp2dScene = Add<UI2DSprite>(root, "sp2dScene");
        // Add returns the new child, so nested calls build a chain of objects, here bgCut holding
        // cut, and cut then gets its sprite, its alpha tween and a sign child.
        GameObject cut = Add(Add(root, "bgCut"), "cut", false);
        cut.AddComponent<UI2DSprite>();
        cut.AddComponent<TweenAlpha>();
        Add(cut, "sign", false);
        Add(Add(root, "bgIllustMini"), "illustMiniBg", false);
        Add(Add(root, "bgIllustFull"), "illustFull", false).AddComponent<UI2DSprite>();
        // Each effect layer gets one child named after it plus "On", e.g. "flashback" holds
        // "flashbackOn".
        foreach (string layer in new[] { "flashback", "goBooster", "camera", "favorBuff" })
        {
            Add(Add(root, layer), layer + "On", false);
        }

        GameObject chr = Add(root, "chr");
        story.player = StoryPlayer(chr, "player4Story");
        story.boy = StoryBoy(chr, "boy4Story");
        story.cat = Cat(chr, "cat4Story");
        story.cat.gameObject.SetActive(false);
        // Element 1 is created as a child of element 0's object, so the array starts with null and
        // is filled on the next line once element 0 exists.
        story.sp2dExtra = new UI2DSprite[] { Add<UI2DSprite>(chr, "sp2dExtra0"), null };
        story.sp2dExtra[1] = Add<UI2DSprite>(story.sp2dExtra[0].gameObject, "sp2dExtra1");
        // Deactivating sp2dExtra0 also hides sp2dExtra1, since it is its child.
        story.sp2dExtra[0].gameObject.SetActive(false);
        story.particleWolf = Add(chr, "particleWolf", false);
        // goChr starts on the heroine's object, the same one story.player holds.
        story.goChr = story.player.gameObject;
        story.ac4AppearAni = new AnimationCurve();

        GameObject top = Add(root, "top");
        Add(top, "back");
        Add(top, "skip");
        GameObject bot = Add(root, "bot");
        Add(bot, "next");
        story.lblName = Add<UILabel>(bot, "lblName");
        story.lblLine = Add<UILabel>(bot, "lblLine");

        story.aniChoice = Add<Animator>(root, "question");
        GameObject question = story.aniChoice.gameObject;
        // Labels are indexed like their buttons: button choice1 holds lblChoice1 at lblChoice[1].
        story.lblChoice = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Add(question, "choice" + i);
            button.AddComponent<UISprite>();
            button.AddComponent<UIButton>();
            button.AddComponent<AnimatedAlpha>();
            story.lblChoice[i] = Add<UILabel>(button, "lblChoice" + i);
        }
        Add(question, "pageBuyHint");
        Add<UILabel>(Add(Add(question, "ContainerChoiceFavor"), "favor", false), "lblFavor");
        Add<UISprite>(Add(question, "ContainerChoiceBuff"), "buff").gameObject.SetActive(false);

        GameObject cover = Add(root, "Panel_cover");
        Add<UI2DSprite>(cover, "sp2dCover");
        Add<UILabel>(cover, "lblTitle");
        Add<UI2DSprite>(cover, "sp2dRibbon");
        Add<UILabel>(cover, "lblSubtitle");
        Add(cover, "closeCover");

        GameObject hint = Content(LayerPopup(root, "Panel_buyHint"));
        // The hint boy is built with the full StoryBoy layout but is not kept on story, so it is
        // reached only by its name "boy4Hint".
        StoryBoy(hint, "boy4Hint");
        Add<UILabel>(hint, "lblHint").gameObject.AddComponent<SetString>();
        Add(hint, "buyHint");

        GameObject iab = Content(Popup(root, "Panel_IAB"));
        // The index order is fixed by the lines below: [0] item gets the purchase controls, [1]
        // itemBought gets closeItem0, [2] catView gets a cat, and [3] catAni gets no children
        // here.
        story.IABPu_go = new GameObject[] { Add(iab, "item"), Add(iab, "itemBought", false), Add(iab, "catView"), Add(iab, "catAni", false) };
        Add<UI2DSprite>(story.IABPu_go[0], "puIAB_sp2dItem");
        Add<UILabel>(story.IABPu_go[0], "puIAB_lblItem");
        Add<UILabel>(story.IABPu_go[0], "puIAB_lblMent");
        GameObject buy = Add(story.IABPu_go[0], "buyItem");
        Add<UILabel>(buy, "puIAB_lblC0");
        Add(buy, "puIAB_price");
        Add<UILabel>(Add(story.IABPu_go[0], "closeItem1"), "puIAB_lblC1");
        Add(story.IABPu_go[1], "closeItem0");
        Cat(story.IABPu_go[2], "cat4Pu");

        GameObject mini = Content(Popup(root, "Panel_illustMini"));
        Add<UI2DSprite>(mini, "illustMini");
        // illustMini_go[1] is the parent of the mini popup's close and share buttons.
        story.illustMini_go = new GameObject[] { Add(mini, "illustMiniTitle", false), Add(mini, "illustMiniButtons", false) };
        Add(story.illustMini_go[1], "closeIllust");
        Add(story.illustMini_go[1], "shareTW");

        GameObject full = Content(Popup(root, "Panel_illustFull"));
        Add<UI2DSprite>(full, "illustFullImg");
        // The full popup's buttons share the names closeIllust and shareTW with the mini popup's
        // buttons.
        Add(full, "closeIllust");
        Add(full, "shareTW");

        GameObject favor = Content(Popup(root, "Panel_puFavor", "puFavor_lbl0", "puFavor_lbl1"));
        // The framed boy is built like Mask4Boy in the story list, but with the boy named boy4Pu
        // and no ment label.
        GameObject mask = Add(favor, "mask4Boy");
        mask.AddComponent<UI2DSprite>();
        mask.AddComponent<UI_Mask4Boy>();
        StoryBoy(mask, "boy4Pu");
        Add(favor, "closePuFavor");
        ChargePopup(root);
    }

    /// <summary>
    /// The heroine as the story shows her: face sprites, hair, accessories, body and speech bubble.
    /// </summary>
    static UI_Player StoryPlayer(GameObject parent, string name)
    {
        UI_Player player = Add<UI_Player>(parent, name);
        GameObject go = player.gameObject;
        // Eight face sprites, sp0 to sp7, kept in that order in player.sp.
        player.sp = new UISprite[8];
        for (int i = 0; i < 8; i++)
        {
            player.sp[i] = Add<UISprite>(go, "sp" + i);
        }
        // Index order counts: sp2d[0] is hair0 and sp2d[1] hair1; sp2dAcc[0] is the tiara and
        // sp2dAcc[1] the staff.
        player.sp2d = new UI2DSprite[] { Add<UI2DSprite>(go, "hair0"), Add<UI2DSprite>(go, "hair1") };
        player.sp2dAcc = new UI2DSprite[] { Add<UI2DSprite>(go, "tiara"), Add<UI2DSprite>(go, "staff") };
        player.sp2dBody = Add<UI2DSprite>(go, "body");
        // The speech bubble holds one label, lbl.
        player.ment = Add(go, "ment", false);
        Add<UILabel>(player.ment, "lbl");
        return player;
    }

    /// <summary>
    /// A boy: body, face, closed eyes, hair, eyebrows, ears and accessory.
    /// </summary>
    static UI_Boy StoryBoy(GameObject parent, string name)
    {
        UI_Boy boy = Add<UI_Boy>(parent, name);
        // Seven sprites named sp2d0 to sp2d6, each stored at the index in its name.
        boy.sp2d = new UI2DSprite[7];
        for (int i = 0; i < 7; i++)
        {
            boy.sp2d[i] = Add<UI2DSprite>(boy.gameObject, "sp2d" + i);
        }
        // Only index 6 is hidden, so a new boy shows six of his seven sprites.
        boy.sp2d[6].gameObject.SetActive(false);
        return boy;
    }
}
