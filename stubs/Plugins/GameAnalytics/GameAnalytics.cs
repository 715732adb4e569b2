// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): each event is written to the log, not sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName, float eventValue, IDictionary<string, object> customFields = null)
        {
            Log("design", eventName + " = " + eventValue, customFields);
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
