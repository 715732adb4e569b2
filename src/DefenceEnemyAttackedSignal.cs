using strange.extensions.signal.impl;

/// <summary>
/// Carries the enemy that reached the camp; DefenceEnemyAttackedCommand pushes it back.
/// </summary>
public class DefenceEnemyAttackedSignal : Signal<IEnemy>
{
}
