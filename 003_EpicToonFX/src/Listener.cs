using System;

/// <summary>
/// Pairs a callback with an int order; both are readonly once constructed.
/// </summary>
public class Listener
{
    public readonly Action action;
    public readonly int order;
}
