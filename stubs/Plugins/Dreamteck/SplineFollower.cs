// Stand-in for Dreamteck Splines (Dreamteck.Splines): moves its object along its spline at followSpeed world units
// per second while follow is on, stopping at either end; result.percent is how far along it is.
using System;
using UnityEngine;

namespace Dreamteck.Splines
{
    [Serializable]
    public class SplineSample
    {
        public double percent;
    }

    public class SplineFollower : MonoBehaviour
    {
        public SplineComputer spline;
        public bool follow = true;
        public float followSpeed = 1f;

        public SplineSample result = new SplineSample();

        private void Update()
        {
            if (!follow || spline == null || followSpeed == 0f)
            {
                return;
            }

            double length = spline.CalculateLength();
            if (length <= 0)
            {
                return;
            }

            result.percent = Math.Clamp(result.percent + followSpeed * Time.deltaTime / length, 0.0, 1.0);
            transform.position = spline.EvaluatePosition(result.percent);
        }
    }
}
