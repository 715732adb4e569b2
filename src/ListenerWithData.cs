/*
 * Holds a callback that takes one argument, together with an int order and its owning Unity
 * object.
 */
using System;

public class ListenerWithData
{
    public readonly UnityEngine.Object TargetUnityObject;
    /// <summary>
    /// The argument is typed object, so each callback has to cast it itself.
    /// </summary>
    public readonly Action<object> Action;
    public readonly int Order;

    public ListenerWithData(UnityEngine.Object targetUnityObject, Action<object> action, int order)
    {
        TargetUnityObject = targetUnityObject;
        Action = action;
        Order = order;
    }
}
