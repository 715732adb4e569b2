// Stand-in for UnityEngine: the world-space collider shapes behind the physics queries (capsule/sphere and box).
using System;

namespace UnityEngine
{
    /// <summary>A capsule (segment A-B swept by Radius; a sphere when A == B) or an oriented box.</summary>
    internal sealed class Shape
    {
        internal bool IsBox;
        internal Vector3 A, B;
        internal float Radius;
        internal Vector3 Center;
        internal Vector3[] Axes;   // box: unit right, up, forward
        internal Vector3 Half;     // box: half extents along the axes

        internal static Shape Capsule(Vector3 a, Vector3 b, float radius) => new Shape { A = a, B = b, Radius = radius };

        internal static Shape Box(Vector3 center, Vector3 right, Vector3 up, Vector3 forward, Vector3 half) =>
            new Shape { IsBox = true, Center = center, Axes = new[] { right, up, forward }, Half = half };

        private static float H(Vector3 half, int i) => i == 0 ? half.x : i == 1 ? half.y : half.z;

        // --- distances ---

        internal static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float len2 = ab.sqrMagnitude;
            if (len2 < 1e-12f) return a;
            float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
            return a + ab * t;
        }

        private Vector3 ClosestOnBox(Vector3 p)
        {
            Vector3 d = p - Center, q = Center;
            for (int i = 0; i < 3; i++)
            {
                float h = H(Half, i);
                q += Axes[i] * Mathf.Clamp(Vector3.Dot(d, Axes[i]), -h, h);
            }
            return q;
        }

        private float PointBoxDistance(Vector3 p) => (p - ClosestOnBox(p)).magnitude;

        private static float SegmentSegmentDistance(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r);
            float s, t;
            if (a < 1e-12f && e < 1e-12f) return r.magnitude;
            if (a < 1e-12f)
            {
                s = 0f;
                t = Mathf.Clamp01(f / e);
            }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1e-12f)
                {
                    t = 0f;
                    s = Mathf.Clamp01(-c / a);
                }
                else
                {
                    float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
                    s = denom > 1e-12f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            return ((p1 + d1 * s) - (p2 + d2 * t)).magnitude;
        }

        /// <summary>Distance from a segment to the box: the distance to a convex set is convex along the
        /// segment, so a ternary search finds its minimum.</summary>
        private float SegmentBoxDistance(Vector3 a, Vector3 b)
        {
            if ((b - a).sqrMagnitude < 1e-12f) return PointBoxDistance(a);
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 60; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (PointBoxDistance(Vector3.LerpUnclamped(a, b, m1)) <= PointBoxDistance(Vector3.LerpUnclamped(a, b, m2))) hi = m2;
                else lo = m1;
            }
            return PointBoxDistance(Vector3.LerpUnclamped(a, b, (lo + hi) * 0.5f));
        }

        private static bool BoxesOverlap(Shape p, Shape q)
        {
            Vector3 t = q.Center - p.Center;
            var axes = new Vector3[15];
            int n = 0;
            for (int i = 0; i < 3; i++) axes[n++] = p.Axes[i];
            for (int i = 0; i < 3; i++) axes[n++] = q.Axes[i];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    axes[n++] = Vector3.Cross(p.Axes[i], q.Axes[j]);
            foreach (Vector3 axis in axes)
            {
                if (axis.sqrMagnitude < 1e-10f) continue; // parallel edges: covered by the face axes
                float rp = 0f, rq = 0f;
                for (int i = 0; i < 3; i++)
                {
                    rp += H(p.Half, i) * Math.Abs(Vector3.Dot(p.Axes[i], axis));
                    rq += H(q.Half, i) * Math.Abs(Vector3.Dot(q.Axes[i], axis));
                }
                if (Math.Abs(Vector3.Dot(t, axis)) > rp + rq) return false;
            }
            return true;
        }

        internal static bool Overlap(Shape p, Shape q)
        {
            if (p.IsBox && q.IsBox) return BoxesOverlap(p, q);
            if (p.IsBox) return p.SegmentBoxDistance(q.A, q.B) <= q.Radius;
            if (q.IsBox) return q.SegmentBoxDistance(p.A, p.B) <= p.Radius;
            return SegmentSegmentDistance(p.A, p.B, q.A, q.B) <= p.Radius + q.Radius;
        }

        internal bool Contains(Vector3 point)
        {
            if (IsBox) return PointBoxDistance(point) <= 0f;
            return (point - ClosestOnSegment(point, A, B)).sqrMagnitude <= Radius * Radius;
        }

        // --- rays (direction of unit length) ---

        /// <summary>The distance along the ray to where it enters the shape, or -1 when it misses.</summary>
        internal float Raycast(Vector3 origin, Vector3 dir)
        {
            if (IsBox) return RayBox(origin, dir);
            float best = -1f;
            Consider(ref best, RaySphere(origin, dir, A, Radius));
            Consider(ref best, RaySphere(origin, dir, B, Radius));
            Consider(ref best, RayCylinder(origin, dir));
            return best;
        }

        private static void Consider(ref float best, float t)
        {
            if (t >= 0f && (best < 0f || t < best)) best = t;
        }

        private static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r;
            float h = b * b - cc;
            if (h < 0f) return -1f;
            float t = -b - (float)Math.Sqrt(h);
            return t >= 0f ? t : -1f;
        }

        private float RayCylinder(Vector3 o, Vector3 d)
        {
            Vector3 ba = B - A, oa = o - A;
            float baba = ba.sqrMagnitude;
            if (baba < 1e-12f) return -1f;
            float bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(d, oa), oaoa = oa.sqrMagnitude;
            float qa = baba - bard * bard;
            if (qa < 1e-12f) return -1f; // along the axis: the end spheres decide
            float qb = baba * rdoa - baoa * bard, qc = baba * oaoa - baoa * baoa - Radius * Radius * baba;
            float h = qb * qb - qa * qc;
            if (h < 0f) return -1f;
            float t = (-qb - (float)Math.Sqrt(h)) / qa;
            float y = baoa + t * bard;
            return t >= 0f && y > 0f && y < baba ? t : -1f;
        }

        private float RayBox(Vector3 o, Vector3 d)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            Vector3 rel = o - Center;
            for (int i = 0; i < 3; i++)
            {
                float e = Vector3.Dot(rel, Axes[i]), f = Vector3.Dot(d, Axes[i]), h = H(Half, i);
                if (Math.Abs(f) < 1e-12f)
                {
                    if (e < -h || e > h) return -1f;
                    continue;
                }
                float t1 = (-h - e) / f, t2 = (h - e) / f;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return -1f;
            }
            // With the origin inside the box, each slab leaves tMin at 0, so this stub reports a
            // hit at distance 0. Unity's raycasts do not detect a collider that the ray starts
            // inside.
            return tMin;
        }
    }
}
