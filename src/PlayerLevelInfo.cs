/*
 * Serializable data for one player level: a value for each stat type, plus the cost and the XP
 * needed for the next level.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerLevelInfo
{
    public List<PlayerStatInfo> StatInfos;
    public int NextLevelCost;
    public int NextLevelXp;
}

[Serializable]
public class PlayerStatInfo
{
    public PlayerStatsType Type;
    public float Value;
}

public enum PlayerStatsType
{
    HP,
    Speed,
    Recovery
}
