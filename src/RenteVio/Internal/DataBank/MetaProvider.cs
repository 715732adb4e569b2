using System;
using System.Collections.Generic;
using System.Linq;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Data keyed by command-strings
    /// </summary>
    public static class MetaProvider
    {
        /// <summary>
        /// Forward index: key to its meta names and values.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _keysToMeta
            = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Reverse index from meta name to keys; kept in step by SetMetaValue.
        /// </summary>
        private static Dictionary<string, List<string>> _metaToKeys
            = new Dictionary<string, List<string>>();

        /// <summary>
        /// All of the keys that have, for every pair in <paramref name="metaAndValue"/>, meta with the key item1 and value item2.
        /// </summary>
        public static IEnumerable<string> KeysHavingMetaWithValue(List<Tuple<string, string>> metaAndValue)
        {
            // A key matches only if every pair matches; an empty list matches every key.
            return _keysToMeta.Keys.Where(key => metaAndValue.All(t =>
            {
                if (GetAllMetaForKey(key).TryGetValue(t.Item1, out string value))
                {
                    return value == t.Item2;
                }

                return false;
            }));
        }

        /// <summary>
        /// Whether we are tracking a key named... well, <param name="key">key</param>.
        /// </summary>
        public static bool HasKey(string key) => _keysToMeta.ContainsKey(key);

        /// <summary>
        /// All the keys that have meta with key: <param name="metaKeyName">metaKeyName</param> and value
        /// <param name="metaValue">metaValue</param>.
        /// </summary>
        public static IEnumerable<string> KeysHavingMetaWithValue(string metaKeyName, string metaValue)
        {
            // Meta values are compared by string equality, null included.
            return _keysToMeta.Keys
                .Where(key => _keysToMeta[key].ContainsKey(metaKeyName))
                .Where(key => _keysToMeta[key][metaKeyName] == metaValue);
        }

        /// <summary>
        /// All of the meta tagged on this key.
        /// </summary>
        public static Dictionary<string, string> GetAllMetaForKey(string key)
        {
            // Returns a copy, so changing it does not change the stored meta.
            return _keysToMeta.TryGetValue(key, out Dictionary<string, string> meta)
                ? new Dictionary<string, string>(meta)
                : new Dictionary<string, string>();
        }

        /// <summary>
        /// All the keys in <see cref="DataBank"/> with the meta key.
        /// </summary>
        public static IEnumerable<string> KeysHavingMeta(string metaKeyName)
        {
            // Returns the live list, so a later SetMetaValue can alter it during enumeration.
            return _metaToKeys.ContainsKey(metaKeyName)
                ? _metaToKeys[metaKeyName]
                : Enumerable.Empty<string>();
        }

        /// <summary>
        /// Gets the meta value with the key <param name="metaKeyName">metaKeyName</param> for the
        /// registered key named <param name="key">key</param>.
        /// </summary>
        public static string GetMetaValue(string key, string metaKeyName)
        {
            return _keysToMeta.TryGetValue(key, out Dictionary<string, string> meta) &&
                   meta.TryGetValue(metaKeyName, out string value)
                ? value
                : null;
        }

        /// <summary>
        /// Sets the meta value <param name="metaValue">metaValue</param> with the key <param name="metaKeyName">metaKeyName</param> for the
        /// registered key named <param name="key">key</param>.
        /// </summary>
        public static void SetMetaValue(string key, string metaKeyName, string metaValue)
        {
            if (!_keysToMeta.TryGetValue(key, out Dictionary<string, string> meta))
            {
                meta = new Dictionary<string, string>();
                _keysToMeta[key] = meta;
            }

            if (meta.ContainsKey(metaKeyName))
            {
                meta.Remove(metaKeyName);
                // Removing first keeps the key from appearing twice in the reverse list when the
                // value is overwritten.
                _metaToKeys[metaKeyName].Remove(key);
            }

            meta[metaKeyName] = metaValue;
            if (!_metaToKeys.TryGetValue(metaKeyName, out List<string> keyList))
            {
                keyList = new List<string>();
                _metaToKeys[metaKeyName] = keyList;
            }

            // After this, a key appears once per meta name it holds.
            keyList.Add(key);
        }
    }
}
