/*
 * A StrangeIoC signal with no payload, so it names no particular popup instance.
 */
using strange.extensions.signal.impl;

public class HideUpgradeCampPopupSignal : Signal
{
}
