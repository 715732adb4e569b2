// Stand-in for UnityEngine: Object (the null rule, names, Instantiate, Destroy, FindObjectsOfType).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;
        // Every object not yet destroyed, in creation order (scene objects, prefab assets, ScriptableObjects).
        internal static readonly List<Object> allObjects = new List<Object>();

        readonly int instanceId;
        string objectName = "";
        internal bool isDestroyed;
        internal bool destroyQueued;
        internal bool tearingDown;

        public Object()
        {
            instanceId = ++nextInstanceId;
            allObjects.Add(this);
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }

        public int GetInstanceID() => instanceId;

        public override int GetHashCode() => instanceId;

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && isDestroyed;
        }

        public override string ToString() => isDestroyed ? "null" : $"{name} ({GetType().FullName})";

        static bool IsAlive(Object o) => (object)o != null && !o.isDestroyed;

        public static implicit operator bool(Object exists) => IsAlive(exists);

        public static bool operator ==(Object x, Object y)
        {
            bool xAlive = IsAlive(x), yAlive = IsAlive(y);
            if (!xAlive && !yAlive) return true;
            if (!xAlive || !yAlive) return false;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        // --- Instantiate ---

        /// <summary>Clones the object (a GameObject's or component's whole hierarchy, or a ScriptableObject): serialised
        /// fields copied, references inside the clone remapped into it; Awake/OnEnable run at once.</summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)Instantiation.Clone(original, null, false, default, default, false);

        /// <summary>Clones under parent, keeping the original's local position, rotation and scale.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Instantiation.Clone(original, parent, true, default, default, false);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Instantiation.CloneAt(original, null, position, rotation);

        /// <summary>Clones under parent at the given world position and rotation.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Instantiation.CloneAt(original, parent, position, rotation);

        // --- Destroy ---

        /// <summary>Destroys at the end of the current frame (or after t seconds of scaled time).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            PlayerLoop.QueueDestroy(obj, t);
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys at once (OnDisable/OnDestroy run now).</summary>
        public static void DestroyImmediate(Object obj)
        {
            if (!IsAlive(obj)) return;
            obj.DestroyNow();
        }

        /// <summary>Runs the object's teardown (OnDisable/OnDestroy) and marks it destroyed.</summary>
        internal virtual void DestroyNow() => MarkDestroyed();

        internal void MarkDestroyed()
        {
            if (isDestroyed) return;
            isDestroyed = true;
            allObjects.Remove(this);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // --- Find ---

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in FindLoaded(typeof(T), false)) return (T)o;
            return null;
        }

        /// <summary>The loaded objects of a type whose objects are active in the hierarchy, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (Object o in FindLoaded(typeof(T), false)) result.Add((T)o);
            return result.ToArray();
        }

        /// <summary>As FindObjectsOfType&lt;T&gt;, for any type, interfaces included.</summary>
        public static Object[] FindObjectsOfType(Type type) => new List<Object>(FindLoaded(type, false)).ToArray();

        /// <summary>Loaded objects of a type: scene components and GameObjects (active ones unless told otherwise)
        /// and live ScriptableObjects; prefab assets are not loaded objects.</summary>
        internal static IEnumerable<Object> FindLoaded(Type type, bool includeInactive)
        {
            foreach (Object o in allObjects.ToArray())
            {
                if (o.isDestroyed || !type.IsInstanceOfType(o)) continue;
                GameObject go = o as GameObject ?? (o as Component)?.gameObject;
                if (go != null)
                {
                    if (go.isAsset) continue;
                    if (!includeInactive && !go.activeInHierarchy) continue;
                }
                yield return o;
            }
        }

        /// <summary>Every object of a type, assets and inactive objects included (Resources.FindObjectsOfTypeAll).</summary>
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (Object o in allObjects.ToArray())
                if (!o.isDestroyed && type.IsInstanceOfType(o)) yield return o;
        }
    }
}
