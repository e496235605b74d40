/*
 * Marks cleared wealth events whenever the popup is enabled or the app resumes. Slot i of
 * goClearEvent matches WealthEvent rec_twitter + i, and a cleared slot shows its marker and hides
 * its parent's second child.
 */
using UnityEngine;

public class PuWealthEvent : MonoBehaviour
{
	#region // variable ------
	public GameObject[] goClearEvent;
	#endregion


	#region // func -------
	void OnEnable()
	{
		UpdateUI();
	}

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            UpdateUI();
        }
    }

	public void UpdateUI()
	{
		for (int i = 0; i < goClearEvent.Length; ++i)
		{
			if (PDataBase.isClearWealthEvent[(int)Enums.WealthEvent.rec_twitter + i])
			{
				goClearEvent[i].SetActive(true);
				goClearEvent[i].transform.parent.GetChild(1).gameObject.SetActive(false);
			}
		}
	}
	#endregion
}
