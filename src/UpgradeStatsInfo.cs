using System;

/// <summary>
/// An upgradable stat: its id in the saved upgrade levels, its value at level 0, and how much each
/// level adds, as a share of that value. MaxLevel is the last level it can reach.
/// </summary>
[Serializable]
public class UpgradeStatsInfo
{
    public int StatId;
    public float MinValue;
    public float StatValueMultiplier;
    public int MaxLevel;
}
