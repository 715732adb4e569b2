using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Stores unregistered event handlers until a game object registers as a listener, at which point
    /// <see cref="Invoke(object, T)"/> will call all of these delegates.
    /// </summary>
    public static class EventProvider<T>
    {
        /// <summary>
        /// One table per T, keyed by name; a HashSet ignores adding the same delegate twice.
        /// </summary>
        private static Dictionary<object, HashSet<Action<T>>> events = new Dictionary<object, HashSet<Action<T>>>();

        /// <summary>
        /// Registers a callback <param name="action">action</param> function that is called on a call to <see cref="Invoke(object, T)"/> with the string
        /// reference <param name="name">name</param>.
        /// </summary>
        public static void RegisterEvent(object name, Action<T> action)
        {
            RegisterEvent_NoDebug(name, action);
        }
        
        /// <see cref="RegisterEvent(object, System.Action{T})"/> 
        internal static void RegisterEvent_NoDebug(object name, Action<T> action)
        {
            // Creates the set on first registration for a name.
            if (!events.TryGetValue(name, out HashSet<Action<T>> actions))
            {
                actions = new HashSet<Action<T>>();
                events[name] = actions;
            }

            actions.Add(action);
        }

        /// <summary>
        /// Unregisters a callback action <param name="action">action</param> function for the event referenced with <param name="name">name</param>. 
        /// </summary>
        public static void UnregisterEvent(object name, Action<T> action)
        {
            if(events != null)
            { 
                // Unregistering an unknown name leaves an empty set registered under it.
                if(!events.TryGetValue(name, out HashSet<Action<T>> actions))
                {
                    actions = new HashSet<Action<T>>();
                    events[name] = actions;
                }

                if(actions != null)
                {
                    actions.Remove(action);
                }
                else
                {
                    Debug.LogWarning($"WARNING: There was a unknown issue when unregistering this event {name}");
                }
            }
        }

        /// <summary>
        /// Calls all event callback actions registered to the string <param name="name">name</param> with a parameter of <param name="value">value</param>.
        /// </summary>
        public static void Invoke(object name, T value)
        {
            if(events.TryGetValue(name, out HashSet<Action<T>> actions))
            {
                // Set order is unspecified, so handlers must not depend on call order. A copy is walked,
                // so a handler may subscribe or unsubscribe.
                foreach (Action<T> action in new List<Action<T>>(actions))
                {
                    // A handler that throws stops the remaining handlers.
                    action.Invoke(value);
                }
            }

            // A typed invoke also reaches the raw listeners of the name (BaseScriptableEvent.OnRawInvoked).
            if (typeof(T) != typeof(object)) EventProvider<object>.Invoke(name, value);
        }
    }

    /// <summary>
    /// Stores unregistered event handlers until a game object registers as a listener, at which point
    /// <see cref="Invoke(object)"/> will call all of these delegates.
    /// </summary>
    public static class EventProvider
    {
        private static Dictionary<object, HashSet<Action>> events = new Dictionary<object, HashSet<Action>>();

        /// <summary>
        /// Resets the table at startup, which matters when domain reload is disabled in the editor.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
        private static void Initialise()
        {
            events = new Dictionary<object, HashSet<Action>>();
        }

        /// <see cref="EventProvider{T}.RegisterEvent(object, System.Action{T})"/> 
        public static void RegisterEvent(object name, Action action)
        {
            if (!events.TryGetValue(name, out HashSet<Action> actions))
            {
                actions = new HashSet<Action>();
                events[name] = actions;
            }

            actions.Add(action);
        }

        /// <see cref="EventProvider{T}.UnregisterEvent"/>
        public static void UnregisterEvent(object name, Action action)
        {
            // As with the typed version, an unknown name gets an empty set.
            if (!events.TryGetValue(name, out HashSet<Action> actions))
            {
                actions = new HashSet<Action>();
                events[name] = actions;
            }

            actions.Remove(action);
        }

        /// <see cref="EventProvider{T}.Invoke(object, T)"/>
        public static void Invoke(object name)
        {
            if(events.TryGetValue(name, out HashSet<Action> actions))
            {
                foreach (Action action in new List<Action>(actions))
                {
                    action.Invoke();
                }
            }
        }
    }
}
