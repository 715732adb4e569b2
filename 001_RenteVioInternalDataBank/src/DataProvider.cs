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
        }
        
        /// <see cref="RegisterOnValueChange(object, System.Action{T})"/>
        internal static void RegisterOnValueChange_NoDebug(object key, Action<T> action)
        {
            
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
        }

        private static bool IsNullAssignment(object key, T newValue)
        {
            // For example, with 5 stored, setting 0 for int removes the key; setting 0 when absent
            // stores 0.
            return bool.Equals(newValue, default) && TryGetValue(key, out T currentValue) &&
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
        }

        #endregion
    }
}
