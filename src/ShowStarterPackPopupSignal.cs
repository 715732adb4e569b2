using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments; it passes no offer data to listeners.
/// </summary>
public class ShowStarterPackPopupSignal : Signal
{
}
