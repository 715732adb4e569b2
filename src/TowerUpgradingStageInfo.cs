/*
 * Serializable upgrade stage: the price of the upgrade and the tower type that picks its prefab.
 */
using System;

[Serializable]
public class TowerUpgradingStageInfo
{
    public int UpgradePrice;
    public TowerType Prefab;     
}
