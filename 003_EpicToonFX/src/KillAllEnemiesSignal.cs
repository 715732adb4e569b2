using strange.extensions.signal.impl;

/// <summary>
/// Parameterless signal; which enemies are affected is not passed along.
/// </summary>
public class KillAllEnemiesSignal : Signal
{
}
