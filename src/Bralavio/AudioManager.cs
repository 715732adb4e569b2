using System.Collections.Generic;
using UnityEngine;

namespace Bralavio
{
    /// <summary>
    /// Plays the game's sound effects by name (AudioConstants) on its AudioSource. The scene holds
    /// one; the clips are set in the inspector, each found by its clip name.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        private static AudioManager instance;

        [SerializeField] private AudioSource sfxSource;
        [SerializeField] private List<AudioClip> sfxClips = new List<AudioClip>();

        private void Awake()
        {
            instance = this;
        }

        public static void PlaySfx(string sfxName)
        {
            if (instance == null)
            {
                Debug.LogWarning($"AudioManager: no AudioManager in the scene to play {sfxName}");
                return;
            }

            AudioClip clip = instance.sfxClips.Find(c => c != null && c.name == sfxName);
            if (clip == null)
            {
                Debug.LogWarning($"AudioManager: no clip named {sfxName}");
                return;
            }
            instance.sfxSource.PlayOneShot(clip);
        }
    }
}
