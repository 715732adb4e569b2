using strange.extensions.signal.impl;

/// <summary>
/// Carries the captured state whose win popup opens.
/// </summary>
public class ShowStateWinPopupSignal : Signal<IEnemyState>
{
}
