using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FenbeNia;

/// <summary>
/// The UI manager on the UI Root: scene changes through BCSceneManager, popups per layer (layer 0
/// the usual popups, 1 the name popup over the settings), asset loading, the tutorial gate and the
/// global click handler.
/// </summary>
public class UIManager : UIManagerBase<UIManager>
{
	#region // variable ----------
	/// <summary>
	/// The names double as scene names.
	/// </summary>
	public enum Scene
	{
		none,
		logo,
		main,
		download,
		prolog,
		ingame,
		lobby,
		choice,
		storyList,
		story,
		album,
	}

	/// <summary>
	/// What the share button posts; the scenes fill it in before they open the share popup.
	/// </summary>
	public static SNSShareInfo snsShareInfo = new SNSShareInfo();
	/// <summary>
	/// Set by a charge; the wealth labels are refreshed when the charge popup closes.
	/// </summary>
	public static bool isClickBtn;

	/// <summary>
	/// The open popups of each layer, the last one on top.
	/// </summary>
	List<GameObject>[] pu = { new List<GameObject>(), new List<GameObject>() };
	UISlider[] sliders;
	#endregion

	#region // scene ----------
	public static void LoadLevel(BCSceneManager.ACTION action, Scene scene = Scene.none, Scene baseScene = Scene.none)
	{
		BCSceneManager.Instance.ChangeScene(action, scene.ToString(), baseScene.ToString());
	}

	/// <summary>
	/// Leaves the logo for main and fades the screen back in; called again, it does nothing.
	/// </summary>
	public void InitSceneMain()
	{
		if (BCSceneManager.Instance.IsContainsScene(Scene.main.ToString()))
		{
			return;
		}
		LoadLevel(BCSceneManager.ACTION.ACTION_REPLACE, Scene.main);
		PrinoToSingletonGameObject<UIFramework>.Instance.AniFadeIn(true);
	}

	public static void DownloadAssetBundle()
	{
		LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, Scene.download);
	}

	/// <summary>
	/// After the download: the prologue until it is cleared, else the mode chosen on main.
	/// A failed download goes back to main.
	/// </summary>
	public static void onABDownloadComplete(bool isSuccess)
	{
		if (!isSuccess)
		{
			PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup("리소스 다운로드에 실패하였습니다.\n잠시 후 다시 시도해 주세요.", "알림", UIFramework.ButtonType.one, o => LoadLevel(BCSceneManager.ACTION.ACTION_POP));
			return;
		}

		Scene[] modes = { Scene.ingame, Scene.lobby, Scene.album };
		LoadLevel(BCSceneManager.ACTION.ACTION_REPLACE, PDataBase.IsClearProlog ? modes[(int)Scene_main.startType] : Scene.prolog);
	}

	public static bool IsSceneAtLastIdx(Scene scene)
	{
		return BCSceneManager.Instance.CurrentSceneName == scene.ToString();
	}

	/// <summary>
	/// The popups belong to the scene that is left.
	/// </summary>
	public void OnSceneChangeStart(string sceneName)
	{
		pu[0].Clear();
		pu[1].Clear();
		sliders = null;
	}

	public void OnSceneChangeEnd(string sceneName)
	{
		CameraInput(true);
	}
	#endregion

	#region // popup ----------
	/// <summary>
	/// Open popups of a layer; popups closed some other way (deactivated, destroyed) drop out.
	/// </summary>
	static List<GameObject> Pu(int layer)
	{
		List<GameObject> list = Instance.pu[layer];
		list.RemoveAll(go => !go || !go.activeSelf);
		return list;
	}

	/// <summary>
	/// An object of the current scene (or of the UI Root) by name, inactive ones included.
	/// </summary>
	static GameObject FindInScene(string name)
	{
		Transform tr = BCSceneManager.Instance.CurrentScene.GetComponentsInChildren<Transform>(true)
			.Concat(Instance.GetComponentsInChildren<Transform>(true))
			.FirstOrDefault(t => t.name == name);
		return tr ? tr.gameObject : null;
	}

	/// <summary>
	/// Opens the scene's popup of that name, or one made from the Resources prefab at that path,
	/// on the given layer; sound null plays the usual popup sound, "-" none. The popup's first
	/// child is its content, shown with it.
	/// </summary>
	public static GameObject OpenPu(string panelName, string sound = null, int layer = 0)
	{
		string name = panelName.Substring(panelName.LastIndexOf('/') + 1);
		GameObject go = FindInScene(name);
		if (go == null)
		{
			go = NGUITools.AddChild(BCSceneManager.Instance.CurrentScene, Resources.Load<GameObject>(panelName));
			go.name = name;
		}
		go.SetActive(true);
		if (go.transform.childCount > 0)
		{
			go.transform.GetChild(0).gameObject.SetActive(true);
		}

		if (sound != "-")
		{
			AudioPlay(sound ?? Constants.mainSFXPu);
		}

		List<GameObject> list = Pu(layer);
		list.Remove(go);
		list.Add(go);
		return go;
	}

	/// <summary>
	/// Closes the top popup of the layer.
	/// </summary>
	public static void ClosePu(int layer = 0)
	{
		List<GameObject> list = Pu(layer);
		if (list.Count > 0)
		{
			list[list.Count - 1].SetActive(false);
			list.RemoveAt(list.Count - 1);
		}
	}

	public static bool IsPuName(string name)
	{
		List<GameObject> list = Pu(0);
		return list.Count > 0 && list[list.Count - 1].name == name;
	}

	public static bool IsPuContains(string name)
	{
		return Pu(0).Concat(Pu(1)).Any(go => go.name == name);
	}

	/// <summary>
	/// Popups closed by hiding only their content (a layer's end, the favor popup's animation) leave
	/// the lists at the end of the frame, after the layer's own checks of the top popup.
	/// </summary>
	void LateUpdate()
	{
		foreach (List<GameObject> list in pu)
		{
			list.RemoveAll(go => go && go.transform.childCount > 0 && !go.transform.GetChild(0).gameObject.activeSelf);
		}
	}

	public static void OpenChargePu(object o)
	{
		OpenPu("Panel_puCharge");
	}

	/// <summary>
	/// Buttons whose target is the UI Root.
	/// </summary>
	public void OnClick(GameObject gui)
	{
		if (gui.name == "closePuCharge")
		{
			if (IsPuName("Panel_puCharge"))
			{
				ClosePu();
			}
			if (isClickBtn)
			{
				isClickBtn = false;
				PDataBase.UpdateWealthInfo();
			}
		}
		else if (gui.name == "puSetting" || gui.name == "puEvent")
		{
			OpenPu("Panel_" + gui.name);
		}
		else if (gui.name == "shareTW")
		{
			// The share reward is paid once per share entry: illustrations (dates, endings) pay the illust reward.
			SNSShareInfo info = snsShareInfo;
			if (SNS.Post(info.ment, info.tex) && !PDataBase.isSNSShare[(int)info.idx, (int)Enums.SNSType.twitter, (int)Enums.SNSShareState.reward])
			{
				PDataBase.ShareSNS(info.idx, Enums.SNSType.twitter, Enums.SNSShareState.reward);
				PDataBase.AddWealth((ulong)XMLTableManager.constantsTable[(int)(info.idx < Enums.SNSShareList.pDress_0_0 ? Enums.ConstantsTableType.rewardSnsImgShareIllust : Enums.ConstantsTableType.rewardSnsImgShare)].Value, WealthInfo.Type.cash);
				PrinoToSingletonGameObject<UIFramework>.Instance.SetToast(Localization.Get("text33"));
			}
		}
		else if (gui.name == "review")
		{
			Application.OpenURL(Constants.storeURL[1]);
			if (!PDataBase.IsClearReview)
			{
				PDataBase.IsClearReview = true;
				PDataBase.AddWealth((ulong)XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.rewardReview].Value, WealthInfo.Type.cash);
			}
			ClosePu();
		}
		else if (gui.name.StartsWith("videoBuff"))
		{
			// The video button of buff timer 2 or 3 gives buff row 5 or 6, whose purchase locks that button.
			int idx = Prisalin.StringRemove0UptoWord(gui.name, "videoBuff") + 3;
			BC21ADLib.ReqADVideo(() => { PData.BuySpecialItem(idx); FindObjectOfType<Scene_ingame>().VideoAd(idx); });
		}
		else if (System.Enum.IsDefined(typeof(Enums.SKU), gui.name))
		{
			Enums.SKU sku = (Enums.SKU)System.Enum.Parse(typeof(Enums.SKU), gui.name);
			if (sku == Enums.SKU.hero_catfoot3)
			{
				BC21ADLib.ReqADVideo(() => OnPurchase(sku, true));
			}
			else
			{
				Billing.Purchase(gui.name, paid => OnPurchase(sku, paid));
			}
		}
	}

	/// <summary>
	/// A paid SKU: gems (0-4) add the cash of special item row 8 + sku, whose line the scene shows;
	/// packages 90-92 are PData packages 0-2, the video SKU package 3 (the cat items), the confession
	/// package goes by its value. Then the open scene's BuyPkg updates the screen.
	/// </summary>
	static void OnPurchase(Enums.SKU sku, bool paid)
	{
		int idx = (int)sku;
		if (!paid)
		{
			return;
		}
		if (idx < 5)
		{
			PDataBase.AddWealth((ulong)XMLTableManager.specialItemTable[idx + 8].Value[0], WealthInfo.Type.cash);
		}
		else
		{
			PData.BuyInappPackage(sku == Enums.SKU.hero_catfoot3 ? 3 : idx >= (int)Enums.SKU.rental_package_witch ? idx - (int)Enums.SKU.rental_package_witch : idx);
		}
		Scene_ingame ingame = BCSceneManager.Instance.CurrentScene.GetComponent<Scene_ingame>();
		Scene_lobby lobby = BCSceneManager.Instance.CurrentScene.GetComponent<Scene_lobby>();
		if (ingame)
		{
			ingame.BuyPkg(idx);
		}
		if (lobby)
		{
			lobby.BuyPkg(idx);
		}
	}
	#endregion

	#region // sound ----------
	/// <summary>
	/// Slider i sets the volume of Enums.AudioCategory i; the volumes are kept in PlayerPrefs.
	/// </summary>
	public void InitSoundSlider(UISlider[] sliders)
	{
		this.sliders = sliders;
		for (int i = 0; i < sliders.Length; i++)
		{
			sliders[i].value = GetVolume((Enums.AudioCategory)i);
		}
	}

	void Update()
	{
		if (sliders == null)
		{
			return;
		}
		for (int i = 0; i < sliders.Length; i++)
		{
			if (sliders[i].value != GetVolume((Enums.AudioCategory)i))
			{
				SetVolume((Enums.AudioCategory)i, sliders[i].value);
			}
		}
	}

	/// <summary>
	/// The dress-change sound, and the particle played again from its start.
	/// </summary>
	public static void PlayDressSoundParticle(GameObject particle)
	{
		AudioPlay("change_look");
		particle.SetActive(false);
		particle.SetActive(true);
	}
	#endregion

	#region // asset ----------
	/// <summary>
	/// From the named asset bundle, or from the first loaded one that holds it when no name is given;
	/// else (fromAssetBundle false, bundle not loaded, asset not in it) from Resources (path + name).
	/// </summary>
	public static T LoadAsset<T>(string path, string name, bool fromAssetBundle = true, string bundleName = null) where T : UnityEngine.Object
	{
		if (fromAssetBundle)
		{
			foreach (KeyValuePair<string, AssetBundle> bundle in AssetBundleManager.Instance.bundles)
			{
				T asset = bundleName == null || bundle.Key == bundleName ? bundle.Value.LoadAsset<T>(name) : null;
				if (asset)
				{
					return asset;
				}
			}
		}
		return Resources.Load<T>(path + name);
	}
	#endregion

	#region // tutorial ----------
	/// <summary>
	/// The current step of the first tutorial, or null when none runs.
	/// </summary>
	static XMLTable.TutorialTable TutorialStep()
	{
		if (PDataBase.isClearTutorial[0] || XMLTableManager.tutorialTable == null || UI_Tutorial.idx < 0)
		{
			return null;
		}
		return XMLTableManager.tutorialTable[UI_Tutorial.idx];
	}

	/// <summary>
	/// While the first tutorial runs, only the button its arrow step (type 1) names may be used.
	/// </summary>
	public static bool IsTutorialBtn(string btnName)
	{
		XMLTable.TutorialTable step = TutorialStep();
		return step == null || step.type == 1 && step.chr_btnName == btnName;
	}

	/// <summary>
	/// Called after a tutorial button's action: an arrow step moves on to the next step.
	/// </summary>
	public static void NextTutorial()
	{
		XMLTable.TutorialTable step = TutorialStep();
		if (step != null && step.type == 1)
		{
			FindObjectOfType<UI_Tutorial>().NextTutorial();
		}
	}
	#endregion

	#region // scene set-up ----------
	/// <summary>
	/// Main: the coupon client sends the app's package name with its requests.
	/// </summary>
	public static void InitAdMainScene()
	{
		CouponID.Instance.packageName = Application.bundleIdentifier;
	}

	/// <summary>
	/// Hides the coupon button while the coupon service cannot be reached.
	/// </summary>
	public static void InactiveCouponBtn()
	{
		GameObject go = FindInScene("coupon");
		if (go && Application.internetReachability == NetworkReachability.NotReachable)
		{
			go.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the scene's offerwall button ("btnOfferwall"), e.g. again after a tab change.
	/// </summary>
	public static void SetActiveOfferwallBtn()
	{
		GameObject go = FindInScene("btnOfferwall");
		if (go)
		{
			go.SetActive(true);
		}
	}

	/// <summary>
	/// The favor buff mark (child 0 of "favorBuff") is on when the worn dress is the special dress
	/// (16) or of the style of boy idx (any boy for -1); dress d is of style d / 4.
	/// </summary>
	public static void CheckFavorBuff(int idx = -1)
	{
		GameObject go = GameObject.Find("favorBuff");
		if (!go)
		{
			return;
		}
		int dress = PData.CurDress;
		bool on = dress == 16;
		for (int i = 0; i < XMLTableManager.boyTable.Length; i++)
		{
			on |= dress >= 0 && (idx == -1 || idx == i) && XMLTableManager.boyTable[i].style == dress / 4;
		}
		go.transform.GetChild(0).gameObject.SetActive(on);
	}

	/// <summary>
	/// The ending the boy's favor leads to now: the first whose Constants.endingPoint the favor does
	/// not pass. Written into lbl and returned.
	/// </summary>
	public static string SetEndingLabel(int boyIdx, UILabel lbl)
	{
		int i = 0;
		while (i < 2 && PData.boy[boyIdx].Favor > int.Parse(Constants.endingPoint[i]))
		{
			i++;
		}
		lbl.text = ((Enums.EndingType)i).ToString();
		return lbl.text;
	}

	/// <summary>
	/// Shakes the named camera object for half a second.
	/// </summary>
	public static void CameraShake(string cameraName)
	{
		Instance.StartCoroutine(_CameraShake(GameObject.Find(cameraName).transform));
	}

	static IEnumerator _CameraShake(Transform tr)
	{
		Vector3 pos = tr.localPosition;
		for (int i = 0; i < 15; i++)
		{
			tr.localPosition = new Vector3(pos.x + Random.Range(-10f, 10f), pos.y + Random.Range(-10f, 10f), pos.z);
			yield return null;
		}
		tr.localPosition = pos;
	}
	#endregion
}
