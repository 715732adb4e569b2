// Stand-in for the Homa Belly SDK (ad events): the static events that HomaBelly raises when an ad ends or fails.
using System;

namespace RenteVio.HomaBelly
{
    public static class HomaBellyEvents
    {
        /// <summary>A rewarded video was watched to its end: the reward and the ad.</summary>
        public static event Action<VideoAdReward, AdInfo> OnRewardedVideoEnd;

        /// <summary>A rewarded video could not be shown.</summary>
        public static event Action<AdInfo> OnRewardedVideoStatusChanged;

        /// <summary>An interstitial was shown and closed.</summary>
        public static event Action<AdInfo> OnInterstitialEnd;

        /// <summary>An interstitial could not be shown.</summary>
        public static event Action<AdInfo> OnInterstitialStatusChanged;

        internal static void RaiseRewardedVideoEnd(VideoAdReward reward, AdInfo adInfo)
        {
            OnRewardedVideoEnd?.Invoke(reward, adInfo);
        }

        internal static void RaiseRewardedVideoStatusChanged(AdInfo adInfo)
        {
            OnRewardedVideoStatusChanged?.Invoke(adInfo);
        }

        internal static void RaiseInterstitialEnd(AdInfo adInfo)
        {
            OnInterstitialEnd?.Invoke(adInfo);
        }

        internal static void RaiseInterstitialStatusChanged(AdInfo adInfo)
        {
            OnInterstitialStatusChanged?.Invoke(adInfo);
        }
    }
}
