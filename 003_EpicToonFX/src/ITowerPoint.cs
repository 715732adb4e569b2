using UnityEngine;

/// <summary>
/// Contract for a tower slot that can be upgraded stage by stage and sold.
/// </summary>
public interface ITowerPoint
{
    public string Id { get; }

    public int CurrentUpgradingStageNum { get; }

    public int CurrentUpgradePrice { get; }

    public int SellPrice { get; }

    public bool IsUpgradedToMax { get; }

    public TowerUpgradingStageInfo CurrentUpgradingStage { get; }
    
    void Upgrade();

    void Sell();
}
