/*
 * Popup for buying a boy's dress. SetInfo must run first: it stores the boy index and fills the
 * dress name, price, message and portrait from boyTable. BuyDress later uses that stored index,
 * checks the price with WealthInfo.CheckWealth, and on S_OK records the purchase and closes the
 * popup.
 */
using UnityEngine;
using FenbeNia;

public class UI_puBuyDress : MonoBehaviour
{
    // Singleton
    private static UI_puBuyDress instance;
    #region Singleton
    public static UI_puBuyDress Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UI_puBuyDress)) as UI_puBuyDress;
                if (instance != null)
                {
                    Debug.Log(instance.name + "(GameObject) instance found.");
                }
                else
                {
                    Debug.LogError(typeof(UI_puBuyDress).ToString() + "(GameObject) instance not found.");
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
    int boyIdx;
    public UILabel[] lblInfo;
    public UI2DSprite sp2d;

    void Start()
    {
        Init();
        InitUI();
    }
    void Init()
    {

    }
    void InitUI() {
     
    }
    public void SetInfo(int idx)
    {
        boyIdx = idx;
        XMLTable.BoyTable t = XMLTableManager.boyTable[idx];
        lblInfo[0].text = t.dressName;
        lblInfo[1].text = t.dressPrice;
        // The localized text "text2" is a format string that receives the boy's name.
        lblInfo[2].text = string.Format( Localization.Get("text2"),t.name);
        // Portrait files are numbered from 1, so boy index 0 loads s_b1.
        sp2d.sprite2D = Resources.Load<Sprite>("image/char/boy/s_b"+(idx+1));
    }
    public bool BuyDress()
    {
        XMLTable.BoyTable t = XMLTableManager.boyTable[boyIdx];
        // Only Enums.ErrorCode.S_OK counts as success; every other code returns false and leaves
        // the popup open.
        if (WealthInfo.CheckWealth(t.DressPriceInfo, true) == Enums.ErrorCode.S_OK)
        {
            PData.boy[boyIdx].BuyDress();
            // The purchase is recorded on the boy's data before popup 0 is closed.
            UIManager.ClosePu(0);
            return true;
        }
        else
        {
            return false;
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
