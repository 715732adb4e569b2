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

    /// <summary>
    /// The tower standing on this point, or null while the point is empty.
    /// </summary>
    public ITower Tower { get; }
    
    void Upgrade();

    void Sell();

    /// <summary>
    /// True shows the point as a build menu; false hides that menu.
    /// </summary>
    void DisplayAsMenu(bool isMenu = true);
}
