/// <summary>
/// Origin of damage; IBullet exposes it as the settable SourceType, while the other members here
/// are read-only.
/// </summary>
public enum DamageSourceType
{
    Player,
    Tower,
    Enemy,
    Camp,
    PlayerProjectile
}
