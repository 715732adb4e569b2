using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments; the new value is not carried by it.
/// </summary>
public class PlayerXpUpdatedSignal : Signal
{
}
