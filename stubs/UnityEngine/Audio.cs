// Stand-in for Unity's UnityEngine.AudioSource and AudioClip: no sound is made; a source holds its
// clip, volume, pitch, loop flag and playing state.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip m_clip;
        float m_fVolume = 1f;
        float m_fPitch = 1f;
        bool m_bLoop;
        bool m_bPlaying;

        public AudioClip clip
        {
            get { return m_clip; }
            set { m_clip = value; }
        }

        public float volume
        {
            get { return m_fVolume; }
            set { m_fVolume = value; }
        }

        public float pitch
        {
            get { return m_fPitch; }
            set { m_fPitch = value; }
        }

        public bool loop
        {
            get { return m_bLoop; }
            set { m_bLoop = value; }
        }

        public bool isPlaying
        {
            get { return m_bPlaying; }
        }

        public void Play()
        {
            m_bPlaying = true;
        }

        public void Stop()
        {
            m_bPlaying = false;
        }
    }

    /// <summary>No sound data: a placeholder clip lasts 0 seconds.</summary>
    public class AudioClip : Object
    {
        public float length { get; }
    }
}
