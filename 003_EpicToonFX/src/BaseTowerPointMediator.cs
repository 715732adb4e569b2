using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// Base for tower points: reacts to player triggers, shows or hides the upgrade popup, spends
/// currency and signals state wins. Subclasses provide the view through BaseTowerPointView.
/// </summary>
public class BaseTowerPointMediator : BaseMediator, ITriggerEventsListener
{
    public virtual BaseTowerPointView BaseTowerPointView { get; }

    [Inject]
    public CurrencyManager CurrencyManager { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public DataManager DataManager { get; set; }
    [Inject]
    public CommonOptions CommonOptions { get; set; }
    [Inject]
    public PlayerOptions PlayerOptions { get; set; }
    [Inject]
    public ShowUpgradeTowerPopupSignal ShowUpgradeTowerPopupSignal { get; set; }
    [Inject]
    public HideUpgradeTowerPopupSignal HideUpgradeTowerPopupSignal { get; set; }
    [Inject]
    public ProcessStateWinSignal ProcessStateWinSignal { get; set; }
    
    private readonly BaseTowerPointView baseTowerPointView;
    private CurrencyManager currencyManager;
    private StatesManager statesManager;
    private DataManager dataManager;
    private CommonOptions commonOptions; 
    private PlayerOptions playerOptions;
    private ShowUpgradeTowerPopupSignal showUpgradeTowerPopupSignal;
    private HideUpgradeTowerPopupSignal hideUpgradeTowerPopupSignal;
    private ProcessStateWinSignal processStateWinSignal;
    
    /// <summary>
    /// Delay accumulator for trigger-stay timing.
    /// </summary>
    private float currentDelayTime;
    
    public override void OnRegister()
    {
    }
    
    public override void OnRemove()
    {
    }

    private bool IsMatchingTower(SavedTowerInfo value)
    {
        return false;
    }
    
    public virtual void OnTriggerEnterSent(Collider collider)
    {
    }

    public virtual void OnTriggerExitSent(Collider collider)
    {
    }

    public virtual void OnTriggerStaySent(Collider collider)
    {
    }

    /// <summary>
    /// Point ids are two values joined by an underscore; for example, "north" and 2 give "north_2".
    /// </summary>
    private const string IdFormat = "{0}_{1}";
    
    /// <summary>
    /// Builds this point's id from IdFormat; subclasses may change how it is composed.
    /// </summary>
    protected virtual void CalculatePointId()
    {
    }
    
    protected virtual void ProcessStateWin()
    {
    }
    
    protected virtual void CheckUpgradeButtonState()
    {
    }
    
    protected virtual void ProcessTowerUpgraded()
    {
    }
}
