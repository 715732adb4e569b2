/*
 * A Button that is interactable only while a rewarded video is available and not already showing.
 * It asks the service to show the video for its placement, and raises a UnityEvent when a reward
 * arrives for that same placement. It subscribes to the service's three events in Start and
 * unsubscribes in OnDestroy, so it keeps tracking availability while disabled. OnEnable re-reads
 * the state directly. The service is told at most once per button instance that the ad was
 * offered.
 */
using System;
using RenteVio.Internal.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RenteVio.Internal.MelvoVan
{
    public class RewardedVideoButton : Button
    {
        [SerializeField]
        public AdPlacement placement;

        [SerializeField]
        protected UnityEvent OnRewardedVideoAdRewardedCallback;

        [NornemexSerialized]
        [SerializeReference]
        private IRewardedVideoService RewardedVideoService;

        private bool informedOffered;
        private bool prevButtonState;

        protected override void Start()
        {
            base.Start();

            // Start runs after OnEnable, so the first UpdateButtonStatus happens before these
            // subscriptions exist.
            RewardedVideoService.OnRewardedVideoAdRewarded += RewardedVideoServiceOnOnRewardedVideoAdRewarded;
            RewardedVideoService.OnRewardedVideoAdShowingChanged += OnRewardedVideoAdShowingChanged;
            RewardedVideoService.OnRewardedVideoAvailabilityChanged += OnRewardedVideoAvailabilityChanged;
        }

        protected override void OnDestroy()
        {
            // Detaching here keeps the service from calling handlers on a destroyed button.
            RewardedVideoService.OnRewardedVideoAdRewarded -= RewardedVideoServiceOnOnRewardedVideoAdRewarded;
            RewardedVideoService.OnRewardedVideoAdShowingChanged -= OnRewardedVideoAdShowingChanged;
            RewardedVideoService.OnRewardedVideoAvailabilityChanged -= OnRewardedVideoAvailabilityChanged;
        }

        private void RewardedVideoServiceOnOnRewardedVideoAdRewarded(string rewardName, int amount,
            string placementName)
        {
            // The reward name and amount are dropped; the callback fires only for this placement.
            if (placementName == placement) OnRewardedVideoAdRewardedCallback?.Invoke();
        }

        /// <summary>
        /// Updates the button's state based on ad availability
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            // Recomputes interactable from the service's current flags, since events raised while
            // the button was inactive may have changed them.
            UpdateButtonStatus();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnCanvasGroupChanged()
        {
            base.OnCanvasGroupChanged();
        }

        public virtual void OnButtonClicked()
        {
            // The placement is passed as its list string; the returned bool is not used here.
            RewardedVideoService.ShowRewardedVideo(placement);
        }

        public void OnRewardedVideoAdShowingChanged(bool value)
        {
            // Becomes interactable only when showing has ended and an ad is ready. For example,
            // value false with an available ad gives true, while value true gives false.
            interactable = value == false && RewardedVideoService.IsRewardedVideoAdAvailable;
            prevButtonState = interactable;
        }
        
        public void OnRewardedVideoAvailabilityChanged(bool value)
        {
            // The event argument supplies availability, but the showing flag is still read from
            // the service.
            interactable = value && RewardedVideoService.IsRewardedVideoAdShowing == false;
            prevButtonState = interactable;
            // informedOffered is shared with UpdateButtonStatus, so whichever path first makes the
            // button interactable reports the suggestion.
            if(interactable == true && informedOffered == false)
            {
                RewardedVideoService.InformAdVideoSuggested(placement);
                informedOffered = true;
            }
        }

        private void UpdateButtonStatus()
        {
            // Reset first so that a null service leaves the button disabled.
            interactable = false;
            if (RewardedVideoService != null)
            {
                interactable = RewardedVideoService.IsRewardedVideoAdAvailable &&
                               RewardedVideoService.IsRewardedVideoAdShowing == false;

                if(interactable == true && informedOffered  == false)
                {
                    RewardedVideoService.InformAdVideoSuggested(placement);
                    informedOffered = true;
                }
            }
        }
    }

    public interface IRewardedVideoService
    {
        /// <summary>
        /// Handlers receive the reward name, the amount and the placement, in that order.
        /// </summary>
        event Action<string, int, string> OnRewardedVideoAdRewarded;
        event Action<bool> OnRewardedVideoAdShowingChanged;
        event Action<bool> OnRewardedVideoAvailabilityChanged;

        bool IsRewardedVideoAdAvailable { get; }
        bool IsRewardedVideoAdShowing { get; }
        /// <summary>
        /// Starts the ad network; onInitialized (may be null) runs once it is ready.
        /// </summary>
        void Initialize(Action onInitialized);
        void InformAdVideoSuggested(string placement);
        bool ShowRewardedVideo(string placement);
    }
}
