// The story list scene: the boy's profile, his episode cards, the date and ending buttons and their popups.
using UnityEngine;

public static partial class GameScenes
{
    static void storyList(GameObject root)
    {
        // The tutorial panel prefab is built and registered under "prefab/Panel_Tutorial" each
        // time this scene is built, with one arrow for each tutorial table step whose type is not
        // 0.
        TutorialPrefab();
        Scene_storyList list = root.AddComponent<Scene_storyList>();
        list.boy = StoryBoy(root, "boy");
        GameObject profile = Add(root, "profile");
        // Four labels, profile_lbl0 to profile_lbl3, at the index in their names.
        list.profile_lbl = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            list.profile_lbl[i] = Add<UILabel>(profile, "profile_lbl" + i);
        }
        list.profile_sp = Add<UISprite>(profile, "profile_sp");
        list.profile_slider = Add<UISlider>(profile, "profile_slider");
        foreach (string button in new[] { "back", "lobby", "ingame" })
        {
            Add(root, button);
        }
        Add(root, "btnOfferwall", false);

        // One card per episode, under a parent named after its story page; pages 3, 7, 11 and 14 are the dates and the ending.
        GameObject stories = Add(root, "stories");
        // Each card sits at stories/<page>/potion4Story, e.g. stories/4/potion4Story.
        foreach (int page in new[] { 0, 1, 2, 4, 5, 6, 8, 9, 10, 12, 13 })
        {
            GameObject card = Add(Add(stories, page.ToString()), "potion4Story");
            // The collider is what lets the card's UIButton receive NGUI clicks.
            card.AddComponent<BoxCollider>();
            UI_Potion4Story potion = card.AddComponent<UI_Potion4Story>();
            potion.sp = new UISprite[6];
            // sp[0] is the card's own sprite; sp[1] to sp[5] are children named sp1 to sp5.
            potion.sp[0] = card.AddComponent<UISprite>();
            card.AddComponent<UIButton>();
            for (int i = 1; i < 6; i++)
            {
                potion.sp[i] = Add<UISprite>(card, "sp" + i);
            }
            // sp4 and sp5 start hidden, so a new card shows sp0 to sp3.
            potion.sp[4].gameObject.SetActive(false);
            potion.sp[5].gameObject.SetActive(false);
            potion.lbl = Add<UILabel>(card, "lbl");
        }

        // The date buttons (title, opened mark) and the ending button (the boy's mark), clickable once opened.
        list.potion_btn = new UIButton[4];
        // potion_btn[i] belongs to dateButtons[i]: 0 nDate1, 1 sDate, 2 nDate2, 3 puEnding.
        string[] dateButtons = { "nDate1", "sDate", "nDate2", "puEnding" };
        for (int i = 0; i < 4; i++)
        {
            GameObject btn = Add(root, dateButtons[i]);
            btn.AddComponent<UISprite>();
            list.potion_btn[i] = btn.AddComponent<UIButton>();
            btn.AddComponent<BoxCollider>().enabled = false;
            // Only the first three get a title label; puEnding gets a hidden sprite mark instead.
            if (i < 3)
            {
                Add<UILabel>(btn, "title");
                Add(btn, "mark", false);
            }
            else
            {
                Add<UISprite>(btn, "mark").gameObject.SetActive(false);
            }
        }

        GameObject favor = Content(LayerPopup(root, "Panel_puFavorCheck", "epiCnt"));
        Mask4Boy(favor);
        Add<UISlider>(favor, "favor");
        GameObject sDate = Content(LayerPopup(root, "Panel_puSDate", "puSDate_lbl"));
        Mask4Boy(sDate);
        Add(sDate, "sDate");
        LayerPopup(root, "Panel_puToast", "puToast_lbl");
        // Index 0 is the single potion price in Panel_puBuyPotion, and index 1 the date potion
        // price in Panel_puBuyPotionDate.
        list.puBuyPotion_lblPrice = new UILabel[2];
        GameObject buyPotion = Content(LayerPopup(root, "Panel_puBuyPotion"));
        list.puBuyPotion_lblPrice[0] = Add<UILabel>(buyPotion, "puBP_lblPrice");
        Add(buyPotion, "buyPotion");
        Add(Content(LayerPopup(root, "Panel_puPotionCheck")), "drink");
        GameObject buyDate = Content(LayerPopup(root, "Panel_puBuyPotionDate", "puBPD_lbl"));
        list.puBuyPotion_lblPrice[1] = Add<UILabel>(buyDate, "puBPD_lblPrice");
        Add(buyDate, "buyPotionDate");
        Add(Content(LayerPopup(root, "Panel_puPotionCheckDate", "puPCD_lbl")), "drinkDate");
        Add(Content(LayerPopup(root, "Panel_puPotionCheckSDate")), "drinkSDate");

        GameObject buyDressPu = LayerPopup(root, "Panel_puBuyDress");
        GameObject buyDress = Content(buyDressPu);
        // UI_puBuyDress sits on the popup object itself, while its labels and sprite are children
        // of the object that Content returns.
        UI_puBuyDress puBuyDress = buyDressPu.AddComponent<UI_puBuyDress>();
        // lblInfo order: 0 the dress name, 1 its price, 2 its ment.
        puBuyDress.lblInfo = new[] { Add<UILabel>(buyDress, "dressName"), Add<UILabel>(buyDress, "dressPrice"), Add<UILabel>(buyDress, "dressMent") };
        puBuyDress.sp2d = Add<UI2DSprite>(buyDress, "sp2d");
        Add(buyDress, "gift");
        GameObject dressCheck = Content(LayerPopup(root, "Panel_puDressCheck", "puDC_lbl"));
        Add<UI2DSprite>(dressCheck, "puDC_sp2d");
        Add(dressCheck, "onBoy");
        GameObject ending = Content(LayerPopup(root, "Panel_puEnding"));
        Mask4Boy(ending);
        Add(ending, "ending");
        GameObject review = Content(LayerPopup(root, "Panel_puReview"));
        Cat(review, "cat4Pu");
        Add(review, "review");

        GameObject share = Content(LayerPopup(root, "Panel_snsShare", "snsShareMent"));
        Add(share, "shareTW");
        // The share popup's boy is kept on list as boySNS and starts hidden.
        list.boySNS = StoryBoy(share, "boySNS");
        list.boySNS.gameObject.SetActive(false);
        ChargePopup(root);
    }

    /// <summary>
    /// The boy's framed portrait in a popup, with its line.
    /// </summary>
    static void Mask4Boy(GameObject parent)
    {
        // Used by the favor check, special date and ending popups, each getting a mask4Boy holding
        // a boy named "boy" and a ment label.
        GameObject go = Add(parent, "mask4Boy");
        go.AddComponent<UI2DSprite>();
        go.AddComponent<UI_Mask4Boy>();
        StoryBoy(go, "boy");
        Add<UILabel>(go, "ment");
    }
}
