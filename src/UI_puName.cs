/*
 * Name entry popup built on PrinotoLayer. Init prefills the two input fields from the saved name.
 * On "ok" both parts are required; they are saved, and then either the settings popup is refreshed
 * and this layer closed, or the asset bundle download starts. If either field is empty, a toast is
 * shown instead.
 */
using UnityEngine;

using FenbeNia;

public class UI_puName : PrinotoLayer
{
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


    // References
    State state;
    int idx;
    public GameObject go;
    public UIInput[] myname;

    void Start()
    {
        Init();
        InitUI();
    }
    void Init()
    {
        // The fields are prefilled only when a full name has already been saved.
        if (PData.FullName != string.Empty)
        {
            myname[0].value = PDataBase.name[0];
            myname[1].value = PDataBase.name[1];
        }
    }
    void InitUI()
    {
      
    }


    /// <summary>
    /// Layer를 닫는 함수
    /// </summary>
    public override void EndLayer()
    {
        base.EndLayer();
        // Runs after the base layer teardown and closes popup 1.
        UIManager.ClosePu(1);
    }

    public void OnClick( GameObject gui ) {
	    if(gui.name == string.Empty)                {


	    } else if(gui.name == "ok")                {
			if (myname[0].value != string.Empty && myname[1].value != string.Empty)
			{
	            PDataBase.SetName(myname[0].value, myname[1].value);
                // When the name is changed from settings, the settings view is refreshed.
                // Otherwise this is first-time entry, and the flow continues to the asset bundle
                // download.
                if (UIManager.IsPuContains("Panel_puSetting"))
                {
                    FindObjectOfType<Scene_main>().UpdateUISetting();
                    EndLayer();
                }
                else
                    UIManager.DownloadAssetBundle();
			}
			else
				UIFramework.Instance.SetToast(Localization.Get("text30"));
	    } else if (gui.name == "closePuName")
        {
            EndLayer();
        }
        else if(gui.name.Contains("asdf"))                {
	    } else {

	    }
    }
    
}
