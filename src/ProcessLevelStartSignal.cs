using strange.extensions.signal.impl;

/// <summary>
/// Declares a StrangeIoC signal with no payload; listeners react to the dispatch alone.
/// </summary>
public class ProcessLevelStartSignal : Signal
{
}
