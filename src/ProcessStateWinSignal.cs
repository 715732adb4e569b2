using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no payload; it passes no result data to listeners.
/// </summary>
public class ProcessStateWinSignal : Signal
{
    
}
