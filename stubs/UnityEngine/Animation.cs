// Stand-in for Unity's UnityEngine.Animation, AnimationClip, AnimationEvent and Animator. A clip
// has no curves, only its events: it is blank, so played in one frame it ends in the next (the
// engine's animation step, after Update), and then its events are sent to the object, as Unity
// sends a clip's events that lie at its end. The default clip plays by itself when the object
// becomes active (playAutomatically); an object made inactive stops its animation. Animator keeps
// its integer parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        /// <summary>The default clip, played when the object becomes active if playAutomatically.</summary>
        public AnimationClip clip;
        public bool playAutomatically = true;

        List<string> m_names = new List<string>();
        List<AnimationClip> m_clips = new List<AnimationClip>();
        AnimationClip m_playing;
        internal int m_iPlayFrame;
        // Has been live since it last became active (the automatic play is done).
        internal bool m_bLive;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_names.Add(newName);
            m_clips.Add(clip);
        }

        public bool Play(string animation)
        {
            int i = m_names.LastIndexOf(animation);
            if (i < 0)
            {
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            Play(m_clips[i]);
            return true;
        }

        public bool isPlaying
        {
            get { return m_playing != null; }
        }

        internal void Play(AnimationClip c)
        {
            m_playing = c;
            m_iPlayFrame = Time.frameCount;
            if (!Engine.s_animations.Contains(this))
            {
                Engine.s_animations.Add(this);
            }
        }

        internal void Stop()
        {
            m_playing = null;
            Engine.s_animations.Remove(this);
        }

        // The engine's animation step: the clip is over, its events go to the object.
        internal void End()
        {
            AnimationClip c = m_playing;
            Stop();
            foreach (AnimationEvent e in c.m_events)
            {
                gameObject.SendMessage(e.functionName);
            }
        }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            m_events.Add(evt);
        }
    }

    public sealed class AnimationEvent
    {
        public string functionName;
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
