/*
 * Names shooting effects, each with a Description path under Prefabs/Fx/ShootFx. Values are
 * grouped by weapon in blocks that start at 0, 10, 20 and 30.
 */
using System.ComponentModel;

public enum ShootFxType
{
    #region PlayerWeapons
    
    /// <summary>
    /// This member is implicitly 0, one below CannonShootFx_1's explicit 1, so no two members share
    /// a value.
    /// </summary>
    [Description("Prefabs/Fx/ShootFx/PlayerShoot")]
    PlayerShootFx,
    
    #endregion
    #region Cannon

    [Description("Prefabs/Fx/ShootFx/CannonShootFx_1")]
    CannonShootFx_1 = 1,
    
    [Description("Prefabs/Fx/ShootFx/CannonShootFx_2")]
    CannonShootFx_2 = 2,
    
    #endregion
    
    #region Tesla

    [Description ("Prefabs/Fx/ShootFx/TeslaShootFx_0")]
    TeslaShootFx_0 = 10,

    #endregion
    
    #region Grenade

    [Description ("Prefabs/Fx/ShootFx/GrenadeShootFx_0")]
    GrenadeShootFx_0 = 20,
    
    #endregion
    
    #region Shotgun
    [Description("Prefabs/Fx/ShootFx/ShotgunShootFx_0")]
    ShotgunShootFx_0 = 30,
    
    #endregion
}
