/*
 * Fetches a user ID from CouponServer and stores it in PlayerPrefs, where UserID reads it back.
 * Awake starts a fetch when online and no ID is stored, and getUserID starts one on demand with a
 * callback that runs after the ID is saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CouponID : Singleton<CouponID>
{
    const string BecomeUserIDKey = "BecomeUserID";
    bool getUserIDSuccess;
    int getUserIDRetry;
    public int retryTime = 3;
    public string packageName = string.Empty;

	public string UserID {
		get {
            if (PlayerPrefs.HasKey(BecomeUserIDKey)) {
				return PlayerPrefs.GetString(BecomeUserIDKey);
			} else {
				return string.Empty;
			}
		}
	}

    public void DeleteBecomeUserID()
    {
        PlayerPrefs.DeleteKey(BecomeUserIDKey);
    }

	void Awake()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.LogError("Offline");
		} else if(!PlayerPrefs.HasKey(BecomeUserIDKey)) {
			StartCoroutine(getUserID_process());
		}
	}

    /// <summary>
    /// Stopping all coroutines first cancels any fetch or retry already running on this component,
    /// so only this fetch continues.
    /// </summary>
    public void getUserID(UnityAction callback)
    {
        StopAllCoroutines();
        StartCoroutine(getUserID_process(callback));
    }

	IEnumerator getUserID_process(UnityAction SuccessCallback = null)
	{
		try
		{
			CouponServer.getUserIDRequest new_req = new CouponServer.getUserIDRequest();
			new_req.OnResponse = x => {
				Debug.Log(x);
				PlayerPrefs.SetString(BecomeUserIDKey, x["userId"].str);
				if(SuccessCallback != null) SuccessCallback();
				this.getUserIDSuccess = true;
				this.getUserIDRetry = 0;
			};
			CouponServer.Instance.Request = new_req;

			yield return null;
		}
		finally
		{
			if(!this.getUserIDSuccess)
			{
				// Retries are started without SuccessCallback, so only the first request's
				// response can run the callback.
				if(this.getUserIDRetry < this.retryTime) {
					this.getUserIDRetry++;
					StartCoroutine(getUserID_process());
				} else {
					Debug.LogError("CouponID getUserID. over retry");
				}
			}
		}
	}
}
