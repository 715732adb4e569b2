using strange.extensions.signal.impl;

/// <summary>
/// Declares a StrangeIoC signal with no payload; listeners get only the bare dispatch.
/// </summary>
public class ShowStateLosePopupSignal : Signal
{
}
