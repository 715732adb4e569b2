using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// A StrangeIoC signal with no payload; listeners get no touch data through it.
/// </summary>
public class OnTouchEndSignal : Signal
{
}
