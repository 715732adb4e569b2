/*
 * Names weapon kinds, numbered 0 to 4 implicitly. Each Description holds the prefab path under
 * Prefabs/Weapons.
 */
using System.ComponentModel;

public enum WeaponType
{
    [Description("Prefabs/Weapons/Assault")]
    Assault,

    [Description("Prefabs/Weapons/GrenadeGun")]
    GrenadeGun,

    [Description("Prefabs/Weapons/Shotgun")]
    Shotgun,

    [Description("Prefabs/Weapons/Pistol")]
    Pistol,

    [Description("Prefabs/Weapons/MachineGun")]
    MachineGun,
}
