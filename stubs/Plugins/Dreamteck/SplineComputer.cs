// Stand-in for Dreamteck Splines (Dreamteck.Splines): a path through points as a scene sets them, plainly a
// polyline in world space, evaluated by travelled distance.
using System;
using UnityEngine;

namespace Dreamteck.Splines
{
    public class SplineComputer : MonoBehaviour
    {
        [SerializeField]
        private Vector3[] points = new Vector3[0];

        public double CalculateLength()
        {
            double length = 0;
            for (int i = 1; i < points.Length; i++)
            {
                length += Vector3.Distance(points[i - 1], points[i]);
            }
            return length;
        }

        /// <summary>The point at the given share (0 to 1) of the path's length.</summary>
        public Vector3 EvaluatePosition(double percent)
        {
            if (points.Length == 0)
            {
                return transform.position;
            }

            double remaining = Math.Clamp(percent, 0.0, 1.0) * CalculateLength();
            for (int i = 1; i < points.Length; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (remaining <= segment && segment > 0)
                {
                    return Vector3.Lerp(points[i - 1], points[i], (float)(remaining / segment));
                }
                remaining -= segment;
            }
            return points[points.Length - 1];
        }
    }
}
