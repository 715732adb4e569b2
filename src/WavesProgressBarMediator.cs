using RenteVio.HomaBelly;
using UnityEngine;

/// <summary>
/// The mediator for <see cref="WavesProgressBarView"/>.
/// </summary>
public class WavesProgressBarMediator : BaseMediator
{
	/// <summary>
	/// Injects the barView.
	/// </summary>
	[Inject]
	public WavesProgressBarView BarView { get; set; }

	/// <summary>
	/// Injects the DataManager used to get all game neccessary game data.
	/// </summary>
	[Inject]
	public DataManager DataManager { get; set; }

	/// <summary>
	/// Injects the statistics helper used to notify statistics.
	/// </summary>
	[Inject]
	public StatsHelper StatsHelper { get; set; }

	/// <summary>
	/// Injects the States Manager used to get current barrack state.
	/// </summary>
	[Inject]
	public StatesManager StatesManager { get; set; }

	/// <summary>
	/// Injects the a signal used to signal when any wave has been finished.
	/// </summary>
	[Inject]
	public WaveFinishedSignal WaveFinishedSignal { get; set; }

	/// <summary>
	/// Injects the a signal used to signal when an enemy has been spawned.
	/// </summary>
	[Inject]
	public WaveEnemySpawnedSignal WaveEnemySpawnedSignal { get; set; }
	
	/// <summary>
	/// Injects the a signal used to signal when some attack has been started from user.
	/// </summary>
	[Inject]
	public StartAttackSignal StartAttackSignal { get; set; }
	
	/// <summary>
	/// Injects the a signal used to signal when some wave has been started.
	/// </summary>
	[Inject]
	public WaveStartedSignal WaveStartedSignal { get; set; }

	[Inject]
	public AttackFinishedSignal AttackFinishedSignal { get; set; }

	[Inject]
	public EnemyDeadSignal EnemyDeadSignal { get; set; }

	[Inject]
	public ShowMenuScreenSignal ShowMenuScreenSignal { get; set; }

	private int currentWaveDeadEnemies;
	private int currentWaveEnemiesCount;

	public override void OnRegister()
	{
		WaveFinishedSignal.AddListener(ProcessWaveFinished);
		WaveEnemySpawnedSignal.AddListener(ProcessEnemySpawned);
		StartAttackSignal.AddListener(ProcessAttackStarted);
		WaveStartedSignal.AddListener(ProcessWaveStarted);
		EnemyDeadSignal.AddListener(ProcessEnemyDead);
		AttackFinishedSignal.AddListener(ProcessAttackFinished);
		// Back in the menu, an attack that never finished ends on the bar too.
		ShowMenuScreenSignal.AddListener(ProcessAttackFinished);
	}

	public override void OnRemove()
	{
		WaveFinishedSignal.RemoveAllListeners();
		WaveEnemySpawnedSignal.RemoveAllListeners();
		StartAttackSignal.RemoveAllListeners();
		WaveStartedSignal.RemoveAllListeners();
		EnemyDeadSignal.RemoveAllListeners();
		AttackFinishedSignal.RemoveAllListeners();
		ShowMenuScreenSignal.RemoveListener(ProcessAttackFinished);
	}

	/// <summary>
	/// Starts a new count for each wave, so deaths from an earlier wave never carry over into this
	/// one.
	/// </summary>
	private void ProcessWaveStarted(float startDelay, int waveEnemiesCount)
	{
		BarView.ProcessWaveStarted(startDelay);
		currentWaveEnemiesCount = waveEnemiesCount;
		currentWaveDeadEnemies = 0;
	}

	private void ProcessEnemySpawned()
	{
		BarView.ProcessWaveEnemySpawned();
	}

	private void ProcessEnemyDead(IEnemy enemy)
	{
		// Only this exact type is skipped, so its deaths never move the bar. Subclasses of it
		// still count because GetType is compared exactly.
		if (enemy.GetType() == typeof(RobberBountyHunter))
			return;

		currentWaveDeadEnemies++;
		// InverseLerp clamps to 0..1, so 3 of 12 dead gives 0.25. Extra deaths stay at 1, and a
		// wave count of 0 gives 0.
		var waveProgress = Mathf.InverseLerp(0, currentWaveEnemiesCount, currentWaveDeadEnemies);
		BarView.ProcessWaveEnemyDead(waveProgress);
	}

	private void ProcessWaveFinished()
	{
		BarView.ProcessWaveFinished();
	}

	private void ProcessAttackStarted()
	{
		var stateInfo = DataManager.BarrackStatesInfo[StatesManager.CurrentEnemyState];
		// No stage number is passed, so the view keeps its default of -1.
		BarView.ProcessAttackStarted(stateInfo.NumOfWaves, stateInfo.StateName);
	}

	private void ProcessAttackFinished()
	{
		BarView.ProcessAttackFinished();
	}
}
