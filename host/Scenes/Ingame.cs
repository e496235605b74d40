// The in-game scene: the heroine, the cat, the tap area, the boosters, the shop tabs, the event effects and the popups.
using System.Collections;
using UnityEngine;

public static partial class GameScenes
{
    static void ingame(GameObject root)
    {
        // Built asleep and woken at the end, as a loaded scene wakes with every reference in place.
        root.SetActive(false);
        // The script goes onto the still inactive root, so it does not wake until every field
        // below has been set.
        Scene_ingame s = root.AddComponent<Scene_ingame>();
        // Both prefabs are registered before the scene is built, so they can be looked up as soon
        // as the root is woken.
        TutorialPrefab();
        IngameShopPotionPrefab();

        GameObject top = Add(root, "top");
        UI_Top uiTop = top.AddComponent<UI_Top>();
        uiTop.sp = Add<UISprite>(top, "spPotion");
        // lblInfo is ordered level, name, grade.
        uiTop.lblInfo = new UILabel[] { Add<UILabel>(top, "lblLv"), Add<UILabel>(top, "lblName"), Add<UILabel>(top, "lblGrade") };

        // Background: six sprites for each booster kind, shown once bought; the cat shelf.
        GameObject bg = Add(root, "bg");
        // There are five booster kinds with six slots each, 30 objects in all, named by kind and
        // slot: kind 2, slot 5 is "booster2_5".
        GameObject[][] boosters = new GameObject[5][];
        for (int i = 0; i < 5; i++)
        {
            boosters[i] = new GameObject[6];
            for (int k = 0; k < 6; k++)
            {
                boosters[i][k] = Add(bg, "booster" + i + "_" + k);
                GameObject sp = Add<UISprite>(boosters[i][k], "sp").gameObject;
                // The sprite's tweens start switched off and run only when enabled.
                sp.AddComponent<TweenPosition>().enabled = false;
                sp.AddComponent<TweenScale>().enabled = false;
            }
        }
        // Each row of the jagged array goes to its own field, so goBooster3 holds the six objects
        // "booster3_0" to "booster3_5".
        s.goBooster0 = boosters[0];
        s.goBooster1 = boosters[1];
        s.goBooster2 = boosters[2];
        s.goBooster3 = boosters[3];
        s.goBooster4 = boosters[4];
        Add<UI2DSprite>(bg, "spCatShelf");
        Add(Add(root, "goWhite"), "white", false);

        // The tap area: each tap leaves a short particle on it (an asset, like a prefab, not a scene object).
        UIWidget touch = Add<UIWidget>(root, "touch");
        // The tap area is a widget sized 720 by 1280.
        touch.width = 720;
        touch.height = 1280;
        // This object has no parent, so it is not part of the scene tree. It is registered under
        // "particle/touch" and the same object is kept in s.particleTouch.
        GameObject particle = new GameObject("particleTouch");
        particle.AddComponent<OneShotParticle>();
        EngineHost.RegisterPrefab("particle/touch", particle);
        s.particleTouch = particle;

        GameObject chr = Add(root, "chr");
        s.player = StoryPlayer(chr, "player");
        // The wing is added inactive under the player.
        s.player.sp2dWing = Add(s.player.gameObject, "wing", false);
        // The player's bubble is shown from the start.
        s.player.ment.SetActive(true);
        s.player.gameObject.AddComponent<Animator>();
        s.cat = Cat(chr, "cat4Ingame");
        // criCat is a child of the cat's own object, so it moves and hides with the cat.
        s.criCat = Add<ResetToBeginningComponents>(s.cat.gameObject, "criCat").gameObject;
        s.catpawParent = Add(chr, "catpaw");
        // Nine paw sprites, "catpaw0" to "catpaw8", start hidden under the shared parent.
        for (int i = 0; i < 9; i++)
        {
            Add<UISprite>(s.catpawParent, "catpaw" + i).gameObject.SetActive(false);
        }
        s.trCriParent = Add(chr, "cri").transform;
        // cri0 carries both the reset component and a scale tween.
        Add<ResetToBeginningComponents>(s.trCriParent.gameObject, "cri0").gameObject.AddComponent<TweenScale>();
        // The three particle objects start inactive.
        s.particleDrink = Add(chr, "particleDrink", false);
        s.particleBall = Add(chr, "particleBall", false);
        s.particleDress = Add(chr, "particleDress", false);

        GameObject ballBP = Add(root, "ballBP");
        s.lblBallBP = Add<UILabel>(ballBP, "lblBallBP");
        // The end spot sits under the ball counter.
        s.trAphroditeEndPos = Add(ballBP, "aphroditeEnd").transform;

        // Events: fever banner, background and countdown; Aphrodite's background and the spot to catch.
        s.goFeverBanner = Add(root, "feverBanner", false);
        s.goFeverBg = Add<UIWidget>(root, "feverBg").gameObject;
        // The tween is added and disabled while the background is still active, and only then is
        // the background hidden. Adding the tween to an already inactive object would also work,
        // but this keeps the same order as the other event parts.
        s.goFeverBg.AddComponent<TweenAlpha>().enabled = false;
        s.goFeverBg.SetActive(false);
        // The label sits under an inactive "feverTime" parent, so it stays unseen even though it
        // is active itself.
        s.lblFeverTime = Add<UILabel>(Add(root, "feverTime", false), "lblFeverTime");
        UIWidget aphroditeBg = Add<UIWidget>(root, "goAphroditeBg");
        // The widget starts fully transparent and its tween starts from 0, so the fade begins from
        // invisible with no jump.
        aphroditeBg.alpha = 0f;
        TweenAlpha fadeBg = aphroditeBg.gameObject.AddComponent<TweenAlpha>();
        fadeBg.from = 0f;
        fadeBg.enabled = false;
        s.goAphrodite = Add<UISprite>(root, "aphrodite").gameObject;
        s.goAphrodite.AddComponent<TweenAlpha>().enabled = false;
        Add(s.goAphrodite, "hint", false);
        // The catch spot, its disabled tween and its inactive hint are all built first, then the
        // whole spot is hidden.
        s.goAphrodite.SetActive(false);
        // The curve has no keys.
        s.acAphrodite = new AnimationCurve();
        s.puToast = Add(root, "toast", false);
        Add<UILabel>(s.puToast, "lbl");

        // The menu: potions shelf, album, lobby, the wing, the buff timers and accessory switches.
        GameObject menuParent = Add<Animator>(root, "menuParent").gameObject;
        // The menu Animator starts disabled.
        menuParent.GetComponent<Animator>().enabled = false;
        s.goMenu = Add(menuParent, "menu");
        s.goMenu.AddComponent<TweenRotation>().enabled = false;
        s.goMenu.AddComponent<TweenAlpha>().enabled = false;
        foreach (string button in new[] { "shelves", "album", "lobby", "puPkgAll" })
        {
            Add(s.goMenu, button);
        }
        Add<UILabel>(Add(s.goMenu, "btnWing"), "lbl");
        Add(s.goMenu, "btnOfferwall", false);
        s.goExclamation = Add(s.goMenu, "exclamation", false);
        // Both arrays hold four slots. Slots 0 and 1 are the menu timers filled just below, and
        // slots 2 and 3 are the buff video buttons filled in the special-items loop further down.
        s.spTimer = new UISprite[4];
        s.lblTimer = new UILabel[4];
        for (int i = 0; i < 2; i++)
        {
            s.spTimer[i] = Add<UISprite>(s.goMenu, "timer" + i);
            s.spTimer[i].gameObject.AddComponent<UIButton>();
            s.lblTimer[i] = Add<UILabel>(s.spTimer[i].gameObject, "lblTimer");
        }
        s.goAccToggle = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            s.goAccToggle[i] = Add<UISprite>(s.goMenu, "accToggle" + i).gameObject;
            s.goAccToggle[i].AddComponent<UIButton>();
        }

        // The bottom bar: show/hide, what a tap and the cat bring, the main tabs (group 1) and their pages.
        GameObject bot = Add(root, "bot");
        // The bar's position tween targets (0, -348, 0) and stays disabled until played.
        TweenPosition slideIn = bot.AddComponent<TweenPosition>();
        slideIn.to = new Vector3(0f, -348f, 0f);
        slideIn.enabled = false;
        Add(bot, "showhide").AddComponent<BoxCollider>();
        Add(bot, "back");
        // Each tap label array holds a single label.
        s.lblGetBP0 = new UILabel[] { Add<UILabel>(bot, "lblGetBP0") };
        s.lblGetBP1 = new UILabel[] { Add<UILabel>(bot, "lblGetBP1") };
        // Five main tabs in toggle group 1, and the first one starts selected.
        s.tgTabMain = Tabs(Add(bot, "tabs"), 5, 1);
        s.tgTabMain[0].value = true;

        GameObject booster = Add(bot, "booster");
        GameObject catPaw = Add(bot, "catPaw");
        GameObject accessory = Add(bot, "accessory");
        // Booster arrows fill indices 0 to 4 and cat-paw arrows fill 5 to 9, so cat-paw sub type 2
        // lands at index 7. The three accessory rows are built but their arrows are not kept.
        s.goBtnAni = new GameObject[10];
        for (int i = 0; i < 5; i++)
        {
            s.goBtnAni[i] = ShopUpgradeItem(booster, i, Enums.UpgradeMainType.booster);
            s.goBtnAni[5 + i] = ShopUpgradeItem(catPaw, i, Enums.UpgradeMainType.catPaw);
        }
        for (int i = 0; i < 3; i++)
        {
            ShopUpgradeItem(accessory, i, Enums.UpgradeMainType.accessory);
        }

        // Potions: one grid per style (group 2 tabs), filled from the prefab when its tab opens.
        GameObject potion = Add(bot, "potion");
        // The potion tabs use group 2 so they do not switch off the main tabs. Their toggles are
        // not stored.
        Tabs(Add(potion, "tabs"), 4, 2);
        s.potionParent = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each style gets a "Content0".."Content3" object with an empty grid under it.
            s.potionParent[i] = Add(potion, "Content" + i);
            Add<UIGrid>(s.potionParent[i], "grid");
        }

        // Specials (group 3 tabs): bells and packages, buffs, bundles and the wing; each item named after its row.
        GameObject special = Add(bot, "special");
        // The special tabs use group 3.
        Tabs(Add(special, "tabs"), 4, 3);
        Add(special, "closeSpecial");
        s.specialTabTip = Add<UILabel>(special, "tip");
        // Name and description have seven slots, for items 1 to 7 at i - 1. Price has eight: slot
        // 0 is the video item and slots 1 to 7 are items 1 to 7. Button labels have four: slot 0
        // is the video item and slots 1 to 3 are items 1 to 3.
        s.specialTabName = new UILabel[7];
        s.specialTabDesc = new UILabel[7];
        s.specialTabPrice = new UILabel[8];
        s.specialTablblBtn = new UILabel[4];
        GameObject items = Add(special, "items");
        GameObject video = Add(items, "0");
        s.specialTabPriceSale = new UILabel[] { Add<UILabel>(video, "salePrice") };
        // The video item's button is named after its SKU, and its price label fills
        // specialTabPrice[0].
        s.specialTablblBtn[0] = SpecialItemButton(video, "hero_catfoot3", out s.specialTabPrice[0]);
        foreach (int i in new[] { 1, 2, 3, 4, 5, 6, 7, 13, 14 })
        {
            GameObject item = Add(items, i.ToString());
            UILabel price;
            UILabel lbl = SpecialItemButton(item, "puBuyItem", out price);
            // Items 13 and 14 are built but none of their labels is stored. For example, item 5
            // fills specialTabName[4], specialTabDesc[4] and specialTabPrice[5], and leaves
            // specialTablblBtn as it is.
            if (i <= 7)
            {
                s.specialTabName[i - 1] = Add<UILabel>(item, "name");
                s.specialTabDesc[i - 1] = Add<UILabel>(item, "desc");
                s.specialTabPrice[i] = price;
            }
            if (i <= 3)
            {
                s.specialTablblBtn[i] = lbl;
            }
        }
        // Starting at 2 fills the last two timer slots, which the menu loop left empty.
        for (int i = 2; i < 4; i++)
        {
            // The buffs' video buttons, locked while their buff runs.
            s.spTimer[i] = Add<UISprite>(items, "videoBuff" + i);
            s.spTimer[i].gameObject.AddComponent<UIButton>();
            s.spTimer[i].gameObject.AddComponent<BoxCollider>();
            Add<UISprite>(s.spTimer[i].gameObject, "pricetag");
            s.lblTimer[i] = Add<UILabel>(s.spTimer[i].gameObject, "lbl");
            Add(s.spTimer[i].gameObject, "icon");
        }
        // Package i's buy button is named after PackageSku[i], so pkg3 gets the confession SKU.
        s.pkg = new UI_Package[4];
        for (int i = 0; i < 4; i++)
        {
            s.pkg[i] = Add<UI_Package>(items, "pkg" + i);
            GameObject buy = Add(s.pkg[i].gameObject, PackageSku[i].ToString());
            buy.AddComponent<BoxCollider>();
            buy.AddComponent<UIButton>();
            Add(buy, "price");
            Add(buy, "lbl");
            Add(buy, "bought", false);
        }
        GameObject table = Add<UITable>(items, "wingTable").gameObject;
        s.specialTabGoWing = Add<UIWidget>(table, "wing").gameObject;
        // The order is booster, catPaw, potion, accessory, special. This differs from the order
        // the pages were created in, where accessory comes before potion.
        s.sv = new UIScrollView[] { booster.AddComponent<UIScrollView>(), catPaw.AddComponent<UIScrollView>(), potion.AddComponent<UIScrollView>(), accessory.AddComponent<UIScrollView>(), special.AddComponent<UIScrollView>() };

        // Popups.
        GameObject intendBuff = Add(root, "Panel_puIntendBuff");
        // Unlike Popup, this panel stays active and only its content starts inactive.
        Add(Add(intendBuff, "content", false), "goBuffTab");
        LayerPopup(root, "Panel_feverAD");
        LayerPopup(root, "Panel_puWing");
        // These popups share the builder with the lobby.
        ChargePopup(root);

        GameObject share = Content(LayerPopup(root, "Panel_puPotionShare", "puPotionShare_lblDesc"));
        Add<UISprite>(share, "puPotionShare_spPotion");
        Add(share, "drink");
        Add(share, "shareTW");

        // The four labels sit under the content in the order name, grade, level, description.
        GameObject puPotion = Content(LayerPopup(root, "Panel_puPotion", "puPotion_lblName", "puPotion_lblGrade", "puPotion_lblLv", "puPotion_lblDesc"));
        Add<UISprite>(puPotion, "puPotion_spPotion");
        // The level badge, the up mark and the sign are kept. The up mark starts hidden.
        s.puPotion_goLv = Add<UISprite>(puPotion, "lv").gameObject;
        s.puPotion_goUp = Add(puPotion, "up", false);
        s.puPotion_goSign = Add<UISprite>(puPotion, "sign");
        Add(puPotion, "drink");

        // Quest and story use Popup rather than LayerPopup, so their content gets no PrinotoLayer.
        GameObject quest = Content(Popup(root, "Panel_puQuest"));
        s.puQuest_lblInfo = new UILabel[] { Add<UILabel>(quest, "info"), Add<UILabel>(quest, "reward") };
        // Index 0 is the quest-start picture and index 1 the quest-clear picture.
        s.puQuest_sp = new Sprite[] { Resources.Load<Sprite>("image/quest/quest_start"), Resources.Load<Sprite>("image/quest/quest_clear") };
        s.puQuest_sp2d = Add<UI2DSprite>(quest, "sp2d");
        Add<UISprite>(s.puQuest_sp2d.gameObject, "title");
        // This cat is built inside the quest content and is not kept in a field.
        Cat(quest, "cat4Pu");
        Add(quest, "okQuest");

        // The shelves: a style tab (group 4) shows its four potions, three level slots each, named by slot number.
        GameObject shelves = Content(LayerPopup(root, "Panel_puShelves"));
        // The shelf tabs use group 4.
        Tabs(Add(shelves, "tabs"), 4, 4);
        GameObject sign = Add<Animator>(shelves, "Grid sign").gameObject;
        s.puShelves_btn = new UIButton[12];
        s.puShelves_spLock = new GameObject[12];
        s.puShelves_lblName = new UILabel[4];
        // The twelve slots, "0" to "11", each hold a button with a collider and a lock sprite at
        // the same index.
        for (int i = 0; i < 12; i++)
        {
            GameObject slot = Add(sign, i.ToString());
            s.puShelves_btn[i] = Add<UISprite>(slot, "puPotion").gameObject.AddComponent<UIButton>();
            s.puShelves_btn[i].gameObject.AddComponent<BoxCollider>();
            s.puShelves_spLock[i] = Add<UISprite>(slot, "lock").gameObject;
        }
        for (int i = 0; i < 4; i++)
        {
            // There is one name label per potion, "lblName0" to "lblName3".
            s.puShelves_lblName[i] = Add<UILabel>(shelves, "lblName" + i);
        }

        GameObject story = Content(Popup(root, "Panel_puStory"));
        Mask4Boy(story);
        s.puStory_lbl = Add<UILabel>(story, "lbl");
        Add(story, "lobbyDirect");
        Add(story, "closeDirect");

        GameObject buyItemPu = LayerPopup(root, "Panel_puBuyItem");
        GameObject buyItem = Content(buyItemPu);
        // The component goes on the panel, while its sprites and label are children of the
        // content.
        UI_PuBuyItem puBuyItem = buyItemPu.AddComponent<UI_PuBuyItem>();
        puBuyItem.sp = new UISprite[] { Add<UISprite>(buyItem, "banner"), Add<UISprite>(buyItem, "item") };
        puBuyItem.lbl = Add<UILabel>(buyItem, "lbl");
        Add(buyItem, "buyItem");

        GameObject sns = Content(LayerPopup(root, "Panel_snsShare", "snsShareMent"));
        Add(sns, "shareTW");
        s.playerSNS = StoryPlayer(sns, "playerSNS");
        // The SNS player is built and then hidden.
        s.playerSNS.gameObject.SetActive(false);

        // Waking the root wakes the scene script and every object built active under it, with all
        // references already set.
        root.SetActive(true);
    }

    /// <summary>
    /// count toggles "tab0".. of the group.
    /// </summary>
    static UIToggle[] Tabs(GameObject parent, int count, int group)
    {
        // A count of 0 gives an empty array. The toggles are named "tab0" to "tab" + (count - 1).
        UIToggle[] tabs = new UIToggle[count];
        for (int i = 0; i < count; i++)
        {
            tabs[i] = Add<UIToggle>(parent, "tab" + i);
            tabs[i].group = group;
        }
        return tabs;
    }

    /// <summary>
    /// An upgrade row named after its sub type: icon, name, description and the "upgrade" button (its label, the
    /// price and, third, the affordable arrow); returns the arrow.
    /// </summary>
    static GameObject ShopUpgradeItem(GameObject parent, int subType, Enums.UpgradeMainType mainType)
    {
        // The row is named by its number, so sub type 2 is the object "2".
        GameObject go = Add(parent, subType.ToString());
        UI_ShopUpgradeItem item = go.AddComponent<UI_ShopUpgradeItem>();
        item.mainType = mainType;
        // sprite[0] is the icon and sprite[1] the upgrade button.
        item.sprite = new UISprite[] { Add<UISprite>(go, "spItem"), Add<UISprite>(go, "upgrade") };
        GameObject upgrade = item.sprite[1].gameObject;
        upgrade.AddComponent<UIButton>();
        upgrade.AddComponent<BoxCollider>();
        // Slot 2 is left null here and filled just below, once the price group exists to hold the
        // price label.
        item.label = new UILabel[] { Add<UILabel>(go, "lblName"), Add<UILabel>(go, "lblDesc"), null, Add<UILabel>(upgrade, "lbl") };
        item.goPrice = Add(upgrade, "price");
        item.label[2] = Add<UILabel>(item.goPrice, "lblPrice");
        // The arrow starts hidden.
        return Add(upgrade, "btnAni", false);
    }

    /// <summary>
    /// A special item's buy button (the price group first, then its label); gives the price label, returns the button's.
    /// </summary>
    static UILabel SpecialItemButton(GameObject item, string name, out UILabel price)
    {
        // The button gets a collider and a UIButton. Its children are the price group first, then
        // the label.
        GameObject btn = Add(item, name);
        btn.AddComponent<BoxCollider>();
        btn.AddComponent<UIButton>();
        price = Add<UILabel>(Add(btn, "price"), "lblPrice");
        return Add<UILabel>(btn, "lbl");
    }

    /// <summary>
    /// "prefab/ShopPotionGridItem": a potion row (picture, the "upgrade" button with its label, price and arrow, the
    /// level badge, name and grade); its grid names it after its grade.
    /// </summary>
    static void IngameShopPotionPrefab()
    {
        // The template is built inactive and not parented, so it is never part of a scene.
        GameObject go = new GameObject("ShopPotionGridItem");
        go.SetActive(false);
        UI_ShopPotionItem item = go.AddComponent<UI_ShopPotionItem>();
        // sprite[0] is the potion picture, sprite[1] the upgrade button and sprite[2] the level
        // badge.
        item.sprite = new UISprite[] { Add<UISprite>(go, "spPotion"), Add<UISprite>(go, "upgrade"), Add<UISprite>(go, "spLv") };
        GameObject upgrade = item.sprite[1].gameObject;
        upgrade.AddComponent<UIButton>();
        upgrade.AddComponent<BoxCollider>();
        // label[0] is the name, label[1] the grade, label[3] the button label, and label[2] the
        // price, filled below.
        item.label = new UILabel[] { Add<UILabel>(go, "lblName"), Add<UILabel>(go, "lblGrade"), null, Add<UILabel>(upgrade, "lbl") };
        item.goPrice = Add(upgrade, "price");
        item.label[2] = Add<UILabel>(item.goPrice, "lblPrice");
        // Unlike ShopUpgradeItem, the arrow is built here but not returned.
        Add(upgrade, "btnAni", false);
        EngineHost.RegisterPrefab("prefab/ShopPotionGridItem", go);
    }
}

/// <summary>
/// The engine's part of a one-shot particle effect: it plays once and then removes itself.
/// </summary>
public class OneShotParticle : MonoBehaviour
{
    /// <summary>
    /// The default duration is one second.
    /// </summary>
    public float duration = 1f;

    /// <summary>
    /// Start runs as a coroutine: it waits the given seconds of scaled time and then destroys the
    /// object it is on.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(duration);
        Destroy(gameObject);
    }
}
