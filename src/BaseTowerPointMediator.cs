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

    /// <summary>
    /// True while the hero, who entered an empty point, may still build on it; a tower sold under
    /// the hero is not rebuilt until the hero comes back.
    /// </summary>
    private bool isBuildingAllowed;
    
    public override void OnRegister()
    {
        BaseTowerPointView.Init(this);
    }
    
    public override void OnRemove()
    {
    }

    private bool IsMatchingTower(SavedTowerInfo value)
    {
        return false;
    }
    
    /// <summary>
    /// The hero stepping on a point with a tower opens its upgrade popup.
    /// </summary>
    public virtual void OnTriggerEnterSent(Collider collider)
    {
        if (collider.gameObject.layer != LayerMask.NameToLayer("CombatUnit"))
            return;

        currentDelayTime = 0f;
        isBuildingAllowed = BaseTowerPointView.Tower == null;
        if (BaseTowerPointView.Tower != null)
            ShowUpgradeTowerPopupSignal.Dispatch(BaseTowerPointView);
    }

    public virtual void OnTriggerExitSent(Collider collider)
    {
        if (collider.gameObject.layer != LayerMask.NameToLayer("CombatUnit"))
            return;

        HideUpgradeTowerPopupSignal.Dispatch();
    }

    /// <summary>
    /// The hero standing on an empty point for PayCoinDelay builds its tower once, if the coins
    /// cover the price; otherwise nothing is paid.
    /// </summary>
    public virtual void OnTriggerStaySent(Collider collider)
    {
        if (collider.gameObject.layer != LayerMask.NameToLayer("CombatUnit") || !isBuildingAllowed)
            return;

        currentDelayTime += Time.deltaTime;
        if (currentDelayTime < PlayerOptions.PayCoinDelay || CurrencyManager.Gold < BaseTowerPointView.CurrentUpgradePrice)
            return;

        currentDelayTime = 0f;
        isBuildingAllowed = false;
        CurrencyManager.RemoveCurrency(CurrencyType.Coins, BaseTowerPointView.CurrentUpgradePrice);
        BaseTowerPointView.Upgrade();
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
