using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers stat queries from the player's options (level tables, upgrade stats) and the saved
/// progress in DataManager. Level tables are clamped: a level past the last entry reads the last.
/// </summary>
public class StatsHelper
{
    //FIELDS: ----------------------------------------------------------------------------------------------------------
    // Injected
    [Inject] public IGameModel GameModel { get; set; }
    [Inject] public PlayerOptions PlayerOptions { get; set; }
    [Inject] public DataManager DataManager { get; set; }

    /// <summary>
    /// Where texts above the hero's head appear.
    /// </summary>
    public Transform PlayerHead => PlayerOptions.PlayerHead;

    public Camera MainCamera => Camera.main;

    [PostConstruct]
    public void Init()
    {
        ReferenceRepository.Init(PlayerOptions);
        CriteriaRepository.Init(PlayerOptions);
    }

    /// <summary>
    /// The value of an upgrade stat at a level: MinValue at level 0, plus MinValue *
    /// StatValueMultiplier for each level. Example: MinValue 100, multiplier 0.1, level 3 gives 130.
    /// </summary>
    public static float GetStatValueAtLevel(UpgradeStatsInfo info, int level)
    {
        return info.MinValue + level * info.StatValueMultiplier * info.MinValue;
    }

    public float GetCurrentStatValue(UpgradeStatsInfo info)
    {
        return GetStatValueAtLevel(info, GetUpgradeLevel(info));
    }

    public bool CheckIsMaxLevelHasBeenReached(UpgradeStatsInfo info)
    {
        return GetUpgradeLevel(info) >= info.MaxLevel;
    }

    /// <summary>
    /// Sums the base parts of a stat with its upgrade, temporary and ability bonuses. range is
    /// "min,max"; when max is not above min the result is not clamped.
    /// </summary>
    public float GetStatsValue(float fightPower, float defense, float health, string range,
        float upgradeValue, float tempBuffValue, float abilityValue)
    {
        float value = fightPower + defense + health + upgradeValue + tempBuffValue + abilityValue;

        var bounds = range.Split(',');
        float min = float.Parse(bounds[0], System.Globalization.CultureInfo.InvariantCulture);
        float max = float.Parse(bounds[1], System.Globalization.CultureInfo.InvariantCulture);

        return max > min ? System.Math.Clamp(value, min, max) : value;
    }

    /// <summary>
    /// The coins spent on the player levels reached so far.
    /// </summary>
    public int GetTotalGoldUnlocked()
    {
        int total = 0;
        int level = DataManager.PlayerData.CharacterLevel;
        for (int i = 0; i < level && i < PlayerOptions.PlayerLevelInfos.Count; i++)
            total += PlayerOptions.PlayerLevelInfos[i].NextLevelCost;

        return total;
    }

    public float GetMaxSpeedValue(int level) => GetPlayerStatAtLevel(PlayerStatsType.Speed, level);

    public float GetRecoverySpeedValue(int level) => GetPlayerStatAtLevel(PlayerStatsType.Recovery, level);

    public float GetHitpointsValue(int level) => GetPlayerStatAtLevel(PlayerStatsType.HP, level);

    public bool IsWeaponUnlocked(string id)
    {
        var weapon = PlayerOptions.Weapons.Find(value => value.Id == id);
        return (weapon != null && weapon.isUnlocked) || DataManager.SavedWeaponInfos.Exists(value => value.Id == id);
    }

    public int GetSavedWeaponLevel(string id)
    {
        var savedWeapon = DataManager.SavedWeaponInfos.Find(value => value.Id == id);
        return savedWeapon?.Level ?? 0;
    }

    /// <summary>
    /// The experience a player needs to leave the given level.
    /// </summary>
    public float GetLevelTargetXpValue(int level)
    {
        return PlayerLevelAt(level).NextLevelXp;
    }

    /// <summary>
    /// The experience at which the current level began; 0 on the first level.
    /// </summary>
    public float GetPreviousLevelXpValue()
    {
        int xpLevel = GetCurrentPlayerXpLevel();
        return xpLevel == 0 ? 0f : GetLevelTargetXpValue(xpLevel - 1);
    }

    public float GetNextPlayerUpgradingStageXpValue()
    {
        return GetLevelTargetXpValue(DataManager.PlayerData.CharacterLevel);
    }

    public float GetNextPlayerLevelXpValue()
    {
        return GetLevelTargetXpValue(GetCurrentPlayerXpLevel());
    }

    /// <summary>
    /// The number of levels whose experience target the player has reached.
    /// </summary>
    public int GetCurrentPlayerXpLevel()
    {
        float xp = DataManager.SaveInfo.PlayerXp;
        int level = 0;
        while (level < PlayerOptions.PlayerLevelInfos.Count - 1 && xp >= PlayerOptions.PlayerLevelInfos[level].NextLevelXp)
            level++;

        return level;
    }

    public float GetCurrentPlayerStatValue(PlayerStatsType type)
    {
        return GetPlayerStatAtLevel(type, DataManager.PlayerData.CharacterLevel);
    }

    /// <summary>
    /// The stat's value after the next level upgrade.
    /// </summary>
    public float GetCurrentPlayerUpgradedValue(PlayerStatsType type)
    {
        return GetPlayerStatAtLevel(type, DataManager.PlayerData.CharacterLevel + 1);
    }

    public int GetCurrentPlayerLevelUpgradeCost()
    {
        return PlayerLevelAt(DataManager.PlayerData.CharacterLevel).NextLevelCost;
    }

    public bool IsPlayerLevelMax()
    {
        return DataManager.PlayerData.CharacterLevel >= PlayerOptions.PlayerLevelInfos.Count - 1;
    }

    public float GetCurrentCampStatValue(CampStatsType type)
    {
        return ValueAtLevel(GetCampStages(type).Values, GetCampStage(type));
    }

    public float GetCampStatValueAtStage(CampStatsType type, int stage)
    {
        return ValueAtLevel(GetCampStages(type).Values, stage);
    }

    /// <summary>
    /// Sets the camp's upgrade bonuses in play (GameModel.PlayerData.CurrentCampStatsInfo), by stat
    /// name, to each stat's value at its saved stage.
    /// </summary>
    public void UpdateCurrentCampStatsInfo()
    {
        var bonuses = GameModel.PlayerData.CurrentCampStatsInfo;
        foreach (var stages in PlayerOptions.CampStatsUpgradingStages)
        {
            var bonus = bonuses.Find(value => value.Stats_name == stages.Type.ToString());
            if (bonus == null)
                bonuses.Add(bonus = new CampStatsBonusInfo { Stats_name = stages.Type.ToString() });
            bonus.Upgrade_stats_value = GetCurrentCampStatValue(stages.Type);
        }
    }

    public int GetCurrentCampStatUpgradeCost(CampStatsType type)
    {
        var costs = GetCampStages(type).Costs;
        return costs[System.Math.Clamp(GetCampStage(type), 0, costs.Count - 1)];
    }

    public bool IsCampStatUpgradedToMax(CampStatsType type)
    {
        return GetCampStage(type) >= GetCampStages(type).Values.Count - 1;
    }

    private int GetUpgradeLevel(UpgradeStatsInfo info)
    {
        return Services.GetService<IDataHelpService>().GetCurrentUpgradeValue(info.StatId);
    }

    private float GetPlayerStatAtLevel(PlayerStatsType type, int level)
    {
        return PlayerLevelAt(level).StatInfos.Find(value => value.Type == type).Value;
    }

    private PlayerLevelInfo PlayerLevelAt(int level)
    {
        var levels = PlayerOptions.PlayerLevelInfos;
        return levels[System.Math.Clamp(level, 0, levels.Count - 1)];
    }

    private CampStatsUpgradingStages GetCampStages(CampStatsType type)
    {
        return PlayerOptions.CampStatsUpgradingStages.Find(value => value.Type == type);
    }

    public int GetCampStage(CampStatsType type)
    {
        var statsInfo = DataManager.SaveInfo.CampStatsInfos.Find(value => value.Type == type);
        return statsInfo?.StageNum ?? 0;
    }

    private static float ValueAtLevel(List<float> values, int level)
    {
        return values[System.Math.Clamp(level, 0, values.Count - 1)];
    }
}
