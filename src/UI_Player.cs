/*
 * Draws the player character from layered sprites and keeps it in step with the saved player data
 * in PData. SetParts chooses the hair, the atlas and the face parts, either from the basic row 0
 * of girlPartsTable or from the row of a potion at a given level. UpdateDress, SetAccessory and
 * SetWing then lay the body, the accessories and the wing on top. SetFace and SetFaceDef rewrite
 * the face slots of sp, reading tblParts and curPotionLv, so they depend on SetParts having run
 * first. While the component is enabled, a coroutine blinks the eye slot sp[1] and keeps the open
 * eye in lastEye, which OnDisable restores.
 */
using UnityEngine;
using System.Collections;
using FenbeNia;
using System.Linq;

public class UI_Player : MonoBehaviour
{
    // Singleton
    private static UI_Player instance;
    #region Singleton
    /// <summary>
    /// Lazily finds the first UI_Player in the scene and caches it. If there is none, it logs an
    /// error and returns null, and it searches again on the next access.
    /// </summary>
    public static UI_Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UI_Player)) as UI_Player;
                if (instance != null)
                {
                    Debug.Log(instance.name + "(GameObject) instance found.");
                }
                else
                {
                    Debug.LogError(typeof(UI_Player).ToString() + "(GameObject) instance not found.");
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
    public UISprite[] sp;
    public UI2DSprite[] sp2d,sp2dAcc;
    public UI2DSprite sp2dBody;
    public GameObject sp2dWing;
    public GameObject ment;

    int _idx;
    int idxFace = 0;

    /// <summary>
    /// Indexed by curPotionIdx, so it reads row 0 until SetParts has assigned another index.
    /// </summary>
    private XMLTable.GirlPartsTable tblParts { get { return XMLTableManager.girlPartsTable[curPotionIdx]; } }
    private XMLTable.PotionTable tblPotion { get { return PData.potion[curPotionIdx].tbl; } }


    /// <summary>
    /// curPotionLv is 1-based. Every per-level array below is read at curPotionLv - 1, so level 1
    /// reads row 0.
    /// </summary>
    int curPotionIdx, curPotionLv; // 현재 착용중인 포션
    bool isDefault; // 기본 캐릭터 
    /// <summary>
    /// Holds a value only during the 0.05 s closed-eye window of Blink; it is null otherwise.
    /// </summary>
    string lastEye; // 감기 전 눈

    void OnEnable()
    {
        StartCoroutine(Blink());
    }
    // A blink cut short by disabling opens the eye again.
    void OnDisable()
    {
        if (lastEye != null) sp[1].spriteName = lastEye;
        lastEye = null;
    }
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
        // The object named player4Story skips SetParts here, so its face keeps the scene setup
        // until SetParts is called on it. SetWing also hides its wing.
        if (name != "player4Story") SetParts();
        UpdateDress();
        SetAccessory();
        SetWing();
    }
    /// <summary>
    /// potionIdx -2 uses the worn potion (PData.CurPotion) at PData.CurPotionLv. -1 forces the
    /// basic look. Any other value picks that potion at potionLv. For example, SetParts(3, 2) sets
    /// curPotionIdx 3 and curPotionLv 2, and reads the Hair, Eye, Blusher and Acc entries at index
    /// 1.
    /// </summary>
    public void SetParts(int potionIdx = -2, int potionLv = 0)
    {
        if (potionIdx == -2) curPotionIdx = PData.CurPotion;
        else if (potionIdx == -1) curPotionIdx = 0;
        else curPotionIdx = potionIdx;

        // The basic look is used when the caller passes -1, or passes -2 while no potion is worn
        // (CurPotion is -1).
        if (potionIdx == -1 || (potionIdx == -2 && PData.CurPotion == -1))
        {
            isDefault = true;
            curPotionLv = 1;
            XMLTable.GirlPartsTable t = XMLTableManager.girlPartsTable[0];

            this.sp2dBody.sprite2D = UIManager.LoadAsset<Sprite>("image/char/player/", "basic_body");
            // The two hair layers come from columns 0 and 1 of the selected Hair row.
            for (int i = 0; i < 2; i++)
            {
                sp2d[i].sprite2D = Resources.Load<Sprite>("image/char/player/basic/" + t.Hair[0, i]);
                sp2d[i].MakePixelPerfect();
            }
            // The atlas of every slot is replaced before any sprite name is set, so the names
            // assigned below refer to the new atlas.
            foreach (UISprite s in sp) s.atlas = Resources.Load<UIAtlas>("image/char/player/basic/basicAtlas");

            sp[1].spriteName = t.Eye[0];
            sp[4].spriteName = t.Blusher[0];

            // Slot 6 is the one SetFace fills from the tear column, so it is cleared on every
            // call.
            sp[6].spriteName = "none";
        }
        else
        {
            isDefault = false;
            // An explicit potion takes the caller's level; the worn potion takes the saved level.
            curPotionLv = (potionIdx != -2) ? potionLv : PData.CurPotionLv;
            for (int i = 0; i < 2; i++)
            {
                sp2d[i].sprite2D = UIManager.LoadAsset<Sprite>("image/char/player/", tblParts.Hair[curPotionLv - 1, i], true, "player" + tblPotion.style);
                sp2d[i].MakePixelPerfect();
            }
            // The style number names the folder, and its Enums.StyleType name forms the atlas file
            // stem followed by "Atlas".
            foreach (UISprite s in sp) s.atlas = Resources.Load<UIAtlas>("image/char/player/" + tblPotion.style + "/" + (Enums.StyleType)tblPotion.style + "Atlas");

            sp[1].spriteName = tblParts.Eye[curPotionLv - 1];
            sp[4].spriteName = tblParts.Blusher[curPotionLv - 1];
            sp[5].spriteName = tblParts.Acc[curPotionLv - 1];

            sp[0].spriteName = tblParts.eyebrow;
            sp[2].spriteName = tblParts.nose;
            sp[3].spriteName = tblParts.mouth;

            sp[6].spriteName = "none";

            sp[7].spriteName = tblParts.face;         

        }
    }
    public void UpdateDress()
    {
        // A negative CurDress shows the basic body; otherwise the sprite "body" plus the dress
        // number is loaded.
        if (PData.CurDress < 0)
            sp2dBody.sprite2D = UIManager.LoadAsset<Sprite>("image/char/player/", "basic_body");
        else
            sp2dBody.sprite2D = UIManager.LoadAsset<Sprite>("image/char/player/", "body" + PData.CurDress, true, "playerBody");
    }
    /// <summary>
    /// Restores the potion's own face in slots 0 to 4 and clears slot 6. The accessory slot 5 and
    /// the face slot 7 keep what SetParts set.
    /// </summary>
    public void SetFaceDef()
    {
        sp[0].spriteName = tblParts.eyebrow;
        sp[1].spriteName = tblParts.Eye[curPotionLv - 1];
        sp[2].spriteName = tblParts.nose;
        sp[3].spriteName = tblParts.mouth;
        sp[4].spriteName = tblParts.Blusher[curPotionLv - 1];
        sp[6].spriteName = "none";
    }
    /// <summary>
    /// Index 0 only restores the default face. Any other index loads that girlFaceTable row and
    /// overrides each slot whose entry is not "def". The nose entry is chosen by the potion's
    /// grade.
    /// </summary>
    public void SetFace(int idx)
    {
        idxFace = idx;

        SetFaceDef();
        if (idxFace == 0) return;

        XMLTable.GirlFaceTable t = XMLTableManager.girlFaceTable[idx];
        #region Sprite 적용
        if (t.eyebrow != "def") sp[0].spriteName = t.eyebrow;
        if (t.eye != "def") sp[1].spriteName = t.eye;
        if (t.Nose[tblPotion.grade] != "def") sp[2].spriteName = t.Nose[tblPotion.grade];
        if (t.mouth != "def") sp[3].spriteName = t.mouth;
        if (t.blusher != "def") sp[4].spriteName = t.blusher;
        if (t.tear != "def") sp[6].spriteName = t.tear;
        #endregion
    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so each wait lasts a whole 1 to 10 seconds. The
    /// blink is skipped while the smile eye is shown, and while the basic look shows all_eye_face6.
    /// </summary>
    IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1, 11));

            if (sp[1].spriteName == "all_eye_smile") continue;
            if (isDefault && sp[1].spriteName == "all_eye_face6") continue;
            
            // The open eye is saved so it can be put back after the closed sprite, here or in
            // OnDisable if the object is disabled mid-blink.
            lastEye = sp[1].spriteName;
            sp[1].spriteName = "all_eye_off";
            yield return new WaitForSeconds(0.05f);
            sp[1].spriteName = lastEye;
            lastEye = null;
        }
    }
    public void SetMent() {
        // Picks one of five string categories, 0 to 4, which also indexes PData.BoosterLv.
        int type = Random.Range(0, 5); // 체력, 에너지, 마나, 인생, 운
        // Keeps the string rows of type player0 plus the chosen category, in table order.
        var tbl = XMLTableManager.stringTable.Where(t => t.type == (int)Enums.StringTableType.player0 + type);
        // The booster level of the chosen category picks the line, and level 10 is mapped to index
        // 9. So levels 9 and 10 both show the tenth row, and level 0 shows the first.
        Instance.ment.GetComponentInChildren<UILabel>().text = tbl.ElementAt(PData.BoosterLv[type] != 10 ? PData.BoosterLv[type] : 9).ment;
        Instance.ment.SetActive(true);
    }
    public void SetAccessory()
    {
        // Slot 0 shows the tiara, driven by accOn[1] and AccLv[1]. Slot 1 shows the staff, driven
        // by index 0. A switched-off accessory clears its sprite to null.
        sp2dAcc[0].sprite2D = (!PData.accOn[1]) ? null :UIManager.LoadAsset<Sprite>("image/char/player/accessory/", "tiara_" + PData.AccLv[1], false);
        sp2dAcc[1].sprite2D = (!PData.accOn[0]) ? null :UIManager.LoadAsset<Sprite>("image/char/player/accessory/", "staff_" + PData.AccLv[0], false);
    }
    public void SetWing()
    {
        // The wing object is optional; with none assigned, nothing changes.
        if (sp2dWing)
        {
            if (name == "player4Story")
                sp2dWing.SetActive(false);
            else
                sp2dWing.SetActive(PData.WingState == Enums.ItemState.wearing);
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
