using UnityEngine;
using UnityEngine.UI;
using RenteVio.HomaBelly;
using DG.Tweening;
using TMPro;
using Bralavio;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Mediator for the stage win popup. Ad callbacks are subscribed on every Show and reward button
/// press and removed on Hide or on a failed rewarded ad, so each shown popup handles at most one
/// reward.
/// </summary>
public class StateWinPopupMediator : BaseMediator
{
    #region Injects
    [Inject]
    public StateWinPopupView PopupView { get; set; }
    [Inject]
    public CurrencyManager CurrencyManager { get; set; }
    [Inject]
    public IGameModel GameModel { get; set; }
    [Inject]
    public CommonOptions CommonOptions { get; set; }
    [Inject]
    public AdsManager AdsManager { get; set; }
    [Inject]
    public EventsManager EventsManager { get; set; }
    [Inject]
    public RemoteConfigOptions RemoteConfigOptions { get; set; }
    [Inject]
    public DataManager DataManager { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public ShowStateWinPopupSignal ShowStateWinPopupSignal { get; set; }
    [Inject]
    public ShowStarterPackPopupSignal ShowStarterPackPopupSignal { get; set; }
    [Inject]
    public ShowMenuScreenSignal ShowMenuScreenSignal { get; set; }
    #endregion

    private const string AdditionalRewardedName = "additional_rewarded_name";

    private IEnemyState winState;

    public override void OnRegister()
    {
        // Initialize view
        PopupView.Init();

        PopupView.OnNoThanksButtonClick.AddListener(ProcessNoThanksButtonClick);

        PopupView.OnRewardButtonClick.AddListener(ProcessRewardButtonClick);

        ShowStateWinPopupSignal.AddListener(Show);
    }

    public override void OnRemove()
    {
        PopupView.OnNoThanksButtonClick.RemoveListener(ProcessNoThanksButtonClick);

        PopupView.OnRewardButtonClick.RemoveListener(ProcessRewardButtonClick);

        ShowStateWinPopupSignal.RemoveListener(Show);
        RemoveEvents();
    }

    private void Show(IEnemyState state)
    {
        // Kept so the ad flow can report the level prefab name after the click.
        winState = state;

        // Initialize texts
        PopupView.InitStateValues(state);

        // Add event to rewarded; removed first, so a Show without a matching Hide or failure
        // leaves no duplicate handlers.
        RemoveEvents();
        AdsManager.RewardedEnd += ProcessRewardedEnd;
        AdsManager.RewardedFailed += ProcessRewardedFailed;

        // Show popup with animation
        PopupView.Show();

        StateConfiguration stateConfiguration = state.GetSelectedStateConfiguration();
        // Google play - show x2 reward only if SecondaryRewarded is in the supported types
        AdsManager.SetAdditionalRewarded(stateConfiguration.SecondaryRewarded);

        // Show Starter Pack Popup
        ShowStarterPackPopupSignal.Dispatch();
    }

    private void Hide()
    {
        // Remove all events
        RemoveEvents();

        PopupView.Hide();

        // NextState may be null, in which case a null id is reported.
        EventsManager.OnStateCompleted(StatesManager.NextState?.Id);

        // The win is recorded and the next state becomes the current one, which the menu offers.
        StatesManager.ProcessCurrentStateWin();
        ShowMenuScreenSignal.Dispatch();
    }

    /// <summary>
    /// Declining the reward may be followed by an interstitial, when remote config enables one there.
    /// </summary>
    private void ProcessNoThanksButtonClick()
    {
        Hide();

        if (RemoteConfigOptions.EnableIntersOnStateWinNoThanks)
        {
            AdsManager.ShowInter(AppLovinInterstitialPlacement.FinalPopUp.ToString(), true);
        }
    }

    private void ProcessRewardButtonClick()
    {
        // winState and its prefab may be null, so a null level name is reported in that case.
        EventsManager.Instance.ReportRewardVideoStage(AdPlacements.Rewarded, winState?.LevelPrefab?.name);

        // Ads video are playing; the ad's end and failure are handled again, even after a failed one
        RemoveEvents();
        AdsManager.RewardedEnd += ProcessRewardedEnd;
        AdsManager.RewardedFailed += ProcessRewardedFailed;
        AdsManager.ShowRewardedVideo(new List<RewardedVideoEvent>() { RewardedVideoEvent.Multiplyreward_x2 },
            AdsManager.AlternativeObject, AdPlacements.Rewarded);
    }

    private void ProcessRewardedEnd(VideoAdReward videoReward, AdInfo adInfo)
    {

        // The additional rewarded ad credits the current multiplier without raising it and clears
        // the additional rewarded flag, while any other reward credits it raised by the stage's
        // reward multiplier, leaving the stored one as it is.
        if (videoReward.Name == AdditionalRewardedName)
        {
            // Get Real Reward
            StateConfiguration stateConfiguration = winState.GetSelectedStateConfiguration();

            // Save real reward on Push Notifications when rewarded is success
            long multiplierReward = stateConfiguration.Reward.ExponentialMultiplier * GameModel.CurrentLevel.ActualSelectedState.StateCashMultiplier;

            // x2
            EventsManager.Instance.ReportRV_x2(stateConfiguration.SecondaryRewarded, winState?.LevelPrefab?.name);

            // Remove x2 from AdsManager
            AdsManager.RemoveAdditionalRewarded();

            // Show x2 reward animation
            CurrencyUtils.AddCashAndShowReward(multiplierReward, PopupView.rewardButton.transform.position, () =>
            {
                // Hide this popup and show Next Level
                Hide();
            });
        }
        else
        {
            int cashMultiplier = GameModel.CurrentLevel.ActualSelectedState.StateCashMultiplier;
            IStateConfiguration stateConfiguration = winState.GetSelectedStateConfiguration();

            // Update cash multiplier based on reward
            cashMultiplier = stateConfiguration.RewardMultiplierValue == "2" ? cashMultiplier * 2 : cashMultiplier * 3;
            // Example: ExponentialMultiplier 100 and multiplier 6 credit 600.
            long multiplierReward = stateConfiguration.Reward.ExponentialMultiplier * cashMultiplier;

            // Play sound
            AudioManager.PlaySfx(AudioConstants.UI.BUTTON_CLICK);

            // Animate reward
            CurrencyUtils.AddCashAndShowReward(
                multiplierReward,
                PopupView.rewardButton.transform.position,
                () =>
                {
                    // Hide this popup and show Next Level
                    Hide();
                });

            // Save GameData
            DataManager.SaveData();
        }
    }

    private void ProcessRewardedFailed(AdInfo adInfo)
    {
        // Failures of other ad types leave the subscriptions in place, so a later successful
        // rewarded ad is still handled.
        if (adInfo.AdType == AdType.REWARDED)
        {
            RemoveEvents();
        }
    }

    private void RemoveEvents()
    {
        AdsManager.RewardedEnd -= ProcessRewardedEnd;
        AdsManager.RewardedFailed -= ProcessRewardedFailed;
    }
}
