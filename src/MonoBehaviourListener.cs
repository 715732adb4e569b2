/*
 * Base component that records each listener it registers with EventsDispatcher, so OnDestroy can
 * unregister them all. Subclasses override AddListeners and call AddListener there; Awake runs it,
 * so an override of Awake must call the base. Each listener carries this component as its target,
 * which lets the dispatcher skip it once destroyed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Base class for subscribing and propagating MonoBehaviour auto-events
/// </summary>
public class MonoBehaviourListener : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Dispatch runs lower Order values first.
    /// </summary>
    public const int DefaultOrder = 1;

    protected List<Tuple<Events, Listener>> listeners = new List<Tuple<Events, Listener>>();
    protected List<Tuple<Events, ListenerWithData>> listenersWithData = new List<Tuple<Events, ListenerWithData>>();

    protected virtual void Awake()
    {
        AddListeners();
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
        RemoveListeners();
    }

    protected void AddListener(Events e, Action action, int order = DefaultOrder)
    {
        // The tuple keeps the event paired with the listener, so removal targets the same event
        // list.
        var l = new Tuple<Events, Listener>(e, new Listener(this, action, order));
        listeners.Add(l);
        EventsDispatcher.AddListener(l.Item1, l.Item2);
    }

    protected void AddListener(Events e, Action<object> actionWithData, int order = DefaultOrder)
    {
        var l = new Tuple<Events, ListenerWithData>(e, new ListenerWithData(this, actionWithData, order));
        listenersWithData.Add(l);
        EventsDispatcher.AddListener(l.Item1, l.Item2);
    }

    protected virtual void AddListeners()
    {
    }

    protected virtual void RemoveListeners()
    {
        // Each recorded pair is removed from its dispatcher list, then the local records are
        // cleared, so a second call does nothing.
        foreach (var l in listeners) EventsDispatcher.RemoveListener(l.Item1, l.Item2);
        foreach (var l in listenersWithData) EventsDispatcher.RemoveListener(l.Item1, l.Item2);
        listeners.Clear();
        listenersWithData.Clear();
    }
}
