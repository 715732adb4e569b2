using strange.extensions.signal.impl;

/// <summary>
/// Declares a StrangeIoC signal with no arguments; it passes no attacker or target.
/// </summary>
public class StartAttackSignal : Signal
{
    
}
