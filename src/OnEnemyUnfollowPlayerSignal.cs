using strange.extensions.signal.impl;

/// <summary>
/// Carries the enemy that stopped its chase or reached its point, so its attack can pass to another.
/// </summary>
public class OnEnemyUnfollowPlayerSignal : Signal<IEnemy>
{
}
