using MoreMountains.NiceVibrations;

/// <summary>
/// The haptic presets used for rumbles, by what causes them.
/// </summary>
public static class RumbleUtils
{
    public const HapticTypes RumbleBulletImpact = HapticTypes.LightImpact;
}
