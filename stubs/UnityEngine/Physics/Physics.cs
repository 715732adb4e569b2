// Stand-in for UnityEngine: Physics, plainly: raycasts and sphere overlaps against the colliders' shapes, and
// trigger messages from the overlaps found each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Trigger pairs overlapping after the last step, in the order they began.
        private static readonly List<(Collider a, Collider b)> s_Touching = new List<(Collider, Collider)>();

        private static bool InMask(Collider c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Cast(origin, direction, maxDistance, layerMask, out _);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);

        /// <summary>The nearest collider in the mask that the ray enters within maxDistance. As in Unity, a
        /// collider that the ray starts inside is not hit; triggers are hit.</summary>
        private static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            Collider best = null;
            float bestDistance = float.PositiveInfinity;
            foreach (Collider c in Collider.Live())
            {
                if (!InMask(c, layerMask)) continue;
                Shape shape = c.GetShape();
                if (shape == null || shape.Contains(origin)) continue;
                float t = shape.Raycast(origin, dir);
                if (t >= 0f && t <= maxDistance && t < bestDistance)
                {
                    bestDistance = t;
                    best = c;
                }
            }
            if (best == null) return false;
            hitInfo = new RaycastHit { m_Collider = best, distance = bestDistance, point = origin + dir * bestDistance };
            return true;
        }

        /// <summary>The colliders in the mask touching or inside the sphere (triggers included).</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            Shape sphere = Shape.Capsule(position, position, radius);
            var result = new List<Collider>();
            foreach (Collider c in Collider.Live())
            {
                if (!InMask(c, layerMask)) continue;
                Shape shape = c.GetShape();
                if (shape != null && Shape.Overlap(sphere, shape)) result.Add(c);
            }
            return result.ToArray();
        }

        /// <summary>
        /// One fixed step: finds the overlapping pairs of live colliders where at least one is a trigger and
        /// at least one has a Rigidbody (not the same one), and sends OnTriggerEnter for a new pair,
        /// OnTriggerStay for a lasting one and OnTriggerExit for one that stopped overlapping, to the
        /// MonoBehaviours of both objects (and of each side's Rigidbody object, when that is another object).
        /// A pair whose collider was disabled, deactivated or destroyed ends without OnTriggerExit, as in Unity.
        /// </summary>
        internal static void Simulate(float step)
        {
            var live = new List<Collider>(Collider.Live());
            var shapes = new Shape[live.Count];
            var bodies = new Rigidbody[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                shapes[i] = live[i].GetShape();
                bodies[i] = live[i].attachedRigidbody;
            }

            var now = new List<(Collider a, Collider b)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (!live[i].isTrigger && !live[j].isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && (object)bodies[i] == bodies[j]) continue;
                    if (shapes[i] == null || shapes[j] == null || !Shape.Overlap(shapes[i], shapes[j])) continue;
                    now.Add((live[i], live[j]));
                }
            }

            var liveSet = new HashSet<Collider>(live);
            var previous = new List<(Collider a, Collider b)>(s_Touching);
            var stayed = new List<(Collider a, Collider b)>();
            var exited = new List<(Collider a, Collider b)>();
            foreach ((Collider a, Collider b) pair in previous)
            {
                if (Contains(now, pair)) stayed.Add(pair);
                else if (liveSet.Contains(pair.a) && liveSet.Contains(pair.b)) exited.Add(pair);
            }
            var entered = new List<(Collider a, Collider b)>();
            foreach ((Collider a, Collider b) pair in now)
                if (!Contains(previous, pair)) entered.Add(pair);

            s_Touching.Clear();
            s_Touching.AddRange(stayed);
            s_Touching.AddRange(entered);

            foreach ((Collider a, Collider b) pair in exited) Send("OnTriggerExit", pair);
            foreach ((Collider a, Collider b) pair in entered) Send("OnTriggerEnter", pair);
            foreach ((Collider a, Collider b) pair in stayed) Send("OnTriggerStay", pair);
        }

        private static bool Contains(List<(Collider a, Collider b)> list, (Collider a, Collider b) pair)
        {
            foreach ((Collider a, Collider b) p in list)
                if (((object)p.a == pair.a && (object)p.b == pair.b) || ((object)p.a == pair.b && (object)p.b == pair.a))
                    return true;
            return false;
        }

        private static void Send(string message, (Collider a, Collider b) pair)
        {
            SendTo(pair.a, message, pair.b);
            SendTo(pair.b, message, pair.a);
        }

        private static void SendTo(Collider self, string message, Collider other)
        {
            if (self.isDestroyed || self.gameObject == null) return;
            GameObject go = self.gameObject;
            go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != go && !body.gameObject.isDestroyed)
                body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Host reset: forgets the trigger pairs.</summary>
        internal static void ResetState() => s_Touching.Clear();
    }
}
