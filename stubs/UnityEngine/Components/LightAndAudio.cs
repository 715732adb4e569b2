// Stand-in for UnityEngine: Light, AudioSource and AudioClip, keeping the values they are given (no light, no sound:
// a clip played is written to the log).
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

        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource: played " + clip.name);
    }

    public sealed class AudioClip : Object
    {
    }
}
