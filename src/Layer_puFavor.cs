/*
 * A popup layer that joins the current scene when enabled and lets the lobby veto its closing.
 */
using UnityEngine;
using GameData;

public class Layer_puFavor : BCLayer {
	public bool destroy;
	public Layer_puFavor()
	{
	}
	public void OnEnable()
	{
		BCSceneManager.Instance.AddLayerForCurrentScene (this);
	}
	
	public override void EndLayer ()
	{
		var lobby = FindObjectOfType<Scene_lobby>();
		if (lobby && !lobby.ClosePuFavor ()) {
			return;
		}
		base.EndLayer ();
		if (destroy) {
			Destroy (gameObject);
		}
	}
}
