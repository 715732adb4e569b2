using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no payload; it names no particular camp to listeners.
/// </summary>
public class ShowUpgradeCampPopupSignal : Signal
{
}
