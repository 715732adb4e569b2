/*
 * Shifts the attached AudioSource's pitch once, at start, by a random offset.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXPitchRandomizer : MonoBehaviour
    {    
        // Use this for initialization
        void Start ()
        {   
            if (GetComponent<AudioSource>())
            {
                AudioSource asource = GetComponent<AudioSource>();
                // The offset is added, not multiplied: pitch 1 with randomPercent 15 lands between
                // 0.85 and 1.15.
                asource.pitch += Random.Range(-randomPercent / 100, randomPercent / 100);
            }
        }

        #region Variables
        public float randomPercent = 15;
        #endregion

    }
}
