using System;
using System.Collections.Generic;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Data keyed by command-strings
    /// </summary>
    public static class DataProvider<T>
    {
        #region Private fields

        /// <summary>
        /// One table per T, so the same key can hold separate values for different types.
        /// </summary>
        private static Dictionary<object, T> values = new Dictionary<object, T>();

        /// <summary>
        /// Change subscribers per key; a HashSet ignores adding the same delegate twice.
        /// </summary>
        private static Dictionary<object, HashSet<Action<T>>> subscribers = new Dictionary<object, HashSet<Action<T>>>();

        #endregion

        #region Data Retrieval

        /// <summary>
        /// Gets the value stored at the key string <param name="key">key</param>.
        /// </summary>
        public static T GetValue(object key) => values[key];

        /// <summary>
        /// Registers a subscriber <param name="action">action</param> to listen to the updates of the value referenced by key
        /// <param name="key">key</param>.
        /// </summary>
        public static void RegisterOnValueChange(object key, Action<T> action)
        {
            RegisterOnValueChange_NoDebug(key, action);
        }
        
        /// <see cref="RegisterOnValueChange(object, System.Action{T})"/>
        internal static void RegisterOnValueChange_NoDebug(object key, Action<T> action)
        {
            if (!subscribers.TryGetValue(key, out HashSet<Action<T>> actions))
            {
                actions = new HashSet<Action<T>>();
                subscribers[key] = actions;
            }

            actions.Add(action);
        }

        /// <summary>
        /// Sets the value stored at the key <param name="key">key</param>.
        /// </summary>
        public static void SetValue(object key, T newValue)
        {
            // Storing default over a different existing value removes the key instead of keeping
            // default.
            if (IsNullAssignment(key, newValue))
            {
                // After removal, TryGetValue fails and typed reads through accessors throw.
                values.Remove(key);
            }
            else
            {
                values[key] = newValue;
            }

            // Subscribers hear the value as set, removal included; a copy is walked, so a handler may
            // subscribe or unsubscribe.
            if (subscribers.TryGetValue(key, out HashSet<Action<T>> actions))
            {
                foreach (Action<T> action in new List<Action<T>>(actions))
                {
                    action.Invoke(newValue);
                }
            }
        }

        private static bool IsNullAssignment(object key, T newValue)
        {
            // For example, with 5 stored, setting 0 for int removes the key; setting 0 when absent
            // stores 0.
            return Equals(newValue, default(T)) && TryGetValue(key, out T currentValue) &&
                   !Equals(currentValue, newValue);
        }

        /// <summary>
        /// Tries to fetch the raw value from the databank referenced by the key <param name="key">key</param>. Returns true if it succeeds.
        /// See <see cref="GetValue"/> for direct retrieval.
        /// </summary>
        public static bool TryGetValue(object key, out T value) => values.TryGetValue(key, out value);

        /// <summary>
        /// Unsubscribes a subscriber <param name="action">action</param> from listening to the updates of the value referenced by key
        /// <param name="key">key</param>.
        /// </summary>
        public static void UnregisterOnValueChange(object key, Action<T> action)
        {
            if (subscribers.TryGetValue(key, out HashSet<Action<T>> actions))
            {
                actions.Remove(action);
            }
        }

        #endregion
    }
}
