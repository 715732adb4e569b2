/*
 * Routes events between components through two static registries per event: plain listeners and
 * listeners that take a data object, each reached only by its own Dispatch overload. Each add
 * re-sorts that event's list by Order, so dispatch runs lower Order first. Dispatch copies the
 * list before iterating, so listeners may add or remove listeners during a callback. Listeners
 * whose target object reads as null are skipped with a warning; the others run through SafeInvoke
 * with Debug.LogException as the error handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The class is responsible for sending and reacting to data between components
/// </summary>
public static class EventsDispatcher
{
    private static Dictionary<Events, List<Listener>> listeners = new Dictionary<Events, List<Listener>>();
    private static Dictionary<Events, List<ListenerWithData>> listenersWithData = new Dictionary<Events, List<ListenerWithData>>();

    public static void AddListener(Events e, Listener listener)
    {
        if (!listeners.ContainsKey(e)) listeners.Add(e, new List<Listener>());

        listeners[e].Add(listener);
        // List.Sort is not stable, so listeners with equal Order may not keep the order they were
        // added in.
        listeners[e].Sort((x, y) => x.Order.CompareTo(y.Order));
    }

    public static void AddListener(Events e, ListenerWithData listenerWithData)
    {
        if (!listenersWithData.ContainsKey(e)) listenersWithData.Add(e, new List<ListenerWithData>());

        listenersWithData[e].Add(listenerWithData);
        listenersWithData[e].Sort((x, y) => x.Order.CompareTo(y.Order));
    }

    public static void RemoveListener(Events e, Listener listener)
    {
        // Removing from an event that never had listeners does nothing.
        if (!listeners.ContainsKey(e)) return;

        listeners[e].Remove(listener);
    }

    public static void RemoveListener(Events e, ListenerWithData listenerWithData)
    {
        if (!listenersWithData.ContainsKey(e)) return;

        listenersWithData[e].Remove(listenerWithData);
    }

    public static void Dispatch(Events e)
    {
        if (!listeners.ContainsKey(e)) return;

        List<Listener> l;
        try
        {
            // Snapshot copy; a listener that is added or removed during this dispatch does not
            // change the current run.
            l = listeners[e].ToList();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError($"Exception while iterating over {e} action list: {ex.Message}");
            return;
        }

        foreach (Listener listener in l)
        {
            // When the target is a Unity object, Unity's == treats a destroyed one as null, so its
            // callback is skipped rather than run on a dead component.
            if (listener.TargetUnityObject == null)
            {
                UnityEngine.Debug.LogWarning($"{e} listener of type {listener.Action.Target.GetType()} has been destroyed but the listener has not been removed!");
                continue;
            }

            listener.Action.SafeInvoke(e, UnityEngine.Debug.LogException);
        }
    }

    public static void Dispatch(Events e, object data)
    {
        // Listeners registered without data are not reached by this overload, and the reverse
        // holds for the plain Dispatch.
        if (!listenersWithData.ContainsKey(e)) return;

        List<ListenerWithData> l;
        try
        {
            l = listenersWithData[e].ToList();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError($"Exception while iterating over {e} action list: {ex.Message}");
            return;
        }

        foreach (ListenerWithData listener in l)
        {
            if (listener.TargetUnityObject == null)
            {
                UnityEngine.Debug.LogWarning($"{e} listener of type {listener.Action.Target.GetType()} " +
                                             "has been destroyed but the listener has not been removed!");
                continue;
            }

            listener.Action.SafeInvoke(e, data, UnityEngine.Debug.LogException);
        }
    }
}
