// Stand-in for Unity's UnityEngine.ParticleSystem: Play only records that it was started.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        internal bool m_bPlaying;

        public void Play()
        {
            m_bPlaying = true;
        }
    }
}
