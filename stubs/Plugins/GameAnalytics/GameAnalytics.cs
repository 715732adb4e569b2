// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): each event is written to the log, not sent.
// The enums GAProgressionStatus, GAResourceFlowType, GAErrorSeverity and GAAdAction are the repo's own (003).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAAdType
    {
        Undefined = 0,
        Video = 1,
        RewardedVideo = 2,
        Playable = 3,
        Interstitial = 4,
        OfferWall = 5,
        Banner = 6,
    }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics: initialized");
        }

        public static void NewDesignEvent(string eventName, IDictionary<string, object> customFields = null)
        {
            Log("design", eventName, customFields);
        }

        public static void NewDesignEvent(string eventName, float eventValue, IDictionary<string, object> customFields = null)
        {
            Log("design", eventName + " = " + eventValue, customFields);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01,
            IDictionary<string, object> customFields = null)
        {
            Log("progression", progressionStatus + " " + progression01, customFields);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score,
            IDictionary<string, object> customFields = null)
        {
            Log("progression", progressionStatus + " " + progression01 + " score " + score, customFields);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType,
            string itemId)
        {
            Log("resource", flowType + " " + amount + " " + currency + " " + itemType + ":" + itemId, null);
        }

        public static void NewAdEvent(GAAdAction adAction, GAAdType adType, string adSdkName, string adPlacement)
        {
            Log("ad", adAction + " " + adType + " " + adSdkName + " " + adPlacement, null);
        }

        public static void NewErrorEvent(GAErrorSeverity severity, string message)
        {
            Log("error", severity + " " + message, null);
        }

        private static void Log(string kind, string text, IDictionary<string, object> customFields)
        {
            string fields = customFields == null || customFields.Count == 0
                ? string.Empty
                : " {" + string.Join(", ", customFields.Select(pair => pair.Key + ": " + pair.Value)) + "}";
            Debug.Log("GameAnalytics " + kind + " event: " + text + fields);
        }
    }
}
