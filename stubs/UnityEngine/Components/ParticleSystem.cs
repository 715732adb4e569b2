// Stand-in for UnityEngine: ParticleSystem, keeping whether it plays (no particles are simulated).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;

        public bool isPlaying => m_Playing;

        public void Play() => Play(true);

        /// <summary>Plays this system and, with <paramref name="withChildren"/>, those below it.</summary>
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps.m_Playing = true;
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps.m_Playing = false;
        }

        public void Clear() => Clear(true);

        /// <summary>Removes the particles alive now (none are kept here); playing goes on.</summary>
        public void Clear(bool withChildren) { }

        private ParticleSystem[] Systems(bool withChildren) =>
            withChildren && gameObject != null ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
