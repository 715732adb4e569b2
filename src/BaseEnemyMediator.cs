/// <summary>
/// Base for enemy mediators: follows the view's death and the kill-all signal; subclasses add what
/// their kind does.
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
		BaseEnemyView.OnDeadSignal.AddListener(ProcessDead);
		BaseEnemyView.OnAttackingStartSignal.AddListener(ProcessStartAttack);
		KillAllEnemiesSignal.AddListener(ProcessKillAll);
	}

	public override void OnRemove()
	{
		BaseEnemyView.OnDeadSignal.RemoveListener(ProcessDead);
		BaseEnemyView.OnAttackingStartSignal.RemoveListener(ProcessStartAttack);
		KillAllEnemiesSignal.RemoveListener(ProcessKillAll);
	}

	/// <summary>
	/// An enemy in play dies at once.
	/// </summary>
	protected virtual void ProcessKillAll()
	{
		BaseEnemyView.ProcessDeath(DamageSourceType.Player);
	}

	/// <summary>
	/// A revive clears the attackers but leaves the stage's bosses, whose death wins the stage.
	/// </summary>
	private void ProcessKillAll(KillAllEnemiesSignal.Origin origin)
	{
		if (origin == KillAllEnemiesSignal.Origin.Revive && BaseEnemyView.EnemyId != EnemyID.None) return;

		ProcessKillAll();
	}

	/// <summary>
	/// The enemy that last set off for the camp is the one the off-screen indicator points at.
	/// </summary>
	protected virtual void ProcessStartAttack()
	{
		GameModel.CurrentEnemy = BaseEnemyView;
	}

	/// <summary>
	/// Pays for the death, the enemy's XP to the player and its reward in coins where it fell, then
	/// reports it. Subclasses add what their kind does on death.
	/// </summary>
	protected virtual void ProcessDead(DamageSourceType sourceType)
	{
		AddPlayerXpSignal.Dispatch(BaseEnemyView.XpPoints);
		SpawnCurrencySignal.Dispatch(new SpawnCurrencyModel(BaseEnemyView.RewardAmount, BaseEnemyView.Transform.position));
		EnemyDeadSignal.Dispatch(BaseEnemyView);
	}
}
