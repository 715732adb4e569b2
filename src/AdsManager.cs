using System;
using System.Collections;
using System.Collections.Generic;
using RenteVio.HomaBelly;
using UnityEngine;

/// <summary>
/// Shows the game's ads through the ad SDK: interstitials under the remote conditions, rewarded
/// videos with their end and failure events, and the additional rewarded offer of a won stage.
/// </summary>
public partial class AdsManager
{
    /// <summary>
    /// Names of the rewarded ads the player upgrade popup plays.
    /// </summary>
    public static class RewardedType
    {
        public const string StageUpgrade = "stage_upgrade";
        public const string WeaponUpgrade = "weapon_upgrade";
        public const string WeaponUnlock = "weapon_unlock";
    }

    //Fields: ---------------------------------------------------------------------------------------------------------
    [Inject]
    public IAPManager IAPManager { get; set; }

    [Inject]
    public DataManager DataManager { get; set; }


    [Inject]
    public RemoteConfigOptions RemoteConfigOptions { get; set; }

    [Inject]
    public CoroutineExecutor CoroutineExecutor { get; set; }

    [Inject]
    public EventsManager EventsManager { get; set; }

    [Inject]
    public StatesManager StatesManager { get; set; }

    [Inject]
    public ShowSubscriptionPopupSignal ShowSubscriptionPopupSignal { get; set; }

    /// <summary>
    /// Raised when any rewarded video is watched to its end, with its reward and ad.
    /// </summary>
    public event Action<VideoAdReward, AdInfo> RewardedEnd;

    /// <summary>
    /// Raised when a rewarded video could not be shown.
    /// </summary>
    public event Action<AdInfo> RewardedFailed;

    /// <summary>
    /// Ad placements switched on or off by name (from the debug console); a placement not listed is
    /// on.
    /// </summary>
    public Dictionary<string, bool> AdsPlacementsEnableStates { get; set; } = new Dictionary<string, bool>();

    /// <summary>
    /// The additional rewarded offer of the won stage, null when none is set. A rewarded video that
    /// pays it is shown under AdditionalRewardedName.
    /// </summary>
    public RewardedVideoEvent? AlternativeObject { get; private set; }

    /// <summary>
    /// Ads count as enabled exactly when IAPManager reports the first purchase as acquired.
    /// </summary>
    public bool AdsEnabled
    {
        get
        {
            return IAPManager.IsFirstPurchaseAcquired;
        }
    }

    /// <summary>
    /// Interstitials also need the remote InterDisable value to pass CheckRemoteCondition, on top
    /// of AdsEnabled.
    /// </summary>
    public bool IsIntersEnabled
    {
        get
        {
            return AdsEnabled && CheckRemoteCondition(RemoteConfigOptions.InterDisable);
        }
    }

    /// <summary>
    /// Delay, in seconds, meant for interstitials requested with a delay.
    /// </summary>
    const float InterShowingDelay = 1.5f;

    const string AdditionalRewardedName = "additional_rewarded_name";

    /// <summary>
    /// The manager whose handlers are on the SDK's static events; a newer one takes them over.
    /// </summary>
    static AdsManager listeningManager;

    int currentInterstitialNum;

    bool isLastAdWasRewarded;

    float sessionStartTime;

    /// <summary>
    /// The rewarded video that PlayRewarded started, and its callbacks.
    /// </summary>
    string playedRewardedName;

    Action<VideoAdReward, AdInfo> playedRewardedEnd;

    Action<AdInfo> playedRewardedFailed;

    /// <summary>
    /// Runs once the current interstitial is over, shown or not.
    /// </summary>
    Action interstitialOver;

    //Methods: --------------------------------------------------------------------------------------------------------
    public void Init()
    {
        if (listeningManager != null)
        {
            listeningManager.RemoveAdEvents();
        }

        listeningManager = this;
        HomaBellyEvents.OnRewardedVideoEnd += ProcessRewardedVideoEnd;
        HomaBellyEvents.OnRewardedVideoStatusChanged += ProcessRewardedVideoFailed;
        HomaBellyEvents.OnInterstitialEnd += ProcessInterstitialOver;
        HomaBellyEvents.OnInterstitialStatusChanged += ProcessInterstitialOver;

        sessionStartTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Shows an interstitial when the remote conditions allow one now, at once or after
    /// InterShowingDelay seconds of real time.
    /// </summary>
    public void ShowInter(string interName, bool withDelay)
    {
        if (!CanShowInter(interName))
        {
            return;
        }

        if (withDelay)
        {
            CoroutineExecutor.StartCoroutine(ShowInterAfterDelay(interName));
        }
        else
        {
            ShowInterstitial(interName);
        }
    }

    /// <summary>
    /// Shows a rewarded video under the given name; its end or failure comes through the SDK's
    /// events and RewardedEnd or RewardedFailed. A placement switched off fails at once.
    /// </summary>
    public void ShowRewarded(string rewardedName)
    {
        if (!IsPlacementEnabled(rewardedName))
        {
            ProcessRewardedVideoFailed(new AdInfo(rewardedName, AdType.REWARDED));
            return;
        }

        HomaBelly.Instance.ShowRewardedVideo(rewardedName);
    }

    /// <summary>
    /// Shows a rewarded video and calls back when it ends or fails. Unless ignoreRewardedBreak, it
    /// fails while the break after the last watched rewarded video (timeBetweenRewarded, in
    /// milliseconds) has not passed.
    /// </summary>
    public void PlayRewarded(string rewardedName, Action<VideoAdReward, AdInfo> onRewardedEnd, Action<AdInfo> onRewardedFailed, bool ignoreRewardedBreak)
    {
        playedRewardedName = rewardedName;
        playedRewardedEnd = onRewardedEnd;
        playedRewardedFailed = onRewardedFailed;

        AdsData adsData = DataManager.GameData.adsData;
        TimeSpan sinceLastRewarded = DateTime.UtcNow - adsData.LastRewardedWatch;
        if (!ignoreRewardedBreak && sinceLastRewarded.TotalMilliseconds < adsData.adVisibility.timeBetweenRewarded)
        {
            ProcessRewardedVideoFailed(new AdInfo(rewardedName, AdType.REWARDED));
            return;
        }

        ShowRewarded(rewardedName);
    }

    /// <summary>
    /// Shows a rewarded video for a placement. When the given offer is set and is not among the
    /// video's rewards, the video pays that additional offer and is named so.
    /// </summary>
    public void ShowRewardedVideo(List<RewardedVideoEvent> rewardedVideoEvents, RewardedVideoEvent? alternativeObject, AdPlacements placement)
    {
        bool isAdditional = alternativeObject.HasValue && !rewardedVideoEvents.Contains(alternativeObject.Value);

        ShowRewarded(isAdditional ? AdditionalRewardedName : placement.ToString());
    }

    public void SetAdditionalRewarded(RewardedVideoEvent rewardedVideoEvent)
    {
        AlternativeObject = rewardedVideoEvent;
    }

    public void RemoveAdditionalRewarded()
    {
        AlternativeObject = null;
    }

    /// <summary>
    /// True when interstitials are enabled and the SDK has one to show.
    /// </summary>
    public bool IsInterstitialAdReady()
    {
        return IsIntersEnabled && DataManager.SaveInfo.ShowAds && HomaBelly.Instance.IsInterstitialAvailable();
    }

    /// <summary>
    /// Shows an ad of the given type at once, whatever the remote timings, and runs onAdOver when it
    /// is over, shown or not.
    /// </summary>
    public void ShowInterstitialAd(string placement, AdType adType, Action onAdOver)
    {
        if (adType == AdType.REWARDED)
        {
            PlayRewarded(placement, (reward, adInfo) => onAdOver?.Invoke(), adInfo => onAdOver?.Invoke(), true);
            return;
        }

        ShowInterstitial(placement, onAdOver);
    }

    IEnumerator ShowInterAfterDelay(string interName)
    {
        yield return new WaitForSecondsRealtime(InterShowingDelay);

        ShowInterstitial(interName);
    }

    /// <summary>
    /// The subscription offer may follow an interstitial that ShowInter asked for.
    /// </summary>
    private void ShowInterstitial(string interName)
    {
        ShowInterstitial(interName, TryToShowSubscriptionScreen);
    }

    private void ShowInterstitial(string interName, Action onAdOver)
    {
        currentInterstitialNum++;
        isLastAdWasRewarded = false;
        DataManager.SaveInfo.LastInterDate = DateTime.UtcNow;
        interstitialOver = onAdOver;

        Debug.Log("AdsManager: interstitial " + currentInterstitialNum + " of the session (" + interName + ")");
        EventsManager.LogInterStart();
        HomaBelly.Instance.ShowInterstitial(interName);
    }

    /// <summary>
    /// Opens the subscription popup when remote config asks for it after interstitials.
    /// </summary>
    private void TryToShowSubscriptionScreen()
    {
        if (RemoteConfigOptions.GetShowIntersPopupSubsLV1())
        {
            ShowSubscriptionPopupSignal.Dispatch();
        }
    }

    /// <summary>
    /// The remote conditions of an interstitial: enabled, not switched off by the subscription or
    /// for this placement, reached the state the timer starts at, and each delay passed (since the
    /// session start, the last interstitial, and the last rewarded video when that was the last ad).
    /// </summary>
    private bool CanShowInter(string interName)
    {
        if (!IsIntersEnabled || !DataManager.SaveInfo.ShowAds || !IsPlacementEnabled(interName))
        {
            return false;
        }

        if (StatesManager.CurrentEnemyStateNum < RemoteConfigOptions.InterTimerStartState)
        {
            return false;
        }

        if (Time.realtimeSinceStartup - sessionStartTime < RemoteConfigOptions.InterOnSessionStartDelayTime)
        {
            return false;
        }

        if ((DateTime.UtcNow - DataManager.SaveInfo.LastInterDate).TotalSeconds < RemoteConfigOptions.InterGlobalDelayTime)
        {
            return false;
        }

        TimeSpan sinceLastRewarded = DateTime.UtcNow - DataManager.GameData.adsData.LastRewardedWatch;
        return !isLastAdWasRewarded || sinceLastRewarded.TotalSeconds >= RemoteConfigOptions.InterAfterRewardedDelayTime;
    }

    /// <summary>
    /// The remote value that switches interstitials off passes when it is not set.
    /// </summary>
    private bool CheckRemoteCondition(bool isDisabled)
    {
        return !isDisabled;
    }

    private bool IsPlacementEnabled(string placement)
    {
        return !AdsPlacementsEnableStates.TryGetValue(placement, out bool isEnabled) || isEnabled;
    }

    private void ProcessRewardedVideoEnd(VideoAdReward videoReward, AdInfo adInfo)
    {
        isLastAdWasRewarded = true;
        DataManager.GameData.adsData.SaveLastRewardedWatch(DateTime.UtcNow.Ticks);

        RewardedEnd?.Invoke(videoReward, adInfo);

        if (adInfo.Tag == playedRewardedName)
        {
            var onRewardedEnd = playedRewardedEnd;
            ClearPlayedRewarded();
            onRewardedEnd?.Invoke(videoReward, adInfo);
        }
    }

    private void ProcessRewardedVideoFailed(AdInfo adInfo)
    {
        RewardedFailed?.Invoke(adInfo);

        if (adInfo.Tag == playedRewardedName)
        {
            var onRewardedFailed = playedRewardedFailed;
            ClearPlayedRewarded();
            onRewardedFailed?.Invoke(adInfo);
        }
    }

    private void ProcessInterstitialOver(AdInfo adInfo)
    {
        var onAdOver = interstitialOver;
        interstitialOver = null;
        onAdOver?.Invoke();
    }

    private void ClearPlayedRewarded()
    {
        playedRewardedName = null;
        playedRewardedEnd = null;
        playedRewardedFailed = null;
    }

    private void RemoveAdEvents()
    {
        HomaBellyEvents.OnRewardedVideoEnd -= ProcessRewardedVideoEnd;
        HomaBellyEvents.OnRewardedVideoStatusChanged -= ProcessRewardedVideoFailed;
        HomaBellyEvents.OnInterstitialEnd -= ProcessInterstitialOver;
        HomaBellyEvents.OnInterstitialStatusChanged -= ProcessInterstitialOver;
    }
}
