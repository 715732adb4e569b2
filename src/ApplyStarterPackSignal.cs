/*
 * Declares a StrangeIoC signal with no payload, so listeners receive only the event.
 */
using strange.extensions.signal.impl;
using UnityEngine;

public class ApplyStarterPackSignal : Signal
{
}
