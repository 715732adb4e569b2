using strange.extensions.signal.impl;

/// <summary>
/// A stage has ended (its win popup closed, or its lose screen left): the menu comes back for the
/// next play.
/// </summary>
public class ShowMenuScreenSignal : Signal
{
}
