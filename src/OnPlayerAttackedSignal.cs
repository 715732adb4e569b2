using strange.extensions.signal.impl;

/// <summary>
/// Carries the damage one enemy hit dealt to the player.
/// </summary>
public class OnPlayerAttackedSignal : Signal<float>
{
}
