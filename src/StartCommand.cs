using strange.extensions.command.impl;
using UnityEngine;

/// <summary>
/// Injects the managers and pools used at startup; Execute starts them.
/// </summary>
public class StartCommand : Command
{
    [Inject]
    public CoroutineExecutor CoroutineExecutor { get; set; }
    [Inject]
    public DataManager DataManager { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public CurrencyManager CurrencyManager { get; set; }
    [Inject]
    public CoinsPool CoinsPool { get; set; }
    [Inject]
    public EnemiesPool EnemiesPool { get; set; }
    [Inject]
    public BulletsPool BulletsPool { get; set; }
    [Inject]
    public FxPool FxPool { get; set; }
    [Inject]
    public DebuggerWrapper DebuggerWrapper { get; set; }
    [Inject]
    public AdsManager AdsManager { get; set; }
    [Inject]
    public StrangeIoCBridge StrangeIoCBridge { get; set; }
    [Inject]
    public OptimizationManager OptimizationManager { get; set; }
    [Inject]
    public CreateBordersSignal CreateBordersSignal { get; set; }
    
    /// <summary>
    /// The data manager, the stats helper and the debugger wrapper start on their injection
    /// ([PostConstruct]), so only the rest are started here.
    /// </summary>
    public override void Execute()
    {
        CurrencyManager.Init();
        CoinsPool.Init();
        BulletsPool.Init();
        FxPool.Init();
        StatesManager.Init();
        AdsManager.Init();
        StrangeIoCBridge.Init();
        OptimizationManager.Init();
        CreateBordersSignal.Dispatch(new CreateBordersModel());
    }
}
