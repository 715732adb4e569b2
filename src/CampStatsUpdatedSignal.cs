/*
 * A StrangeIoC signal with no payload; any data it announces must be read elsewhere.
 */
using strange.extensions.signal.impl;

public class CampStatsUpdatedSignal : Signal
{
}
