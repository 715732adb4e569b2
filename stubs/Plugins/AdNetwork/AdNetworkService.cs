// Stand-in for the ad network SDK behind IRewardedVideoService and IInterstitialService: an ad shows at once and
// is reported as the game asks; availability is a state the host or a test sets.
using System;
using RenteVio.Internal.MelvoVan;
using UnityEngine;

namespace AdNetwork
{
    [Serializable]
    public class AdNetworkService : IRewardedVideoService, IInterstitialService
    {
        private bool _rewardedVideoAvailable = true;

        public event Action<string, int, string> OnRewardedVideoAdRewarded;
        public event Action<bool> OnRewardedVideoAdShowingChanged;
        public event Action<bool> OnRewardedVideoAvailabilityChanged;

        /// <summary>The reward a watched rewarded video pays.</summary>
        public string RewardName = "reward";
        public int RewardAmount = 1;

        public bool IsInitialized { get; private set; }

        /// <summary>Whether a rewarded video is loaded; a change is reported to the listeners.</summary>
        public bool IsRewardedVideoAdAvailable
        {
            get => _rewardedVideoAvailable;
            set
            {
                if (_rewardedVideoAvailable == value)
                {
                    return;
                }
                _rewardedVideoAvailable = value;
                OnRewardedVideoAvailabilityChanged?.Invoke(value);
            }
        }

        public bool IsRewardedVideoAdShowing { get; private set; }

        public bool IsInterstitialAvailable { get; set; } = true;

        /// <summary>Interstitials shown so far, and the placement of the last one.</summary>
        public int InterstitialsShown { get; private set; }
        public string LastInterstitialPlacement { get; private set; }

        public void Initialize(Action onInitialized)
        {
            IsInitialized = true;
            Debug.Log("AdNetwork: initialised");
            onInitialized?.Invoke();
        }

        public void InformAdVideoSuggested(string placement)
        {
            Debug.Log("AdNetwork: rewarded video offered at " + placement);
        }

        /// <summary>Shows the video at once: showing, rewarded, closed. False when none is available.</summary>
        public bool ShowRewardedVideo(string placement)
        {
            if (!IsRewardedVideoAdAvailable || IsRewardedVideoAdShowing)
            {
                Debug.Log("AdNetwork: no rewarded video to show at " + placement);
                return false;
            }

            Debug.Log("AdNetwork: rewarded video shown at " + placement);
            IsRewardedVideoAdShowing = true;
            OnRewardedVideoAdShowingChanged?.Invoke(true);
            OnRewardedVideoAdRewarded?.Invoke(RewardName, RewardAmount, placement);
            IsRewardedVideoAdShowing = false;
            OnRewardedVideoAdShowingChanged?.Invoke(false);
            return true;
        }

        public bool TryShowInterstitial(string placement)
        {
            if (!IsInterstitialAvailable)
            {
                Debug.Log("AdNetwork: no interstitial to show at " + placement);
                return false;
            }

            InterstitialsShown++;
            LastInterstitialPlacement = placement;
            Debug.Log("AdNetwork: interstitial shown at " + placement);
            return true;
        }
    }
}
