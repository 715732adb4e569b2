using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no payload; it carries no wave index or result.
/// </summary>
public class WaveFinishedSignal : Signal
{
}
