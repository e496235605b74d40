using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Time-limited server events. CheckEvent reads the server time and the event list, and calls OnHasEvent once for
/// each event that runs at the server time and has not been rewarded on this device (kept in PlayerPrefs).
/// </summary>
public class TimeEventManager : Singleton<TimeEventManager>
{
	const string urlEvent = "http://billing.adnetwork.example/GetTimeEvent";
	const string RewardedKey = "TimeEventRewarded_";

	public Action<DataServerEvent> OnHasEvent;

	public void CheckEvent()
	{
		StartCoroutine(CheckEvent_process());
	}

	IEnumerator CheckEvent_process()
	{
		WWW timer = new WWW(Constants.urlTimer);
		yield return timer;
		WWW www = new WWW(urlEvent);
		yield return www;
		if (timer.error != null || www.error != null)
		{
			Debug.LogError(timer.error ?? www.error);
			yield break;
		}

		// Times are "yyyy-MM-dd HH:mm:ss" on the server's clock; an event runs from its start up to its end.
		DateTime now = DateTime.Parse(timer.text, CultureInfo.InvariantCulture);
		foreach (JSONObject json in new JSONObject(www.text)["data"].list)
		{
			DataServerEvent dse = new DataServerEvent();
			dse.Parse(json);
			if (DateTime.Parse(dse.evtStartTime, CultureInfo.InvariantCulture) <= now && now < DateTime.Parse(dse.evtEndTime, CultureInfo.InvariantCulture)
				&& !PlayerPrefs.HasKey(RewardedKey + dse.evtId))
			{
				PlayerPrefs.SetString(RewardedKey + dse.evtId, timer.text);
				PlayerPrefs.Save();
				OnHasEvent(dse);
			}
		}
	}
}
