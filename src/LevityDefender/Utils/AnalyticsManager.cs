using System.Collections.Generic;
using GameAnalyticsSDK;
using RenteVio.HomaBelly;
using UnityEngine;

namespace LevityDefender.Utils
{
    /// <summary>
    /// Logs the game session to analytics: how long it has run and the ads watched in it, the ad
    /// SDK reporting no revenue amount of its own. A session starts when the scene loads and ends
    /// when it is logged as ended (the app going to the background or quitting); the next one starts
    /// then.
    /// </summary>
    public static class AnalyticsManager
    {
        private const string GameSessionEventName = "game_session";

        private const string AdRevenueEventName = "ad_revenue";

        private static float sessionStartTime;

        private static int rewardedVideosWatched;

        private static int interstitialsWatched;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void StartSession()
        {
            ResetSession();

            // Removed first so a second scene load keeps one handler each.
            HomaBellyEvents.OnRewardedVideoEnd -= CountRewardedVideo;
            HomaBellyEvents.OnRewardedVideoEnd += CountRewardedVideo;
            HomaBellyEvents.OnInterstitialEnd -= CountInterstitial;
            HomaBellyEvents.OnInterstitialEnd += CountInterstitial;
        }

        /// <summary>
        /// Logs the session length in seconds and the ads watched so far; with isSessionEnd the
        /// session closes and the counts start again from zero.
        /// </summary>
        public static void LogGameSessionAndAdRevenue(bool isSessionEnd = false)
        {
            int sessionSeconds = (int)(Time.realtimeSinceStartup - sessionStartTime);

            GameAnalytics.NewDesignEvent(GameSessionEventName, sessionSeconds, new Dictionary<string, object>
            {
                { "sessionEnd", isSessionEnd }
            });
            GameAnalytics.NewDesignEvent(AdRevenueEventName, rewardedVideosWatched + interstitialsWatched, new Dictionary<string, object>
            {
                { "rewarded", rewardedVideosWatched },
                { "interstitial", interstitialsWatched },
                { "sessionEnd", isSessionEnd }
            });

            if (isSessionEnd)
            {
                ResetSession();
            }
        }

        private static void ResetSession()
        {
            sessionStartTime = Time.realtimeSinceStartup;
            rewardedVideosWatched = 0;
            interstitialsWatched = 0;
        }

        private static void CountRewardedVideo(VideoAdReward reward, AdInfo adInfo)
        {
            rewardedVideosWatched++;
        }

        private static void CountInterstitial(AdInfo adInfo)
        {
            interstitialsWatched++;
        }
    }
}
