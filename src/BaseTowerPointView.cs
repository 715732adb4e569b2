using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base view of a tower slot; BaseTowerPointMediator reaches each point's view through this type.
/// The point is bought stage by stage: the first stage builds its tower, each later one replaces it
/// with the stage's prefab. Selling removes the tower and pays back half of what was paid.
/// </summary>
public class BaseTowerPointView : BaseView, ITowerPoint
{
    [Header("References")]
    [SerializeField] private TriggerEventsSender triggerEventsSender;
    [SerializeField] private Transform towerContainer;
    [SerializeField] private GameObject menuObject;

    [Header("Upgrading Options")]
    [SerializeField] private List<TowerUpgradingStageInfo> upgradingStages;

    private GameObject towerObject;
    private int paidAmount;

    public string Id => gameObject.name;

    /// <summary>
    /// The number of stages bought: 0 while the point is empty, 1 with the first tower.
    /// </summary>
    public int CurrentUpgradingStageNum { get; private set; }

    public bool IsUpgradedToMax => CurrentUpgradingStageNum >= upgradingStages.Count;

    /// <summary>
    /// The next stage to buy; at the maximum, the last one.
    /// </summary>
    public TowerUpgradingStageInfo CurrentUpgradingStage => upgradingStages[System.Math.Min(CurrentUpgradingStageNum, upgradingStages.Count - 1)];

    public int CurrentUpgradePrice => IsUpgradedToMax ? 0 : CurrentUpgradingStage.UpgradePrice;

    public int SellPrice => paidAmount / 2;

    public ITower Tower => towerObject != null ? towerObject.GetComponent<ITower>() : null;

    public void Init(ITriggerEventsListener listener)
    {
        triggerEventsSender.Init(listener);
        DisplayAsMenu();
    }

    /// <summary>
    /// Builds the next stage's tower in place of the current one; at the maximum nothing changes.
    /// The caller pays CurrentUpgradePrice first.
    /// </summary>
    public void Upgrade()
    {
        if (IsUpgradedToMax)
            return;

        var stage = CurrentUpgradingStage;
        if (towerObject != null)
            Destroy(towerObject);

        towerObject = Instantiate(Resources.Load<GameObject>(stage.Prefab.GetPath()), towerContainer);
        paidAmount += stage.UpgradePrice;
        CurrentUpgradingStageNum++;
        DisplayAsMenu(false);
    }

    /// <summary>
    /// Removes the tower; the point is empty again. The caller pays SellPrice back first.
    /// </summary>
    public void Sell()
    {
        Destroy(towerObject);
        towerObject = null;
        paidAmount = 0;
        CurrentUpgradingStageNum = 0;
    }

    public void DisplayAsMenu(bool isMenu = true)
    {
        menuObject.SetActive(isMenu);
    }
}
