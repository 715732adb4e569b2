/// <summary>
/// Weapon stats a BaseWeapon takes from its WeaponInfo, by id. length is not a stat: it is the
/// count, so loops run from 0 to length.
/// </summary>
public enum StatsTypeEnum
{
    Damage,
    Speed,
    Recovery,
    length
}
