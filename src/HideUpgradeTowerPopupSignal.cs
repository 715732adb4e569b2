/*
 * A StrangeIoC signal with no arguments, dispatched without a target; listeners decide what to act
 * on.
 */
using strange.extensions.signal.impl;

public class HideUpgradeTowerPopupSignal : Signal
{
}
