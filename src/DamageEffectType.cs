/// <summary>
/// Extra effect a bullet applies with its EffectAmount and EffectDuration; None is the zero
/// default.
/// </summary>
public enum DamageEffectType
{
    None,
    Slowing,
    Burning,
    Knock,
    Custom,
    Stun
}
