using System;

/// <summary>
/// Pairs a callback with an int order and the Unity object that owns it; all are readonly once
/// constructed.
/// </summary>
public class Listener
{
    public readonly UnityEngine.Object TargetUnityObject;
    public readonly Action Action;
    public readonly int Order;

    public Listener(UnityEngine.Object targetUnityObject, Action action, int order)
    {
        TargetUnityObject = targetUnityObject;
        Action = action;
        Order = order;
    }
}
