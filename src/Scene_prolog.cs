/*
 * Plays the prolog as a series of step panels indexed by idx. Each NextStep call either shows or
 * hides panels here, or pushes the story scene with a prologue dialog. OnEnable runs NextStep and
 * then increments idx, so the step advances each time the component is enabled. Clicking "leaflet"
 * advances the sequence. "leaflet2" ends it by marking the prolog cleared and loading ingame.
 */
using UnityEngine;
using FenbeNia;

public partial class Scene_prolog : MonoBehaviour {

	State state = State.Waiting;

	#region private properties
	
	public GameObject[] step;
	/// <summary>
	/// Starting at -1 means the first OnEnable matches no case and only moves idx to 0.
	/// </summary>
	int idx = -1;

	void OnEnable()
	{
		NextStep ();
		// In cases 2 and 4, NextStep leaves idx unchanged, so this increment is what moves it on.
		idx++;
	}

	void Start()
	{
		Init();
		InitUI();
	}

	void Init()
	{
		FenbeNia.UIManagerBase<UIManager>.AudioPlayMusic ("rentalshop");
	}

	void InitUI()
	{
		FenbeNia.PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner (false);
	}

	public void NextStep()
	{
		switch (idx) 
		{
		// Trace from 0: step 0 is hidden, the prefix increment makes idx 1, and step 1 is shown.
		case 0: step [idx].SetActive (false); step [++idx].SetActive (true);break;
		case 1: 
			// The postfix hides the current step, then moves idx to 2 before the story scene is
			// pushed.
			step [idx++].SetActive (false);
			DialogManager.SetDialog(Enums.StoryType.prolog, Enums.ChrList.이도형, 0, "prologue_1");
			UIManager.LoadLevel (BCSceneManager.ACTION.ACTION_PUSHFORADD, UIManager.Scene.story);
			FenbeNia.PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner (true);
			break;
		case 2: 
			FenbeNia.PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner (false); 
			step [idx].SetActive (true);
			UIManager.AudioPlayMusic("flowing");
			break;
		case 3:
			step [idx++].SetActive (false);
			DialogManager.SetDialog(Enums.StoryType.prolog, Enums.ChrList.이도형, 0, "prologue_2");
			UIManager.LoadLevel (BCSceneManager.ACTION.ACTION_PUSHFORADD, UIManager.Scene.story);
			FenbeNia.PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner (true);
			break;
		case 4: FenbeNia.PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner (false); step [idx].SetActive (true);
			break;
        case 5: step[idx].SetActive(false); step[++idx].SetActive(true);
			break;
		}
	}

	#endregion

	#region public methods
	void OnClick(GameObject gui)
	{
		
		if ( gui.name == string.Empty ) return;

		if (gui.name == "leaflet")
		{
			NextStep ();
		} 
		else if (gui.name == "leaflet2")
		{
			// normalizedTime below 1 means layer 0's animation hasn't finished. Playing it at time
			// 1 jumps to its end, so the first tap finishes the animation and a second tap leaves
			// the scene.
			if(gui.GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime<1)
			{
				gui.GetComponentInParent<Animator>().Play("prologp7Animation",0,1);
			}
			else
			{              
				// Once this is set, the main scene's start buttons skip the name popup.
				PDataBase.IsClearProlog = true;
				UIManager.LoadLevel (BCSceneManager.ACTION.ACTION_REPLACE, UIManager.Scene.ingame);
				FenbeNia.PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner (true);
			}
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
		Debug.Log("gui.name : " + gui.name );
		if ( gui.name == string.Empty ) return;
		

	}
	#endregion
	
}
