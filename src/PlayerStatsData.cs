using System.Collections.Generic;

/// <summary>
/// The player's stats in play: the bonuses on each camp stat.
/// </summary>
public class PlayerStatsData
{
    public List<CampStatsBonusInfo> CurrentCampStatsInfo { get; } = new List<CampStatsBonusInfo>();
}
