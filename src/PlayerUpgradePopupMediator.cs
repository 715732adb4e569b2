/*
 * Runs the player upgrade popup. ShowUpgradePlayerPopupSignal shows the view with the current
 * stats, event and gold, and PlayerStatsUpdatedSignal hides it. Upgrade clicks start a rewarded
 * ad, and the upgrade waits in currentRewardedAction until the ad ends. After an upgrade, data is
 * saved and the stats signal is dispatched, which hides the popup, and then Show redraws it.
 * OnRegister adds the listeners and OnRemove takes them off.
 */
using System;
using RenteVio.HomaBelly;

public class PlayerUpgradePopupMediator : BaseMediator
{
    [Inject] 
    public PlayerUpgradePopupView PopupView { get; set; }
    
    [Inject]
    public CurrencyManager CurrencyManager { get; set; }
    
    [Inject]
    public StatsHelper StatsHelper { get; set; }
    
    [Inject]
    public IGameModel GameModel { get; set; }
    
    [Inject]
    public DataManager DataManager { get; set; }
    
    [Inject]
    public EventsManager EventsManager { get; set; }
    
    [Inject]
    public AdsManager AdsManager { get; set; }
    
    [Inject]
    public ShowUpgradePlayerPopupSignal ShowUpgradePlayerPopupSignal { get; set; }
    
    [Inject]
    public PlayerStatsUpdatedSignal PlayerStatsUpdatedSignal { get; set; }
    
    [Inject]
    public OnCurrencyAmountUpdatedSignal OnCurrencyAmountUpdatedSignal { get; set; }
    
    /// <summary>
    /// Holds the upgrade to run when the pending rewarded ad ends; each PlayRewarded call
    /// overwrites it, and both end and failure set it back to null.
    /// </summary>
    private Action currentRewardedAction;
    /// <summary>
    /// Lets Show and Hide each act only on a real change of state, so repeated signals do not
    /// redraw or hide twice.
    /// </summary>
    private bool isShown;
    private bool isStatsUpdated;
    
    public override void OnRegister()
    {
        PopupView.UpgradeButton.onClick.AddListener(ProcessUpgradeButtonClick);
        
        ShowUpgradePlayerPopupSignal.AddListener(Show);
        PlayerStatsUpdatedSignal.AddListener(Hide);
        OnCurrencyAmountUpdatedSignal.AddListener(ProcessCurrencyUpdated);
        
        // For testing purposes
        SRDebug.Instance.AddOptionContainer(this);
    }

    public override void OnRemove()
    {
        // RemoveAllListeners drops every listener on the button, not only the one OnRegister
        // added.
        PopupView.UpgradeButton.onClick.RemoveAllListeners();
        
        ShowUpgradePlayerPopupSignal.RemoveListener(Show);
        PlayerStatsUpdatedSignal.RemoveListener(Hide);
        OnCurrencyAmountUpdatedSignal.RemoveListener(ProcessCurrencyUpdated);
        
        // For testing purposes
        SRDebug.Instance.RemoveOptionContainer(this);
    }

    private void Show()
    {
        // Guards against re-entry. Show is also called after each upgrade, once
        // PlayerStatsUpdatedSignal has hidden the popup, so it redraws with the new stats.
        if (isShown)
        {
            return;
        }
        
        isShown = true;
        isStatsUpdated = false;
        
        PopupView.Show(GameModel.CurrentPlayerStatsInfo, EventsManager.GetCurrentEvent());
        PopupView.UpdateCurrentGold(CurrencyManager.Gold);
        // At max player level the upgrade button is disabled, so no further stage ad can be
        // started from it.
        PopupView.UpgradeButton.interactable = !StatsHelper.IsPlayerLevelMax();
    }
    
    private void Hide()
    {
        if (!isShown)
        {
            return;
        }
        
        isShown = false;

        // Weapon info is cleared in the view before it hides, so the next Show starts without the
        // old weapon selection.
        PopupView.SetWeaponInfoToNull(true);
        PopupView.Hide();
    }

    private void ProcessUpgradeButtonClick()
    {
        // The stage upgrade is not run here; UpgradeStage(true) waits until the ad reports its
        // end.
        PlayRewarded(() => UpgradeStage(true), AdsManager.RewardedType.StageUpgrade);
    }

    private void ProcessUpgradeWeaponClick(WeaponInfo info)
    {
        if (info == null)
        {
            return;
        }

        // Both branches queue the same action and differ only in the ad type name;
        // UpgradeOrUnlockWeapon itself picks upgrade or unlock.
        if (info.isUnlocked)
        {
            PlayRewarded(() => UpgradeOrUnlockWeapon(info, true), AdsManager.RewardedType.WeaponUpgrade);
        }
        else
        {
            PlayRewarded(() => UpgradeOrUnlockWeapon(info, true), AdsManager.RewardedType.WeaponUnlock);
        }
    }

    private void ProcessCurrencyUpdated(CurrencyType type)
    {
        // Any currency type update refreshes the gold label.
        PopupView.UpdateCurrentGold(CurrencyManager.Gold);
    }
    
    private void UpgradeOrUnlockWeapon(WeaponInfo info, bool isFromAd)
    {
        if (info == null)
        {
            return;
        }

        CurrencyType type;
        int value;
        // The cost is looked up before the unlocked check, so upgrades and unlocks are priced
        // alike.
        CostsUtility.GetGoldOrGemCost(info, out type, out value);

        // An ad pays for the action; otherwise its cost is deducted in the currency CostsUtility
        // picks for this weapon.
        if (!isFromAd)
            CurrencyManager.RemoveCurrency(type, value);
        
        if (info.isUnlocked)
        {
            PlayerManager.UpgradePlayerStats(GameModel.CurrentPlayerStatsInfo, info.Id, isFromAd);
        }
        else
        {
            PlayerManager.UnlockWeapon(GameModel.CurrentPlayerStatsInfo, info.Id);
        }

        CurrencyManager.Save();
        DataManager.SaveData();
        PlayerStatsUpdatedSignal.Dispatch();

        // Set before Show, which clears it again as the popup is hidden by then.
        isStatsUpdated = true;
        Show();
    }

    private void UpgradeStage(bool isFromAd)
    {
        // The new highest stage is one past the stored one, e.g. 5 becomes 6.
        int highestStage = GameModel.HighestStageReached + 1;

        GameModel.SetHighestStage(highestStage, true);
        PlayerManager.UpgradePlayerStats(GameModel.CurrentPlayerStatsInfo, PlayerManager.EmptySpaceId, isFromAd);

        // Passes when the previous highest stage is a multiple of 5: from 5, (6 - 1) % 5 = 0
        // passes; from 7, (8 - 1) % 5 = 2 does not.
        if ((highestStage - 1) % 5 <= 0)
        {
            int rewardedBreakInMs = DataManager.GameData.adsData.adVisibility.timeBetweenRewarded * 3;
            // Stores the last rewarded watch as 3 × timeBetweenRewarded milliseconds before now,
            // in UTC ticks.
            DataManager.GameData.adsData.SaveLastRewardedWatch(DateTime.UtcNow.AddMilliseconds(-rewardedBreakInMs).Ticks);
        }

        CurrencyManager.Save();
        DataManager.SaveData();
        // Stats are set for the new stage before the signal and redraw.
        ServiceLocator.Instance.GameModel.SetCurrentStatsForHighestStage();
        PlayerStatsUpdatedSignal.Dispatch();

        isStatsUpdated = true;
        Show();
    }
    
    private void ProcessWeaponSelected(WeaponInfo info)
    {
        ProcessUpgradeWeaponClick(info);
    }

    private void PlayRewarded(Action rewardedAction, string rewardedName)
    {
        currentRewardedAction = rewardedAction;
        // The final false is passed on to AdsManager as given; ad end runs the queued action and
        // failure drops it.
        AdsManager.PlayRewarded(rewardedName, ProcessRewardedEnd, ProcessRewardedFailed, false);
    }

    private void ProcessRewardedEnd(VideoAdReward videoReward, AdInfo adInfo)
    {
        // The action runs before the field is cleared, and it dispatches signals and calls Show
        // again.
        currentRewardedAction?.Invoke();
        RemoveEvents();
        currentRewardedAction = null;
    }
    
    private void ProcessRewardedFailed(AdInfo adInfo)
    {
        RemoveEvents();
        currentRewardedAction = null;
    }

    private void RemoveEvents()
    {
    }
}
