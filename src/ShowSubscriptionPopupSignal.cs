using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments; it passes no product data to listeners.
/// </summary>
public class ShowSubscriptionPopupSignal : Signal
{
}
