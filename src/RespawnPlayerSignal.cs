using strange.extensions.signal.impl;

/// <summary>
/// Declares a StrangeIoC signal with no payload; it carries no spawn position or state.
/// </summary>
public class RespawnPlayerSignal : Signal
{
}
