// Stand-in for UnityEngine: Ray and RaycastHit.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this stub's RaycastHit.transform ignores any attached Rigidbody.
    /// </summary>
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        /// <summary>The direction is stored normalised.</summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin => m_Origin;
        public Vector3 direction => m_Direction;

        public override string ToString() => $"Origin: {m_Origin}, Dir: {m_Direction}";
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider => m_Collider;
        /// <summary>
        /// Gives the collider's transform; Unity gives an attached Rigidbody's transform first.
        /// </summary>
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }
}
