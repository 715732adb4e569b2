// Stand-in for UnityEngine: Rigidbody, keeping the state it is given (the physics here finds overlaps; it moves no body).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private bool m_UseGravity = true;
        [SerializeField] private float m_Drag;

        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public float drag { get => m_Drag; set => m_Drag = value; }

        /// <summary>The body's world position, which is its transform's.</summary>
        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }
    }
}
