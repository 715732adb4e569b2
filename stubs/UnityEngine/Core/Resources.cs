// Stand-in for UnityEngine: Resources (Load from the assets the host registers, FindObjectsOfTypeAll).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static void Register(string path, Object asset) => assets[Normalise(path)] = asset;

        internal static void Clear() => assets.Clear();

        static string Normalise(string path) => path.Replace('\\', '/').Trim('/');

        /// <summary>The asset registered at path, or null when there is none.</summary>
        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || !assets.TryGetValue(Normalise(path), out Object asset) || !asset) return null;
            if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            // A prefab is loaded by one of its components' types too.
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return null;
        }

        /// <summary>Every object of the type, assets and inactive objects included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in Object.FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }
}
