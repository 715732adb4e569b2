using System;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Typed access to the data stored under a key: writes pass through the preprocessors registered
    /// for that key (<see cref="Preprocessors{T}"/>) before <see cref="DataProvider{T}"/> stores them.
    /// </summary>
    public static class DataBank
    {
        /// <summary>
        /// Tries to fetch the value stored under <param name="key">key</param>; false when the key holds
        /// no value of type T.
        /// </summary>
        public static bool TryGetValue<T>(object key, out T value) => DataProvider<T>.TryGetValue(key, out value);

        /// <summary>
        /// Runs <param name="value">value</param> through each preprocessor of the key, in the order added,
        /// then stores what the last one returns.
        /// </summary>
        public static void SetValue<T>(object key, T value)
        {
            if (Preprocessors<T>.HasPreprocessor(key))
            {
                foreach (DataPreprocessor<T> preprocessor in Preprocessors<T>.GetPreprocessors(key))
                {
                    value = preprocessor.OnValueChange(value);
                }
            }

            DataProvider<T>.SetValue(key, value);
        }

        /// <see cref="DataProvider{T}.RegisterOnValueChange"/>
        public static void RegisterOnValueChange<T>(object key, Action<T> action) =>
            DataProvider<T>.RegisterOnValueChange(key, action);

        /// <see cref="DataProvider{T}.UnregisterOnValueChange"/>
        public static void UnregisterOnValueChange<T>(object key, Action<T> action) =>
            DataProvider<T>.UnregisterOnValueChange(key, action);
    }
}
