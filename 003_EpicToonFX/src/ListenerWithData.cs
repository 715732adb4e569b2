using System;

/// <summary>
/// Like Listener, but the callback takes an object payload that handlers must cast.
/// </summary>
public class ListenerWithData
{
    public readonly Action<object> actionWithData;
    public readonly int order;
}
