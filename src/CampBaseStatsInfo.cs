using System;

/// <summary>
/// The base parts of one camp stat, by the stat's name.
/// </summary>
[Serializable]
public class CampBaseStatsInfo
{
    public string stats_name;
    public float fight_power;
    public float defense;
    public float health;
}
