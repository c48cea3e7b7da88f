// Stand-in for Unity's UnityEngine.Animation and Animator. There are no animation clips: Play
// records the clip name and the animation counts as playing for the frame it was started in;
// Animator keeps its integer parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        string m_sClip;
        int m_iPlayFrame = -1;

        public bool Play(string animation)
        {
            m_sClip = animation;
            m_iPlayFrame = Time.frameCount;
            return true;
        }

        public bool isPlaying
        {
            get { return m_sClip != null && m_iPlayFrame == Time.frameCount; }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> m_integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            m_integers[name] = value;
        }
    }
}
