// Stand-in for the BC21ADLib ad SDK: no ads are shown; banner, icon and interstitial requests are logged; a rewarded video completes at once
using UnityEngine;

public static class BC21ADLib
{
    public enum AniType
    {
        none,
    }

    public static void ReqADBanner(bool show)
    {
        Debug.Log("BC21ADLib: banner " + (show ? "shown" : "hidden"));
    }

    public static void HideADIcon()
    {
        ReqADIcon(false);
    }

    public static void ReqADIcon(bool show)
    {
        Debug.Log("BC21ADLib: icon " + (show ? "shown" : "hidden"));
    }

    public static void ReqADMid(AniType type)
    {
        Debug.Log("BC21ADLib: interstitial " + type);
    }

    /// <summary>
    /// A rewarded video: it plays to its end at once and reports completion.
    /// </summary>
    public static void ReqADVideo(System.Action onComplete)
    {
        onComplete();
    }
}
