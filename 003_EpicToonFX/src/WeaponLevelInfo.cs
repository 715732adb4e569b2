using System.Collections.Generic;
using System;

[Serializable]
public class WeaponLevelInfo
{
    public int UpradeToNextCost;
    public List<WeaponStatInfo> WeaponStats;
}

[Serializable]
public class WeaponStatInfo
{
    public WeaponStatType Type;
    public float Value;
}

/// <summary>
/// Stored as ints like other serialized enums, so new members belong at the end.
/// </summary>
public enum WeaponStatType
{
    Damage,
    ShootingRate,
    Distance
}
