using strange.extensions.signal.impl;

/// <summary>
/// Carries the captured state whose win effect plays.
/// </summary>
public class StartStateWinEffectSignal : Signal<IEnemyState>
{
}
