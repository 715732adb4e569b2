// Stand-in for UnityEngine: GameObject (components, tag, layer, activation, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform cachedTransform;
        bool selfActive = true;
        string objectTag = "Untagged";
        // A prefab asset made by the host: not in the scene, gets no messages.
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        // Objects made while the host builds a scene wait for the build to end before Awake/OnEnable.
        internal bool awaitingSceneLoad;

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = PlayerLoop.buildingPrefab;
            awaitingSceneLoad = PlayerLoop.buildingScene;
            bool rect = Array.Exists(components, c => typeof(RectTransform).IsAssignableFrom(c));
            cachedTransform = rect ? new RectTransform() : new Transform();
            cachedTransform.Attach(this);
            this.components.Add(cachedTransform);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        /// <summary>A GameObject around a given transform (clones: the caller marks it dormant until its fields are copied).</summary>
        internal GameObject(string name, Transform transform, bool asset)
        {
            this.name = name;
            isAsset = asset;
            cachedTransform = transform;
            cachedTransform.Attach(this);
            components.Add(cachedTransform);
        }

        public GameObject gameObject => this;

        public Transform transform => cachedTransform;

        public string tag
        {
            get { return objectTag; }
            // Any non-empty string is accepted here, and null or empty becomes "Untagged"; Unity
            // throws a UnityException for a tag not defined in the project.
            set { objectTag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) => objectTag == tag;

        /// <summary>
        /// Any int is kept here; Unity allows only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => selfActive;

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed) return false;
                Transform p = cachedTransform.parent;
                return selfActive && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>True when messages may run: a live scene object, not an asset nor one waiting for its scene.</summary>
        internal bool IsLive => !isDestroyed && !isAsset && !awaitingSceneLoad;

        public void SetActive(bool value)
        {
            // A destroyed object silently ignores the call here, unlike Unity, which throws a
            // MissingReferenceException.
            if (selfActive == value || isDestroyed) return;
            bool wasActive = activeInHierarchy;
            selfActive = value;
            bool nowActive = activeInHierarchy;
            if (wasActive == nowActive || !IsLive) return;
            if (nowActive) PlayerLoop.Activate(this);
            else PlayerLoop.Deactivate(this);
        }

        internal override void DestroyNow() => PlayerLoop.DestroyGameObject(this);

        // --- Components ---

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (isDestroyed) throw new MissingReferenceException("The GameObject has been destroyed.");
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                throw new ArgumentException($"AddComponent: {componentType} is not a concrete Component type.");
            if (typeof(RectTransform).IsAssignableFrom(componentType))
            {
                if (!(cachedTransform is RectTransform)) ReplaceTransform(new RectTransform());
                return cachedTransform;
            }
            if (typeof(Transform).IsAssignableFrom(componentType)) return cachedTransform;
            foreach (RequireComponent req in componentType.GetCustomAttributes<RequireComponent>(true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            Component c = PlayerLoop.Construct(componentType);
            c.Attach(this);
            components.Add(c);
            PlayerLoop.ComponentAdded(c);
            return c;
        }

        void ReplaceTransform(Transform replacement)
        {
            Transform old = cachedTransform;
            replacement.Attach(this);
            replacement.TakeOver(old);
            components[components.IndexOf(old)] = replacement;
            cachedTransform = replacement;
            old.MarkDestroyed();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.isDestroyed && c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.isDestroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public bool TryGetComponent(Type type, out Component component)
        {
            component = GetComponent(type);
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in components)
                if (!c.isDestroyed && c is T t) results.Add(t);
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in components)
                if (!c.isDestroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in Walk(includeInactive))
            {
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            foreach (GameObject go in Walk(includeInactive))
            {
                Component found = go.GetComponent(type);
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (GameObject go in Walk(includeInactive))
                foreach (Component c in go.components)
                    if (!c.isDestroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            foreach (GameObject go in Walk(includeInactive))
                foreach (Component c in go.components)
                    if (!c.isDestroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = cachedTransform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = cachedTransform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components)
                    if (!c.isDestroyed && c is T x) list.Add(x);
            }
            return list.ToArray();
        }

        /// <summary>This object and its descendants, depth first; inactive ones (and their subtrees) skipped unless asked.</summary>
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (isDestroyed || (!includeInactive && !activeInHierarchy)) yield break;
            var stack = new Stack<GameObject>();
            stack.Push(this);
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                List<Transform> children = go.cachedTransform.children;
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    GameObject child = children[i].gameObject;
                    if (child.isDestroyed || (!includeInactive && !child.selfActive)) continue;
                    stack.Push(child);
                }
            }
        }

        // --- Find ---

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in SceneRoots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (Object o in FindLoaded(typeof(GameObject), false))
                if (o.name == name) return (GameObject)o;
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// Any tag is searched here, so an undefined tag just gives null; Unity throws a
        /// UnityException when the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (Object o in FindLoaded(typeof(GameObject), false))
                if (((GameObject)o).objectTag == tag) return (GameObject)o;
            return null;
        }

        /// <summary>Root GameObjects of the scene (not assets), in creation order.</summary>
        internal static List<GameObject> SceneRoots()
        {
            var roots = new List<GameObject>();
            foreach (Object o in allObjects)
                if (o is GameObject go && !go.isDestroyed && !go.isAsset && go.cachedTransform.parent == null) roots.Add(go);
            return roots;
        }

        // --- SendMessage ---

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>Calls the named method (private included) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy || !IsLive) return; // messages are not sent to inactive objects
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.isDestroyed || !(c is MonoBehaviour mb)) continue;
                MethodInfo m = Messages.FindForArgument(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Messages.Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
