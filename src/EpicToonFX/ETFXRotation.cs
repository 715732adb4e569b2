/*
 * Spins the GameObject every frame by rotateVector degrees per second, in local or world axes.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {
        #region Variables
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector;
        public enum spaceEnum {Local, World}
        public spaceEnum rotateSpace = spaceEnum.World;

        // Use this for initialization
        void Start () {

        }

        // Update is called once per frame
        void Update ()
        {
            // Scaling by deltaTime keeps the speed independent of frame rate; Local uses Rotate's
            // default self space, and World passes Space.World.
            if (rotateSpace == spaceEnum.Local)
                transform.Rotate(rotateVector * Time.deltaTime);
            else
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
        }

        #endregion
    }
}
