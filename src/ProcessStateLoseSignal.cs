using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments; it passes no outcome data to listeners.
/// </summary>
public class ProcessStateLoseSignal : Signal
{
}
