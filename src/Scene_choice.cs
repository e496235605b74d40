/*
 * Runs a character-choice screen with a horizontally snapping scroll. Each frame, Update reads the
 * SpringPanel: while it moves, it hides the message and records which cell the scroll is heading
 * to. After it stops, it shows that character's message and highlights its dot. The "choice"
 * button stores that index as the current character and pushes the story list scene.
 */
using System;
using System.Linq;
using UnityEngine;
using XMLTable;
using FenbeNia;

public class Scene_choice : MonoBehaviour {
	#region field
	public enum State { null_, start, end, }
	State state = State.null_;

	/// <summary>
	/// Added before dividing so a snap target a little short of a cell boundary still maps to that
	/// cell.
	/// </summary>
	const float calibrating = 10f;
	int chIdx;
	bool isUpdated;

	public Sprite[] spDot;
	public UI2DSprite[] sp2dDot;
	public GameObject goScroll;
	public UILabel lblMent;
	#endregion
	private void Start() {
		Init();
		InitUI();
	}
	private void Update() {
		var sp = goScroll.GetComponent<SpringPanel>();
		float cellX = goScroll.GetComponentInChildren<UIGrid>().cellWidth;
		if (sp.enabled) {
            lblMent.transform.parent.gameObject.SetActive(false);
            isUpdated = true;
			// For example, with a target x of -398 and a cellWidth of 400, (398+10)/400 = 1.02, so
			// the index is cell 1.
			chIdx = (int)((sp.target.x * -1 + calibrating) / cellX);
		} else if (isUpdated) {
			isUpdated = false;
            lblMent.text = PData.boy[chIdx].choiceMent;
            // Turning the parent off and on in one frame makes Unity call its components' disable
            // and enable again.
            lblMent.transform.parent.gameObject.SetActive(false);
            lblMent.transform.parent.gameObject.SetActive(true);
            foreach (var item in sp2dDot) {
				item.sprite2D = spDot[0];
			}
			sp2dDot[chIdx].sprite2D = spDot[1];
		}
	}
	#region method
	private void Init() {
		PDataBase.UpdateWealthInfo();
	}
	private void InitUI() {
		if (!PDataBase.isClearTutorial[0])
			NGUITools.AddChild(this.gameObject, Resources.Load<GameObject>("prefab/Panel_Tutorial")).layer = 15;
		UIManager.SetActiveOfferwallBtn();
	}
	#endregion

	private void OnClick(GameObject gui) {
		// Ignores the click whenever UIManager.IsTutorialBtn returns false for this name.
		if (!UIManager.IsTutorialBtn(gui.name)) { return; }
		if (gui.name == string.Empty) { return; }
		// 공통 부분
		if (gui.name == "back") {
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_POP, UIManager.Scene.none, UIManager.Scene.none);
		} else if (gui.name == "choice") {
			PData.curBoyIdx = chIdx;
			UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.storyList, UIManager.Scene.none);
		} else {
			if (gui.name == string.Empty)
				return;
			else if (gui.name.Contains("asdf")) {
			}
		}
	}

	private void OnDragOver(GameObject gui) {
		Debug.Log("gui.name : " + gui.name);
		if (gui.name == string.Empty) { return; }
	}
}
