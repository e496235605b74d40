/*
 * Redeems a coupon code in three server stages run as chained coroutines: check, use and confirm.
 * CouponCheck first makes sure a package name and a user ID exist. A check response with a data
 * array leads to useCoupon, and a use response with code OK raises OnReward and then starts
 * confirmCoupon. Each stage keeps its own success flag, last response and retry count, which are
 * reset when the stage starts. Failures reach listeners through OnFailed with the server's code
 * and desc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CouponManager : Singleton<CouponManager> {

	/// <summary>
	/// Receives the rewards parsed from the check response, but only after the use stage answers
	/// OK.
	/// </summary>
	public Action<CouponServerData.Reward[]> OnReward;
	/// <summary>
	/// Called with a response code and description; both are null when retries ran out before any
	/// response came.
	/// </summary>
	public Action<string,string> OnFailed;

    bool CouponCheckSuccess;
    JSONObject CouponCheckJson;
    int CouponCheckRetry;

    bool useCouponSuccess;
    JSONObject useCouponJson;
    int useCouponRetry;

    bool confirmCouponSuccess;
    JSONObject confirmCouponJson;
    int confirmCouponRetry;

    public int retryTime = 3;

    /// <summary>
    /// With no stored user ID, the ID is fetched first and CouponCheck is called again from its
    /// callback; an empty package name only logs an error.
    /// </summary>
    public void CouponCheck(string code) {
        if (CouponID.Instance.packageName != string.Empty)
        {
            if (CouponID.Instance.UserID != string.Empty)
            {
                CouponManager.Instance.CouponCheckSuccess = false;
                CouponManager.Instance.CouponCheckJson = null;
                CouponManager.Instance.CouponCheckRetry = 0;
                // Stops coroutines of every stage on this component before the new check begins.
                StopAllCoroutines();
                StartCoroutine(CouponCheck_process(code));
            }
            else {
                CouponID.Instance.getUserID(() => { CouponCheck(code); });
            }
        }
        else
        {
            Debug.LogError(string.Format("CouponManager CouponCheck error. Empty package name."));
        }
    }

    IEnumerator CouponCheck_process(string code) {

        try
        {
            CouponServer.CouponCheckRequest new_req = new CouponServer.CouponCheckRequest(CouponID.Instance.UserID, CouponID.Instance.packageName, code);
            new_req.OnResponse = x => {
                Debug.Log(x);
                CouponManager.Instance.CouponCheckJson = x;
                // A data array means the code is valid, so its rewards are parsed and passed on to
                // the use stage; any other shape reports the server's code and desc.
                if (CouponCheckJson["data"].list != null)
                {
                    CouponServerData rewardData = new CouponServerData(CouponCheckJson);
                    useCoupon(code, rewardData);
                }
                else {
                    if (OnFailed != null) { OnFailed(CouponCheckJson["code"].str, CouponCheckJson["desc"].str); }
                }
                // Set after either outcome, so a rejected code is reported once and not retried.
                this.CouponCheckSuccess = true;
                CouponManager.Instance.CouponCheckRetry = 0;
            };
            CouponServer.Instance.Request = new_req;

            yield return null;
        }
        finally
        {
            // Runs after the single yielded frame. Without a response by then, the request is sent
            // again. With retryTime 3 that is up to 4 requests, and after that OnFailed gets the
            // code and desc of the last stored response, or nulls when none came.
            if (!this.CouponCheckSuccess)
            {
                if (this.CouponCheckRetry < this.retryTime)
                {
                    CouponManager.Instance.CouponCheckRetry++;
                    StartCoroutine(CouponCheck_process(code));
                }
                else {
                    Debug.LogError("CouponManager CouponCheck. over retry");
                    if (OnFailed != null) { OnFailed(CouponManager.Instance.CouponCheckJson?["code"].str, CouponManager.Instance.CouponCheckJson?["desc"].str); }
                }
            }
        }
    }

    /// <summary>
    /// Resets the use stage's state and starts it; rewardData is carried along so OnReward can
    /// receive the rewards once the server accepts the use.
    /// </summary>
    void useCoupon(string code, CouponServerData rewardData) {

        CouponManager.Instance.useCouponSuccess = false;
        CouponManager.Instance.useCouponJson = null;
        CouponManager.Instance.useCouponRetry = 0;
        StartCoroutine(useCoupon_process(code, rewardData));
    }

    IEnumerator useCoupon_process(string code, CouponServerData rewardData) {

        try
        {
            CouponServer.CouponUseRequest new_req = new CouponServer.CouponUseRequest(CouponID.Instance.UserID, CouponID.Instance.packageName, code);
            new_req.OnResponse = x => {
                Debug.Log(x);
                CouponManager.Instance.useCouponJson = x;
                // The use succeeds only when code equals OK ignoring case, for example ok or Ok;
                // OnReward is raised before the confirm request is sent.
                if (useCouponJson["code"].str.Equals("OK", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (OnReward != null) { OnReward(rewardData.data); }
                    confirmCoupon(code);
                }
                else {
                    if (OnFailed != null) { OnFailed(useCouponJson["code"].str, useCouponJson["desc"].str); }
                }
                this.useCouponSuccess = true;
                CouponManager.Instance.useCouponRetry = 0;
            };
            CouponServer.Instance.Request = new_req;

            yield return null;
        }
        finally
        {
            if (!this.useCouponSuccess)
            {
                // Same retry rule as the check stage: a retry resends the use request with the
                // same rewardData, and running out reports the last stored use response, or nulls.
                if (this.useCouponRetry < this.retryTime)
                {
                    CouponManager.Instance.useCouponRetry++;
                    StartCoroutine(useCoupon_process(code, rewardData));
                }
                else
                {
                    Debug.LogError("CouponManager useCoupon. over retry");
                    if (OnFailed != null) { OnFailed(CouponManager.Instance.useCouponJson?["code"].str, CouponManager.Instance.useCouponJson?["desc"].str); }
                }
            }
        }
    }

    /// <summary>
    /// Final stage; its response is only stored, and nothing about it is reported except running
    /// out of retries.
    /// </summary>
    void confirmCoupon(string code) {
        CouponManager.Instance.confirmCouponSuccess = false;
        CouponManager.Instance.confirmCouponJson = null;
        CouponManager.Instance.confirmCouponRetry = 0;
        StartCoroutine(confirmCoupon_process(code));
    }

    IEnumerator confirmCoupon_process(string code)
    {

        try
        {
            CouponServer.CouponConfirmRequest new_req = new CouponServer.CouponConfirmRequest(CouponID.Instance.UserID, CouponID.Instance.packageName, code);
            new_req.OnResponse = x => {
                Debug.Log(x);
                CouponManager.Instance.confirmCouponJson = x;
                this.confirmCouponSuccess = true;
                CouponManager.Instance.confirmCouponRetry = 0;
            };
            CouponServer.Instance.Request = new_req;

            yield return null;
        }
        finally
        {
            if (!this.confirmCouponSuccess)
            {
                if (this.confirmCouponRetry < this.retryTime)
                {
                    CouponManager.Instance.confirmCouponRetry++;
                    StartCoroutine(confirmCoupon_process(code));
                }
                else
                {
                    Debug.LogError("CouponManager confirmCoupon. over retry");
                    // This failure report comes after OnReward has already been raised for the
                    // same code.
                    if (OnFailed != null) { OnFailed(CouponManager.Instance.confirmCouponJson?["code"].str, CouponManager.Instance.confirmCouponJson?["desc"].str); }
                }
            }
        }
    }
}
