/*
 * Names prefabs by enum member, and each member's Description attribute holds its resource path.
 * Explicit values split the members into numbered blocks, so adding a member inside a block shifts
 * only the implicit values that follow it.
 */
using System.ComponentModel;

public enum Prefabs
{
    #region Hero

    /// <summary>
    /// Implicit numbering gives DefaultCanon 0, UpgradedCanon 1, TowerPoint 2,
    /// CampTowerPoint_Default 3 and CampTowerPoint_Tesla 4.
    /// </summary>
    [Description("Prefabs/DefaultCannon")] 
    DefaultCanon,

    [Description("Prefabs/UpgradedCannon")]
    UpgradedCanon,

    #endregion
    
    #region TowerPoint
    
    [Description("Prefabs/TowerPoint")]
    TowerPoint,
    
    [Description("Prefabs/CampTowerPoint_Default")]
    CampTowerPoint_Default,

    [Description("Prefabs/CampTowerPoint_Tesla")]
    CampTowerPoint_Tesla,

    #endregion

    #region Currency

    /// <summary>
    /// Numbering jumps to 20 here, so CurrencyGold is 21.
    /// </summary>
    [Description("Prefabs/CurrencyContainer")]
    CurrencyContainer = 20,
    [Description("Prefabs/CurrencyGold")]
    CurrencyGold,

    #endregion

    [Description("Prefabs/BorderObject")]
    BorderObject = 100,

    [Description("Prefabs/Fx/TowerUpgradeFx")]
    TowerUpgradeFx = 155,
    /// <summary>
    /// ExplosionFx is 156, PlayerLevelUpFx 157, FxEnemyInvisFx 158, FxPortal 159 and
    /// FloatingTextPrefab 160.
    /// </summary>
    [Description("Prefabs/Fx/ExplosionFx")]
    ExplosionFx,
    [Description("Prefabs/Fx/PlayerLevelUpFx")]
    PlayerLevelUpFx,
    [Description("Prefabs/Fx/EnemyInvisFx")]
    FxEnemyInvisFx,
    [Description("Prefabs/Fx/PortalFx")]
    FxPortal,
    [Description("Prefabs/UI/FloatingText")]
    FloatingTextPrefab,
    
    /// <summary>
    /// The explicit 1000 keeps this member well clear of the effects block, which ends at 160.
    /// </summary>
    [Description("Prefabs/UI/WeaponPanel")]
    WeaponPanel = 1000,
}
