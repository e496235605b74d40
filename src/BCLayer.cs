using UnityEngine;

/// <summary>
/// A popup layer of the current scene: while it is open the back key ends it before the scene is
/// left. Subclasses register themselves with BCSceneManager.AddLayerForCurrentScene.
/// </summary>
public class BCLayer : MonoBehaviour
{
	/// <summary>
	/// Takes the layer off its scene; subclasses close or destroy their object after this.
	/// </summary>
	public virtual void EndLayer()
	{
		BCSceneManager.Instance.RemoveLayer(this);
	}
}
