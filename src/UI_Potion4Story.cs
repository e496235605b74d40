/*
 * Fills one story button of the current boy (PData.curBoyIdx). The story number comes from the
 * parent object's name. InitUI reads PDataBase.storyState to choose the button art, the thumbnail,
 * the label and whether the button can be pressed. A closed story shows lock art and a dimmed
 * thumbnail. A read story shows the read marker and its story title in place of the potion name.
 */
using UnityEngine;
using FenbeNia;

public class UI_Potion4Story : MonoBehaviour
{
    // Singleton
    private static UI_Potion4Story instance;
    #region Singleton
    public static UI_Potion4Story Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UI_Potion4Story)) as UI_Potion4Story;
                if (instance != null)
                {
                    Debug.Log(instance.name + "(GameObject) instance found.");
                }
                else
                {
                    Debug.LogError(typeof(UI_Potion4Story).ToString() + "(GameObject) instance not found.");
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
    public UILabel lbl;

    int idx;

    void Start()
    {
        Init();
        InitUI();
    }
    void Init()
    {
        // The parent's name must be a plain integer; otherwise int.Parse throws and InitUI never
        // runs.
        idx = int.Parse(transform.parent.name);

    }
    void InitUI()
    {
        int potIdx = PData.PotionParse(PData.curBoyIdx, idx);

        if (PDataBase.storyState[PData.curBoyIdx, idx] == (int)Enums.StoryState.closed)
        {
            sp[0].GetComponent<UIButton>().normalSprite = "btn_p7_5_lock";
            sp[2].applyGradient = true;
            sp[2].alpha = 0.7f;
            sp[3].gameObject.SetActive(true);
            sp[4].gameObject.SetActive(true);
            // The lock sprite name carries the boy number, counted from 1.
            sp[4].spriteName = "btn_p7_5_lock_"+ (PData.curBoyIdx+1);
            
            // Disables the collider when the prerequisite story is unread. Normally that is the
            // previous story (idx - 1). After nDate1 or nDate2 it is the story two back (idx - 2),
            // and after sDate it is story 6.
            if ( (idx > 0 && idx-1 != (int)Enums.StoryPage.sDate && idx-1 != (int)Enums.StoryPage.nDate1 && idx-1 != (int)Enums.StoryPage.nDate2 && PDataBase.storyState[PData.curBoyIdx, idx - 1] != (int)Enums.StoryState.read) || ( idx-1 == (int)Enums.StoryPage.nDate1 || idx-1 == (int)Enums.StoryPage.nDate2 ) && PDataBase.storyState[PData.curBoyIdx, idx - 2] != (int)Enums.StoryState.read || (idx-1 == (int)Enums.StoryPage.sDate && PDataBase.storyState[PData.curBoyIdx, 6] != (int)Enums.StoryState.read))
                GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            sp[0].GetComponent<UIButton>().normalSprite = "btn_p7_"+(PData.curBoyIdx+1);
            sp[2].applyGradient = false;
            sp[2].alpha = 1;
            sp[3].gameObject.SetActive(false);
        }

        // Thumbnail name: boy style name, then row idx/4+1, then column idx%4+1. For example, idx
        // 5 gives the style name followed by "2_2".
        sp[2].spriteName = ((Enums.StyleType)PData.curBoyIdx).ToString()+(idx/4+1)+"_"+(idx%4+1);
        lbl.text = XMLTableManager.potionTable[potIdx].name;

        if (PDataBase.storyState[PData.curBoyIdx, idx] == (int)Enums.StoryState.read)
        {
            sp[5].gameObject.SetActive(true);
            // A read story replaces the potion name with its title from the string table for this
            // boy.
            lbl.text = XMLTable.StringTable.GetMent(Enums.StringTableType.storyTitle0 + PData.curBoyIdx, idx);
        }

    }

    void StartRequest_Name( )
    {
    }
    
}
