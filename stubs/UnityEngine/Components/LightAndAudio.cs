// Stand-in for UnityEngine: Light, AudioSource and AudioClip, keeping the values they are given (no light, no sound).
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        [SerializeField] private float m_Intensity = 1f;

        public float intensity
        {
            get => m_Intensity;
            set => m_Intensity = value;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private float m_Pitch = 1f;

        public float pitch
        {
            get => m_Pitch;
            set => m_Pitch = value;
        }

        /// <summary>The clip played last (no sound is made).</summary>
        public AudioClip lastPlayed { get; private set; }

        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public sealed class AudioClip : Object
    {
    }
}
