using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// Declares a StrangeIoC signal with no arguments, so no touch position travels with it.
/// </summary>
public class OnTouchBeganSignal : Signal
{
    
}
