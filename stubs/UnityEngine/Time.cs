// Stand-in for Unity's UnityEngine.Time: the engine clock that Engine.RunFrame advances.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds since the start (or the last Engine.Reset), as of this frame.</summary>
        public static float time
        {
            get { return Engine.s_fTime; }
        }

        /// <summary>Seconds the current frame advanced the clock.</summary>
        public static float deltaTime
        {
            get { return Engine.s_fDeltaTime; }
        }

        /// <summary>Frames run so far.</summary>
        public static int frameCount
        {
            get { return Engine.s_iFrameCount; }
        }
    }
}
