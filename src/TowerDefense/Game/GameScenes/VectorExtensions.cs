using UnityEngine;

namespace TowerDefense.Game.GameScenes
{
    public static class VectorExtensions
    {
        /// <summary>
        /// The same vector with its height replaced by y.
        /// </summary>
        public static Vector3 Y(this Vector3 vector, float y)
        {
            return new Vector3(vector.x, y, vector.z);
        }
    }
}
