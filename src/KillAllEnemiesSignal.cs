using strange.extensions.signal.impl;

/// <summary>
/// Carries who asked for the kill; which enemies are affected is up to each enemy's mediator.
/// </summary>
public class KillAllEnemiesSignal : Signal<KillAllEnemiesSignal.Origin>
{
	public enum Origin
	{
		Debug,
		Revive
	}
}
