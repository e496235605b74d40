/*
 * Top bar showing the worn potion. UpdateInfo is static and writes through Instance, so any script
 * can refresh the bar. It sets the potion sprite, level, name and grade from PData and
 * XMLTableManager, or blanks the sprite when no potion is worn.
 */
using UnityEngine;
using FenbeNia;

public class UI_Top : MonoBehaviour
{
    #region Singleton
    private static UI_Top instance;

    public static UI_Top Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UI_Top)) as UI_Top;
                if (instance != null)
                {
                    Debug.Log(instance.name + "(GameObject) instance found.");
                }
                else
                {
                    Debug.LogError(typeof(UI_Top).ToString() + "(GameObject) instance not found.");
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
    public UISprite	sp;
    public UILabel[]  lblInfo;
    

	int	_idx;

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
	    UpdateInfo();
	}
    /// <summary>
    /// With CurPotion -1 only the sprite is set to "none"; the labels keep their previous text.
    /// </summary>
    public static void UpdateInfo()
    {
       if (PData.CurPotion == -1)
           Instance.sp.spriteName = "none";
       else
       {
            // Sprite name: style name, then grade + 1, then "_" and the level. For example, grade
            // 0 at level 2 gives the style name followed by "1_2".
            Instance.sp.spriteName = PData.CurPotionData.tbl.Style.ToString() + (PData.CurPotionData.tbl.grade + 1) + "_" + PData.CurPotionData.Lv;
            Instance.lblInfo[0].text = "Lv." + PData.potion[PData.CurPotion].Lv;
            // The potion name and grade are read by indexing potionTable directly with CurPotion.
            Instance.lblInfo[1].text = XMLTableManager.potionTable[PData.CurPotion].name;
            Instance.lblInfo[2].text = XMLTableManager.potionTable[PData.CurPotion].Grade.ToString();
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
