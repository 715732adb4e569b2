using System.Linq;
using UnityEngine;

/// <summary>
/// Mediatos for upgrade player button
/// </summary>
public class UpgradePlayerButtonMediator: BaseMediator
{
    #region References

    /// <summary>
    /// The associated button view referece
    /// </summary>
    [Inject]
    public UpgradePlayerButtonView ButtonView { get; set; }

    /// <summary>
    /// References for stats helper
    /// </summary>
    [Inject]
    public StatsHelper StatsHelper { get; set; }

    /// <summary>
    /// References for data manager
    /// </summary>
    [Inject]
    public DataManager DataManager { get; set; }

    /// <summary>
    /// References for currency manager
    /// </summary>
    [Inject]
    public CurrencyManager CurrencyManager { get; set; }

    /// <summary>
    /// References for events manager
    /// </summary>
    [Inject]
    public EventsManager EventsManager { get; set; }

    /// <summary>
    /// Reference for player options now for a max level check
    /// </summary>
    [Inject]
    public PlayerOptions PlayerOptions { get; set; }

    /// <summary>
    /// References for ShowUpgradePlayerPopupSignal signal
    /// </summary>
    [Inject]
    public ShowUpgradePlayerPopupSignal ShowUpgradePlayerPopupSignal { get; set; }

    /// <summary>
    /// References for PlayerXpUpdatedSignal signal
    /// </summary>
    [Inject]
    public PlayerXpUpdatedSignal PlayerXpUpdatedSignal { get; set; }

    /// <summary>
    /// References for OnCurrencyAmountUpdatedSignal signal
    /// </summary>
    [Inject]
    public OnCurrencyAmountUpdatedSignal OnCurrencyAmountUpdatedSignal { get; set; }
    #endregion

    #region BaseMediator methods

    /// <summary>
    /// The badge is computed right away so it is correct before any XP or currency signal arrives.
    /// </summary>
    public override void OnRegister()
    {
        ButtonView.Button.onClick.RemoveAllListeners();
        ButtonView.Button.onClick.AddListener(ProcessClick);

        PlayerXpUpdatedSignal.AddListener(ProcessPlayerXpUpdated);
        // Both listeners are removed in OnRemove; keep the two lists matched.
        OnCurrencyAmountUpdatedSignal.AddListener(ProcessCurrencyUpdated);

        UpdateButtonState();
    }

    public override void OnRemove()
    {
        PlayerXpUpdatedSignal.RemoveListener(ProcessPlayerXpUpdated);
        OnCurrencyAmountUpdatedSignal.RemoveListener(ProcessCurrencyUpdated);
    }

    #endregion

    #region Main methods

    private void UpdateButtonState()
    {
        bool isUnlocked = IsAnyWeaponUpgradeAvailable();
        ButtonView.SetUnlockedButtonState(isUnlocked);
    }

    /// <summary>
    /// Returns true at the first weapon the player can afford to upgrade. An empty weapon list
    /// gives false.
    /// </summary>
    private bool IsAnyWeaponUpgradeAvailable()
    {
        foreach (var weapon in DataManager.WeaponInfos)
        {
            // Weapons with no saved entry are skipped, so only weapons present in the save data
            // count.
            var savedWeapon = DataManager.SavedWeaponInfos.FirstOrDefault(value => value.Id == weapon.Id);

            if (savedWeapon == null) continue;

            var level = savedWeapon.Level;

            // Weapons at or above the max level cannot upgrade and are skipped.
            if (level >= PlayerOptions.PlayerMaxLevel) continue;

            // Level data is keyed by the level as text: a weapon at level 3 looks up "3", and its
            // UpgradeCost is compared with the current coin count.
            var levelInfo = weapon.GetLevelInfo(level.ToString());

            var upgradeCost = levelInfo.UpgradeCost;
            var currency = CurrencyManager.GetCurrency(CurrencyType.Coins);
            var currencyAmount = currency.Amount;

            // An equal balance counts as affordable, so 100 coins against a cost of 100 shows the
            // badge.
            if (currencyAmount >= upgradeCost) return true;
        }

        return false;
    }

    /// <summary>
    /// Process the click on a button action
    /// </summary>
    private void ProcessClick()
    {
        ShowUpgradePlayerPopupSignal.Dispatch();
    }

    private void ProcessPlayerXpUpdated()
    {
        UpdateButtonState();
    }

    /// <summary>
    /// The currency type is ignored; any currency change re-evaluates the badge.
    /// </summary>
    private void ProcessCurrencyUpdated(CurrencyType type)
    {
        UpdateButtonState();
    }
    #endregion
}
