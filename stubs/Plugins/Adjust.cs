// Stand-in for the Adjust SDK (com.adjust.sdk): nothing leaves the device; every tracked event is logged
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public string eventToken;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Debug.Log("Adjust: " + adjustEvent.eventToken);
        }
    }
}
