using System;

/// <summary>
/// How enemies react to the camp's defence: Physic lets the defence's downward cast find them,
/// and Knockback pushes a found enemy back by KnockbackDistance.
/// </summary>
[Serializable]
public class EnemyProperties
{
    public bool  Physic;
    public bool  Knockback;
    public float KnockbackDistance;
}
