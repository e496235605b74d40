/*
 * Popup row that displays one item. Callers fill it through SetInfo, which shows or hides the
 * banner sprite, swaps the item image, resizes it, and writes the label text.
 */
using UnityEngine;

public class UI_PuBuyItem : MonoBehaviour
{
    // Singleton
    private static UI_PuBuyItem instance;
    #region Singleton
    public static UI_PuBuyItem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UI_PuBuyItem)) as UI_PuBuyItem;
                if (instance != null)
                {
                    Debug.Log(instance.name + "(GameObject) instance found.");
                }
                else
                {
                    Debug.LogError(typeof(UI_PuBuyItem).ToString() + "(GameObject) instance not found.");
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
    public UISprite[] sp; // 0. 베너 온오프 / 1. 쌀
    public UILabel lbl;

    int idx;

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
        
    }
    /// <summary>
    /// banner defaults to true, so the banner stays visible unless the caller passes false.
    /// </summary>
    public void SetInfo(string spriteName, string labelText, bool banner = true)
    {
        sp[0].gameObject.SetActive(banner);
        sp[1].spriteName = spriteName;
        // Called after the name changes, so the sprite takes the native size of the new image.
        sp[1].MakePixelPerfect();
        lbl.text = labelText;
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
