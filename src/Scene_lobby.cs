/*
 * Runs the lobby screen, where the player equips and buys outfits in four styles of four levels
 * each, dresses the four boys, and moves to other scenes. Start fills both tabs and the
 * special-dress button, then a coroutine opens either the daily package popup or the direct-event
 * marker. Every button is dispatched in OnClick by its GameObject name, and handlers rename
 * buttons ("on", "off", "puStyleUp", "onBoy", …) so the next click takes the matching branch.
 * Handlers read the style or boy index from the clicked button's parent name and keep it in
 * lastBtnIdx for the popups and purchases that follow. Equipped outfits are encoded as style * 4 +
 * level - 1, with 16 for the special dress and -1 for none.
 */
using UnityEngine;
using XMLTable;
using System.Linq;
using System.Collections;
using FenbeNia;
using System.Collections.Generic;
using static Enums;
using System;

public partial class Scene_lobby : MonoBehaviour {
	
	/// <summary>
	/// Static, so it survives reloading this scene. -1 means no direct event; 0 or more is a boy
	/// index used for the event sprite, the particle and the story-list jump. The "choice" button
	/// resets it to -1.
	/// </summary>
	public static int directIdx = -1;
	
	/// <summary>
	/// Set by a click that parses the parent object's name. Later steps (SetPuStyleUp, buyItem,
	/// buyPkg, puStyleUpT*, gift, OpenSnsShare) read it without parsing again, so their popup must
	/// have been opened by a click that set it.
	/// </summary>
	int lastBtnIdx;
	
	public UI_Player playerMain, playerSNS;
	public UI_Boy	boySNS;

	/// <summary>
	/// The GameObject name of each tab0_lblName entry, indexed by style 0 to 3, stores the dress
	/// level shown in that slot (1 to 4) as text. UpdateTab0Item parses it back.
	/// </summary>
	public UILabel[] tab0_lblName, tab0_lblSP, tab0_lblPrice, tab0_lblBtn;
	public UI2DSprite[] tab0_spDress;
	
	public UILabel[] tab1_lblName, tab1_lblDressName, tab1_lblPrice;
	
	public UILabel[] puStyleUp_lblNext, puStyleUp_lblLast, puStyleUp_lblTip;
	public UI2DSprite[] puStyleUp_spNext, puStyleUp_spLast;
	
	public GameObject goShareTW;
	
	public UISlider[] sliderSp, sliderFavor;
	public UILabel[] lblFavor;
	public UI2DSprite sp2dDirect;
	public GameObject[] directParticle;
	
	public GameObject particleDress;
	public GameObject goSDressBtn;
	public Transform trLagPos;
	
	public GameObject goWing;
	State state;
	
	// Use this for initialization
	void Start () {
		Init();
		InitUI();
	}
	
	/// <summary>
	/// 데이터 및 사운드 초기화.
	/// </summary>
	void Init() {
		PDataBase.UpdateWealthInfo();
		UIManager.AudioPlayMusic("closetpage");
	}
		
	/// <summary>
	/// UI 초기화.
	/// </summary>
	void InitUI() {
		InitTab0();
		InitTab1();
		InitSDress();
		
		UIManager.CheckFavorBuff(-1);
		UpdateSlider();
		StartCoroutine(StartAni());
		
		// The package button is hidden once buyPkg holds no false entry, meaning every package is
		// bought (an empty list also hides it).
		if (!PDataBase.buyPkg.Contains(false))
			GameObject.Find("puPkgAll").SetActive(false);
		
		// The tutorial panel is attached only until the first tutorial step is cleared.
		if (!PDataBase.isClearTutorial[0])
			NGUITools.AddChild(gameObject, Resources.Load<GameObject>("prefab/Panel_Tutorial"));

		UIManager.SetActiveOfferwallBtn();
	}
	
	/// <summary>
	/// Hides the wing item once its state is no longer buyable, then calls Reposition so the
	/// UITable closes the gap it leaves.
	/// </summary>
	public void DeactPkgWing() {
		if (PData.WingState != Enums.ItemState.buyable) {
			goWing.SetActive(false);
			goWing.transform.parent.GetComponent<UITable>().Reposition();
		}
	}
	
	#region Tab0
	/// <summary>
	/// 탭0 (의상) 초기화.
	/// </summary>
	void InitTab0() {
		// Starts each slot on the next unowned level, capped at 4. For example, DressLv 0 shows 1,
		// DressLv 2 shows 3, and DressLv 4 shows 4.
		for (int i = 0; i < 4; i++)
			tab0_lblName[i].name = (PData.DressLv[i] < 4 ? PData.DressLv[i] + 1 : 4).ToString();
		UpdateAllTab0Item();
	}
	
	/// <summary>
	/// 탭0 (의상) 모두 업데이트.
	/// </summary>
	void UpdateAllTab0Item() {
		for (int i = 0; i < 4; i++)
			UpdateTab0Item(i);
	}
	
	/// <summary>
	/// 탭0 (의상) 한 캐릭터의 항목 업데이트.
	/// </summary>
	/// <param name="style">의상 스타일 (페미, 레트로, 캐릭터, 보이시)</param>
	void UpdateTab0Item(int style) {
		// Filters the dress table to this style and takes the (level - 1)th row, so a style's rows
		// must appear in level order.
		int idx = int.Parse(tab0_lblName[style].name);
		DressTable tbl = XMLTableManager.dressTable
			.Where(t => t.style == style).ElementAt(idx - 1);
		
		tab0_lblName[style].text = tbl.name;
		tab0_lblSP[style].text = "+" + tbl.sp;
		tab0_lblPrice[style].text = tbl.price;
		tab0_spDress[style].sprite2D = Resources.Load<Sprite>("image/char/player/s_g" + (style + 1) + "_" + (StyleType) style + "_" + idx);
		
		// An owned level hides its price group and becomes a wear toggle. For example, style 2 at
		// level 3 is worn when CurDress is 2*4+3-1 = 10; then the button is named "off" and looks
		// worn, otherwise it is named "on".
		if (idx <= PData.DressLv[style]) {
			Transform root = tab0_lblPrice[style].transform.parent;
			root.gameObject.SetActive(false);
			
			if (PData.CurDress == style * 4 + idx - 1) {
				root.parent.name = "off";
				// 버튼 스프라이트와 컬러를 조절한다.
				SetBtn(root.parent.gameObject, true);
			}
			else {
				root.parent.name = "on";
				SetBtn(root.parent.gameObject, false);
			}
		}
		else {
			// For an unowned level, the button is turned back into "puStyleUp" only when the price
			// group is hidden, that is, when the slot last showed an owned level.
			Transform root = tab0_lblPrice[style].transform.parent;
			if (!root.gameObject.activeSelf) {
				root.parent.name = "puStyleUp";
				root.parent.GetComponent<UIButton>().normalSprite = "btn_p0_1";
				root.parent.GetComponentInChildren<UILabel>().text = "STYLE UP!";
				root.parent.GetComponentInChildren<UILabel>().color = Prisalin.HexToColor("6a2038", 255);
				root.parent.GetComponentInChildren<UILabel>().transform.localPosition = new Vector2(0, 18f);
				root.gameObject.SetActive(true);
			}
		}
	}
	
	#endregion	
	
	#region Tab1
	/// <summary>
	/// 탭1 (남자) 초기화
	/// </summary>
	void InitTab1() {
		for (int i = 0; i < 4; i++)
			UpdateTab1Item(i);
	}
	
	/// <summary>
	/// 탭1 (남자) 항목 업데이트
	/// </summary>
	/// <param name="idx">남자 인덱스</param>
	void UpdateTab1Item(int idx) {
		// Unlike the dress table, the boy table is indexed directly by the boy index.
		BoyTable tbl = XMLTableManager.boyTable[idx];
		
		tab1_lblName[idx].text = tbl.name;		
		tab1_lblDressName[idx].text = tbl.dressName;
		tab1_lblPrice[idx].text = tbl.dressPrice;
		
		// Only states above buyable count as owned. A worn dress gets "offBoy", any other owned
		// dress gets "onBoy", and a state not above buyable leaves the button untouched.
		if (PData.boy[idx].dressState > (int)ItemState.buyable) {
			Transform root = tab1_lblPrice[idx].transform.parent;
			root.gameObject.SetActive(false);
			
			if (PData.boy[idx].dressState == (int)ItemState.wearing) {
				root.parent.name = "offBoy";
				SetBtn(root.parent.gameObject, true);
			}
			else {
				root.parent.name = "onBoy";
				SetBtn(root.parent.gameObject, false);
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Runs only when the special dress is owned. CurDress 16 (4*4) is the slot after the sixteen
	/// regular dresses. When it is worn, the regular slots are refreshed so they show "on".
	/// </summary>
	void InitSDress() {
		if (!PData.SDress)
			return;
		
		goSDressBtn.transform.GetChild(0).gameObject.SetActive(false);
		if (PData.CurDress == 4 * 4) {
			goSDressBtn.name = "sDress0";
			SetBtn(goSDressBtn, true);
			UpdateAllTab0Item();
		}
		else {
			goSDressBtn.name = "sDress1";
			SetBtn(goSDressBtn, false);
		}
	}
	
	/// <summary>
	/// Writes CurDress as 16 when on and -1 when off, then redraws the player. The "on" handler
	/// calls this with false and then overwrites the -1 with a regular dress.
	/// </summary>
	void UpdateSDress(bool on) {
		if (!PData.SDress)
			return;
		
		goSDressBtn.transform.GetChild(0).gameObject.SetActive(false);
		if (on) {
			PData.CurDress = 4 * 4;
			goSDressBtn.name = "sDress0";
			SetBtn(goSDressBtn, true);
			UpdateAllTab0Item();
		}
		else {
			PData.CurDress = -1;
			goSDressBtn.name = "sDress1";
			SetBtn(goSDressBtn, false);
		}
		playerMain.UpdateDress();
	}
	
	/// <summary>
	/// Sets only the sprite, the label text, the colour and the label position, for the worn look
	/// (text21) or the wearable look (text20). Callers set the object name themselves, since
	/// OnClick dispatches on it.
	/// </summary>
	static void SetBtn(GameObject go, bool wearing) {
		if (wearing) {
			go.GetComponent<UIButton>().normalSprite = "btn_p0_4";
			go.GetComponentInChildren<UILabel>().text = Localization.Get("text21");
			go.GetComponentInChildren<UILabel>().color = Prisalin.HexToColor("7a7a7a", 255);
			go.GetComponentInChildren<UILabel>().transform.localPosition = new Vector2(0, 5f);
		}
		else {
			go.GetComponent<UIButton>().normalSprite = "btn_p0_2";
			go.GetComponentInChildren<UILabel>().text = Localization.Get("text20");
			go.GetComponentInChildren<UILabel>().color = Prisalin.HexToColor("6d4d28", 255);
			go.GetComponentInChildren<UILabel>().transform.localPosition = new Vector2(0, 5f);
		}
	}
	
	/// <summary>
	/// Fills the style-up popup for lastBtnIdx. "Next" is the row at index DressLv, which is level
	/// DressLv+1. "Last" is the level-4 row, with SP summed from index DressLv to 3. For example,
	/// DressLv 1 shows level 2 and sums the SP of levels 2 to 4. This requires DressLv below 4.
	/// </summary>
	void SetPuStyleUp() {
		IEnumerable<DressTable> tables = XMLTableManager.dressTable.Where(t => t.style == lastBtnIdx);
		puStyleUp_lblNext[0].text = tables.ElementAt(PData.DressLv[lastBtnIdx]).name;
		puStyleUp_lblNext[1].text = "+" + tables.ElementAt(PData.DressLv[lastBtnIdx]).sp;
		puStyleUp_lblNext[2].text = tables.ElementAt(PData.DressLv[lastBtnIdx]).price;
		
		Sprite sprite = Resources.Load<Sprite>(
			"image/char/player/s_g" + (lastBtnIdx + 1) + "_" + (StyleType) lastBtnIdx + "_"
				+ (PData.DressLv[lastBtnIdx] + 1));
		puStyleUp_spNext[1].sprite2D = sprite;
		puStyleUp_spNext[0].sprite2D = sprite;
		int sp = 0;
		for (int i = PData.DressLv[lastBtnIdx]; i < 4; i++)
			sp += tables.ElementAt(i).SP;
		puStyleUp_lblLast[0].text = tables.ElementAt(3).name;
		puStyleUp_lblLast[1].text = "+" + sp;
		puStyleUp_lblLast[2].text = tables.ElementAt(PData.DressLv[lastBtnIdx]).bundlePrice;
		puStyleUp_lblLast[3].text = tables.ElementAt(PData.DressLv[lastBtnIdx]).salePrice;
		
		sprite = Resources.Load<Sprite>(
			"image/char/player/s_g" + (lastBtnIdx + 1) + "_" + (StyleType) lastBtnIdx + "_"
				+ 4);
		puStyleUp_spLast[1].sprite2D = sprite;
		puStyleUp_spLast[0].sprite2D = sprite;
	}
	
	/// <summary>
	/// For the player, shows the player model and the share button; callers set snsShareInfo after
	/// this call. For a boy, shows the share button and fills the share info only if that boy's
	/// dress has not been shared yet; otherwise it swaps in the text18 message.
	/// </summary>
	void OpenSnsShare(bool player) {
		UIManager.OpenPu("Panel_snsShare", "change_look");
		GameObject.Find("snsShareMent").GetComponent<UILabel>().text = Localization.Get("text5");
		
		if (player) {
			playerSNS.UpdateDress();
			goShareTW.SetActive(true);
		}
		else {
			boySNS.SetBoy(lastBtnIdx, false);
			if (PDataBase.isSNSShare[(int)SNSShareList.bDress_0 + lastBtnIdx, 0, 0]) {
				goShareTW.SetActive(false);
				GameObject.Find("snsShareMent").GetComponent<UILabel>().text = Localization.Get("text18");
			}
			else {
				goShareTW.SetActive(true);
				UIManager.snsShareInfo.idx = SNSShareList.bDress_0 + lastBtnIdx;
				UIManager.snsShareInfo.ment = string.Format(StringTable.GetMent(StringTableType.snsBDress, 0),
					((ChrList) lastBtnIdx).ToString(), PData.boy[lastBtnIdx].tbl.dressName);
			}
		}
		
		playerSNS.gameObject.SetActive(player);
		boySNS.gameObject.SetActive(!player);
	}
	
	/// <summary>
	/// Called with -1, it recurses once for each of the four styles. SP is treated as a percentage,
	/// so SP 50 fills the slider to 0.5.
	/// </summary>
	void UpdateSlider(int idx = -1) {
		if (idx == -1) {
			for (int i = 0; i < 4; i++)
				UpdateSlider(i);
		}
		else
			sliderSp[idx].value = PData.SP[idx] / 100f;
	}
	
	/// <summary>
	/// Refuses while the opening animation is still in its first pass (normalizedTime at or below
	/// 1) and returns false. Otherwise it starts the closing coroutine and returns true.
	/// </summary>
	public bool ClosePuFavor() {
		Animator ani = GameObject.Find("Panel_puFavor").transform.GetChild(0).GetComponent<Animator>();
		if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
			return false;
		
		StartCoroutine(_CloseFavorPu(ani));
		return true;
	}
	
	IEnumerator _CloseFavorPu(Animator ani) { 
		ani.Play("puFavorAnimation-1");
		
		yield return new WaitForSeconds(ani.GetCurrentAnimatorStateInfo(0).length);
		// After the closing clip's length, the panel is deactivated and trLagPos is reset,
		// matching the reset done when the popup opens.
		ani.gameObject.SetActive(false);
		trLagPos.localPosition = Vector2.zero;
	}
	
	/// <summary>
	/// Staggered one-second steps. The daily package popup is shown only when it is active and the
	/// first tutorial is cleared. In that case SetDirectIdx is skipped here and is run later by
	/// "closeToday".
	/// </summary>
	IEnumerator StartAni() {
		yield return new WaitForSeconds(1f);
		GameObject.Find("bot").GetComponent<TweenPosition>().enabled = true;
		yield return new WaitForSeconds(1f);
		GameObject.Find("Panel_3D").GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(1f);
		if (PDataBase.activeDailyPackage && PDataBase.isClearTutorial[0]) {
			UIManager.OpenPu("Panel_puPkgAll");
			DeactPkgWing();
		}
		else
			SetDirectIdx();
	}
	
	/// <summary>
	/// 다이렉트 인덱스 설정
	/// -1 : 다이렉트 없음
	/// 0 ~ : 다이렉트 번호
	/// </summary>
	public void SetDirectIdx() {
		if (directIdx >= 0) {
			sp2dDirect.gameObject.SetActive(true);
			sp2dDirect.sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/", "bg_p8_ending_c" + (directIdx + 1),
				true, "boy" + directIdx);
			// 다이렉트 이벤트가 있는지 확인 ((옷 레벨 - 1) < nextEpisode / 3 이면 이벤트)
			if (PData.DressLv[directIdx] - 1 < PData.boy[directIdx].nextEpisode / 3) {
				directParticle[directIdx].SetActive(true);
				UIFramework.Instance.SetToast(string.Format(Localization.Get("text31"), PData.boy[directIdx].nextEpisode / 3 + 1));
			}
		}
	}
	
	/// <summary>
	/// Any open package popup is closed first. The witch package equips the special dress and opens
	/// the player share, then sets the share info, because OpenSnsShare leaves it unset for the
	/// player. The other two SKUs change nothing beyond DeactPkgWing.
	/// </summary>
	public void BuyPkg(int idx) {
		if (UIManager.IsPuName("Panel_puPkgAll") || UIManager.IsPuName("Panel_puPkg0")) {
			UIManager.ClosePu();
		}
		
		switch (idx) {
		case (int)SKU.rental_package_witch:
			UpdateSDress(true);
			UpdateSlider();
			OpenSnsShare(true);
			UIManager.snsShareInfo.idx = SNSShareList.pDress_special;
			UIManager.snsShareInfo.ment = StringTable.GetMent(StringTableType.snsSDress, 0);
			break;
		case (int)SKU.rental_package_bigcat:
			break;
		case (int)SKU.rental_package_minicat:
			break;
		}
		DeactPkgWing();
	}
	
	/// <summary>
	/// Buttons outside the current tutorial step are ignored. The first matching branch wins, and
	/// the exact-name checks run before the substring checks at the end.
	/// </summary>
	void OnClick(GameObject gui) {
		if (!UIManager.IsTutorialBtn(gui.name))
			return;
		
		if (gui.name == string.Empty) {
		}
		else if (gui.name == "back") {
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_POP, UIManager.Scene.none);
		}
		else if (gui.name == "puStyleUp") {
			lastBtnIdx = int.Parse(gui.transform.parent.name);
			
			IEnumerable<DressTable> tables = XMLTableManager.dressTable.Where(t => t.style == lastBtnIdx);
			puStyleUp_lblTip[0].text = tables.ElementAt(PData.DressLv[lastBtnIdx]).puMent;
			puStyleUp_lblTip[1].text = tables.ElementAt(3).puMent;
			
			SetPuStyleUp();
			// At DressLv 3 only one level is left, so the T0 popup variant opens instead.
			if (PData.DressLv[lastBtnIdx] < 3)
				UIManager.OpenPu("Panel_puStyleup");
			else
				UIManager.OpenPu("Panel_puStyleUpT0");
		}
		else if (gui.name == "buyItem") {
			// Assumes four rows per style in style order. For example, style 1 at DressLv 2 gives
			// row 6, which is level 3. Nothing changes unless the wealth check returns S_OK.
			DressTable tbl = XMLTableManager.dressTable[lastBtnIdx * 4 + PData.DressLv[lastBtnIdx]];

			if (WealthInfo.CheckWealth(tbl.PriceInfo, true) == ErrorCode.S_OK) {
			
				PData.BuyDress(lastBtnIdx);
				// DressLv is read after BuyDress, so the outfit equipped is the newest owned level
				// as BuyDress leaves it.
				PData.CurDress = lastBtnIdx * 4 + PData.DressLv[lastBtnIdx] - 1;
				playerMain.UpdateDress();
				
				tab0_lblName[lastBtnIdx].name = (PData.DressLv[lastBtnIdx] < 4 ? PData.DressLv[lastBtnIdx] + 1 : 4).ToString();
				UpdateAllTab0Item();
				UIManager.ClosePu();
				OpenSnsShare(true);
				// The share index offset, style*4+lv-1, follows the same layout as CurDress.
				UIManager.snsShareInfo.idx = SNSShareList.pDress_0_0 + lastBtnIdx * 4 + (tbl.lv - 1);
				UIManager.snsShareInfo.ment = string.Format(StringTable.GetMent(StringTableType.snsPDress, 0),
					((StyleTypeKor) lastBtnIdx).ToString(), tbl.lv, tbl.SP);
				
				UpdateSlider(lastBtnIdx);
				if (directIdx != -1)
					directParticle[directIdx].SetActive(false);
			}
			else {
				UIFramework.Instance.OpenPopup(Localization.Get("text34"), null, UIFramework.ButtonType.two, UIManager.OpenChargePu);
			}
		}
		else if (gui.name == "buyPkg") {
			// The package is priced from the next row's sale price and buys every remaining level.
			// CurDress style*4+3 equips level 4.
			DressTable tbl = XMLTableManager.dressTable[lastBtnIdx * 4 + PData.DressLv[lastBtnIdx]];
			
			if (WealthInfo.CheckWealth(tbl.SalePriceInfo, true) == ErrorCode.S_OK) {
				PData.BuyAllDress(lastBtnIdx);
				PData.CurDress = lastBtnIdx * 4 + 3;
				playerMain.UpdateDress();
				
				// Shows the top level in the slot after the bundle purchase.
				tab0_lblName[lastBtnIdx].name = "4";
				UpdateAllTab0Item();
				UIManager.ClosePu();
				OpenSnsShare(true);
				// The share names the top level that is worn.
				tbl = XMLTableManager.dressTable[PData.CurDress];
				UIManager.snsShareInfo.idx = SNSShareList.pDress_0_0 + lastBtnIdx * 4 + (tbl.lv - 1);
				UIManager.snsShareInfo.ment = string.Format(StringTable.GetMent(StringTableType.snsPDress, 0),
						((StyleTypeKor) lastBtnIdx).ToString(), tbl.lv, tbl.SP);
				
				UpdateSlider(lastBtnIdx);
				if (directIdx != -1)
					directParticle[directIdx].SetActive(false);
			}
			else {
				UIFramework.Instance.OpenPopup(Localization.Get("text34"), null, UIFramework.ButtonType.two, UIManager.OpenChargePu);
			}
		}
		else if (gui.name == "off") {
			lastBtnIdx = int.Parse(gui.transform.parent.name);
			PData.CurDress = -1;
			playerMain.UpdateDress();
			UpdateTab0Item(lastBtnIdx);
			
			UIManager.PlayDressSoundParticle(particleDress);
		}
		else if (gui.name == "on") {
			UpdateSDress(false);
			
			lastBtnIdx = int.Parse(gui.transform.parent.name);
			// Equips the level currently shown in the slot. For example, style 3 showing "2" gives
			// 3*4+2-1 = 13.
			PData.CurDress = lastBtnIdx * 4 + int.Parse(tab0_lblName[lastBtnIdx].name) - 1;
			playerMain.UpdateDress();
			UpdateAllTab0Item();
			
			UIManager.PlayDressSoundParticle(particleDress);
		}
		else if (gui.name == "offBoy") {
			lastBtnIdx = int.Parse(gui.transform.parent.name);
			PData.boy[lastBtnIdx].SetDress(false);
			UpdateTab1Item(lastBtnIdx);
		}
		else if (gui.name == "onBoy") {
			lastBtnIdx = int.Parse(gui.transform.parent.name);
			PData.boy[lastBtnIdx].SetDress(true);
			UpdateTab1Item(lastBtnIdx);
			
			OpenSnsShare(false);
		}
		else if (gui.name == "nextDress") {
			lastBtnIdx = int.Parse(gui.transform.parent.name);
			// Cycles the shown level, bounded by one level past what is owned, or by 4 once all
			// are owned. For example, DressLv 2 cycles through levels 1 to 3.
			tab0_lblName[lastBtnIdx].name = int.Parse(tab0_lblName[lastBtnIdx].name).GetCircularIdx(true, 1,
				PData.DressLv[lastBtnIdx] + (PData.DressLv[lastBtnIdx] > 3 ? 0 : 1)).ToString();
			UpdateTab0Item(lastBtnIdx);
		}
		else if (gui.name == "puGift") {
			lastBtnIdx = int.Parse(gui.transform.parent.name);
			UIManager.OpenPu("Panel_puBuyDress").GetComponent<UI_puBuyDress>().SetInfo(lastBtnIdx);
		}
		else if (gui.name == "gift") {
			// On success, every boy slot is redrawn and the boy share opens for lastBtnIdx, the
			// index stored by the "puGift" click.
			if (gui.GetComponentInParent<UI_puBuyDress>().BuyDress()) {
				InitTab1();
				OpenSnsShare(false);
				PDataBase.ShareSNS(SNSShareList.bDress_0 + lastBtnIdx, SNSType.twitter, SNSShareState.show);
			}
			else {
				UIFramework.Instance.OpenPopup(Localization.Get("text34"), null, UIFramework.ButtonType.two, UIManager.OpenChargePu);
			}
		}
		else if (gui.name == "puFavor") {
			trLagPos.localPosition = Vector2.zero;
			
			UIManager.OpenPu("Panel_puFavor", "popup_glass");
			for (int i = 0; i < 4; i++) {
				// Favor is scaled against the third ending threshold, parsed as a float.
				sliderFavor[i].value = PData.boy[i].Favor / float.Parse(Constants.endingPoint[2]);
				UIManager.SetEndingLabel(i, lblFavor[i]);
			}
		}
		else if (gui.name == "closePuFavor") {
			ClosePuFavor();
		}
		else if (gui.name == "choice") {
			if (directIdx == -1) {
				UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.choice);
			}
			else {
				// With a pending direct event, the click goes straight to that boy's story list
				// and then clears the event, so the next click opens the normal choice scene.
				PData.curBoyIdx = directIdx;
				UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.storyList);
				directIdx = -1;
			}
		}
		else if (gui.name == "ingame") {
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_REPLACE, UIManager.Scene.ingame);
		}
		else if (gui.name == "album") {
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.album);
		}
		else if (gui.name == "puPkgAll") {
			UIManager.OpenPu("Panel_puPkgAll");
			if (!PDataBase.activeDailyPackage)
				GameObject.Find("closeToday").transform.GetChild(0).gameObject.SetActive(true);
		}
		else if (gui.name == "puPkg0") {
			UIManager.OpenPu("Panel_puPkg0");
		}
		else if (gui.name == "closeToday") {
			PDataBase.SetDailyPackage();
			
			gui.transform.GetChild(0).gameObject.SetActive(true);
			UIManager.ClosePu();
			// Shows the direct event that StartAni skipped while the package popup was open.
			SetDirectIdx();
		}
		else if (gui.name.Contains("puStyleUpT")) {
			DressTable tbl = XMLTableManager.dressTable[lastBtnIdx * 4 + PData.DressLv[lastBtnIdx]];
			
			if(WealthInfo.CheckWealth(tbl.PriceInfo, false) == ErrorCode.S_OK) {
				UIManager.ClosePu();
				UIManager.OpenPu("Panel_" + gui.name);
			}
			else {
				UIFramework.Instance.OpenPopup(Localization.Get("text34"), null, UIFramework.ButtonType.two, UIManager.OpenChargePu);
			}
		}
		else if (gui.name.Contains("tab")) {
			// The number after "tab" offsets from lobby0 to choose the tip string.
			int idx = gui.name.StringRemove0UptoWord("tab");
			SetString tip = GameObject.Find("lblTip").GetComponent<SetString>();
			tip.type = StringTableType.lobby0 + idx;
			tip.UpdateString();
		}
		else if (gui.name.Contains("sDress")) {
			// "sDress0" is the name for the worn state, so it gives i = 0 and takes the dress off,
			// while "sDress1" puts it on.
			int i = gui.name.StringRemove0UptoWord("sDress");
			UpdateSDress(i != 0);
			UIManager.PlayDressSoundParticle(particleDress);
		}
		else if (gui.name.Contains("asdf")) {
			
		}
		
	}
	
	void OnDragOver(GameObject gui) {
		// Only logs the hovered object's name.
		Debug.Log("gui.name : " + gui.name);
		if (gui.name == string.Empty) {
			
		}
	}

}
