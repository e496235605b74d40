using UnityEngine;

public class PrologAniEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called by name from the prologue animation event, so keep the name.
	/// </summary>
	private void NextStep()
	{
		FindObjectOfType<Scene_prolog>().NextStep();
	}
}
