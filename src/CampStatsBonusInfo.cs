using System;

/// <summary>
/// The bonuses on one camp stat, by the stat's name: from upgrades, temporary buffs and abilities.
/// </summary>
[Serializable]
public class CampStatsBonusInfo
{
    public string Stats_name;
    public float Upgrade_stats_value;
    public float Temp_buff_stats_value;
    public float Ability_stats_value;
}
