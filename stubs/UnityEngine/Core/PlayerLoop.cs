// Stand-in for UnityEngine: the player loop (Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate, destroys).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        // Every MonoBehaviour not yet destroyed, in creation order (the order of Update calls).
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static float fixedAccumulator;

        internal static bool buildingScene;   // the host's scene builder is running
        internal static bool buildingPrefab;  // the host's prefab builder is running

        internal static void Reset()
        {
            behaviours.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            fixedAccumulator = 0f;
            buildingScene = buildingPrefab = false;
        }

        // --- Creation and activation ---

        internal static Component Construct(Type type) =>
            (Component)Instantiation.FillSerialised(Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null));

        /// <summary>Registers a component made by AddComponent and wakes it if its object is live and active.</summary>
        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (mb.gameObject.IsLive && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        /// <summary>Registers a MonoBehaviour without messages (clones, which wake once their fields are copied).</summary>
        internal static void Register(MonoBehaviour mb) => behaviours.Add(mb);

        /// <summary>Awake (once), then OnEnable if enabled; Start is queued for before the next Update.</summary>
        static void Wake(MonoBehaviour mb)
        {
            if (mb.isDestroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.isDestroyed && mb.gameObject.activeInHierarchy) CallOnEnable(mb);
        }

        static void CallOnEnable(MonoBehaviour mb)
        {
            mb.onEnableCalled = true;
            if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            Messages.Send(mb, "OnEnable");
        }

        static void CallOnDisable(MonoBehaviour mb)
        {
            mb.onEnableCalled = false;
            Messages.Send(mb, "OnDisable");
        }

        /// <summary>The object became active in the hierarchy: wake each of its (now active) objects, parent first.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in new List<GameObject>(go.Walk(false)))
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && g.activeInHierarchy && g.IsLive) Wake(mb);
        }

        /// <summary>The object became inactive in the hierarchy: OnDisable for each enabled behaviour, and its
        /// coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in SelfActiveTree(go))
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.isDestroyed) continue;
                    if (mb.onEnableCalled) CallOnDisable(mb);
                    Coroutines.StopAll(mb);
                }
        }

        /// <summary>The object and its descendants that are active by themselves, whatever their parents.</summary>
        static List<GameObject> SelfActiveTree(GameObject root)
        {
            var result = new List<GameObject>();
            var stack = new Stack<GameObject>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                result.Add(g);
                for (int i = g.transform.children.Count - 1; i >= 0; i--)
                {
                    GameObject child = g.transform.children[i].gameObject;
                    if (child.activeSelf && !child.isDestroyed) stack.Push(child);
                }
            }
            return result;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.gameObject.IsLive || !mb.gameObject.activeInHierarchy || !mb.awoken) return;
            if (mb.enabled && !mb.onEnableCalled) CallOnEnable(mb);
            else if (!mb.enabled && mb.onEnableCalled) CallOnDisable(mb);
        }

        /// <summary>Wakes the objects made during a scene build: Awake+OnEnable of each behaviour of each active object,
        /// objects in creation order.</summary>
        internal static void WakeDormant(List<GameObject> objects)
        {
            foreach (GameObject g in objects) g.awaitingSceneLoad = false;
            foreach (GameObject g in objects)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && g.IsLive && g.activeInHierarchy) Wake(mb);
        }

        internal static ScriptableObject CreateScriptableObject(Type type, Action<ScriptableObject> setup)
        {
            var so = (ScriptableObject)Instantiation.FillSerialised(Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null));
            setup?.Invoke(so);
            Messages.Send(so, "Awake");
            if (!so.isDestroyed) Messages.Send(so, "OnEnable");
            return so;
        }

        // --- Destruction ---

        internal static void QueueDestroy(Object target, float delay)
        {
            if (target.destroyQueued && delay <= 0f) return;
            if (delay <= 0f) target.destroyQueued = true;
            destroyQueue.Add((target, delay <= 0f ? float.NegativeInfinity : Time.time + delay));
        }

        /// <summary>Destroys a GameObject and its hierarchy: OnDisable of the enabled behaviours, then OnDestroy of the
        /// awoken ones, then each object becomes null.</summary>
        internal static void DestroyGameObject(GameObject go)
        {
            if (go.isDestroyed || go.tearingDown) return;
            List<GameObject> tree = new List<GameObject>(go.Walk(true));
            foreach (GameObject g in tree)
            {
                g.tearingDown = true;
                foreach (Component c in g.components) c.tearingDown = true;
            }
            if (go.activeInHierarchy && go.IsLive) Deactivate(go);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb, null);
                    if (mb.awoken && g.IsLive) Messages.Send(mb, "OnDestroy");
                }
            go.transform.Unlink();
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb) { behaviours.Remove(mb); pendingStart.Remove(mb); }
                    c.MarkDestroyed();
                }
                g.MarkDestroyed();
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.isDestroyed || c.tearingDown) return;
            if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            c.tearingDown = true;
            if (c is MonoBehaviour mb)
            {
                bool live = mb.gameObject.IsLive;
                if (mb.onEnableCalled && live) CallOnDisable(mb);
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                if (mb.awoken && live) Messages.Send(mb, "OnDestroy");
                behaviours.Remove(mb);
                pendingStart.Remove(mb);
            }
            c.gameObject.components.Remove(c);
            c.MarkDestroyed();
        }

        static void ProcessDestroys()
        {
            while (true)
            {
                int index = destroyQueue.FindIndex(d => d.time <= Time.time || d.target.isDestroyed);
                if (index < 0) return;
                Object target = destroyQueue[index].target;
                destroyQueue.RemoveAt(index);
                if (!target.isDestroyed) target.DestroyNow();
            }
        }

        /// <summary>Destroys every object at once (EngineHost.Reset): scene objects, then assets and ScriptableObjects.</summary>
        internal static void DestroyAll()
        {
            foreach (GameObject root in GameObject.SceneRoots()) root.DestroyNow();
            foreach (Object o in Object.allObjects.ToArray())
                if (o is GameObject g && g.transform.parent == null) g.DestroyNow();
            foreach (Object o in Object.allObjects.ToArray()) o.DestroyNow();
            Object.allObjects.Clear();
        }

        // --- The frame ---

        static void RunPendingStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.isDestroyed || mb.started) continue;
                    if (!mb.isActiveAndEnabled || !mb.gameObject.IsLive) continue; // queued again by its next OnEnable
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.isDestroyed || !mb.started || !mb.enabled || !mb.gameObject.IsLive || !mb.gameObject.activeInHierarchy) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 0);
                if (m != null) Messages.Invoke(mb, m, null);
            }
        }

        /// <summary>One frame of dt unscaled seconds, in Unity's order.</summary>
        internal static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            Input.NewFrame();

            RunPendingStarts();
            fixedAccumulator += Time.deltaTime;
            // Fixed steps keep running until the accumulator drains, with no cap on how many run
            // in one frame. Unity is unlike this stub: it limits a long frame through
            // Time.maximumDeltaTime. Here a frame with dt of 1 second, timeScale 1 and the default
            // fixedDeltaTime of 0.02 runs about 50 FixedUpdate and physics steps in a row.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                    Coroutines.RunFixed();
                }
                finally { Time.inFixedStep = false; }
                RunPendingStarts();
            }

            RunPendingStarts();
            CallAll("Update");
            Invokes.Run();
            Coroutines.RunUpdate();
            CallAll("LateUpdate");
            Coroutines.RunEndOfFrame();
            ProcessDestroys();
        }
    }
}
