using System.Collections.Generic;
using System;

[Serializable]
public class WeaponLevelInfo
{
    public int UpradeToNextCost;
    public int UpgradeCost => UpradeToNextCost;
    public List<WeaponStatInfo> WeaponStats;
}

[Serializable]
public class WeaponStatInfo
{
    public WeaponStatType Type;
    /// <summary>
    /// The stat's name in the level tables, e.g. "damage", "fireRate" or "bulletAmount".
    /// </summary>
    public string Id;
    public float Value;
    public float CurrentValue => Value;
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
