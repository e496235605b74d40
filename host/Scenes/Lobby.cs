// The lobby (closet) scene: the heroine, the dress and boy-dress rows, the special dress, the bottom bar and the popups.
using UnityEngine;

public static partial class GameScenes
{
    static void lobby(GameObject root)
    {
        // The tutorial prefab is registered before the scene script is added.
        TutorialPrefab();
        Scene_lobby lobby = root.AddComponent<Scene_lobby>();
        GameObject top = Add(root, "top");
        Add(top, "back");
        Add(top, "btnOfferwall", false);
        Add(Add(root, "favorBuff"), "favorBuffOn", false);
        // The tip label carries a SetString component.
        Add<UILabel>(root, "lblTip").gameObject.AddComponent<SetString>();

        Animator ani3D = Add<Animator>(root, "Panel_3D");
        // The 3D panel's Animator starts disabled.
        ani3D.enabled = false;
        lobby.trLagPos = Add(ani3D.gameObject, "lagPos").transform;
        // The main player hangs under "lagPos" inside the 3D panel, so it moves with that
        // transform.
        lobby.playerMain = StoryPlayer(lobby.trLagPos.gameObject, "playerMain");
        lobby.playerMain.sp2dWing = Add(lobby.playerMain.gameObject, "wing", false);
        lobby.particleDress = Add(root, "particleDress", false);
        lobby.sp2dDirect = Add<UI2DSprite>(root, "direct");
        // The direct sprite is hidden, and its four particles, "directParticle0" to
        // "directParticle3", are built inactive under it.
        lobby.sp2dDirect.gameObject.SetActive(false);
        lobby.directParticle = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            lobby.directParticle[i] = Add(lobby.sp2dDirect.gameObject, "directParticle" + i, false);
        }

        GameObject bot = Add(root, "bot");
        // The bottom bar's position tween starts disabled.
        bot.AddComponent<TweenPosition>().enabled = false;
        // These eight buttons are plain objects that the scene finds by name.
        foreach (string button in new[] { "tab0", "tab1", "choice", "ingame", "album", "puFavor", "puPkgAll", "puPkg0" })
        {
            Add(bot, button);
        }
        // The special dress button holds a lock, a sprite, a UIButton and its "lblBtn" label.
        lobby.goSDressBtn = Add(bot, "sDress1");
        Add(lobby.goSDressBtn, "lock");
        lobby.goSDressBtn.AddComponent<UISprite>();
        lobby.goSDressBtn.AddComponent<UIButton>();
        Add<UILabel>(lobby.goSDressBtn, "lblBtn");

        GameObject tab0 = Add(root, "tab0Items");
        lobby.tab0_lblName = new UILabel[4];
        lobby.tab0_lblSP = new UILabel[4];
        lobby.tab0_lblPrice = new UILabel[4];
        lobby.tab0_spDress = new UI2DSprite[4];
        GameObject tab1 = Add(root, "tab1Items");
        lobby.tab1_lblName = new UILabel[4];
        lobby.tab1_lblDressName = new UILabel[4];
        lobby.tab1_lblPrice = new UILabel[4];
        lobby.sliderSp = new UISlider[4];
        // Row i is named "i" in both tabs. A tab0 row gets the name, SP, dress picture, slider,
        // style-up button and "nextDress". A tab1 row gets the name, dress name and gift button.
        for (int i = 0; i < 4; i++)
        {
            GameObject row = Add(tab0, i.ToString());
            lobby.tab0_lblName[i] = Add<UILabel>(row, "lblName");
            lobby.tab0_lblSP[i] = Add<UILabel>(row, "lblSP");
            lobby.tab0_spDress[i] = Add<UI2DSprite>(row, "spDress");
            lobby.sliderSp[i] = Add<UISlider>(row, "sliderSp");
            // The style-up button's price label goes into tab0_lblPrice[i], and the gift button
            // below fills tab1_lblPrice[i].
            LobbyButton(row, "puStyleUp", lobby.tab0_lblPrice, i);
            Add(row, "nextDress");

            row = Add(tab1, i.ToString());
            lobby.tab1_lblName[i] = Add<UILabel>(row, "lblName");
            lobby.tab1_lblDressName[i] = Add<UILabel>(row, "lblDressName");
            LobbyButton(row, "puGift", lobby.tab1_lblPrice, i);
        }

        // All three style-up contents are built first because the arrays below mix them. spNext is
        // [styleUp, T0], spLast is [styleUp, T1] and lblTip is [T0, T1].
        GameObject styleUp = Content(LayerPopup(root, "Panel_puStyleup"));
        GameObject styleUpT0 = Content(LayerPopup(root, "Panel_puStyleUpT0"));
        GameObject styleUpT1 = Content(LayerPopup(root, "Panel_puStyleUpT1"));
        lobby.puStyleUp_lblNext = new UILabel[] { Add<UILabel>(styleUp, "lblNextName"), Add<UILabel>(styleUp, "lblNextSP"), Add<UILabel>(styleUp, "lblNextPrice") };
        // The last-dress labels have a fourth slot for the sale label.
        lobby.puStyleUp_lblLast = new UILabel[] { Add<UILabel>(styleUp, "lblLastName"), Add<UILabel>(styleUp, "lblLastSP"), Add<UILabel>(styleUp, "lblLastPrice"), Add<UILabel>(styleUp, "lblLastSale") };
        lobby.puStyleUp_spNext = new UI2DSprite[] { Add<UI2DSprite>(styleUp, "spNext"), Add<UI2DSprite>(styleUpT0, "spNext") };
        lobby.puStyleUp_spLast = new UI2DSprite[] { Add<UI2DSprite>(styleUp, "spLast"), Add<UI2DSprite>(styleUpT1, "spLast") };
        lobby.puStyleUp_lblTip = new UILabel[] { Add<UILabel>(styleUpT0, "lblTip0"), Add<UILabel>(styleUpT1, "lblTip1") };
        // These two buttons in the main style-up popup have the same names as the other two
        // popups, without the "Panel_pu" prefix.
        Add(styleUp, "puStyleUpT0");
        Add(styleUp, "puStyleUpT1");
        Add(styleUpT0, "buyItem");
        Add(styleUpT1, "buyPkg");

        GameObject share = Content(LayerPopup(root, "Panel_snsShare", "snsShareMent"));
        lobby.playerSNS = StoryPlayer(share, "playerSNS");
        lobby.playerSNS.sp2dWing = Add(lobby.playerSNS.gameObject, "wing", false);
        // The share content holds both a player, with an inactive wing, and a boy.
        lobby.boySNS = StoryBoy(share, "boySNS");
        lobby.goShareTW = Add(share, "shareTW");

        GameObject buyDressPu = LayerPopup(root, "Panel_puBuyDress");
        GameObject buyDress = Content(buyDressPu);
        // The component goes on the panel, while its labels and sprite are children of the
        // content.
        UI_puBuyDress puBuyDress = buyDressPu.AddComponent<UI_puBuyDress>();
        // lblInfo is ordered name, price, message.
        puBuyDress.lblInfo = new UILabel[] { Add<UILabel>(buyDress, "puBuyDress_lblName"), Add<UILabel>(buyDress, "puBuyDress_lblPrice"), Add<UILabel>(buyDress, "puBuyDress_lblMent") };
        puBuyDress.sp2d = Add<UI2DSprite>(buyDress, "sp2dBoy");
        Add(buyDress, "gift");

        GameObject favor = Content(Popup(root, "Panel_puFavor"));
        // Favor is built with Popup, so it has no PrinotoLayer, but its content carries
        // Layer_puFavor and an Animator.
        favor.AddComponent<Layer_puFavor>();
        favor.AddComponent<Animator>();
        lobby.sliderFavor = new UISlider[4];
        lobby.lblFavor = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            // Slider and label i belong together, "sliderFavor0" to "sliderFavor3" and "lblFavor0"
            // to "lblFavor3".
            lobby.sliderFavor[i] = Add<UISlider>(favor, "sliderFavor" + i);
            lobby.lblFavor[i] = Add<UILabel>(favor, "lblFavor" + i);
        }
        Add(favor, "closePuFavor");

        GameObject pkgAll = Content(Popup(root, "Panel_puPkgAll"));
        GameObject table = Add(pkgAll, "table");
        table.AddComponent<UITable>();
        // These four package items take their SKUs from PackageSku in order, witch to confession.
        for (int i = 0; i < 4; i++)
        {
            Package(table, "pkg" + i);
        }
        lobby.goWing = Add(table, "wing");
        // The "check" mark under "closeToday" starts hidden.
        Add(Add(pkgAll, "closeToday"), "check", false);
        // The single-package popup holds another "pkg0", so its buy button is also named after the
        // witch package.
        Package(Content(LayerPopup(root, "Panel_puPkg0")), "pkg0");

        // This uses the same charge popup builder as the in-game scene.
        ChargePopup(root);
    }

    /// <summary>
    /// A wear button of a row: its label first, then the price group with the price label kept in prices[i].
    /// </summary>
    static void LobbyButton(GameObject parent, string name, UILabel[] prices, int i)
    {
        GameObject button = Add(parent, name);
        button.AddComponent<UISprite>();
        button.AddComponent<UIButton>();
        Add<UILabel>(button, "lblBtn");
        // The button's children are the "lblBtn" label first, then the price group holding
        // "lblPrice".
        prices[i] = Add<UILabel>(Add(button, "price"), "lblPrice");
    }

    /// <summary>
    /// The SKU of package item "pkg" + i, named by its buy button (UI_Package i reads buyPkg[i], 3 the confession).
    /// </summary>
    static readonly Enums.SKU[] PackageSku = { Enums.SKU.rental_package_witch, Enums.SKU.rental_package_bigcat, Enums.SKU.rental_package_minicat, Enums.SKU.rental_package_confession };

    /// <summary>
    /// A package item: its buy button with the price, the name and the bought mark (shown once bought).
    /// </summary>
    static void Package(GameObject parent, string name)
    {
        GameObject go = Add(parent, name);
        // The value Prisalin.StringRemove0UptoWord gives for the name and "pkg" indexes
        // PackageSku. It must be from 0 to 3, or the lookup throws.
        GameObject button = Add(go, PackageSku[Prisalin.StringRemove0UptoWord(name, "pkg")].ToString());
        button.AddComponent<BoxCollider>();
        button.AddComponent<UIButton>();
        Add(button, "price");
        Add(button, "lbl");
        Add(button, "bought", false);
        // UI_Package is added last, after the buy button and its children exist.
        go.AddComponent<UI_Package>();
    }
}
