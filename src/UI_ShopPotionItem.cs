/*
 * One potion entry in the shop. Init derives the style from the grandparent's name with
 * Prisalin.StringRemove0UptoWord and "Content", reads the grade from its own name, and takes the
 * potion index from the matching table row. UpdateUI shows the image, level, name and price for
 * the next level. It also sets the button to level-up art, or to a disabled maxed state at level
 * 3. CheckPriceBtnAni turns on the btnAni child only when BP plus BallBP covers the price.
 */
using UnityEngine;
using System.Linq;
using FenbeNia;

public class UI_ShopPotionItem : MonoBehaviour {
    // Singleton
    private static UI_ShopPotionItem instance;
    #region Singleton
    public static UI_ShopPotionItem Instance {
        get {
            if( instance == null ) {
                instance = FindObjectOfType( typeof( UI_ShopPotionItem ) ) as UI_ShopPotionItem;
                if( instance != null ) {
                    Debug.Log( instance.name + "(GameObject) instance found." );
                } else {
                    Debug.LogError( typeof( UI_ShopPotionItem ).ToString() + "(GameObject) instance not found." );
                }
            }
            return instance;
        }
    }
    #endregion
    // Enum
    enum State {
        none,
        start,
        pattern01,
        pattern02,
        END,
        count,
    }

    State state;

    // References
    public int idx, style, grade;
    public GameObject go;
    public UISprite[] sprite;
    public UILabel[] label;
    public GameObject goPrice; // 화살표 아래 가격
    /// <summary>
    /// The next level to buy, capped at 3. Owned level 0 gives 1, level 2 gives 3, and level 3
    /// stays 3.
    /// </summary>
    public int lv { get { return (PData.potion[idx].Lv >= 3) ? 3 : PData.potion[idx].Lv + 1; } }
    /// <summary>
    /// Takes the grade-th row, in table order, among the potions of this style.
    /// </summary>
    public XMLTable.PotionTable tbl { get { return XMLTableManager.potionTable.Where(t => t.style == style).ElementAt(grade); } }

    void OnEnable() {
        // The affordability check is skipped while idx is -1.
        if(idx != -1) CheckPriceBtnAni();
    }

    void Start() {
        Init();
        InitUI();
    }
    void Init() {
        style = Prisalin.StringRemove0UptoWord(transform.parent.parent.name, "Content");
        grade = int.Parse(gameObject.name);
        // idx is the table's own index, which is also the index used into PData.potion.
        idx = tbl.idx;
    }
    void InitUI() {
        // Grade 0 is never gated; higher grades depend on the previous potion.
        if( grade > 0 ) UpdateUpgradeBtn();

        label[1].text = Localization.Get("text1") + ": " + ((Enums.GradeType)grade).ToString();
        UpdateUI();
        CheckPriceBtnAni();
        
    }

	public void UpdateUI()
	{
        sprite[0].spriteName = ((Enums.StyleType)style).ToString() + (grade+1) + "_" + lv;
        sprite[2].spriteName = "image_lv_" + lv;
        label[0].text = tbl.name;
        // Shows the price of the next level, lv - 1 being the index into PriceValue.
        label[2].text = "-" + tbl.PriceValue[lv-1];

        // At owned level 0 the button keeps its scene setup.
        if (PData.potion[idx].Lv != 0)
        {
            if (PData.potion[idx].Lv <= 2)
            {
                sprite[1].GetComponent<UIButton>().normalSprite = "btn_p4_6";
                label[3].text = "LEVEL UP";
            }
            else
            {
                sprite[1].GetComponent<UIButton>().normalSprite = "btn_p4_7";
                label[3].text = string.Empty;
                sprite[1].GetComponent<UIButton>().enabled = false;
                sprite[1].GetComponent<BoxCollider>().enabled = false;
                goPrice.SetActive(false);
                // At max level the button and the price are disabled, and the arrow animation is
                // hidden.
                sprite[1].transform.FindChild("btnAni").gameObject.SetActive(false);
            }
        }
	}
    public void UpdateUpgradeBtn()
    {
        // Clickable only when the potion at idx - 1 has reached level 3; the button state is reset
        // right after.
        sprite[1].GetComponent<BoxCollider>().enabled = (PData.potion[idx-1].Lv == 3) ? true : false;
        sprite[1].GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
    }
    public void CheckPriceBtnAni()
    {
        if (idx != -1 && sprite[1].GetComponent<BoxCollider>().enabled)
        {
            // The maxed art "btn_p4_7" suppresses the animation. Both sides are compared as ulong,
            // with the balance being BP wealth plus BallBP.
            if (sprite[1].GetComponent<UIButton>().normalSprite != "btn_p4_7" && (ulong)tbl.PriceValue[lv-1] <= (ulong)((long)PDataBase.wealth[(int)WealthInfo.Type.BP].Value + PData.BallBP))
                sprite[1].transform.FindChild("btnAni").gameObject.SetActive(true);
            else
                sprite[1].transform.FindChild("btnAni").gameObject.SetActive(false);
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
