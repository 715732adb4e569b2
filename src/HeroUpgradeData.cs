using System;

/// <summary>
/// How many times each purchasable hero upgrade has been applied; 0 means the upgrade was never
/// received. Saved with the player's progress.
/// </summary>
[Serializable]
public class HeroUpgradeData
{
    public int IAPCoinsOnStart;
    public int IAPCoinsOnUpgrades;
    public int IAPMinDamage;
    public int IAPReceivedCoins;
    public int IAPAddAttempts;
}
