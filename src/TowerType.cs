/*
 * Names tower prefabs, and each Description holds the prefab's resource path. Cannon, tesla and
 * flame towers sit in blocks starting at 0, 10 and 20, and each block has a default tower followed
 * by three upgrades.
 */
using System.ComponentModel;

public enum TowerType
{
    #region Cannon

    [Description("Prefabs/Towers/Cannon/DefaultTower")]
    Default,

    /// <summary>
    /// Implicit numbering continues from Default, so Upgraded_1 to Upgraded_3 take the values 1 to
    /// 3.
    /// </summary>
    [Description("Prefabs/Towers/Cannon/UpgradedTower_1")]
    Upgraded_1,

    [Description("Prefabs/Towers/Cannon/UpgradedTower_2")]
    Upgraded_2,

    [Description("Prefabs/Towers/Cannon/UpgradedTower_3")]
    Upgraded_3,

    #endregion

    #region Tesla

    [Description("Prefabs/Towers/Tesla/DefaultTesla")]
    DefaultTesla = 10,

    /// <summary>
    /// This follows DefaultTesla, so Tesla_1 to Tesla_3 are 11 to 13; in the same way, the flame
    /// upgrades are 21 to 23.
    /// </summary>
    [Description("Prefabs/Towers/Tesla/Tesla_1")]
    Tesla_1,

    [Description("Prefabs/Towers/Tesla/Tesla_2")]
    Tesla_2,

    [Description("Prefabs/Towers/Tesla/Tesla_3")]
    Tesla_3,

    #endregion

    #region Flame

    [Description("Prefabs/Towers/Flame/DefaultFlameTower")]
    DefaultFlameTower = 20,

    [Description("Prefabs/Towers/Flame/FlameTower_1")]
    FlameTower_1,

    [Description("Prefabs/Towers/Flame/FlameTower_2")]
    FlameTower_2,

    [Description("Prefabs/Towers/Flame/FlameTower_3")]
    FlameTower_3,

    #endregion
}
