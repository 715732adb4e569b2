using System;

/// <summary>
/// How many items of one camp upgrade have been bought so far.
/// </summary>
[Serializable]
public class CampUpgradeProceedData
{
    public CampUpgradeType StatType;
    public int CampUpgradingItemsCount;
}
