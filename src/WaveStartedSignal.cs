using strange.extensions.signal.impl;

/// <summary>
/// Carries the delay before the wave's first enemy and the wave's enemy count.
/// </summary>
public class WaveStartedSignal : Signal<float, int>
{
}
