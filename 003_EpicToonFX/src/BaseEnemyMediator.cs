/// <summary>
/// Base for enemy mediators; every hook here is empty, so subclasses supply all register, remove,
/// kill-all, attack and death behaviour.
/// </summary>
public class BaseEnemyMediator : BaseMediator
{
	[Inject]
	public PrefabsManager PrefabsManager { get; set; }

	[Inject]
	public EnemyOptions EnemyOptions { get; set; }

	[Inject]
	public CommonOptions CommonOptions { get; set; }

	[Inject]
	public DataManager DataManager { get; set; }

	[Inject]
	public IAPManager IAPManager { get; set; }

	[Inject]
	public IGameModel GameModel { get; set; }

	[Inject]
	public EnemyDeadSignal EnemyDeadSignal { get; set; }

	[Inject]
	public KillAllEnemiesSignal KillAllEnemiesSignal { get; set; }

	[Inject]
	public AddPlayerXpSignal AddPlayerXpSignal { get; set; }

	[Inject]
	public SpawnCurrencySignal SpawnCurrencySignal { get; set; }

	/// <summary>
	/// Always null here unless overridden; subclasses return their concrete view.
	/// </summary>
	public virtual BaseEnemyView BaseEnemyView { get; }

	public override void OnRegister()
	{
	}

	public override void OnRemove()
	{
	}

	protected virtual void ProcessKillAll()
	{
	}

	protected virtual void ProcessStartAttack()
	{
	}

	/// <summary>
	/// Empty by default; death handling per damage source lives in subclasses.
	/// </summary>
	protected virtual void ProcessDead(DamageSourceType sourceType)
	{
	}
}
