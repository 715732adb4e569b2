using System;
using UnityEngine;
using RenteVio.HomaBelly;

/// <summary>
/// Mediatos for a rewarded coin button
/// </summary>
public class RewardedCoinsButtonMediator: BaseMediator
{
    #region References

    /// <summary>
    /// The associated button view referece
    /// </summary>
    [Inject]
    public RewardedCoinsButtonView ButtonView { get; set; }

    /// <summary>
    /// Reference of the remote config options containing amount of coins
    /// </summary>
    [Inject]
    public RemoteConfigOptions RemoteConfigOptions { get; set; }

    /// <summary>
    /// The curency manager reference
    /// </summary>
    [Inject]
    public CurrencyManager CurrencyManager { get; set; }

    /// <summary>
    /// The event manager reference
    /// </summary>
    [Inject]
    public EventsManager EventsManager { get; set; }

    /// <summary>
    /// Reference to AdsManager
    /// </summary>
    [Inject]
    public AdsManager AdsManager { get; set; }
    #endregion

    /// <summary>
    /// The ad name for rewarded button
    /// </summary>
    private const string RewardedCoinsAdName = "rewarded_coins_button_ad";

    #region BaseMediator methods

    public override void OnRegister()
    {
        // The coin amount comes from remote config and is written once at registration, so later
        // config changes show only after re-registering.
        ButtonView.SetCoinsAmount(RemoteConfigOptions.RewardedButtonCoinsAmount);

        // Clearing first keeps exactly one click listener even if the mediator registers more than
        // once.
        ButtonView.Button.onClick.RemoveAllListeners();
        ButtonView.Button.onClick.AddListener(ProcessClick);

        // HomaBelly events are static, so unsubscribing before subscribing prevents a second
        // registration from adding duplicate handlers that would credit coins twice.
        HomaBellyEvents.OnRewardedVideoEnd -= ProcessRewardedEnd;
        HomaBellyEvents.OnRewardedVideoStatusChanged -= ProcessRewardedFailed;

        HomaBellyEvents.OnRewardedVideoEnd += ProcessRewardedEnd;
        HomaBellyEvents.OnRewardedVideoStatusChanged += ProcessRewardedFailed;
    }

    public override void OnRemove()
    {
        RemoveEvents();
    }

    #endregion

    #region Main methods
    /// <summary>
    /// Process the click on a button action
    /// </summary>
    private void ProcessClick()
    {
        // Any exception from showing the ad is logged instead of thrown, so a click never breaks
        // the UI.
        try
        {
            AdsManager.ShowRewarded(RewardedCoinsAdName);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    private void ProcessRewardedEnd(VideoAdReward videoReward, AdInfo adInfo)
    {
        // Every rewarded ad raises these shared events; only ads shown under this button's name
        // credit coins.
        if (RewardedCoinsAdName == adInfo.Tag)
        {
            var currency = CurrencyManager.GetCurrency(CurrencyType.Coins);
            currency.IncreaseAmount(
                RemoteConfigOptions.RewardedButtonCoinsAmount,
                (int)IncreaseCurrencyOrigins.RewardedButton);
        }
    }

    private void ProcessRewardedFailed(AdInfo adInfo)
    {
        // A failed ad for this button credits nothing; the handlers stay for the next click.
    }


    private void RemoveEvents()
    {
        HomaBellyEvents.OnRewardedVideoEnd -= ProcessRewardedEnd;
        HomaBellyEvents.OnRewardedVideoStatusChanged -= ProcessRewardedFailed;
    }
    #endregion
}
