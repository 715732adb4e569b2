// Stand-in for UnityEngine: MonoBehaviour.Invoke/InvokeRepeating scheduling (scaled time).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string methodName;
            public MethodInfo method;
            public float dueTime;
            public float repeatRate;
            public int frame;
            public bool cancelled;
        }

        static readonly List<Entry> entries = new List<Entry>();

        public static void Reset() => entries.Clear();

        public static void Add(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            MethodInfo m = Messages.Find(owner.GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError($"Trying to Invoke method: {owner.GetType().Name}.{methodName} couldn't be called.");
                return;
            }
            entries.Add(new Entry
            {
                owner = owner, methodName = methodName, method = m,
                dueTime = Time.time + time, repeatRate = repeatRate, frame = Time.frameCount
            });
        }

        public static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in entries)
                if (e.owner == (object)owner && (methodName == null || e.methodName == methodName)) e.cancelled = true;
            entries.RemoveAll(e => e.cancelled);
        }

        public static bool IsInvoking(MonoBehaviour owner, string methodName) =>
            entries.Exists(e => !e.cancelled && e.owner == (object)owner && (methodName == null || e.methodName == methodName));

        /// <summary>Runs the invokes that are due (scaled time), not in the frame they were scheduled.</summary>
        public static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.isDestroyed) { e.cancelled = true; continue; }
                if (e.frame >= Time.frameCount || Time.time < e.dueTime) continue;
                if (e.repeatRate > 0f) e.dueTime += e.repeatRate;
                else e.cancelled = true;
                Messages.Invoke(e.owner, e.method, null);
            }
            entries.RemoveAll(e => e.cancelled);
        }
    }
}
