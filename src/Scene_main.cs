/*
 * Runs the main menu scene. Start calls Init and then InitUI, which open the ad and daily popups,
 * start the music, reload the XML tables from the web in debug builds, hook coupon and time-event
 * callbacks into singleton managers, and show the banner. OnClick reacts to the clicked object's
 * name. Each start button stores its mode in the static startType, then either opens the name
 * popup or starts the asset bundle download, depending on whether the prolog is cleared. Coupon
 * results come back through getReward and Onfailed, which grant rewards and show a notice popup.
 */
using UnityEngine;
using FenbeNia;
using System;
using XMLTable;

public partial class Scene_main : MonoBehaviour {

	State state = State.Waiting;

	/// <summary>
	/// Static, so the mode set in OnClick outlives this component; it starts as 렌탈샵방문.
	/// </summary>
	public static Enums.StartType startType = Enums.StartType.렌탈샵방문;

	#region private properties
	public GameObject go;

	/// <summary>
	/// Handed to UIManager.InitSoundSlider at the end of Init.
	/// </summary>
	public UISlider[] sliderOption;

	void Awake()
	{

    }
    void Start()
    {
        Init();
        InitUI();
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        // Hides the ad icon when this scene object is destroyed, as the puEvent button also does.
        BC21ADLib.HideADIcon();
        
    }

	void Init()
	{
        //앱 할인적용 예외 처리
        UIManager.InitAdMainScene();

        //출석 체크
        if (PDataBase.IsDailyReward)
        {
            // Opened only on a day when IsDailyReward is true; the cat text is set on the popup's
            // child UI_Cat.
            UIManager.OpenPu("Panel_puDaily", "popup_blue").GetComponentInChildren<UI_Cat>().SetMent("꾸준히 오네...");
        }

		FenbeNia.UIManagerBase<UIManager>.AudioPlayMusic (Constants.mainBGM);

		// In debug builds only, each of the eight tables is reloaded from the web into its
		// XMLTableManager field, matched by the table name string.
		if (Lumi.IsDebugBuild ()) {
			XMLDownloader.LoadFromWWW<XMLTable.ShopUpgradeTable> (XMLTableManager.shopUpgradeTable, "ShopUpgradeTable");
			XMLDownloader.LoadFromWWW<XMLTable.SpecialItemTable> (XMLTableManager.specialItemTable, "SpecialItemTable");
			XMLDownloader.LoadFromWWW<XMLTable.PotionTable> (XMLTableManager.potionTable, "PotionTable");
			XMLDownloader.LoadFromWWW<XMLTable.ChargeTable> (XMLTableManager.chargeTable, "ChargeTable");
			XMLDownloader.LoadFromWWW<XMLTable.DressTable> (XMLTableManager.dressTable, "DressTable");
			XMLDownloader.LoadFromWWW<XMLTable.StringTable> (XMLTableManager.stringTable, "StringTable");
			XMLDownloader.LoadFromWWW<XMLTable.ConstantsTable>(XMLTableManager.constantsTable, "ConstantsTable");
            XMLDownloader.LoadFromWWW<XMLTable.QuestTable>(XMLTableManager.questTable, "QuestTable");
		}

        // Plain assignment replaces any earlier handler rather than adding to it.
        Singleton<CouponManager>.Instance.OnReward = getReward;
        Singleton<CouponManager>.Instance.OnFailed = Onfailed;


        // The handler is set before CheckEvent, so TimeEventReward is already in place when the
        // check runs.
        Singleton<TimeEventManager>.Instance.OnHasEvent = TimeEventReward;
        Singleton<TimeEventManager>.Instance.CheckEvent();

		PrinoToSingletonNewGameObject<UIManager>.Instance.InitSoundSlider(sliderOption);
    }

    void TimeEventReward(DataServerEvent dse)
    {
        // Every Purple reward adds its compCnt as cash and opens a popup. Trophy and any other
        // type do nothing.
        foreach (DataServerEvent.Reward reward in dse.compList)
        {
            int rewardType = reward.compIdx;

            print("보석 : " + reward.compCnt);

            switch (rewardType)
            {
                case (int)DataServerEvent.Reward.Type.Purple:
                    // compCnt is cast to ulong, so a compCnt of 30 adds 30 cash.
                    PDataBase.AddWealth((ulong)reward.compCnt, WealthInfo.Type.cash);

                    UIManager.OpenPu("Panel_puBuyItem");
                    // GameObject.Find only sees active objects, so these labels must exist once
                    // OpenPu returns. With several Purple rewards, the last one's text stays.
                    GameObject.Find("puBuyItem_lbl0").GetComponent<UILabel>().text = dse.evtName;
                    GameObject.Find("puBuyItem_lbl1").GetComponent<UILabel>().text = reward.compDesc;

                    break;

                case (int)DataServerEvent.Reward.Type.Trophy: break;
            }
        }
    }

    public void checkCoupon(string code)
    {
        // A coupon is sent only when the network is reachable and a user ID is set. Otherwise a
        // message is only logged.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Singleton<CouponID>.Instance.UserID != string.Empty)
            {
                Singleton<CouponManager>.Instance.CouponCheck(code);
            }
            else
            {
                Debug.Log("통신이 실패 하였습니다. 잠시 후 다시 시도해 주세요.");
            }
        }
        else
        {
            Debug.Log("네트워크 환경이 원활하지 않습니다.");
        }
    }

    void getReward(CouponServerData.Reward[] rewards)
    {
        // Each reward is applied in order, so every reward shows its own notice.
        for (int i = 0; i < rewards.Length; i++)
        {
            getReward(rewards[i]);
        }
    }

    void getReward(CouponServerData.Reward reward)
    {
        int rewardType = reward.compIdx;

        switch (rewardType)
        {
            // Material closes the open popup, adds 50 cash, gives dress 0 if its level is 0 or
            // less, and opens the pre-order popup. The return skips the shared notice below.
            case (int)CouponServerData.Reward.Type.Material:
				UIManager.ClosePu();
				PDataBase.AddWealth(50, WealthInfo.Type.cash);

                if (PData.DressLv[0] <= 0)
                {
                    PData.BuyDress(0);
                }

                UIManager.OpenPu("Panel_puPreOrder");
                return;

            case (int)CouponServerData.Reward.Type.Purple100:
                // Each Purple tier adds five times the number in its name; for example, Purple200
                // adds 1000 cash.
                PDataBase.AddWealth(500, WealthInfo.Type.cash);
                break;

            case (int)CouponServerData.Reward.Type.Purple200:
                PDataBase.AddWealth(1000, WealthInfo.Type.cash);
                break;

            case (int)CouponServerData.Reward.Type.Purple600:
                PDataBase.AddWealth(3000, WealthInfo.Type.cash);
                break;

            case (int)CouponServerData.Reward.Type.Purple1400:
                PDataBase.AddWealth(7000, WealthInfo.Type.cash);
                break;

            case (int)CouponServerData.Reward.Type.Purple3000:
                PDataBase.AddWealth(15000, WealthInfo.Type.cash);
                break;

            case (int)CouponServerData.Reward.Type.InAppAdParkStarter:
                // The starter coupons map to package indices 3, 0, 2 and 1 in turn.
                PData.BuyInappPackage(3);
                break;

            case (int)CouponServerData.Reward.Type.InAppQuickStarter:
                PData.BuyInappPackage(0);
                break;
            case (int)CouponServerData.Reward.Type.InAppSpeedStarter:
                PData.BuyInappPackage(2);
                break;
            case (int)CouponServerData.Reward.Type.InAppCostumeStarter:
                PData.BuyInappPackage(1);
                break;
        }

        // Unmatched types grant nothing but still reach this notice. compDesc fills {0} of the
        // text36 format.
        PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(string.Format(Localization.Get("text36"), reward.compDesc), "알림", UIFramework.ButtonType.one);
    }

    void Onfailed(string code,string des)
    {
        // Only the description is shown, with a newline added after it.
        string fail = string.Format("{0}\n", des);

        Debug.Log(fail);

        PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(fail, "알림", UIFramework.ButtonType.one);
    }

    void getItem(string itemID)
    {
        Debug.Log("아이템 지급 : " + itemID);
    }
	void closePopup()
	{
        Debug.Log("close");
	}
	void InitUI()
	{
		// The banner is turned on here. The prolog scene turns it off in its own InitUI.
		PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner (true);

        BecomeOfferwallAds.Instance.ShowPopup("facerentalshop");
        UIManager.InactiveCouponBtn();

	}
	public void UpdateUISetting()
	{
		GameObject.Find ("name").GetComponent<UILabel> ().text = PData.FullName;
	}
    #endregion

	#region public methods
	void OnClick(GameObject gui)
	{

		// Objects with empty names are ignored before any branch runs.
		if ( gui.name == string.Empty ) return;

		if (gui.name == "ingame")
		{
            // startType is set before the prolog check, so the chosen mode is kept even when the
            // name popup opens instead of the download.
            startType = Enums.StartType.렌탈샵방문;

            if (!PDataBase.IsClearProlog)
            {
                UIManager.OpenPu("prefab/Panel_puName", null, 1);
                return;
            }

            UIManager.DownloadAssetBundle();
		}
		else if (gui.name == "lobby")
		{
			startType = Enums.StartType.스토리진행;

            if (!PDataBase.IsClearProlog)
            {
                UIManager.OpenPu("prefab/Panel_puName", null, 1);
                return;
            }

            UIManager.DownloadAssetBundle();
		}
        else if(gui.name == "album")
        {
            startType = Enums.StartType.앨범;

            if (!PDataBase.IsClearProlog)
            {
                UIManager.OpenPu("prefab/Panel_puName", null, 1);
                return;
            }

            UIManager.DownloadAssetBundle();
        }
        else if (gui.name == "puEvent")
        {
            BC21ADLib.HideADIcon();
        }
        else if(gui.name == "coupon")
        {
            // Reads the first UIInput that Unity finds, so the scene should hold only one. Unlike
            // checkCoupon, this skips the network and user ID checks.
            Singleton<CouponManager>.Instance.CouponCheck(GameObject.FindObjectOfType<UIInput>().value);
        }
		else if (gui.name == "puName")
		{
			UIManager.OpenPu ("prefab/Panel_puName", null, 1);
		}
		else if ( gui.name == "puSetting" )
		{
            // Refreshes the "name" label from PData.FullName.
            UpdateUISetting();
		}
		else
		{
			if ( gui.name == string.Empty ) return;
			
			if ( gui.name.Contains("asdf") )
			{
				
			}
		}
	}

	void OnDragOver(GameObject gui)
	{
		// Logs the name of every object dragged over, even an empty one.
		Debug.Log("gui.name : " + gui.name );
		if ( gui.name == string.Empty ) return;
		

	}
	#endregion

}
