using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The camp stats shown on the camp, one path per CampStatsType, in the enum's order; a stat's
/// position here is its index among the camp's stat views.
/// </summary>
public class DataPath
{
    public static List<DataPath> All { get; } = Enum.GetValues(typeof(CampStatsType))
        .Cast<CampStatsType>()
        .Select(type => new DataPath(type.ToString()))
        .ToList();

    public DataPath(string statsName)
    {
        StatsName = statsName;
    }

    public string StatsName { get; }
}
