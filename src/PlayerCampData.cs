using System.Collections.Generic;

/// <summary>
/// The camp's saved state: its hit points and its bought upgrades.
/// </summary>
public class PlayerCampData
{
    private readonly DataManager dataManager;

    public PlayerCampData(DataManager dataManager)
    {
        this.dataManager = dataManager;
    }

    public float CurrentHitPoints
    {
        get => dataManager.SaveInfo.CampHitPoints;
        set => dataManager.SaveInfo.CampHitPoints = value;
    }

    public List<CampUpgradeProceedData> UpgradesCampProceedDataList => dataManager.SaveInfo.CampUpgrades;

    /// <summary>
    /// The camp's level: how many camp upgrades have been bought.
    /// </summary>
    public int CurrentLevel
    {
        get => CampProgress.CampUpgradingItemsCount;
        set => CampProgress.CampUpgradingItemsCount = value;
    }

    private CampUpgradeProceedData CampProgress =>
        UpgradesCampProceedDataList.Find(value => value.StatType == CampUpgradeType.UPGRADE_CAMP_PROGRESS);
}
