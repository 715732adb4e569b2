using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no payload; listeners get only the bare dispatch.
/// </summary>
public class ShowPausePopupSignal : Signal
{
}
