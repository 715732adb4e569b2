using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no payload; listeners must read the updated values elsewhere.
/// </summary>
public class PlayerStatsUpdatedSignal : Signal
{
}
