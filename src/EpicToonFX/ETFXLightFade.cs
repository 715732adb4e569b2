/*
 * Fades the attached Light linearly from its starting intensity to zero over life seconds,
 * optionally destroying the GameObject once it is dark.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXLightFade : MonoBehaviour
    {
        #region Variables
        [Header ("Seconds to dim the light")]
        public float life = 1.0f;
        public bool killAfterLife = false;

        Light li;

        float initIntensity;

        #endregion

        // Use this for initialization
        void Start (){

            if (GetComponent<Light>()) {
                li = GetComponent<Light>();
                // Captured once so that each frame subtracts a fixed share of the start value,
                // which keeps the fade linear.
                initIntensity = li.intensity;
            }
            else
                Debug.LogWarning("ETFXLightFade requires a light component", gameObject);
        }

        // Update is called once per frame
        void Update (){

            if (li)
            {

                // Example: initIntensity 4, life 2 and deltaTime 0.5 remove 1 per frame, reaching
                // 0 after 2 seconds.
                li.intensity -= initIntensity * (Time.deltaTime / life);

                if (killAfterLife)
                    if (li.intensity <= 0)
                        Destroy(gameObject);
            }
        }
    }
}
