using strange.extensions.signal.impl;

/// <summary>
/// Carries the damage the player camp took from one hit.
/// </summary>
public class OnPlayerCampAttackedSignal : Signal<float>
{
}
