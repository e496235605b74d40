/*
 * A character popup frame: SetBoy loads the frame image for that index and passes the index to the
 * UI_Boy below it, and SetMent sets the popup text.
 */
using UnityEngine;
using FenbeNia;

public partial class UI_Mask4Boy : MonoBehaviour {

	static UI_Mask4Boy instance;
	
	State state;

	int _idx;

	public static UI_Mask4Boy Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType(typeof(UI_Mask4Boy)) as UI_Mask4Boy;
				if( instance != null )
				{	
					Debug.Log(instance.name + "(GameObject) instance found.");
				}else{
					Debug.LogError(typeof(UI_Mask4Boy) + "(GameObject) instance not found.");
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
	}

	public void SetBoy(int idx)
	{
		// Image names count from 1, so index 0 loads popup_p0_1_character1.
		GetComponent<UI2DSprite>().sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/","popup_p0_1_character"+(idx+1), true,"boy"+idx);
		// Called without init, so the child skips redrawing when it already shows this index.
		GetComponentInChildren<UI_Boy>().SetBoy(idx);
	}

	public void SetMent(string s)
	{
		GetComponentInChildren<UILabel>().text = s;
	}
	
	public UnityEngine.GameObject go;

	private void OnClick(GameObject gui)
	{
		if(gui.name == string.Empty)
		{
		}else if(gui.name == string.Empty){
		}else if(gui.name.Contains("asdf")){
		}
	}
	
	private void StartRequest_Name()
	{
	}
}
