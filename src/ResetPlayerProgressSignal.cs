using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments; it gives listeners no selection of what to reset.
/// </summary>
public class ResetPlayerProgressSignal : Signal
{
}
