using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Главный менеджер состояний
/// </summary>
public partial class StatesManager
{
	public int CurrentEnemyStateNum { get => m_CurrentEnemyStateNum; private set => m_CurrentEnemyStateNum = value; }

	public IEnemyState CurrentEnemyState { get => m_CurrentEnemyState; private set => m_CurrentEnemyState = value; }

	public List<IEnemyState> States { get => m_States; private set => m_States = value; }
	
	[Inject]
	public StatesOptions StatesOptions { get => m_StatesOptions; set => m_StatesOptions = value; }
	
	[Inject]
	public DataManager DataManager { get => m_DataManager; set => m_DataManager = value; }
	
	[Inject]
	public IGameModel GameModel { get => m_GameModel; set => m_GameModel = value; }
	
	[Inject]
	public EventsManager EventsManager { get => m_EventsManager; set => m_EventsManager = value; }
	
	[Inject]
	public RemoteConfigOptions RemoteConfigOptions { get => m_RemoteConfigOptions; set => m_RemoteConfigOptions = value; }
	
	[Inject]
	public AdsManager AdsManager { get => m_AdsManager; set => m_AdsManager = value; }
	
	[Inject]
	public StartStateWinEffectSignal StartStateWinEffectSignal { get => m_StartStateWinEffectSignal; set => m_StartStateWinEffectSignal = value; }

	[Inject]
	public ProcessStateWinSignal ProcessLevelWinSignal { get => m_ProcessLevelWinSignal; set => m_ProcessLevelWinSignal = value; }
	
	[Inject]
	public ResetPlayerProgressSignal ResetPlayerProgressSignal { get => m_ResetPlayerProgressSignal; set => m_ResetPlayerProgressSignal = value; }

	[Inject]
	public TryShowRateUsSignal TryShowRateUsSignal { get => m_TryShowRateUsSignal; set => m_TryShowRateUsSignal = value; }
	
	private int m_CurrentEnemyStateNum;
	
	private IEnemyState m_CurrentEnemyState;
	
	private List<IEnemyState> m_States;
	
	private StatesOptions m_StatesOptions;
	
	private DataManager m_DataManager;
	
	private IGameModel m_GameModel;
	
	private EventsManager m_EventsManager;
	
	private RemoteConfigOptions m_RemoteConfigOptions;
	
	private AdsManager m_AdsManager;
	
	private StartStateWinEffectSignal m_StartStateWinEffectSignal;
	
	private ProcessStateWinSignal m_ProcessLevelWinSignal;
	
	private ResetPlayerProgressSignal m_ResetPlayerProgressSignal;

	private TryShowRateUsSignal m_TryShowRateUsSignal;
	
	public void Init()
	{
		ResetPlayerProgressSignal.AddListener(ResetProgressData);
		// A state's win effect starts the level win.
		StartStateWinEffectSignal.AddListener(state => ProcessLevelWinSignal.Dispatch());

		CollectStates();
		// A new player has no saved stage yet: the first stage gets a saved entry before it is
		// restored.
		DataManager.GetStateInfo(GetCurrentPlayerState().StateName);
		SetCurrentEnemyState();
		ApplyCurrentEnemyState();
		SetState(State.MainMenu);
	}

	public void ProcessCurrentStateWin()
	{
		CurrentEnemyState?.OnStateWin();

		if (CurrentEnemyState == null)
			return;

		PlayerProgressTracking.Instance.AddBossWin(CurrentEnemyState.StateName, CurrentEnemyStateNum);
		AdvanceToNextState();
		TryShowRateUsSignal.Dispatch();
	}

	public void ProcessCurrentStateLose()
	{
		CurrentEnemyState?.OnStateLose();
	}

	public IState GetObjectParentState(Transform objectTransform)
	{
		var statesView = objectTransform.GetComponent<EnemiesStateView>();

		var backTransform = statesView == null ? null : statesView.BackTransform;

		if (backTransform == null)
		{
			if (objectTransform.tag == GameInitializer.Instance.Tags[0])
				return GetCurrentPlayerState();

#if DEBUG_ENABLED
			Debug.Log($"GetObjectParentState: {objectTransform.name}");
#endif		
			if (DebugUtility.UseColorDebug)
				Debug.LogError(objectTransform.name + " Is Missing Field References.");
			
			return States.First();
		}

		return States.Find(item => String.Compare(item.StateName, backTransform.name, StringComparison.Ordinal) == 0);
	}

	public IState GetCurrentPlayerState()
	{
		var playerState = States.Find(state => 
			String.Compare(state.StateName, DataManager.CurrentEnemyStateKey.Value, StringComparison.Ordinal) == 0);

		if (playerState == null)
		{
			DataManager.CurrentEnemyStateKey.Value = States.First().StateName;
			
			playerState = States.First();
			
			if (DebugUtility.UseColorDebug)
				Debug.LogError($"Player State Is Missing, Set First: {DataManager.CurrentEnemyStateKey.Value}");
		}

		return playerState;
	}

	public bool NeedHideTowerPointsOnState(IState state)
	{
		if (state == null)
		{
			if (DebugUtility.UseColorDebug)
				Debug.LogError("GetObjectParentState is null");
			
			return false;
		}
		
		var stateViews = Object.FindObjectsOfType<EnemiesStateView>();

		foreach (var view in stateViews)
		{
			if (view.BackTransform != state.BackTransform)
				continue;

			foreach (var item in view.InvisibleFrames)
			{
				if (item.Key > state.StateInfo.Num)
				{
					return true;
				}
			}

			return false;
		}
		
		if (DebugUtility.UseColorDebug)
			Debug.LogError($"State Not Found: {state.StateInfo.Name} ");

		return false;
	}
	
	public float GetCurrentStateHpMultiplier()
	{
		var stateViews = Object.FindObjectsOfType<EnemiesStateView>();
		
		foreach (var view in stateViews)
		{
			if (view.BackTransform != CurrentEnemyState.BackTransform)
				continue;

			foreach (var item in view.DamageReceiversMultipliers)
			{
				if (item.Key > CurrentEnemyStateNum)
					return item.Value;
			}

			return 1f;
		}

		if (DebugUtility.UseColorDebug)
			Debug.LogError($"State Not Found: {CurrentEnemyState.StateInfo.Name} ");
		
		return 1f;
	}

	public float GetCurrentStateSpeedMultiplier()
	{
		var stateViews = Object.FindObjectsOfType<EnemiesStateView>();
		
		foreach (var view in stateViews)
		{
			if (view.BackTransform != CurrentEnemyState.BackTransform)
				continue;
			
			foreach (var item in view.SpeedMultipliers)
			{
				if (item.Key > CurrentEnemyStateNum)
					return item.Value;
			}

			return 1f;
		}
		
		if (DebugUtility.UseColorDebug)
			Debug.LogError("State Not Found: " + CurrentEnemyState.StateInfo.Name);

		return 1f;
	}
	
	private void SetCurrentEnemyState()
	{
		var currentKey = DataManager.CurrentEnemyStateKey.Value;

		var savedStateInfo = DataManager.StateInfos.Value.FirstOrDefault(saveValue => saveValue.Id == currentKey);

		if (savedStateInfo == null)
		{
			CurrentEnemyState = (IEnemyState)GetCurrentPlayerState();
			
			CurrentEnemyStateNum = States.IndexOf(CurrentEnemyState) + 1;
			
			if (DebugUtility.UseColorDebug)
				Debug.LogError("Can't Find Saved State");
			
			return;
		}
#if DEBUG_ENABLED
		Debug.Log("CurrentEnemyState: " + currentKey);
#endif
		if (CheckStateConditions(savedStateInfo))
		{
			CurrentEnemyState = States.Last();
			
			if (DebugUtility.UseColorDebug)
				Debug.LogError("last state conditions");
		}
		else
		{
			CurrentEnemyState = States.Find(state =>
				String.Compare(savedStateInfo.Id, state.StateName, StringComparison.Ordinal) == 0) ?? States.First();
		}
		
		//assign
		for (var i = 0; i < States.Count; i++)
		{
			if (String.Compare(States[i].StateName, CurrentEnemyState.StateName, StringComparison.Ordinal) != 0)
				continue;
			
			CurrentEnemyStateNum = i + 1;
			break;
		}
	}
	
	private bool CheckStateConditions(SavedStateInfo saveValue)
	{
		var state = States.Last();
		
		var target = state.StateInfo.data.target;

		string metricName = target.ToString();

		if (target.CleanMode)
		{
			var data = PlayerProgressTracking.Instance.GetStateData(state.StateName);

			return data != null ? data.bossWin == 3 : saveValue.Id.Equals(state.StateName);
		}

		switch (metricName)
		{
			case "best":
				return StateStatistic.Instance.GetMetric(target) >= target.GetTargetValue();
			case "current":
				return StateStatistic.Instance.GetMetric(target) >= target.GetTargetValue();
		}

		return false;
	}

	private bool IsLevelTargetReached(LevelConfig value)
	{
		var target = value.data.target;

		string metricName = target.ToString();

		if (target.CleanMode)
		{
			var data = PlayerProgressTracking.Instance.GetLevelData(value.Level);

			return data != null && data.bossWin == 3;
		}

		switch (metricName)
		{
			case "best":
				return StateStatistic.Instance.GetMetric(target) >= target.GetTargetValue();
			case "current":
				return StateStatistic.Instance.GetMetric(target) >= target.GetTargetValue();
		}

		return false;
	}

	private bool IsLevelPassed(LevelConfig value)
	{
		var target = value.data.target;

		string metricName = target.ToString();

		if (target.CleanMode)
		{
			var statsLevelData = PlayerProgressTracking.Instance.GetLevelData(value.Level);

			return statsLevelData != null && PlayerData.CurrentLevel > statsLevelData.level;
		}

		switch (metricName)
		{
			case "best":
			case "current":
				return StateStatistic.Instance.GetMetric(target) >= target.GetTargetValue();
		}

		return false;
	}
}
