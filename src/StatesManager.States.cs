using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The stages of the map and the game's flow states. Init collects the enemy stages of the scene
/// in their Order, restores the saved current stage and starts in the main menu.
/// </summary>
public partial class StatesManager
{
	/// <summary>
	/// Flow states of the game; several can be active at once (e.g. Paused and Loss).
	/// </summary>
	public enum State
	{
		MainMenu,
		Paused,
		Loss
	}

	public enum MapState
	{
		None,
		Playing
	}

	/// <summary>
	/// The flow states active now, in the order they were set.
	/// </summary>
	public List<State> CurrentState { get; } = new List<State>();

	public MapState CurrentMapState { get; private set; }

	[Inject]
	public EnemiesPool EnemiesPool { get; set; }

	/// <summary>
	/// The stage after the current one, or null on the last stage.
	/// </summary>
	public IEnemyState NextState => CurrentEnemyStateNum < States.Count ? States[CurrentEnemyStateNum] : null;

	/// <summary>
	/// Stages won before the current one.
	/// </summary>
	public int StatesFinished => System.Math.Max(CurrentEnemyStateNum - 1, 0);

	/// <summary>
	/// Share of the current stage's waves done, from 0 to 1.
	/// </summary>
	public float CurrentStateCompletionProgress
	{
		get
		{
			int wavesCount = CurrentEnemyState.WaveObjects.Count;
			int doneWaves = DataManager.GetStateInfo(CurrentEnemyState.StateName).DoneWavesCount;
			return wavesCount == 0 ? 1f : Mathf.Clamp01((float)doneWaves / wavesCount);
		}
	}

	/// <summary>
	/// The player's side: enemies attacking it appear at the current stage's attack position and
	/// walk to the camp.
	/// </summary>
	public CampInfo PlayerCamp => new CampInfo(GameModel.AttackingEnemies,
		CurrentEnemyState.StatePlane.position,
		((Component)GameModel.PlayerCamp).transform.position);

	/// <summary>
	/// The current enemy stage's side: the pooled enemies not attacking the player, appearing at
	/// the player's camp.
	/// </summary>
	public CampInfo BotCamp => new CampInfo(EnemiesPool.Enemies.Except(GameModel.AttackingEnemies),
		((Component)GameModel.PlayerCamp).transform.position,
		CurrentEnemyState.StatePosition);

	public void SetState(State state)
	{
		if (!CurrentState.Contains(state))
			CurrentState.Add(state);
	}

	public void RemoveState(State state)
	{
		CurrentState.Remove(state);
	}

	public void SetMapState(MapState mapState)
	{
		CurrentMapState = mapState;
	}

	/// <summary>
	/// Plays the destroy sound of a killed enemy.
	/// </summary>
	public void PlayDestroySound(BaseEnemyView enemy)
	{
		MainLoader.PlaySound(Sounds.sfx_enemy_destroy);
	}

	/// <summary>
	/// Forgets the stages' progress and goes back to the first stage.
	/// </summary>
	public void ResetProgressData()
	{
		DataManager.StateInfos.Value.Clear();
		DataManager.CurrentEnemyStateKey.Value = States.First().StateName;
		DataManager.GetStateInfo(States.First().StateName);
		SetCurrentEnemyState();
		ApplyCurrentEnemyState();
	}

	/// <summary>
	/// Moves on to the next stage after a win and saves it; the last stage stays current.
	/// </summary>
	private void AdvanceToNextState()
	{
		if (NextState == null)
			return;

		DataManager.CurrentEnemyStateKey.Value = NextState.StateName;
		DataManager.GetStateInfo(NextState.StateName);
		SetCurrentEnemyState();
		ApplyCurrentEnemyState();
		DataManager.SaveData();
	}

	/// <summary>
	/// Records the current stage as the one being played: its key, and its number for the level
	/// counters.
	/// </summary>
	private void ApplyCurrentEnemyState()
	{
		DataManager.CurrentEnemyStateKey.Value = CurrentEnemyState.StateName;
		DataManager.DataContainer.OldActiveIndex.Value = CurrentEnemyStateNum;
		PlayerData.CurrentLevel = CurrentEnemyStateNum;
	}

	private void CollectStates()
	{
		States = Object.FindObjectsOfType<EnemiesStateView>()
			.OrderBy(state => state.Order)
			.Cast<IEnemyState>()
			.ToList();

		DataManager.BarrackStatesInfo.Clear();
		foreach (var state in States)
			DataManager.BarrackStatesInfo[state] = new BarrackStateInfo(state.WaveObjects.Count, state.StateName);
	}
}
