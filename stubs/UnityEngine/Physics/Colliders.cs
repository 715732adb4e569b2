// Stand-in for UnityEngine: Collider and its sphere, box and capsule shapes, in world space with lossyScale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        // Every collider made, for the physics queries (destroyed ones are dropped as they are met).
        internal static readonly List<Collider> s_All = new List<Collider>();

        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;

        public Collider() => s_All.Add(this);

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public bool isTrigger
        {
            get => m_IsTrigger;
            set => m_IsTrigger = value;
        }

        /// <summary>The Rigidbody on this object or its nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody>(true) : null;

        /// <summary>Enabled, on a live scene object that is active in the hierarchy.</summary>
        internal bool IsLive => !isDestroyed && m_Enabled && gameObject != null && gameObject.IsLive && gameObject.activeInHierarchy;

        /// <summary>The world shape: a capsule (segment a-b, radius; a sphere when a == b) or a box.</summary>
        internal virtual Shape GetShape() => null;

        internal static IEnumerable<Collider> Live()
        {
            s_All.RemoveAll(c => c.isDestroyed);
            // The copy lets a collider be constructed, and so added to s_All, while a caller is
            // still walking the yielded colliders. Enumerating s_All itself would throw once the
            // list changed.
            foreach (Collider c in s_All.ToArray())
                if (c.IsLive) yield return c;
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private float m_Radius = 0.5f;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }

        internal override Shape GetShape()
        {
            Vector3 s = transform.lossyScale;
            float scale = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 c = transform.TransformPoint(m_Center);
            return Shape.Capsule(c, c, Math.Abs(m_Radius) * scale);
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal override Shape GetShape()
        {
            Vector3 s = transform.lossyScale;
            Quaternion r = transform.rotation;
            var half = new Vector3(Math.Abs(m_Size.x * s.x) * 0.5f, Math.Abs(m_Size.y * s.y) * 0.5f, Math.Abs(m_Size.z * s.z) * 0.5f);
            return Shape.Box(transform.TransformPoint(m_Center), r * Vector3.right, r * Vector3.up, r * Vector3.forward, half);
        }
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private float m_Radius = 0.5f;
        [SerializeField] private float m_Height = 2f;
        [SerializeField] private int m_Direction = 1;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        public float height { get => m_Height; set => m_Height = value; }
        /// <summary>The axis the capsule lies along: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get => m_Direction; set => m_Direction = value; }

        internal override Shape GetShape()
        {
            Vector3 s = transform.lossyScale;
            float sx = Math.Abs(s.x), sy = Math.Abs(s.y), sz = Math.Abs(s.z);
            Vector3 axis;
            float along, across;
            switch (m_Direction)
            {
                case 0: axis = Vector3.right; along = sx; across = Math.Max(sy, sz); break;
                case 2: axis = Vector3.forward; along = sz; across = Math.Max(sx, sy); break;
                default: axis = Vector3.up; along = sy; across = Math.Max(sx, sz); break;
            }
            float radius = Math.Abs(m_Radius) * across;
            float halfSegment = Math.Max(0f, Math.Abs(m_Height) * along * 0.5f - radius);
            Vector3 c = transform.TransformPoint(m_Center);
            Vector3 dir = (transform.rotation * axis) * halfSegment;
            return Shape.Capsule(c - dir, c + dir, radius);
        }
    }
}
