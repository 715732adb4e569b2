using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// A StrangeIoC signal with no payload; listeners get only the bare dispatch.
/// </summary>
public class StartSignal : Signal
{
    
}
