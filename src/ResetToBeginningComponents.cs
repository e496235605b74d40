using UnityEngine;

/// <summary>
/// An effect that plays again from its start: Reset restarts the tweens on its object.
/// </summary>
public class ResetToBeginningComponents : MonoBehaviour
{
	public void Reset()
	{
		Prisalin.TweenResetStart(gameObject);
	}
}
