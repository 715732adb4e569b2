/*
 * Lists bullet kinds, each tagged by a Description attribute holding a Prefabs/Bullets path
 * string, with values grouped by family in blocks from 50 to 100.
 */
using System.ComponentModel;

public enum BulletType
{
    [Description("Prefabs/Bullets/DefaultBullet")]
    DefaultBullet = 50,
    [Description("Prefabs/Bullets/CannonBullet_1")]
    CannonBullet_1 = 51,
    [Description("Prefabs/Bullets/CannonBullet_2")]
    CannonBullet_2 = 52,
    [Description("Prefabs/Bullets/CannonBullet_3")]
    CannonBullet_3 = 53,
    /// <summary>
    /// Tesla values start a new block at 60 instead of following 53, so values are not consecutive.
    /// </summary>
    [Description("Prefabs/Bullets/TeslaBullet_0")]
    TeslaBullet_0 = 60,
    [Description("Prefabs/Bullets/TeslaBullet_1")]
    TeslaBullet_1 = 61,
    [Description("Prefabs/Bullets/TeslaBullet_2")]
    TeslaBullet_2 = 62,
    [Description("Prefabs/Bullets/GrenadeBullet_0")]
    GrenadeBullet_0 = 70,
    [Description("Prefabs/Bullets/ShotgunBullet_0")]
    ShotgunBullet_0 = 80,
    [Description("Prefabs/Bullets/PlaneBomb_0")]
    PlaneBomb_0 = 90,
    [Description("Prefabs/Bullets/Rocket")]
    Rocket = 100,
}
