/// <summary>
/// The camp upgrades that are bought item by item. UPGRADE_CAMP_PROGRESS counts the camp stages
/// bought, which unlock the camp's tower points one by one.
/// </summary>
public enum CampUpgradeType
{
    UPGRADE_CAMP_PROGRESS
}
