// Stand-in for the Homa Belly SDK (ads, namespace RenteVio.HomaBelly): an ad is shown at once and reported through
// HomaBellyEvents as the game asks; AdsAvailable is a state the host or a test sets (true by default).
// The class keeps the SDK's form, RenteVio.HomaBelly.HomaBelly: `using RenteVio.HomaBelly;` then `HomaBelly.Instance`
// names the class, so no namespace called plain `HomaBelly` may exist beside it.
using System;
using UnityEngine;

namespace RenteVio.HomaBelly
{
    public class HomaBelly
    {
        private static HomaBelly instance;

        public static HomaBelly Instance => instance ??= new HomaBelly();

        /// <summary>Whether an ad is loaded and can be shown; false makes every show fail.</summary>
        public bool AdsAvailable { get; set; } = true;

        /// <summary>True between HaltUpdates and ResetUpdates, e.g. while the game is paused.</summary>
        public bool UpdatesHalted { get; private set; }

        public void HaltUpdates(Action callback)
        {
            UpdatesHalted = true;
            Debug.Log("HomaBelly: updates halted");
            callback?.Invoke();
        }

        public void ResetUpdates(Action callback)
        {
            UpdatesHalted = false;
            Debug.Log("HomaBelly: updates resumed");
            callback?.Invoke();
        }

        public bool IsRewardedVideoAvailable()
        {
            return AdsAvailable;
        }

        public bool IsInterstitialAvailable()
        {
            return AdsAvailable;
        }

        /// <summary>
        /// Shows a rewarded video at once: OnRewardedVideoEnd with a reward named after the tag, or, when no ad is
        /// available, OnRewardedVideoStatusChanged.
        /// </summary>
        public void ShowRewardedVideo(string tag)
        {
            var adInfo = new AdInfo(tag, AdType.REWARDED);
            if (!AdsAvailable)
            {
                Debug.Log("HomaBelly: no rewarded video to show for " + tag);
                HomaBellyEvents.RaiseRewardedVideoStatusChanged(adInfo);
                return;
            }

            Debug.Log("HomaBelly: rewarded video shown for " + tag);
            HomaBellyEvents.RaiseRewardedVideoEnd(new VideoAdReward(tag), adInfo);
        }

        /// <summary>Shows an interstitial at once: OnInterstitialEnd, or OnInterstitialStatusChanged when none is available.</summary>
        public void ShowInterstitial(string tag)
        {
            var adInfo = new AdInfo(tag, AdType.Interstitial);
            if (!AdsAvailable)
            {
                Debug.Log("HomaBelly: no interstitial to show for " + tag);
                HomaBellyEvents.RaiseInterstitialStatusChanged(adInfo);
                return;
            }

            Debug.Log("HomaBelly: interstitial shown for " + tag);
            HomaBellyEvents.RaiseInterstitialEnd(adInfo);
        }
    }
}
