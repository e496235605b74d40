/*
 * One shop row for an upgrade of a booster, cat paw or accessory. subType comes from the object's
 * name, and tbl selects the row for the next level of that subtype from the table of the mainType.
 * UpdateUpgradeItem writes the description, price, level and name, and UpdateBtn puts the button
 * into a maxed state at level 10. OnEnable shows the arrow animation when the player can afford
 * the price: cash for accessories, BP plus BallBP otherwise.
 */
using UnityEngine;
using System.Linq;

public class UI_ShopUpgradeItem : MonoBehaviour
{
    // Singleton
    private static UI_ShopUpgradeItem instance;
    #region Singleton
    public static UI_ShopUpgradeItem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UI_ShopUpgradeItem)) as UI_ShopUpgradeItem;
                if (instance != null)
                {
                    Debug.Log(instance.name + "(GameObject) instance found.");
                }
                else
                {
                    Debug.LogError(typeof(UI_ShopUpgradeItem).ToString() + "(GameObject) instance not found.");
                }
            }
            return instance;
        }
    }
    #endregion
    // Enum
    enum State
    {
        none,
        start,
        pattern01,
        pattern02,
        END,
        count,
    }

    State state;

    // References

    public Enums.UpgradeMainType mainType;
    public int subType;

    public GameObject go;
    public UISprite[] sprite;
    public UILabel[] label;
    public GameObject goPrice; // 화살표 아래 가격

    /// <summary>
    /// Filters the table to this subType and takes the element at the current level + 1, capped at
    /// 10. Level 3 reads element 4, and levels 10 and above read element 10. Any other mainType
    /// returns null.
    /// </summary>
    public XMLTable.ShopUpgradeTable tbl { get { 
        switch(mainType){
            case Enums.UpgradeMainType.booster:
                return PData.boosterTable.Where(t => t.subType == subType).ElementAt((PData.BoosterLv[subType] >= 10) ? 10 : PData.BoosterLv[subType]+1);
            case Enums.UpgradeMainType.catPaw:
                return PData.cat.catPawTable.Where(t => t.subType == subType).ElementAt((PData.cat.catPawLv[subType] >= 10) ? 10 : PData.cat.catPawLv[subType] + 1);
            case Enums.UpgradeMainType.accessory:
                return PData.accTable.Where(t => t.subType == subType).ElementAt((PData.AccLv[subType] >= 10) ? 10 : PData.AccLv[subType] + 1);
        } return null;
        } } 

    // Enter 시에 -- 충분히 골드가 있으면 화살표 애니메이션 시작!
    void OnEnable()
    {
        // The first enable comes before Start, so the subtype is read from the name here too.
        Init();
        // The child may not exist, so it is checked before use.
        Transform btnAni = sprite[1].transform.FindChild("btnAni");
        // priceValue is a string and is parsed to ulong before being compared with the balance.
        if (btnAni) btnAni.gameObject.SetActive((ulong.Parse(tbl.priceValue) <= (ulong)((mainType == Enums.UpgradeMainType.accessory)? (long)PDataBase.wealth[(int)FenbeNia.WealthInfo.Type.cash].Value : (long)PDataBase.wealth[(int)FenbeNia.WealthInfo.Type.BP].Value + PData.BallBP)));
    }



    void Start()
    {
        Init();
        InitUI();
    }
    void Init()
    {
        subType = int.Parse(name);
    }
    void InitUI()
    {
        UpdateUpgradeItem();
    }

    public void UpdateUpgradeItem()
	{
        // The "$value" placeholder in the description is replaced with the row's value.
        label[1].text = tbl.desc.Replace("$value", tbl.value);
        label[2].text = "-" + tbl.priceValue;
        switch (mainType)
        {
            case Enums.UpgradeMainType.booster:
                UpdateBtn(PData.BoosterLv[subType]);
                break;
            case Enums.UpgradeMainType.catPaw:
                UpdateBtn(PData.cat.catPawLv[subType]);
                break;
            case Enums.UpgradeMainType.accessory:
                UpdateBtn(PData.AccLv[subType]);
                break;
        }
        
    }
    /// <summary>
    /// lv is the current level. The label shows the next level capped at 10, so lv 0 shows "Lv.1"
    /// and lv 10 shows "Lv.10".
    /// </summary>
    void UpdateBtn(int lv)
    {
        label[0].text = "Lv." + ((lv >= 10) ? 10 : lv + 1) + " " + tbl.name;
        sprite[0].spriteName = tbl.nameImg;        
        // At level 0 the button keeps its scene setup.
        if (lv != 0)
        {
            if (lv <= 9)
            {
                sprite[1].GetComponent<UIButton>().normalSprite = "btn_p4_6";
                label[3].text = "LEVEL UP";
            }
            else
            {
                sprite[1].GetComponent<UIButton>().normalSprite = "btn_p4_7";
                label[3].text = string.Empty;
                label[3].gameObject.SetActive(false);
                sprite[1].GetComponent<UIButton>().enabled = false;
                sprite[1].GetComponent<BoxCollider>().enabled = false;
                goPrice.SetActive(false);
                // At max level the third child of the button is destroyed, so it cannot be
                // reactivated later.
                Destroy(sprite[1].transform.GetChild(2).gameObject);
            }
        }
    }
    void OnClick( GameObject gui ) {
        if(gui.name == string.Empty)                {


        } else if(gui.name ==string.Empty)                {

        } else if(gui.name.Contains("asdf"))                {
        } else {

        }
    }
    void StartRequest_Name( )
    {
    }
    
}
