using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads, holds and saves the player's progress. The progress is one SaveInfo, kept as JSON in
/// SaveInfo.json under Application.persistentDataPath; it is read when the manager is created and
/// written by SaveData.
/// </summary>
public class DataManager
{
    private const string SaveFileName = "SaveInfo.json";

    [Inject]
    public PlayerOptions PlayerOptions { get; set; }

    [Inject]
    public RemoteConfigOptions RemoteConfigOptions { get; set; }

    public SaveInfo SaveInfo { get; private set; }

    /// <summary>
    /// True when the progress was read from a save file, false for a new player.
    /// </summary>
    public bool HasSavedData { get; private set; }

    public PlayerProgress PlayerData { get; private set; }
    public PlayerCampData PlayerCampDataObject { get; private set; }
    public HeroData HeroData { get; private set; }
    public DataContainer DataContainer { get; private set; }
    public GameData GameData => SaveInfo.GameData;

    public DataValue<string> CurrentEnemyStateKey { get; private set; }
    public DataValue<List<SavedStateInfo>> StateInfos { get; private set; }

    public List<WeaponInfo> WeaponInfos => PlayerOptions.Weapons;
    public List<SavedWeaponInfo> SavedWeaponInfos => SaveInfo.SavedWeaponInfos;

    /// <summary>
    /// The waves of each enemy stage, filled by StatesManager when it collects the stages.
    /// </summary>
    public Dictionary<IEnemyState, BarrackStateInfo> BarrackStatesInfo { get; } = new Dictionary<IEnemyState, BarrackStateInfo>();

    /// <summary>
    /// Seconds played since the progress was loaded or last saved.
    /// </summary>
    public int SessionSeconds => (int)(Time.realtimeSinceStartup - sessionStartTime);

    private static string SavePath => Path.Combine(Application.persistentDataPath, SaveFileName);

    private float sessionStartTime;

    /// <summary>
    /// Runs once, right after injection: reads the save and registers this manager for static
    /// access.
    /// </summary>
    [PostConstruct]
    public void LoadOnCreate()
    {
        PlayerData = new PlayerProgress(this);
        PlayerCampDataObject = new PlayerCampData(this);
        HeroData = new HeroData(this);
        DataContainer = new DataContainer(this);
        CurrentEnemyStateKey = new DataValue<string>(() => SaveInfo.CurrentStateId, value => SaveInfo.CurrentStateId = value);
        StateInfos = new DataValue<List<SavedStateInfo>>(() => SaveInfo.SavedStates, value => SaveInfo.SavedStates = value);

        Load();

        MetaSystems.DataManager = this;
        Services.Register<IDataHelpService>(new DataHelpService(this));
    }

    /// <summary>
    /// The saved progress of a stage; a stage seen for the first time gets a new entry.
    /// </summary>
    public SavedStateInfo GetStateInfo(string stateId)
    {
        var stateInfo = SaveInfo.SavedStates.Find(value => value.Id == stateId);
        if (stateInfo == null)
        {
            stateInfo = new SavedStateInfo { Id = stateId };
            SaveInfo.SavedStates.Add(stateInfo);
        }

        return stateInfo;
    }

    /// <summary>
    /// Writes the progress to the save file, adding the time played since the last save.
    /// </summary>
    public void SaveData()
    {
        SaveInfo.PlayTimeInSeconds += SessionSeconds;
        sessionStartTime = Time.realtimeSinceStartup;

        Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
        File.WriteAllText(SavePath, JsonMapper.ToJson(SaveInfo));
    }

    /// <summary>
    /// Deletes the save file and starts the progress again as for a new player.
    /// </summary>
    public void EraseData()
    {
        if (File.Exists(SavePath))
            File.Delete(SavePath);

        SaveInfo = CreateNewSave();
        HasSavedData = false;
        sessionStartTime = Time.realtimeSinceStartup;
    }

    private void Load()
    {
        sessionStartTime = Time.realtimeSinceStartup;
        HasSavedData = File.Exists(SavePath);

        if (!HasSavedData)
        {
            SaveInfo = CreateNewSave();
            return;
        }

        SaveInfo = JsonMapper.ToObject<SaveInfo>(File.ReadAllText(SavePath));
        FillMissingData(SaveInfo);
    }

    private SaveInfo CreateNewSave()
    {
        var save = new SaveInfo
        {
            FirstStartDate = DateTime.UtcNow,
            ShowAds = true,
            SkinsCount = 1,
            BaseSpeedMultiplier = 1f,
        };
        FillMissingData(save);

        // A new camp starts whole: its hit points are the camp's base value.
        save.CampHitPoints = StatsHelper.GetStatValueAtLevel(PlayerOptions.HpCampUpgradeStatsInfo, 0);

        return save;
    }

    /// <summary>
    /// Creates the lists and objects a save from an older version may lack.
    /// </summary>
    private void FillMissingData(SaveInfo save)
    {
        save.CampStatsInfos ??= new List<CurrentCampStatsInfo>();
        save.SavedTowerInfos ??= new List<SavedTowerInfo>();
        save.SavedStates ??= new List<SavedStateInfo>();
        save.SavedWeaponInfos ??= new List<SavedWeaponInfo>();
        save.HeroUpgradeData ??= new HeroUpgradeData();
        save.GameData ??= new GameData();
        save.GameData.adsData ??= new AdsData();
        save.GameData.adsData.adVisibility ??= new AdVisibility();
        // The break between rewarded ads is a remote setting, so the configured value wins over
        // the saved one.
        save.GameData.adsData.adVisibility.timeBetweenRewarded = RemoteConfigOptions.TimeBetweenRewarded;
        save.CampUpgrades ??= new List<CampUpgradeProceedData>();

        if (!save.CampUpgrades.Exists(value => value.StatType == CampUpgradeType.UPGRADE_CAMP_PROGRESS))
            save.CampUpgrades.Add(new CampUpgradeProceedData { StatType = CampUpgradeType.UPGRADE_CAMP_PROGRESS });
    }
}
