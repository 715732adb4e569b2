/*
 * A static slot that holds a single instance per service type `T`, where `Set` replaces it and
 * `Value` or `TryGetValue` read it. Until something is set, `Value` returns the default of `T`,
 * which is null for reference types.
 */
using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    public static class ServiceProvider<T> where T : IService
    {
        private static T m_value;
        public static T Value
        {
            get
            {
                // Routing through `TryGetValue` writes `m_value` back to itself and discards the
                // found flag.
                TryGetValue(out m_value);
                return m_value;
            }
        }

        public static void Set(T value)
        {
            m_value = value;
        }

        public static bool TryGetValue(out T value)
        {
            value = m_value;
            return m_value != null;
        }

    }
}
