using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// A StrangeIoC signal with no arguments, so dispatch passes no movement or position data.
/// </summary>
public class OnTouchMovedSignal : Signal
{
}
