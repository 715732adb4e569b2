// Stand-in for UnityEngine: Object.Instantiate's cloning (whole hierarchy, serialised fields, references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Instantiation
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object CloneAt(Object original, Transform parent, Vector3 position, Quaternion rotation) =>
            Clone(original, parent, true, position, rotation, false, true);

        internal static Object Clone(Object original, Transform parent, bool hasParent, Vector3 position, Quaternion rotation,
            bool worldSpace) => Clone(original, parent, hasParent, position, rotation, worldSpace, false);

        static Object Clone(Object original, Transform parent, bool hasParent, Vector3 position, Quaternion rotation,
            bool worldSpace, bool placed)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so) return CloneScriptable(so);
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            // Objects that are neither GameObjects, components nor ScriptableObjects (a material
            // or a mesh, say) throw here, whereas Unity's Instantiate clones those too.
            if (sourceRoot == null) throw new ArgumentException($"Instantiate: cannot clone {original.GetType().Name}.");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            GameObject root = CloneTree(sourceRoot, map, made);
            root.name = sourceRoot.name + "(Clone)";

            // Copy every component's fields once all clones exist, so references inside remap into the clone.
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component src && !(pair.Key is Transform && pair.Key.GetType() == typeof(Transform)))
                    CopyFields(src, pair.Value, map, src.GetType());

            Transform t = root.transform, srcT = sourceRoot.transform;
            if (placed)
            {
                if (hasParent && parent != null) t.SetParent(parent, false);
                t.position = position;
                t.rotation = rotation;
            }
            else if (hasParent && parent != null)
            {
                t.SetParent(parent, false);
                if (worldSpace)
                {
                    t.position = srcT.position;
                    t.rotation = srcT.rotation;
                }
            }
            else
            {
                t.localPosition = srcT.position;
                t.localRotation = srcT.rotation;
            }

            // Made inside a scene build: woken with the scene. Otherwise Awake/OnEnable run now.
            if (PlayerLoop.buildingScene) return map[original];
            foreach (GameObject g in made) g.awaitingSceneLoad = false;
            if (root.activeInHierarchy && root.IsLive) PlayerLoop.Activate(root);
            return map[original];
        }

        /// <summary>Makes the clone objects (dormant, not assets) with their transforms and fresh components.</summary>
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
        {
            Transform srcT = src.transform;
            var t = (Transform)PlayerLoop.Construct(srcT.GetType());
            var go = new GameObject(src.name, t, PlayerLoop.buildingPrefab) { tag = src.tag, layer = src.layer, awaitingSceneLoad = true };
            if (!src.activeSelf) go.SetActive(false);
            t.localPosition = srcT.localPosition;
            t.localRotation = srcT.localRotation;
            t.localScale = srcT.localScale;
            made.Add(go);
            map[src] = go;
            map[srcT] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.isDestroyed) continue;
                Component copy = PlayerLoop.Construct(c.GetType());
                copy.Attach(go);
                go.components.Add(copy);
                if (copy is MonoBehaviour mb)
                {
                    mb.enabled = ((MonoBehaviour)c).enabled;
                    PlayerLoop.Register(mb);
                }
                else if (copy is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                map[c] = copy;
            }
            foreach (Transform child in srcT.children)
            {
                if (child.gameObject.isDestroyed) continue;
                GameObject childCopy = CloneTree(child.gameObject, map, made);
                childCopy.transform.SetParent(t, false);
            }
            return go;
        }

        static ScriptableObject CloneScriptable(ScriptableObject so) =>
            PlayerLoop.CreateScriptableObject(so.GetType(), copy =>
            {
                copy.name = so.name + "(Clone)";
                CopyFields(so, copy, null, so.GetType());
            });

        /// <summary>Copies the serialised fields from src to dst, declared between type and the engine base classes.
        /// Engine stand-in components keep all their state; game classes keep Unity's serialised fields only.</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Type type)
        {
            foreach (FieldInfo f in SerialisedFields(type))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.GetValue(dst), f.FieldType, map, 0,
                    f.IsDefined(typeof(SerializeReference), false)));
        }

        static FieldInfo[] SerialisedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsDefined(typeof(CompilerGeneratedAttribute), false) && !f.IsDefined(typeof(SerializeField), false) && !engineType)
                        continue;
                    bool serialised = engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false) ||
                                      f.IsDefined(typeof(SerializeReference), false);
                    if (serialised && (engineType || IsSerialisableType(f.FieldType, f.IsDefined(typeof(SerializeReference), false))))
                        list.Add(f);
                }
            }
            cached = list.ToArray();
            fieldCache[type] = cached;
            return cached;
        }

        static bool IsCoreBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) ||
            t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(object);

        static bool IsSerialisableType(Type t, bool byReference)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Assembly == engine) return true;
            // Nested containers such as int[][] or List<List<int>> pass this check through the
            // recursion on the element type, so they count as serialisable and are deep-copied;
            // Unity does not serialise nested container types and leaves such fields to the field
            // initialiser.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerialisableType(t.GetElementType(), byReference);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerialisableType(t.GetGenericArguments()[0], byReference);
            if (byReference) return !t.IsValueType;
            if (t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>The value a clone's field gets: Object references remapped into the clone, serialisable
        /// plain classes, lists and arrays deep-copied, value types copied.</summary>
        static object CopyValue(object value, object initial, Type declared, Dictionary<Object, Object> map, int depth, bool byReference)
        {
            if (value is Object o)
            {
                if (map != null && map.TryGetValue(o, out Object mapped)) return mapped;
                return o;
            }
            // A UnityEvent field is never copied from the original, so persistent listeners set up
            // on the original are lost in the clone; Unity copies those persistent listeners on
            // Instantiate and drops only the ones added in code.
            Type type = value?.GetType() ?? declared;
            // UnityEvents: listeners added in code are not serialised; the new component keeps its own (empty) event.
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
                return initial ?? CreatePlain(declared);
            if (value == null)
            {
                // Unity's serialiser never leaves a serialisable plain class field null.
                if (!byReference && depth < MaxDepth && !declared.IsArray && !declared.IsAbstract && !declared.IsInterface &&
                    declared.IsClass && declared != typeof(string) && !typeof(Object).IsAssignableFrom(declared) &&
                    declared.Assembly != engine && IsSerialisableType(declared, false))
                    return CreatePlain(declared) ?? null;
                return null;
            }
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (depth >= MaxDepth) return null;
            if (value is Array array)
            {
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), null, element, map, depth + 1, byReference), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, null, element, map, depth + 1, byReference));
                return copy;
            }
            if (type.IsValueType && type.Assembly == engine) return value;
            // Not serialisable (dictionaries, sets, ...): the new component keeps what its initialiser made.
            if (!IsSerialisableType(type, byReference) && type.Assembly != engine) return initial;
            // Each value is copied on its own, so two [SerializeReference] fields that point at
            // one instance end up pointing at two separate copies, and a cycle is cut off at
            // MaxDepth; Unity keeps such shared references shared within the cloned object.
            object clone = type.IsValueType ? RuntimeHelpers.GetUninitializedObject(type) : CreatePlain(type);
            if (clone == null) return value;
            foreach (FieldInfo f in AllFields(type))
                f.SetValue(clone, CopyValue(f.GetValue(value), f.GetValue(clone), f.FieldType, map, depth + 1,
                    f.IsDefined(typeof(SerializeReference), false)));
            return clone;
        }

        /// <summary>Fields of a plain serialisable class: for game types Unity's rule, for engine types all.</summary>
        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false) ||
                                                          f.IsDefined(typeof(SerializeReference), false)))) continue;
                    yield return f;
                }
            }
        }

        /// <summary>Unity's serialiser leaves no serialised field of a game type null: events, lists, arrays,
        /// strings and serialisable plain classes get an empty value, as a new component or asset has.</summary>
        internal static object FillSerialised(object obj)
        {
            if (obj.GetType().Assembly == engine) return obj;
            foreach (FieldInfo f in SerialisedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null || f.IsDefined(typeof(SerializeReference), false)) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && (t.Assembly == engine ||
                         t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || IsSerialisableType(t, false)))
                    f.SetValue(obj, CreatePlain(t));
            }
            return obj;
        }

        static object CreatePlain(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }
    }
}
