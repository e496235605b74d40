/*
 * Shows the cat with a two-part ball mesh whose material property _Progress draws the BP fill as
 * BallBP over MaxBP, plus spItem sprites for paw items and face layers. Init tunes rotation,
 * sorting layers and sprites by the object's name. OnEnable refreshes fill and items except while
 * the download scene is last.
 */
using UnityEngine;
using System.Collections;
using FenbeNia;
using System.Linq;

public partial class UI_Cat : MonoBehaviour {

	static UI_Cat instance;
	
	State state;

	public static UI_Cat Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType(typeof(UI_Cat)) as UI_Cat;
				if( instance != null )
				{	
					Debug.Log(instance.name + "(GameObject) instance found.");
				}else{
					Debug.LogError(typeof(UI_Cat) + "(GameObject) instance not found.");
				}
			}
			
			return instance;
		}
	}
	
	void OnEnable ()
	{
		if (UIManager.IsSceneAtLastIdx (UIManager.Scene.download)) {
			return;
		}
		InitBP ();
		UpdateItem ();
	}
	
	// Use this for initialization
	void Start () {
		Init ();
		InitUI ();
	}
	
	private void Init()
	{
		if (this.name == "cat4Pu_R")
		{
			// cat4Pu_R turns the ball's parent, draws both ball parts on the top layer and stops
			// spItem[3] from taking events.
			ball[0].transform.parent.transform.localRotation = new Quaternion(0f,180f,0f,0f);
			ball[0].sortingLayerName = "top";
			ball[1].sortingLayerName = "top";
			spItem[3].GetComponent<UIEventTrigger>().enabled = false;
		}
		else if (this.name == "cat4Ingame")
		{
			spItem[3].transform.parent.GetComponent<UIPanel>().sortingLayerName = "Default";
		}
		else if (this.name == "cat4Story")
		{
			ball[0].transform.parent.transform.localRotation = new Quaternion(0f,180f,0f,0f);
			spItem[3].transform.parent.GetComponent<UIPanel>().sortingLayerName = "Default";
		}
		else if (this.name == "cat4Download")
		{
			for (int i=0;i<4;i++)
			{
				// The download view shows the row at position 6 for paw subtypes 1 to 4 and ball
				// textures at index 5; Remove(0,2) drops the first two characters of nameImg.
				spItem[i].spriteName = PData.cat.catPawTable.Where(t=>t.subType == i+1).ElementAt(6).nameImg.Remove(0,2);
			}
			spItem[3].GetComponent<UIButton>().normalSprite = spItem[3].spriteName;
			ball[1].material.SetTexture("_MainTex2",tex0[5]);
			ball[1].material.SetTexture("_MainTex3",tex1[5]);
			ball[0].sortingLayerName = "cat_mesh";
			ball[1].sortingLayerName = "cat_mesh";
		}
		else
		{
			ball[0].sortingLayerName = "cat_mesh";
			ball[1].sortingLayerName = "cat_mesh";
		}

		ball[0].sortingOrder = 1;
		ball[1].sortingOrder = 1;
	}

	private void InitUI()
	{
		if (this.name == "cat4Ingame")
		{
			SetActiveQuest();
		}
		
		SetFace("cat_face0");
	}

	public void InitBP()
	{
		// Example: BallBP 300 and MaxBP 1200 give 0.25; the fill never goes above 1.
		ball[1].material.SetFloat("_Progress",Mathf.Min((float)PData.BallBP / (float)PData.cat.MaxBP,1));
	}

	public void UpdateBP()
	{
		// Only raises the fill; a fill already above the target is left for ResetBP to lower.
		if (ball[1].material.GetFloat("_Progress") > (float)PData.BallBP / (float)PData.cat.MaxBP)
			return;
		
		InitBP ();
	}

	public IEnumerator ResetBP()
	{
		// Lowers the fill by 0.01 about every 0.01 seconds, so going from 0.50 to 0.25 takes about
		// 25 steps.
		while (ball[1].material.GetFloat("_Progress") > (float)PData.BallBP / (float)PData.cat.MaxBP)
		{
			yield return new WaitForSeconds(0.01f);
			ball[1].material.SetFloat("_Progress",ball[1].material.GetFloat("_Progress") - 0.01f);
		}
	}

	public void SetMent(string s)
	{
		ment.SetActive(true);
		ment.GetComponentInChildren<UILabel>().text = s;
	}

	public void UpdateItem()
	{
		for (int i=0;i<4;i++)
		{
			// spItem 0 to 3 follow paw levels 1 to 4; level 0 clears the sprite, otherwise the row
			// at the level's position is used.
			if (PData.cat.catPawLv[(1+i)] <= 0)
			{
				spItem[i].spriteName = string.Empty;
			}
			else
			{
				spItem[i].spriteName = PData.cat.catPawTable.Where(t=>t.subType == i+1).ElementAt(PData.cat.catPawLv[(1+i)]).nameImg.Remove(0,2);
			}
		}
		
		if (PData.cat.catPawLv[4] <= 0)
		{
			spItem[3].GetComponent<UIButton>().normalSprite = "cat_acc";
		}
		else
		{
			spItem[3].GetComponent<UIButton>().normalSprite = spItem[3].spriteName;
			// Level 2, for example, uses the textures at index 1.
			int i = PData.cat.catPawLv[4] -1;
			ball[1].material.SetTexture("_MainTex2",tex0[i]);
			ball[1].material.SetTexture("_MainTex3",tex1[i]);
		}
	}

	private string face;
	public void SetFace(string s)
	{
		if (face == s)
			return;

		face = spItem[4].spriteName = s;
		// cat_face1 and cat_face2 both show overlay spItem[5] with their own image, only cat_face2
		// also shows spItem[6], and every other face hides both.
		switch (face)
		{
		case "cat_face1":
			spItem[5].gameObject.SetActive(true);
			spItem[5].spriteName = "cat_face1_2";
			spItem[6].gameObject.SetActive(false);
			break;
		case "cat_face2":
			spItem[5].gameObject.SetActive(true);
			spItem[5].spriteName = "cat_face2_2";
			spItem[6].gameObject.SetActive(true);
			break;
		default:
			spItem[5].gameObject.SetActive(false);
			spItem[6].gameObject.SetActive(false);
			break;
		}
	}

	public UnityEngine.GameObject go;
	[HideInInspector()]
	private int idx;
	public GameObject ment;
	public MeshRenderer[] ball;
	public UISprite[] spItem;

	public Texture[] tex0;
	public Texture[] tex1;

	public void SetActiveQuest()
	{
		// The quest child shows only while QuestIdx is a valid index into questTable; -1 hides it.
		this.transform.FindChild("quest").gameObject.SetActive(PData.QuestIdx >=0 && PData.QuestIdx < XMLTableManager.questTable.Length ? true : false);
	}

	private void OnClick(GameObject gui)
	{
		if(gui.name == string.Empty)
		{
		}else if(gui.name == string.Empty){
		}else if(gui.name.Contains("asdf")){
		}
	}
}
