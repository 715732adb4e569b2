/*
 * Declares a StrangeIoC signal with no arguments; listeners get only the dispatch itself.
 */
using strange.extensions.signal.impl;

public class ForceWinLevelSignal : Signal
{
}
