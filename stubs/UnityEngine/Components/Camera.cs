// Stand-in for UnityEngine: Camera (Camera.main and a fixed perspective projection) and Screen (a fixed portrait size).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_FieldOfView = 60f;

        /// <summary>The first enabled Camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>Width over height, from the screen.</summary>
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Where a world point falls on the view: x and y from 0 (left, bottom) to 1 (right, top) inside the
        /// view, z its distance in front of the camera (negative behind it, where x and y come out mirrored).
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Math.Abs(local.z) < 1e-6f) local.z = local.z < 0f ? -1e-6f : 1e-6f;
            float x = local.x / (local.z * tan * aspect), y = local.y / (local.z * tan);
            return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, local.z);
        }
    }

    public static class Screen
    {
        /// <summary>The screen's width in pixels (a fixed portrait phone screen).</summary>
        public static int width => 1080;

        /// <summary>The screen's height in pixels.</summary>
        public static int height => 1920;
    }
}
