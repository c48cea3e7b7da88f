// Stand-in for Unity's UnityEngine.MonoBehaviour (and Coroutine, YieldInstruction,
// WaitForSeconds): a script component whose Awake/OnEnable/Start/Update/LateUpdate/OnDisable/
// OnDestroy methods the engine finds by reflection, with coroutines, Invoke and print.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;
        // OnEnable has been called and OnDisable not since: the behaviour is active and enabled.
        internal bool m_bOnEnabled;

        /// <summary>Runs the routine to its first yield now, then once per frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.s_coroutines.Add(co);
            Engine.StepCoroutine(co);
            return co;
        }

        /// <summary>Calls the method of that name (no parameter) after time seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.s_invokes.Add(new Engine.InvokeEntry(this, methodName, Engine.s_fTime + time, 0f));
        }

        /// <summary>Calls the method of that name after time seconds, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.s_invokes.Add(new Engine.InvokeEntry(this, methodName, Engine.s_fTime + time, repeatRate));
        }

        public void CancelInvoke()
        {
            Engine.s_invokes.RemoveAll(e => e.m_owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.s_invokes.RemoveAll(e => e.m_owner == this && e.m_sMethod == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Yielded from a coroutine: resumes it once the time has passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_fSeconds;

        public WaitForSeconds(float seconds)
        {
            m_fSeconds = seconds;
        }
    }

    /// <summary>A running coroutine; yielding it waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_bDone;
        internal object m_wait;
        internal int m_iYieldFrame;
        internal float m_fResumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }
    }
}
