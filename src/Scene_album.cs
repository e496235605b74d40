/*
 * Runs an album screen with two parts: a 4x4 grid of locks with four claimable rewards, and a book
 * of per-character pages showing ending and share images. Start calls Init and then InitUI, which
 * fills the lock grid, the profile and both book pages. The field boyIdx is the current character
 * and is shared by the profile, the page-turn animation and every click handler. Clicking a "boy"
 * button refills the page being left and the page being shown around a two-second page-turn
 * animation, then updates boyIdx and the profile.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XMLTable;
using FenbeNia;

public class Scene_album : MonoBehaviour {
	#region field
	public enum State { null_, start, end, }
	State state = State.null_;

	/// <summary>
	/// Index of the character currently shown; starts at 0, so the first profile and both pages
	/// open on character 0.
	/// </summary>
	int boyIdx;
	public GameObject[] goLock;
	public GameObject[] goReward;
	public UILabel[] profile_lbl;
	public UISprite profile_sp;
	public UISlider profile_slider;

	public UIButton[] ui2dAlbumPrev;
	public UIButton[] ui2dAlbumNext;
	public UIButton[] spAlbum;
	#endregion
	private void Start() {
		Init();
		InitUI();
	}
	#region method
	private void Init() {
		PDataBase.UpdateWealthInfo();
		UIManager.AudioPlayMusic("album");
	}
	private void InitUI() {
		InitTab0();
		InitTab1();
	}
	private void InitTab0() {
		// Lock i hides once potion i reaches level 3 or higher.
		for (int i = 0; i < 16; i++) {
			if (PData.potion[i].Lv >= 3) goLock[i].SetActive(false);
		}
		// Reward i is claimable only when locks i, i+4, i+8 and i+12 are all hidden, one column of
		// the grid; for example, reward 1 needs potions 1, 5, 9 and 13. A reward already claimed
		// gets the claimed look instead.
		for (int i = 0; i < 4; i++) {
			if (PData.albumReward[i]) UpdateRewardBtn(i);
			else if (!goLock[i].activeSelf && !goLock[i + 4].activeSelf &&
				!goLock[i + 8].activeSelf && !goLock[i + 12].activeSelf) {
				GameObject go = goReward[i];
				go.GetComponent<UIButton>().normalSprite = "btn_p12_2";
				go.GetComponent<BoxCollider>().enabled = true;
				go.GetComponentInChildren<UILabel>().color = Prisalin.HexToColor("6a2038", 255);
			}
		}
	}
	/// <summary>
	/// Shows reward idx as claimed; turning off its collider stops it from being claimed again.
	/// </summary>
	private void UpdateRewardBtn(int idx) {
		GameObject go = goReward[idx];
		go.GetComponent<UIButton>().normalSprite = "btn_p12_3";
		go.GetComponent<BoxCollider>().enabled = false;
		go.GetComponentInChildren<UILabel>().enabled = false;
	}
	private void InitTab1() {
		SetProfile();
		UpdateAlbum(0, ui2dAlbumPrev, 0);
		UpdateAlbum(0, ui2dAlbumNext, 1);
	}
	private void SetProfile() {
		BoyTable bTbl = XMLTableManager.boyTable[boyIdx];
		profile_lbl[0].text = Localization.Get("text6") + bTbl.name;
		profile_lbl[1].text = String.Format(Localization.Get("text7"), bTbl.age);
		profile_lbl[2].text = Localization.Get("text8") + bTbl.desc;
		profile_lbl[3].text = Constants.GetFavorKor(boyIdx);
		// The sprite suffix is 1-based, so boyIdx 2 gives "profilebox_p6_1_c3".
		profile_sp.spriteName = "profilebox_p6_1_c" + (boyIdx + 1);
	}

	/// <summary>
	/// Blocks camera input for the two seconds of the animation. The coroutine runs up to its first
	/// yield when started, before boyIdx is updated, so idx is compared with the old character and
	/// a move backward plays "albumAnimation-1".
	/// </summary>
	IEnumerator BookAni(int idx) {
		UIManager.CameraInput(false);
		GameObject.Find("Panel_ani").GetComponent<Animator>()
			.PlayInFixedTime(idx <= boyIdx ? "albumAnimation-1" : "albumAnimation");
		yield return new WaitForSeconds(2f);
		UIManager.CameraInput(true);
	}

	/// <summary>
	/// Fills one album page for the character pageBoyIdx, which can differ from the current one.
	/// </summary>
	void UpdateAlbum(int pageBoyIdx, UIButton[] ui2dAlbum, int spIdx) {
		// An unopened ending adds the "_lock" suffix and disables the collider; for example,
		// character 0 without the happy ending loads "ending1_1_lock" and cannot be clicked.
		ui2dAlbum[0].normalSprite2D = UIManager.LoadAsset<Sprite>("image/album/",
			"ending1_" + (pageBoyIdx + 1) + (PDataBase.isOpenEnding[pageBoyIdx, (int)Enums.EndingType.happy] ? string.Empty : "_lock"));
		ui2dAlbum[0].GetComponent<BoxCollider>().enabled = PDataBase.isOpenEnding[pageBoyIdx, (int)Enums.EndingType.happy] ? true : false;

		// Each character has two date shares at rows 2*pageBoyIdx and 2*pageBoyIdx+1; for example
		// character 1 reads rows 2 and 3.
		ui2dAlbum[1].normalSprite2D = UIManager.LoadAsset<Sprite>("image/album/",
			"date1_" + (pageBoyIdx + 1) + (PDataBase.isSNSShare[0 + pageBoyIdx * 2, 0, 0] ? string.Empty : "_lock"));
		ui2dAlbum[1].GetComponent<BoxCollider>().enabled = PDataBase.isSNSShare[0 + pageBoyIdx * 2, 0, 0] ? true : false;

		ui2dAlbum[2].normalSprite2D = UIManager.LoadAsset<Sprite>("image/album/",
			"date2_" + (pageBoyIdx + 1) + (PDataBase.isSNSShare[1 + pageBoyIdx * 2, 0, 0] ? string.Empty : "_lock"));
		ui2dAlbum[2].GetComponent<BoxCollider>().enabled = PDataBase.isSNSShare[1 + pageBoyIdx * 2, 0, 0] ? true : false;

		// Special shares sit after the date rows, at row 8 + pageBoyIdx.
		ui2dAlbum[3].normalSprite2D = UIManager.LoadAsset<Sprite>("image/album/",
			"special_" + (pageBoyIdx + 1) + (PDataBase.isSNSShare[(int)Enums.SNSShareList.sDate_0 + pageBoyIdx, 0, 0] ? string.Empty : "_lock"));
		ui2dAlbum[3].GetComponent<BoxCollider>().enabled = PDataBase.isSNSShare[(int)Enums.SNSShareList.sDate_0 + pageBoyIdx, 0, 0] ? true : false;

		ui2dAlbum[4].normalSprite2D = UIManager.LoadAsset<Sprite>("image/album/",
			"ending2_" + (pageBoyIdx + 1) + (PDataBase.isOpenEnding[pageBoyIdx, (int)Enums.EndingType.sad] ? string.Empty : "_lock"));
		ui2dAlbum[4].GetComponent<BoxCollider>().enabled = PDataBase.isOpenEnding[pageBoyIdx, (int)Enums.EndingType.sad] ? true : false;

		// spIdx picks the normal-ending button of the page, 0 for the previous page and 1 for the
		// next. A locked ending leaves it in the Disabled state.
		spAlbum[spIdx].GetComponent<BoxCollider>().enabled = PDataBase.isOpenEnding[pageBoyIdx, (int)Enums.EndingType.normal] ? true : false;
		spAlbum[spIdx].normalSprite = "btn_p12_normal_" + (pageBoyIdx + 1);
		spAlbum[spIdx].SetState(PDataBase.isOpenEnding[pageBoyIdx, (int)Enums.EndingType.normal] ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
	}
	#endregion

	/// <summary>
	/// Handles clicks by the name of the clicked object.
	/// </summary>
	private void OnClick(GameObject gui) {
		if (gui.name == string.Empty) { return; }
		// 공통 부분
		if (gui.name == "back") {
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_POP, UIManager.Scene.none, UIManager.Scene.none);
		} else if (gui.name == "dateS") {
			// The full illustration number is boyIdx*3+1; for example, character 1 shows
			// "illust_full_4".
			GameObject go = UIManager.OpenPu("Panel_illustFull");
			go.GetComponentInChildren<UI2DSprite>().sprite2D = UIManager.LoadAsset<Sprite>("image/story/illust&mini/",
				"illust_full_" + (boyIdx * 3 + 1));
		} else if (gui.name == "closeIllust") {
			UIManager.ClosePu(0);
		} else if (gui.name == "endingNormal") {
			// ElementAt is zero-based, so the normal, sad and happy endings use the 16th, 17th and
			// 18th story entries of this character.
			DialogManager.SetDialog(Enums.StoryType.ending, (Enums.ChrList)boyIdx, 15,
				XMLTableManager.storyFilePathTable.Where(t => t.chr == boyIdx).ElementAt(15).filePath);
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.story, UIManager.Scene.none);
		} else if (gui.name == "endingSad") {
			DialogManager.SetDialog(Enums.StoryType.ending, (Enums.ChrList)boyIdx, 16,
				XMLTableManager.storyFilePathTable.Where(t => t.chr == boyIdx).ElementAt(16).filePath);
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.story, UIManager.Scene.none);
		} else if (gui.name == "endingHappy") {
			DialogManager.SetDialog(Enums.StoryType.ending, (Enums.ChrList)boyIdx, 17,
				XMLTableManager.storyFilePathTable.Where(t => t.chr == boyIdx).ElementAt(17).filePath);
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.story, UIManager.Scene.none);
		} else {
			if (gui.name == string.Empty)
				return;
			else if (gui.name.Contains("reward")) {
				// The reward index comes from the button name through
				// Prisalin.StringRemove0UptoWord. The claim is saved before the button is shown as
				// claimed.
				int idx = Prisalin.StringRemove0UptoWord(gui.name, "reward");
				PData.SetAlbumReward(idx);
				UpdateRewardBtn(idx);
				PrinoToSingletonGameObject<UIFramework>.Instance.SetToast("+" + XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.rewardAlbum].value + Localization.Get("text33"));
				UIManager.AudioPlay("popup_mint", 0f, true);
			} else if (gui.name.Contains("boy")) {
				int newBoyIdx = Prisalin.StringRemove0UptoWord(gui.name, "boy");
				// The page being left is refilled with the old character before the animation
				// starts. The incoming page is then filled with the new one. Moving forward fills
				// the previous page with the old character and the next page with the new one, and
				// moving backward does the reverse.
				if (boyIdx == newBoyIdx) return;
				else if (newBoyIdx > boyIdx) UpdateAlbum(boyIdx, ui2dAlbumPrev, 0);
				else UpdateAlbum(boyIdx, ui2dAlbumNext, 1);
				StartCoroutine("BookAni", newBoyIdx);
				if (newBoyIdx > boyIdx) UpdateAlbum(newBoyIdx, ui2dAlbumNext, 1);
				else UpdateAlbum(newBoyIdx, ui2dAlbumPrev, 0);

				// boyIdx is set only after BookAni and the page updates have read the old value.
				boyIdx = newBoyIdx;
				SetProfile();
			} else if (gui.name.Contains("dateN")) {
				int idx = Prisalin.StringRemove0UptoWord(gui.name, "dateN");
				GameObject go = UIManager.OpenPu("Panel_illustMini");
				go.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				go.transform.GetChild(0).GetChild(1).GetComponent<UI2DSprite>().sprite2D = UIManager.LoadAsset<Sprite>("image/story/illust&mini/",
					"illust_mini_" + (1 + idx + boyIdx * 2));
				go.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
			} else if (gui.name.Contains("asdf")) {
			}
		}
	}

	/// <summary>
	/// Only logs the name of the dragged-over object.
	/// </summary>
	private void OnDragOver(GameObject gui) {
		Debug.Log("gui.name : " + gui.name);
		if (gui.name == string.Empty) { return; }
	}
}
