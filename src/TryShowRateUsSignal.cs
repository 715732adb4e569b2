using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no payload; whether anything is shown rests with listeners.
/// </summary>
public class TryShowRateUsSignal : Signal
{
    
}
