// Stand-in for the BecomeOfferwallAds offerwall SDK: no offerwall is shown; popups and retention reports are logged
using UnityEngine;

public class BecomeOfferwallAds
{
    public static BecomeOfferwallAds Instance = new BecomeOfferwallAds();

    public void ShowPopup(string appId)
    {
        Debug.Log("BecomeOfferwallAds: popup " + appId);
    }

    public void SendRetention(string ment)
    {
        Debug.Log("BecomeOfferwallAds: retention " + ment);
    }
}
