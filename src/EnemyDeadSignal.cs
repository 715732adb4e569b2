using strange.extensions.signal.impl;

/// <summary>
/// Carries the enemy that died, so each listener can drop or count that one enemy.
/// </summary>
public class EnemyDeadSignal : Signal<IEnemy>
{
}
