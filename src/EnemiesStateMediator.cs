/*
 * Connects the enemy-state view to game-wide signals, so that enemies start attacking, respawn,
 * hand off attacks and are reset as the game signals ask. OnRegister initialises the view and
 * subscribes the handlers. If this view is the current enemy state, it also activates the enemies,
 * spawns the boss and resumes a saved attack. Most handlers return early unless this view is the
 * current state. Attacks always start through a coroutine that waits for the intro to end and then
 * for a short delay.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using strange.extensions.mediation.impl;


/// <summary>
/// The starter mediator of the Combat phase.
/// Activates the enemies of the current state and starts the attacks.
/// </summary>
public class EnemiesStateMediator : BaseMediator
{
    #region Properties

	[Inject]
	public EnemiesStateView EnemiesStateView { get; set; }
	
	[Inject]
	public StatesManager StatesManager { get; set; }
	
	[Inject]
	public IGameModel GameModel { get; set; }

	[Inject]
	public DataManager DataManager { get; set; }
	
	[Inject]
	public StartAttackSignal StartAttackSignal { get; set; }
	
	[Inject]
	public EnemyDeadSignal EnemyDeadSignal { get; set; }
	
	[Inject]
	public StartStateWinEffectSignal StartStateWinEffectSignal { get; set; }
	
	[Inject]
	public OnEnemyUnfollowPlayerSignal OnEnemyUnfollowPlayerSignal { get; set; }

	[Inject]
	public AttackFinishedSignal AttackFinishedSignal { get; set; }

	[Inject]
	public ShowMenuScreenSignal ShowMenuScreenSignal { get; set; }
	
	/// <summary>
	/// Compares references after the cast, so only the exact view instance that StatesManager holds
	/// as current counts as active.
	/// </summary>
	private bool IsActiveState => StatesManager.CurrentEnemyState == (IEnemyState)EnemiesStateView;

	#endregion
	public override void OnRegister()
	{
		EnemiesStateView.Init();

		// Keep these subscriptions matched one for one with the removals in OnRemove.
		StartAttackSignal.AddListener(StartAttack);
		EnemyDeadSignal.AddListener(ProcessEnemyDead);
		StartStateWinEffectSignal.AddListener(ProcessWin);
		OnEnemyUnfollowPlayerSignal.AddListener(ProcessEnemyUnfollowPlayer);
		AttackFinishedSignal.AddListener(ProcessFlagCaptured);
		ShowMenuScreenSignal.AddListener(ProcessMenuShow);
		
		if (IsActiveState)
		{
			EnemiesStateView.ActivateEnemies();
			EnemiesStateView.SpawnBossIfNeeded();
			InitSavedStateIfNeed();
		}
	}

	public override void OnRemove()
	{
		EnemiesStateView.Clear();
		
		StartAttackSignal.RemoveListener(StartAttack);
		EnemyDeadSignal.RemoveListener(ProcessEnemyDead);
		StartStateWinEffectSignal.RemoveListener(ProcessWin);
		OnEnemyUnfollowPlayerSignal.RemoveListener(ProcessEnemyUnfollowPlayer);
		AttackFinishedSignal.RemoveListener(ProcessFlagCaptured);
		ShowMenuScreenSignal.RemoveListener(ProcessMenuShow);
	}

	private void StartAttack()
	{
		if (!IsActiveState)
		{
			return;
		}
		
		// When saved data exists, the attack resumes through InitSavedStateIfNeed, and the
		// done-waves check below is skipped.
		if (GameModel.CurrentStateHasSavedData)
		{
			InitSavedStateIfNeed();
			return;
		}

		// When every wave of this state is done, no attacks are left to start.
		if (DataManager.GetStateInfo(EnemiesStateView.Id).DoneWavesCount >= EnemiesStateView.WaveObjects.Count)
		{
			return;
		}

		StartCoroutine(StartAttackCoroutine());
	}

    private void ProcessEnemyDead(IEnemy enemy)
    {
	    if (!IsActiveState)
	    {
		    return;
	    }
	    
	    GameModel.AddBotsKilled();

	    var id = enemy.EnemyId;
	    // Killing any of the three bosses captures the castle node and dispatches the win for the
	    // current state, which makes ProcessWin clear the view.
	    if (id == EnemyID.BOSS_1 || id == EnemyID.BOSS_2 || id == EnemyID.BOSS_3)
	    {
		    GameModel.CaptureCastleNode();
		    StartStateWinEffectSignal.Dispatch(StatesManager.CurrentEnemyState);
		    return;
	    }

	    if (!enemy.ShouldRespawn)
	    {
			var reassigned = EnemiesStateView.TryReassignAttack(enemy);
			if (!reassigned)
			{
				// If no other enemy takes over the attack, the attack is reported as finished.
				AttackFinishedSignal.Dispatch();
			}
			return;
	    }

	    // A respawning enemy's view is found by its IndexId, then hidden. After 5 seconds its
	    // attributes are reset and it is shown again.
	    var view = EnemiesStateView.mData.Views[enemy.IndexId];
	    view.gameObject.SetActive(false);
	    var tween = DG.Tweening.DOVirtual.DelayedCall(5, () =>
	    {
		    enemy.ResetEnemyAttributes();
		    view.gameObject.SetActive(true);
	    });
	    
	    // Makes the delay run on unscaled time, so a change to Time.timeScale does not stretch the
	    // 5-second respawn.
	    tween.SetUpdate(true);
    }
    
    private void ProcessWin(IEnemyState state)
    {
	    EnemiesStateView.Clear();
    }

    private void ProcessEnemyUnfollowPlayer(IEnemy enemy)
    {
	    if (!IsActiveState)
	    {
		    return;
	    }
	    
	    var wasReassigned = EnemiesStateView.TryReassignAttack(enemy);

	    if (!wasReassigned)
	    {
		    AttackFinishedSignal.Dispatch();
	    }
    }

    private void InitSavedStateIfNeed()
    {
	    if (GameModel.CurrentStateHasSavedData)
	    {
		    StartCoroutine(StartAttackCoroutine());
	    }
    }

    private IEnumerator StartAttackCoroutine()
    {
	    // The wait is built before the intro loop. It is 0 seconds when the SRDebug panel is
	    // visible and 1 second otherwise, counted in scaled time.
	    var waitForSeconds = new WaitForSeconds(SRDebug.Instance.IsDebugPanelVisible ? 0 : 1);

	    // Checks again after each fixed update until the intro has finished.
	    while (!ApplicationContextView.IsIntroFinished)
	    {
			yield return new WaitForFixedUpdate();
	    }
	    
	    yield return waitForSeconds;
	    EnemiesStateView.StartAttack();
    }
    
    /// <summary>
    /// Back in the menu, the attacks in progress stop and the state's enemies are cleared; the
    /// current state is then activated afresh, as OnRegister does, and any other is hidden.
    /// </summary>
    private void ProcessMenuShow()
    {
	    // Stops coroutines on both the mediator and the view, so that neither a pending
	    // StartAttackCoroutine nor the view's own coroutines run after Clear.
	    StopAllCoroutines();
	    EnemiesStateView.StopAllCoroutines();
	    EnemiesStateView.Clear();

	    if (!IsActiveState)
	    {
		    EnemiesStateView.gameObject.SetActive(false);
		    return;
	    }

	    EnemiesStateView.ActivateEnemies();
	    EnemiesStateView.SpawnBossIfNeeded();
    }

    private void ProcessFlagCaptured()
    {
	    // Cancels any pending attack start before the boss spawn and the saved-state restart.
	    // Unlike the other handlers, this one is not gated by IsActiveState.
	    StopAllCoroutines();
	    
	    if (EnemiesStateView == null)
	    {
		    return;
	    }
	    
	    EnemiesStateView.SpawnBossIfNeeded();
	    InitSavedStateIfNeed();
    }
}
