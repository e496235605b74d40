// Stand-in for the BC21ADLib ad SDK: no ads are shown; the banner and icon states and the interstitial requests are recorded; a rewarded video completes at once
using System.Collections.Generic;

public static class BC21ADLib
{
    public enum AniType
    {
        none,
    }

    public static bool BannerShown;
    public static bool IconShown;
    public static List<AniType> MidRequests = new List<AniType>();

    public static void ReqADBanner(bool show)
    {
        BannerShown = show;
    }

    public static void HideADIcon()
    {
        IconShown = false;
    }

    public static void ReqADIcon(bool show)
    {
        IconShown = show;
    }

    public static void ReqADMid(AniType type)
    {
        MidRequests.Add(type);
    }

    /// <summary>
    /// A rewarded video: it plays to its end at once and reports completion.
    /// </summary>
    public static void ReqADVideo(System.Action onComplete)
    {
        onComplete();
    }
}
