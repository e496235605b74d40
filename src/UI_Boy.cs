/*
 * Draws a character from layered sprites in sp2d: 0 body, 1 face, 2 eye_off, 3 hair, 4 eyebrow, 5
 * ear, 6 accessory. SetBoy stores the index, loads body and hair through SetLook, applies face 0
 * and places parts from Constants.boyPartsPosTable. Body and hair pick variant 1 when the dress is
 * worn and variant 0 otherwise.
 */
using UnityEngine;
using FenbeNia;

public partial class UI_Boy : MonoBehaviour {

	static UI_Boy instance;
	
	State state;

	public static UI_Boy Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType(typeof(UI_Boy)) as UI_Boy;
				if( instance != null )
				{	
					Debug.Log(instance.name + "(GameObject) instance found.");
				}else{
					Debug.LogError(typeof(UI_Boy) + "(GameObject) instance not found.");
				}
			}
			
			return instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		Init ();
		InitUI ();
	}
	
	private void Init()
	{
	}

	private void InitUI()
	{
		// The object named boy4Story starts hidden with no character, so the check below draws
		// nothing for it.
		if (this.name == "boy4Story")
		{
			gameObject.SetActive(false);
			this.chIdx = -1;
		}

		if (chIdx != -1 && this.name != "boy4Story")
		{
			SetBoy(chIdx,true);
		}
	}

	public UI2DSprite[] sp2d;
	public int chIdx = -1;
	public void SetBoy(int idx, bool init=false)
	{
		// Redraw is skipped when the index is unchanged unless init forces it, as InitUI does.
		if (!init && this.chIdx == idx)
			return;

		this.chIdx = idx;
		SetLook();
		SetFace(0);

		for (int i=1;i<7;i++)
		{
			// Part 5 is never repositioned here, and part 0 is placed in SetLook.
			if (i == 5)
				continue;

			sp2d[i].transform.localPosition = new Vector2(Constants.boyPartsPosTable[chIdx,i,0],Constants.boyPartsPosTable[chIdx,i,1]);
			sp2d[i].MakePixelPerfect();
		}
	}

	public void SetLook()
	{
		sp2d[0].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/",XMLTableManager.boyTable[chIdx].DressNameImg[PData.boy[chIdx].dressState != (int)Enums.ItemState.wearing ? 0 : 1], true,"boy"+chIdx);
		sp2d[2].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/","eye_off", true,"boy"+chIdx);
		sp2d[3].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/",XMLTableManager.boyTable[chIdx].HairNameImg[PData.boy[chIdx].dressState != (int)Enums.ItemState.wearing ? 0 : 1], true,"boy"+chIdx);
		sp2d[0].MakePixelPerfect();
		sp2d[0].transform.localPosition = new Vector2(Constants.boyPartsPosTable[chIdx,0,0],Constants.boyPartsPosTable[chIdx,0,1]);
	}

	public void SetFace(int idx)
	{
		sp2d[1].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/",XMLTableManager.boyFaceTable[idx].face, true,"boy"+chIdx);
		sp2d[4].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/",XMLTableManager.boyFaceTable[idx].eyebrow, true,"boy"+chIdx);
		sp2d[4].MakePixelPerfect();
		sp2d[5].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/",XMLTableManager.boyFaceTable[idx].ear, true,"boy"+chIdx);
		// Face 6 puts a hat in the hair slot, hat_1 or hat_2 by dress state; for character 0 any
		// other face reloads the normal hair, undoing that swap.
		if (idx == 6)
		{
			sp2d[3].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/","hat_"+(PData.boy[chIdx].dressState != (int)Enums.ItemState.wearing ? 1 : 2), true,"boy0");
			sp2d[3].MakePixelPerfect();
		}
		else if (chIdx == 0)
		{
			sp2d[3].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/",XMLTableManager.boyTable[chIdx].HairNameImg[PData.boy[chIdx].dressState != (int)Enums.ItemState.wearing ? 0 : 1], true,"boy0");
			sp2d[3].MakePixelPerfect();
		}

		// The eye_off part shows only for face 0.
		sp2d[2].gameObject.SetActive(idx != 0 ? false : true);
	}

	public void SetAcc(bool active)
	{
		if (active)
		{
			// Only characters 1 and 3 load an accessory image; for others sp2d[6] keeps whatever
			// sprite it had.
			if (chIdx == 1)
			{
				sp2d[6].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/","acc_1", true,"boy"+chIdx);
			}
			else if (chIdx == 3)
			{
				sp2d[6].sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/","rabbit_"+(PData.boy[chIdx].dressState != (int)Enums.ItemState.wearing ? 1 : 2), true,"boy"+chIdx);
			}
			sp2d[6].MakePixelPerfect();
		}

		sp2d[6].gameObject.SetActive(active);
	}
	
	private void StartRequest_Name()
	{
	}
}
