/*
 * Stores the current level in PlayerPrefs under one key, and a level never saved reads as 0.
 */
using UnityEngine;

public static class PlayerData
{
    private const string CurrentLevelKey = "CurrentLevel";

    public static int CurrentLevel
    {
        get => PlayerPrefs.GetInt(CurrentLevelKey);
        set => PlayerPrefs.SetInt(CurrentLevelKey, value);
    }
}
