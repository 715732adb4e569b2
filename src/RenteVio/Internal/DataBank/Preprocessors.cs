/*
 * A process-wide registry of preprocessors keyed by arbitrary objects. Being a static generic
 * class, each element type `T` gets its own separate dictionary; for example, `Preprocessors<int>`
 * and `Preprocessors<float>` never share entries. Callers add and remove preprocessors per key and
 * should check `HasPreprocessor` before `GetPreprocessors`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenteVio.Internal.DataBank;

namespace RenteVio.Internal.DataBank
{
    public static class Preprocessors <T>
    {
        /// <summary>
        /// The dictionary stays null until the first successful add, and the query methods treat
        /// null as empty.
        /// </summary>
        static Dictionary<object, List<DataPreprocessor<T>>> values = null;

        public static void AddPreprocessor(object key, DataPreprocessor<T> preprocessor)
        {
            // A null preprocessor is ignored, so lists never contain null entries.
            if (preprocessor == null)
                return;

            if (values == null)
                values = new Dictionary<object, List<DataPreprocessor<T>>>();

            if (!values.ContainsKey(key))
                values.Add(key, new List<DataPreprocessor<T>>());

            // Duplicates are skipped, so adding the same preprocessor twice under one key stores
            // it once.
            if (!values[key].Contains(preprocessor))
                values[key].Add(preprocessor);

        }

        public static void RemovePreprocessor (object key, DataPreprocessor<T> preprocessor)
        {
            // Removing from an unknown key or an absent preprocessor is a no-op. An emptied list
            // stays in the dictionary.
            if (values != null 
                && values.ContainsKey(key) 
                && values[key].Contains(preprocessor))
                values[key].Remove(preprocessor);
        }

        public static bool HasPreprocessor (object key)
        {
            // A key whose list has been emptied by removals reports false.
            return values != null 
                && values.ContainsKey(key) 
                && values[key].Count > 0;
        }

        public static List<DataPreprocessor<T>> GetPreprocessors(object key)
        {
            // Throws if nothing was ever added or the key is unknown. It returns the stored list
            // itself, so changes by the caller alter the registry.
            return values[key];
        }

    }
}
