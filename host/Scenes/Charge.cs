// The charge popup, shared by the scenes that open it.
using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// The charge popup of the scenes that open it (UIManager.OpenChargePu): its tabs (toggles of group 10), the
    /// packages and the wing on tab 0 (bought mark, buy button; the wing's three labels), the charge rows
    /// "charge0".."charge5" and the close button.
    /// </summary>
    static void ChargePopup(GameObject root)
    {
        GameObject pu = Popup(root, "Panel_puCharge");
        pu.AddComponent<UI_puCharge>();
        GameObject content = Content(pu);
        for (int i = 0; i < 3; i++)
        {
            Add<UIToggle>(content, "tab" + i).group = 10;
        }
        GameObject tab0 = Add(content, "puChargeTab0");
        GameObject go = null;
        // Packages 0 to 3 (buyPkg), the confession package and the wing; a buy button is named after its SKU.
        string[] buy = { "rental_package_witch", "rental_package_bigcat", "rental_package_minicat", "hero_catfoot3", "rental_package_confession", "buy" };
        string[] items = { "Pkg0", "Pkg1", "Pkg2", "Pkg3", "Pkg_" + Enums.SKU.rental_package_confession, "Wing" };
        for (int i = 0; i < items.Length; i++)
        {
            go = Add(tab0, "puChargeTab0" + items[i]);
            Add(go, "bought", false);
            Add(go, buy[i]);
        }
        GameObject wing = Add<UILabel>(go, "lblWing").gameObject;
        Add<UILabel>(wing, "lblWing0");
        Add<UILabel>(wing, "lblWing1");
        GameObject tab1 = Add(content, "puChargeTab1");
        for (int i = 0; i < 6; i++)
        {
            Add(tab1, "charge" + i);
        }
        GameObject tab2 = Add(content, "puChargeTab2");
        for (int i = 0; i < 5; i++)
        {
            Add(tab2, ((Enums.SKU)i).ToString());
        }
        Add(content, "closePuCharge");
    }
}
