using System.Collections.Generic;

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

	private const string InnapButtonName = "inapp_button";

	private const string InnapBuyName = "inapp_buy";

	private const string SubscriptionBuyName = "subscription_buy";

	private const string StarterPackShownName = "starterpack_popup_show";

	private const string SubscriptionShownName = "subscription_popup_show";

	private string lastLoggedEventName;

	[Inject]
	public DataManager DataManager { get; set; }

	[Inject]
	public StatsHelper StatsHelper { get; set; }

	[Inject]
	public StatesManager StatesManager { get; set; }

	[Inject]
	public CurrencyManager CurrencyManager { get; set; }

	private int Level
	{
		get
		{
			return 0;
		}
	}

	private int LastWave => 0;

	/// <summary>
	/// Both values read DataManager.PlayerData on every access, so DataManager must be injected
	/// before player arguments are built.
	/// </summary>
	private int PlayerLevel => DataManager.PlayerData.CharacterLevel;

	private int PlayTimeSeconds => DataManager.PlayerData.PlayTimeInSeconds;

	public void LogLevelStart()
	{
	}

	public void LogLevelWin()
	{
	}

	public void LogLevelFail()
	{
	}

	public void LogAppQuit()
	{
	}

	public void LogInterStart()
	{
	}

	public void LogIAPBuy()
	{
	}

	public void LogSubscriptionBuy()
	{
	}

	public void LogStarterPackShown()
	{
	}

	public void LogSubscriptionShown()
	{
	}

	public void LogReviveButtonClick()
	{
	}

	public void LogReviveFinished()
	{
	}

	public void LogPlayerDie()
	{
	}

	public void LogCampDestroyed()
	{
	}

	public void LogPlayerLevelup()
	{
	}

	public void LogTowerUpgraded(string towerId, int towerLevel)
	{
	}

	public void LogRewardedCoinsClick(int coinsAmount)
	{
	}

	public void LogRewardedCoinsDone(int coinsAmount)
	{
	}

	public void LogPlayerUpgradePopupOpened()
	{
	}

	public void LogPlayerUpgradeBought()
	{
	}

	public void LogPlayerUpgradeRewardedBought()
	{
	}

	public void LogWeaponUpgradeBought(string weaponId)
	{
	}

	public void LogWeaponUpgradeRewardedBought(string weaponId)
	{
	}

	public void LogCampHealed(int currentHp, int currentCampLevel)
	{
	}

	public void LogCampUpgraded(int currentCampLevel)
	{
	}

	/// <summary>
	/// Only the name is kept, overwriting the previous one. Arguments default to null and
	/// designEventParam to 0 when a caller omits them.
	/// </summary>
	private void TrackEvent(string name, Dictionary<string, object> arguments = null, float designEventParam = 0f)
	{
		lastLoggedEventName = name;
	}

	/// <summary>
	/// This returns null, so any code that merges level arguments must handle a null dictionary.
	/// </summary>
	private Dictionary<string, object> GetDefaultLevelArguments()
	{
		return null;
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

	private int GetLastWaveNumber()
	{
		return 0;
	}
}
