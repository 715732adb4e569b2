using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments; listeners receive no target or amount.
/// </summary>
public class ReviveBaseSignal : Signal
{
}
