/*
 * Drives the charge popup. It labels the wing item from chargePuWing strings and marks bought
 * packages and an owned wing by showing each entry's first child and hiding its second. A "charge"
 * button pays the row's price from chargeTable and adds its charge, showing a popup on success or
 * failure. "tab2" selects that tab and refreshes the marks.
 */
using UnityEngine;
using FenbeNia;

public class UI_puCharge : MonoBehaviour
{
    #region // variable ------------------
    private static UI_puCharge instance;
    /// <summary>
    /// Looks up the scene object on first use and caches it. If none exists, it logs an error,
    /// returns null and searches again on the next call.
    /// </summary>
    public static UI_puCharge Instance
    {
        get
        {
            if (UI_puCharge.instance == null)
            {
                UI_puCharge.instance = GameObject.FindObjectOfType(typeof(UI_puCharge)) as UI_puCharge;
                if (UI_puCharge.instance != null)
                {
                    Debug.Log(UI_puCharge.instance.name + "(GameObject) instance found.");
                }
                else
                {
                    Debug.LogError(typeof(UI_puCharge) + "(GameObject) instance not found.");
                }
            }
            return UI_puCharge.instance;
        }
    }
    enum State
    {
        none,
    }
    State state = State.none;

    int _idx = 0;
    public GameObject go;
    #endregion


    #region // func ---------------------------
    void Start()
    {
        Init();
        InitUI();
    }

    void Init()
    {

    }

    void InitUI()
    {
        Transform tr = GameObject.Find("puChargeTab0Wing").transform.GetChild(2);
        // Rows 1, 0 and 2 of chargePuWing fill the third child's label and its first two children.
        tr.GetComponent<UILabel>().text = XMLTable.StringTable.GetMent(Enums.StringTableType.chargePuWing, 1);
        tr.GetChild(0).GetComponent<UILabel>().text = XMLTable.StringTable.GetMent(Enums.StringTableType.chargePuWing, 0);
        tr.GetChild(1).GetComponent<UILabel>().text = XMLTable.StringTable.GetMent(Enums.StringTableType.chargePuWing, 2);

        UpdateUI();
    }

    public void UpdateUI()
    {
        for (int i = 0; i < PDataBase.buyPkg.Length; ++i)
        {
            if (PDataBase.buyPkg[i])
            {
                // Package objects are named by their buyPkg index, for example puChargeTab0Pkg2
                // for index 2.
                Transform tr = GameObject.Find("puChargeTab0Pkg" + i).transform;
                if (!tr)
                {
                    continue;
                }
                tr.GetChild(0).gameObject.SetActive(true);
                tr.GetChild(1).gameObject.SetActive(false);
            }
        }

        foreach (var temp in PDataBase.buyPkgExtra)
        {
            // Only the confession package is marked, and only when its stored value is true; its
            // object name adds an underscore and the SKU name.
            if (temp.Key == Enums.SKU.rental_package_confession.ToString() && temp.Value)
            {
                Transform tr = GameObject.Find("puChargeTab0Pkg_" + temp.Key).transform;
                if (!tr)
                {
                    continue;
                }
                tr.GetChild(0).gameObject.SetActive(true);
                tr.GetChild(1).gameObject.SetActive(false);
            }
        }
        

        // Any state other than buyable (wearable or wearing) counts as owned.
        if (PData.WingState != Enums.ItemState.buyable)
        {
            Transform tr = GameObject.Find("puChargeTab0Wing").transform;
            if (!tr)
            {
                return;
            }
            tr.GetChild(0).gameObject.SetActive(true);
            tr.GetChild(1).gameObject.SetActive(false);
        }
    }

	void OnClick(GameObject gui)
	{
        if (gui.name == string.Empty)
        {

        }
        else if (gui.name == "tab2")
        {
            foreach (var temp in UIToggle.list)
            {
                // Selects the first toggle in group 10 named tab2.
                if (temp.group == 10 && temp.name == "tab2")
                {
                    temp.value = true;
                    break;
                }
            }
            UpdateUI();
        }
        else if (gui.name == string.Empty)
        {

        }
        else if (gui.name.Contains("charge"))
        {
            // The row index comes from the button name around "charge".
            var tbl = XMLTableManager.chargeTable[Prisalin.StringRemove0UptoWord(gui.name, "charge")];

            if (WealthInfo.CheckWealth(tbl.PriceInfo) == Enums.ErrorCode.S_OK)
            {
                PDataBase.AddWealth(tbl.ChargeInfo);

                // chargeValue must parse as an int. n0 adds group separators, so 5000 becomes
                // 5,000 under a culture that uses commas.
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup
                    (
                        int.Parse(tbl.chargeValue).ToString("n0") + Localization.Get("text37"),
                        "알림", FenbeNia.UIFramework.ButtonType.one
                     );

                UIManager.isClickBtn = true;
            }
            else
            {
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(Localization.Get("text35"), "알림", FenbeNia.UIFramework.ButtonType.one);
            }
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    #region 테스팅 코드
    void StartRequest_Name()
    {

    }
    #endregion
    #endregion
}
