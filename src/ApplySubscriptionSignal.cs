/*
 * A StrangeIoC signal with no arguments, so listeners receive only the dispatch.
 */
using strange.extensions.signal.impl;

public class ApplySubscriptionSignal : Signal
{
}
