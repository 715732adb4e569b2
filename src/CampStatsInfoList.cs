using System;
using System.Collections.Generic;

/// <summary>
/// The base parts of every camp stat, as the camp's data holds them.
/// </summary>
[Serializable]
public class CampStatsInfoList
{
    public List<CampBaseStatsInfo> s = new List<CampBaseStatsInfo>();
}
