using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Tracks the player's results per stage and per level: each stage won by killing its boss
/// counts a boss win for the stage and for its level. Kept as JSON in PlayerPrefs.
/// </summary>
public class PlayerProgressTracking
{
    private const string SaveKey = "PlayerProgressTracking";

    private static PlayerProgressTracking instance;

    public List<StateProgressData> states = new List<StateProgressData>();
    public List<LevelProgressData> levels = new List<LevelProgressData>();

    public static PlayerProgressTracking Instance => instance ??= Load();

    /// <summary>
    /// The stage's results, or null for a stage never won.
    /// </summary>
    public StateProgressData GetStateData(string stateName)
    {
        return states.Find(data => data.stateName == stateName);
    }

    /// <summary>
    /// The level's results, or null for a level never won.
    /// </summary>
    public LevelProgressData GetLevelData(int level)
    {
        return levels.Find(data => data.level == level);
    }

    public void AddBossWin(string stateName, int level)
    {
        var stateData = GetStateData(stateName);
        if (stateData == null)
            states.Add(stateData = new StateProgressData { stateName = stateName });
        stateData.bossWin++;

        var levelData = GetLevelData(level);
        if (levelData == null)
            levels.Add(levelData = new LevelProgressData { level = level });
        levelData.bossWin++;

        // The lists are written on their own: the static Instance would be serialised with the object.
        var saved = new Dictionary<string, object> { ["states"] = states, ["levels"] = levels };
        PlayerPrefs.SetString(SaveKey, JsonMapper.ToJson(saved));
        PlayerPrefs.Save();
    }

    private static PlayerProgressTracking Load()
    {
        string json = PlayerPrefs.GetString(SaveKey, string.Empty);
        return string.IsNullOrEmpty(json) ? new PlayerProgressTracking() : JsonMapper.ToObject<PlayerProgressTracking>(json);
    }
}
