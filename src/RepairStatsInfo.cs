using System;

/// <summary>
/// The price of a repair: (missing points + ValueAdditive) * ValueIncrement.
/// </summary>
[Serializable]
public class RepairStatsInfo
{
    public float ValueAdditive;
    public float ValueIncrement;
}
