using System;
using System.Collections.Generic;
using GameAnalyticsSDK;
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// Records named gameplay, advert and purchase events and attaches player details such as level and
/// play time.
/// </summary>
public class EventsManager
{
	/// <summary>
	/// The string, not the constant's name, is the recorded event name, and the two do not always
	/// match: TowerUpgradeName records "tower_buy". Changing a string changes the reported event.
	/// </summary>
	private const string LevelStartName = "level_start";

	private const string LevelWinName = "level_win";

	private const string LevelFailName = "level_fail";

	private const string AppQuitName = "app_quit";

	private const string InterShowName = "interstitial_show";

	private const string ReviveButtonName = "revive_button";

	private const string ReviveFinishedName = "revive_finished";

	private const string PlayerDieName = "player_die";

	private const string CampDestroyName = "camp_destroy";

	private const string PlayerLevelupName = "player_levelup";

	private const string TowerUpgradeName = "tower_buy";

	private const string AddMoneyButtonName = "add_money_button";

	private const string AddMoneyFinishedName = "add_money_finished";

	private const string PlayerUpgradePopupButtonName = "upgrade_button";

	private const string UpgradeBuyName = "upgrade_buy";

	private const string UpgradeAdName = "upgrade_ad";

	private const string WeaponUpgradeName = "weapon_upgrade";

	private const string WeaponAdName = "weapon_ad";

	private const string BaseHealName = "base_heal";

	private const string BaseUpgradeName = "base_upgrade";

	private const string InAppButtonName = "inapp_button";

	private const string InAppBuyName = "inapp_buy";

	private const string SubscriptionBuyName = "subscription_buy";

	private const string StarterPackShownName = "starterpack_popup_show";

	private const string SubscriptionShownName = "subscription_popup_show";

	private const string StateCompletedName = "state_completed";

	private const string RewardedVideoClickName = "rewarded_video_click";

	private const string RewardedX2Name = "rewarded_x2";

	private string lastLoggedEventName;

	/// <summary>
	/// Events added and not sent yet, in the order they were added.
	/// </summary>
	private readonly List<object> pendingEvents = new List<object>();

	/// <summary>
	/// The running total of each custom event in the current level: the sum of the amounts it was
	/// triggered with, or its count when it carries none.
	/// </summary>
	private readonly Dictionary<CustomEventType, float> customEventTotals = new Dictionary<CustomEventType, float>();

	/// <summary>
	/// The start event of the current level; null until a level starts.
	/// </summary>
	private StartLevel currentLevel;

	private int startedWavesCount;

	/// <summary>
	/// The one the game made (it is bound as a single instance); set when it is made.
	/// </summary>
	public static EventsManager Instance { get; private set; }

	[Inject]
	public DataManager DataManager { get; set; }

	[Inject]
	public StatsHelper StatsHelper { get; set; }

	[Inject]
	public StatesManager StatesManager { get; set; }

	[Inject]
	public CurrencyManager CurrencyManager { get; set; }

	[Inject]
	public WaveStartedSignal WaveStartedSignal { get; set; }

	/// <summary>
	/// Raised when the camp's level is upgraded (LogCampUpgraded).
	/// </summary>
	public event Action OnCampLevelUpgradeSignal;

	/// <summary>
	/// Dispatched when the camp is healed (LogCampHealed).
	/// </summary>
	public Signal OnCampHealthUpgradeSignal { get; } = new Signal();

	/// <summary>
	/// Whether the camp has been attacked in the current level; a level start clears it.
	/// </summary>
	public bool CampAttackedSoFar { get; set; }

	/// <summary>
	/// Debug cheats: while active the hero takes no damage, and in mode 0 it shoots the first enemy in
	/// range rather than the closest.
	/// </summary>
	public bool IsCheatsActive { get; set; }

	public int CheatsMode { get; set; }

	/// <summary>
	/// Game time (Time.time, so pauses do not count) at which the current level started.
	/// </summary>
	public float StartTime { get; private set; }

	/// <summary>
	/// Seconds of game time since the current level started.
	/// </summary>
	public float TotalTime => Time.time - StartTime;

	public string Map => currentLevel?.Map;

	public string Hero => currentLevel?.Hero;

	/// <summary>
	/// The level of the last level start added; 0 before any.
	/// </summary>
	public int Level
	{
		get
		{
			return currentLevel?.Level ?? 0;
		}
	}

	private int LastWave => GetLastWaveNumber();

	/// <summary>
	/// Both values read DataManager.PlayerData on every access, so DataManager must be injected
	/// before player arguments are built.
	/// </summary>
	private int PlayerLevel => DataManager.PlayerData.CharacterLevel;

	private int PlayTimeSeconds => DataManager.PlayerData.PlayTimeInSeconds;

	public EventsManager()
	{
		Instance = this;
	}

	[PostConstruct]
	public void Init()
	{
		WaveStartedSignal.AddListener(CountStartedWave);
	}

	/// <summary>
	/// Queues an event until SendEvents. A level start also opens the level the later events
	/// report: its start time, level, map and hero, and fresh wave, attack and custom event counts.
	/// </summary>
	public void AddEvent<T>(T gameEvent)
	{
		if (gameEvent is StartLevel startLevel)
		{
			currentLevel = startLevel;
			StartTime = Time.time;
			startedWavesCount = 0;
			CampAttackedSoFar = false;
			customEventTotals.Clear();
		}

		pendingEvents.Add(gameEvent);
	}

	/// <summary>
	/// Sends the queued events in order and empties the queue; the level events go as their logs.
	/// </summary>
	public void SendEvents()
	{
		object[] events = pendingEvents.ToArray();
		pendingEvents.Clear();

		foreach (object gameEvent in events)
		{
			switch (gameEvent)
			{
				case StartLevel _:
					LogLevelStart();
					break;
				case CompleteLevel _:
					LogLevelWin();
					break;
				case FailLevel _:
					LogLevelFail();
					break;
				default:
					TrackEvent(gameEvent.GetType().Name, GetDefaultPlayerArguments());
					break;
			}
		}
	}

	/// <summary>
	/// Adds to the event's running total for the current level: the first data value, or 1 when the
	/// event carries none. The totals go out with the level's events.
	/// </summary>
	public void TriggerEvent(CustomEventType eventType, object[] data = null)
	{
		float amount = data != null && data.Length > 0 ? Convert.ToSingle(data[0]) : 1f;
		customEventTotals.TryGetValue(eventType, out float total);
		customEventTotals[eventType] = total + amount;
	}

	/// <summary>
	/// The name of the last event logged; null before any.
	/// </summary>
	public string GetCurrentEvent()
	{
		return lastLoggedEventName;
	}

	/// <summary>
	/// Reports a won stage closed, with the id of the stage that follows (null when none does).
	/// </summary>
	public void OnStateCompleted(string nextStateId)
	{
		var arguments = GetDefaultLevelArguments();
		arguments.Add("nextStateId", nextStateId);
		TrackEvent(StateCompletedName, arguments);
	}

	public void ReportRewardVideoStage(AdPlacements placement, string levelName)
	{
		var arguments = GetDefaultPlayerArguments();
		arguments.Add("placement", placement.ToString());
		arguments.Add("levelName", levelName);
		TrackEvent(RewardedVideoClickName, arguments);
	}

	public void ReportRV_x2(RewardedVideoEvent rewardedVideoEvent, string levelName)
	{
		var arguments = GetDefaultPlayerArguments();
		arguments.Add("reward", rewardedVideoEvent.ToString());
		arguments.Add("levelName", levelName);
		TrackEvent(RewardedX2Name, arguments);
	}

	public void LogLevelStart()
	{
		var arguments = GetDefaultLevelArguments();
		arguments.Add("coinsBoosted", currentLevel?.IsCoinsBoosted ?? false);
		arguments.Add("xpBoosted", currentLevel?.IsXpBoosted ?? false);
		arguments.Add("advancedMode", currentLevel?.IsAdvancedMode ?? false);
		TrackEvent(LevelStartName, arguments, Level);
	}

	/// <summary>
	/// Win and fail carry the level's length in seconds as their value.
	/// </summary>
	public void LogLevelWin()
	{
		TrackEvent(LevelWinName, GetDefaultLevelArguments(), TotalTime);
	}

	public void LogLevelFail()
	{
		TrackEvent(LevelFailName, GetDefaultLevelArguments(), TotalTime);
	}

	public void LogAppQuit()
	{
		TrackEvent(AppQuitName, GetDefaultPlayerArguments(), PlayTimeSeconds);
	}

	public void LogInterStart()
	{
		TrackEvent(InterShowName, GetDefaultLevelArguments());
	}

	public void LogIAPBuy()
	{
		TrackEvent(InAppBuyName, GetDefaultPlayerArguments());
	}

	public void LogSubscriptionBuy()
	{
		TrackEvent(SubscriptionBuyName, GetDefaultPlayerArguments());
	}

	public void LogStarterPackShown()
	{
		TrackEvent(StarterPackShownName, GetDefaultPlayerArguments());
	}

	public void LogSubscriptionShown()
	{
		TrackEvent(SubscriptionShownName, GetDefaultPlayerArguments());
	}

	public void LogReviveButtonClick()
	{
		TrackEvent(ReviveButtonName, GetDefaultLevelArguments());
	}

	public void LogReviveFinished()
	{
		TrackEvent(ReviveFinishedName, GetDefaultLevelArguments());
	}

	public void LogPlayerDie()
	{
		TrackEvent(PlayerDieName, GetDefaultLevelArguments());
	}

	public void LogCampDestroyed()
	{
		TrackEvent(CampDestroyName, GetDefaultLevelArguments());
	}

	public void LogPlayerLevelup()
	{
		TrackEvent(PlayerLevelupName, GetDefaultPlayerArguments(), PlayerLevel);
	}

	public void LogTowerUpgraded(string towerId, int towerLevel)
	{
		var arguments = GetDefaultLevelArguments();
		arguments.Add("towerId", towerId);
		TrackEvent(TowerUpgradeName, arguments, towerLevel);
	}

	public void LogRewardedCoinsClick(int coinsAmount)
	{
		TrackEvent(AddMoneyButtonName, GetDefaultPlayerArguments(), coinsAmount);
	}

	public void LogRewardedCoinsDone(int coinsAmount)
	{
		TrackEvent(AddMoneyFinishedName, GetDefaultPlayerArguments(), coinsAmount);
	}

	public void LogPlayerUpgradePopupOpened()
	{
		TrackEvent(PlayerUpgradePopupButtonName, GetDefaultPlayerArguments());
	}

	public void LogPlayerUpgradeBought()
	{
		TrackEvent(UpgradeBuyName, GetDefaultPlayerArguments());
	}

	public void LogPlayerUpgradeRewardedBought()
	{
		TrackEvent(UpgradeAdName, GetDefaultPlayerArguments());
	}

	public void LogWeaponUpgradeBought(string weaponId)
	{
		var arguments = GetDefaultPlayerArguments();
		arguments.Add("weaponId", weaponId);
		TrackEvent(WeaponUpgradeName, arguments);
	}

	public void LogWeaponUpgradeRewardedBought(string weaponId)
	{
		var arguments = GetDefaultPlayerArguments();
		arguments.Add("weaponId", weaponId);
		TrackEvent(WeaponAdName, arguments);
	}

	/// <summary>
	/// Also tells the camp's listeners it was healed.
	/// </summary>
	public void LogCampHealed(int currentHp, int currentCampLevel)
	{
		var arguments = GetDefaultLevelArguments();
		arguments.Add("campLevel", currentCampLevel);
		TrackEvent(BaseHealName, arguments, currentHp);

		OnCampHealthUpgradeSignal.Dispatch();
	}

	/// <summary>
	/// Also tells the camp's listeners its level went up.
	/// </summary>
	public void LogCampUpgraded(int currentCampLevel)
	{
		TrackEvent(BaseUpgradeName, GetDefaultLevelArguments(), currentCampLevel);

		OnCampLevelUpgradeSignal?.Invoke();
	}

	/// <summary>
	/// The name is kept, overwriting the previous one, and the event goes to analytics as a design
	/// event. Arguments default to null and designEventParam to 0 when a caller omits them.
	/// </summary>
	private void TrackEvent(string name, Dictionary<string, object> arguments = null, float designEventParam = 0f)
	{
		lastLoggedEventName = name;

		GameAnalytics.NewDesignEvent(name, designEventParam, arguments);
	}

	/// <summary>
	/// The player arguments plus the current level's: level, map, hero, last wave, whether the camp
	/// was attacked, and the custom event totals. A new dictionary on each call.
	/// </summary>
	private Dictionary<string, object> GetDefaultLevelArguments()
	{
		var arguments = GetDefaultPlayerArguments();
		arguments.Add("level", Level);
		arguments.Add("map", Map);
		arguments.Add("hero", Hero);
		arguments.Add("lastWave", LastWave);
		arguments.Add("campAttacked", CampAttackedSoFar);

		foreach (var total in customEventTotals)
		{
			arguments.Add(total.Key.ToString().ToLowerInvariant(), total.Value);
		}

		return arguments;
	}

	/// <summary>
	/// A new dictionary is built on each call, so a caller can add keys without affecting other
	/// events. The values are read at call time: a level-5 player after 90 seconds gives
	/// playerLevel 5 and playTimeSeconds 90.
	/// </summary>
	private Dictionary<string, object> GetDefaultPlayerArguments()
	{
		return new Dictionary<string, object>
		{
			{
				"playerLevel",
				PlayerLevel
			},
			{
				"playTimeSeconds",
				PlayTimeSeconds
			}
		};
	}

	/// <summary>
	/// The number of waves started since the current level started; 0 before its first.
	/// </summary>
	private int GetLastWaveNumber()
	{
		return startedWavesCount;
	}

	private void CountStartedWave(float startDelay, int waveEnemiesCount)
	{
		startedWavesCount++;
	}
}
