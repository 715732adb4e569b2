using strange.extensions.signal.impl;

/// <summary>
/// A StrangeIoC signal with no arguments; listeners get only the bare dispatch.
/// </summary>
public class StartStateLoseEffectSignal : Signal
{
}
