// Stand-in for UnityEngine: the engine's message dispatch (Awake, Update, ... found by reflection, private included).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived instance method of that name taking paramCount parameters
        /// (a virtual override is found once, at its most derived declaration).</summary>
        public static MethodInfo Find(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length != paramCount) continue;
                    found = m;
                    break;
                }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        /// <summary>For SendMessage and Invoke-style calls: a one-parameter method that accepts the value, else a
        /// parameterless one.</summary>
        public static MethodInfo FindForArgument(Type type, string name, object value)
        {
            MethodInfo one = Find(type, name, 1);
            if (one != null)
            {
                Type p = one.GetParameters()[0].ParameterType;
                if (value == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(value)) return one;
            }
            return Find(type, name, 0);
        }

        /// <summary>Sends a message with no arguments; a method returning IEnumerator runs as a coroutine.</summary>
        public static void Send(Object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m != null) Invoke(target, m, null);
        }

        /// <summary>Sends a message with one argument (also to a parameterless method of that name).</summary>
        public static void Send(Object target, string name, object arg)
        {
            MethodInfo m = FindForArgument(target.GetType(), name, arg);
            if (m != null) Invoke(target, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        /// <summary>Invokes a message; exceptions are logged (as Unity does) and do not stop the loop.</summary>
        public static void Invoke(Object target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
