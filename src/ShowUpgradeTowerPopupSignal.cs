using strange.extensions.signal.impl;

/// <summary>
/// Carries the tower point whose sell and upgrade popup opens.
/// </summary>
public class ShowUpgradeTowerPopupSignal : Signal<ITowerPoint>
{
}
