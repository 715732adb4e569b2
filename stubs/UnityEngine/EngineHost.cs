// Stand-in for UnityEngine: the host's side of the engine (what the Unity editor/player does): load a scene built in
// code, make prefabs and assets, run frames, press buttons, set input and fields, send application messages, and
// print what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly HashSet<(Assembly, RuntimeInitializeLoadType)> hooksRun = new HashSet<(Assembly, RuntimeInitializeLoadType)>();
        static readonly Dictionary<string, int> sceneIndices = new Dictionary<string, int>();

        /// <summary>Unscaled seconds per frame (default 1/30 s).</summary>
        public static float FrameTime { get; set; } = 1f / 30f;

        /// <summary>Destroys every object and clears resources, hook state, Time, input and the loaded scene.</summary>
        public static void Reset()
        {
            PlayerLoop.buildingScene = PlayerLoop.buildingPrefab = false;
            PlayerLoop.DestroyAll();
            PlayerLoop.Reset();
            Coroutines.Reset();
            Invokes.Reset();
            Resources.Clear();
            hooksRun.Clear();
            sceneIndices.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.ResetState();
            LayerMask.ResetLayers();
            Physics.ResetState();
            Application.Reset();
            PlayerPrefs.Unload();
            FrameTime = 1f / 30f;
            Random.InitState(0); // a reset run repeats itself
        }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] static methods of an assembly for one stage.</summary>
        public static void RunInitializeHooks(Assembly asm, RuntimeInitializeLoadType when)
        {
            hooksRun.Add((asm, when));
            foreach (Type type in SafeTypes(asm))
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                    if (attr == null || attr.loadType != when || m.GetParameters().Length != 0 || m.ContainsGenericParameters) continue;
                    try { m.Invoke(null, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                }
        }

        static IEnumerable<Type> SafeTypes(Assembly asm)
        {
            try { return asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, t => t != null); }
        }

        static void RunHooksOnce(Assembly[] assemblies, RuntimeInitializeLoadType when)
        {
            foreach (Assembly asm in assemblies)
                if (!hooksRun.Contains((asm, when))) RunInitializeHooks(asm, when);
        }

        /// <summary>Loads a scene: the startup hooks not yet run (up to BeforeSplashScreen), then build() (its objects
        /// get no messages until it returns), the BeforeSceneLoad hooks, then Awake+OnEnable of each active object in creation order,
        /// SceneManager.sceneLoaded, then the AfterSceneLoad hooks. Objects of an earlier scene are destroyed first,
        /// except those kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(string name, Action build, params Assembly[] hookAssemblies)
        {
            hookAssemblies = hookAssemblies ?? Array.Empty<Assembly>();
            foreach (GameObject root in GameObject.SceneRoots())
                if (!root.dontDestroyOnLoad) root.DestroyNow();

            RunHooksOnce(hookAssemblies, RuntimeInitializeLoadType.SubsystemRegistration);
            RunHooksOnce(hookAssemblies, RuntimeInitializeLoadType.AfterAssembliesLoaded);
            RunHooksOnce(hookAssemblies, RuntimeInitializeLoadType.BeforeSplashScreen);

            PlayerLoop.buildingScene = true;
            try { build?.Invoke(); }
            finally { PlayerLoop.buildingScene = false; }
            // The scene's objects are loaded but not yet awake.
            RunHooksOnce(hookAssemblies, RuntimeInitializeLoadType.BeforeSceneLoad);

            var made = new List<GameObject>();
            foreach (Object o in Object.allObjects.ToArray())
                if (o is GameObject go && go.awaitingSceneLoad && !go.isDestroyed) made.Add(go);
            PlayerLoop.WakeDormant(made);

            if (!sceneIndices.TryGetValue(name, out int index)) sceneIndices[name] = index = sceneIndices.Count;
            SceneManager.SetLoaded(new Scene(name, index));
            RunHooksOnce(hookAssemblies, RuntimeInitializeLoadType.AfterSceneLoad);
        }

        /// <summary>Makes a prefab asset: not in the scene, gets no messages; Object.Instantiate makes live copies.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            bool was = PlayerLoop.buildingPrefab;
            PlayerLoop.buildingPrefab = true;
            try
            {
                var go = new GameObject(name);
                build?.Invoke(go);
                return go;
            }
            finally { PlayerLoop.buildingPrefab = was; }
        }

        /// <summary>Makes a ScriptableObject asset; setup runs before its Awake and OnEnable.</summary>
        public static T Asset<T>(string name, Action<T> setup) where T : ScriptableObject =>
            (T)PlayerLoop.CreateScriptableObject(typeof(T), so =>
            {
                so.name = name;
                setup?.Invoke((T)so);
            });

        /// <summary>Makes an asset loadable by Resources.Load(path).</summary>
        public static void RegisterResource(string path, Object asset) => Resources.Register(path, asset);

        /// <summary>Runs one frame of FrameTime unscaled seconds.</summary>
        public static void Frame() => RunFrame(FrameTime);

        /// <summary>Runs frames of FrameTime until the given unscaled seconds have passed (the last may be shorter).</summary>
        public static void Step(float seconds)
        {
            double remaining = seconds;
            while (remaining > 1e-5)
            {
                float dt = (float)Math.Min(FrameTime, remaining);
                RunFrame(dt);
                remaining -= dt;
            }
        }

        static void RunFrame(float dt)
        {
            PlayerLoop.Frame(dt);
        }

        /// <summary>Presses the first active-in-hierarchy Button on a GameObject of that name whose IsInteractable()
        /// holds, by invoking its onClick; false when there is none.</summary>
        public static bool Click(string gameObjectName)
        {
            foreach (Object o in Object.FindLoaded(typeof(Button), false))
            {
                var button = (Button)o;
                if (button.gameObject.name != gameObjectName || !button.isActiveAndEnabled || !button.IsInteractable()) continue;
                try { button.onClick.Invoke(); }
                catch (Exception e) { Debug.LogException(e); }
                return true;
            }
            return false;
        }

        /// <summary>Sets an instance field (private and inherited included; an auto-property's backing field too), as
        /// a scene file would; numbers are converted to the field's type.</summary>
        public static void SetField(object target, string field, object value)
        {
            FieldInfo f = FindField(target, field);
            Type ft = f.FieldType;
            if (value != null && !ft.IsInstanceOfType(value) && value is IConvertible && !ft.IsEnum)
                value = Convert.ChangeType(value, Nullable.GetUnderlyingType(ft) ?? ft, CultureInfo.InvariantCulture);
            else if (value != null && ft.IsEnum && !(value.GetType() == ft))
                value = Enum.ToObject(ft, value);
            f.SetValue(target, value);
        }

        public static T GetField<T>(object target, string field) => (T)FindField(target, field).GetValue(target);

        static FieldInfo FindField(object target, string field)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, flags) ?? t.GetField($"<{field}>k__BackingField", flags);
                if (f != null) return f;
            }
            throw new MissingFieldException(target.GetType().FullName, field);
        }

        /// <summary>Names a layer (for LayerMask.NameToLayer/GetMask).</summary>
        public static void SetLayer(int index, string name) => LayerMask.SetLayerName(index, name);

        public static void SetMouse(Vector2 position, bool pressed) => Input.SetMouseState(position, pressed);

        public static void SetTouches(params Touch[] touches) => Input.SetTouches(touches);

        /// <summary>Sends OnApplicationPause(paused) to every active object's MonoBehaviours; PlayerPrefs are saved
        /// on pause, as on a phone.</summary>
        public static void ApplicationPause(bool paused)
        {
            if (paused) PlayerPrefs.Save();
            SendToAll("OnApplicationPause", paused);
        }

        public static void ApplicationFocus(bool focus) => SendToAll("OnApplicationFocus", focus);

        /// <summary>Sends OnApplicationQuit to every active object's MonoBehaviours, then saves PlayerPrefs.</summary>
        public static void ApplicationQuit()
        {
            SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        static void SendToAll(string message, object arg)
        {
            foreach (Object o in Object.FindLoaded(typeof(MonoBehaviour), false))
            {
                if (o.isDestroyed) continue;
                if (arg == null) Messages.Send(o, message);
                else Messages.Send(o, message, arg);
            }
        }

        /// <summary>What the screen would show: the active hierarchy, indented, each object with its texts and the
        /// state of its UI (button interactable, slider value, image fill, canvas group alpha).</summary>
        public static string Describe()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in GameObject.SceneRoots())
                if (root.activeInHierarchy) Describe(root, 0, sb);
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.components)
            {
                if (c.isDestroyed) continue;
                if (c is Behaviour b && !b.enabled) continue;
                switch (c)
                {
                    case TMP_Text text:
                        sb.Append(" text=\"").Append(text.text).Append('"');
                        break;
                    case Button button:
                        sb.Append(button.IsInteractable() ? " [button]" : " [button, not interactable]");
                        break;
                    case Slider slider:
                        sb.Append(" slider=").Append(slider.value.ToString("0.###", CultureInfo.InvariantCulture));
                        break;
                    case Image image:
                        if (image.fillAmount < 1f) sb.Append(" fill=").Append(image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
                        break;
                    case CanvasGroup group:
                        sb.Append(" alpha=").Append(group.alpha.ToString("0.###", CultureInfo.InvariantCulture));
                        break;
                }
            }
            sb.Append('\n');
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf && !child.gameObject.isDestroyed) Describe(child.gameObject, depth + 1, sb);
        }
    }
}
