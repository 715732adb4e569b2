using strange.extensions.signal.impl;

/// <summary>
/// Carries the XP to add; AddPlayerXpCommand receives the amount.
/// </summary>
public class AddPlayerXpSignal : Signal<float>
{
}
