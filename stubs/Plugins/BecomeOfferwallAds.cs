// Stand-in for the BecomeOfferwallAds offerwall SDK: no offerwall is shown; popups and retention reports are recorded
using System.Collections.Generic;

public class BecomeOfferwallAds
{
    public static BecomeOfferwallAds Instance = new BecomeOfferwallAds();

    public List<string> ShownPopups = new List<string>();
    public List<string> Retentions = new List<string>();

    public void ShowPopup(string appId)
    {
        ShownPopups.Add(appId);
    }

    public void SendRetention(string ment)
    {
        Retentions.Add(ment);
    }
}
