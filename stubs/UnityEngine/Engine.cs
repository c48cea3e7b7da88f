// Stand-in for the part of Unity that drives a game (not a Unity API): the frame loop that the
// host and the tests call, scene loading, the object lifecycle (Awake, OnEnable, Start, Update,
// coroutines, Invoke, LateUpdate, OnDisable, OnDestroy), and all engine state, kept here so that
// Reset can clear it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- Settings ----

        static string s_sResourcesPath;
        static string s_sPlayerPrefsPath;

        /// <summary>
        /// The folder Resources.Load reads. Default: the first folder named "Resources" that
        /// holds "DBConfig", looking upward from the current directory, then from the program's
        /// directory. Kept by Reset.
        /// </summary>
        public static string ResourcesPath
        {
            get
            {
                if (s_sResourcesPath == null)
                {
                    s_sResourcesPath = FindResources();
                }
                return s_sResourcesPath;
            }
            set { s_sResourcesPath = value; }
        }

        /// <summary>
        /// The file PlayerPrefs persist to. Default: GameClient/PlayerPrefs.json under the local
        /// application data folder (or the current directory). Kept by Reset.
        /// </summary>
        public static string PlayerPrefsPath
        {
            get
            {
                if (s_sPlayerPrefsPath == null)
                {
                    string sDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    sDir = string.IsNullOrEmpty(sDir) ? Directory.GetCurrentDirectory() : Path.Combine(sDir, "GameClient");
                    s_sPlayerPrefsPath = Path.Combine(sDir, "PlayerPrefs.json");
                }
                return s_sPlayerPrefsPath;
            }
            set { s_sPlayerPrefsPath = value; }
        }

        /// <summary>
        /// Asked first by Resources.Load(path); a null answer falls back to the file or a blank
        /// placeholder. Each path is asked once (until Reset): the answer is the asset for that
        /// path. Build prefabs with CreatePrefab. Cleared by Reset.
        /// </summary>
        public static Func<string, Object> PrefabProvider;

        /// <summary>
        /// Raised by a level change (Application.LoadLevelAsync) after the old scene's objects
        /// are destroyed; handlers build the new level's objects. It runs inside
        /// BeginScene/EndScene, so their Awake/OnEnable come after the handler returns.
        /// Cleared by Reset.
        /// </summary>
        public static event Action<string> LevelLoaded;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }

        // ---- State ----

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        internal static readonly List<Animation> s_animations = new List<Animation>();
        internal static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<LevelLoad> s_levelLoads = new List<LevelLoad>();
        internal static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
        internal static float s_fTime;
        internal static float s_fDeltaTime;
        internal static int s_iFrameCount;

        static int s_iSceneDepth;
        static bool s_bInFrame;
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static double s_dLastFrame;

        static readonly Dictionary<Type, Messages> s_messages = new Dictionary<Type, Messages>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_receivers = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        internal sealed class InvokeEntry
        {
            internal readonly MonoBehaviour m_owner;
            internal readonly string m_sMethod;
            internal float m_fDue;
            internal readonly float m_fRepeat;

            internal InvokeEntry(MonoBehaviour owner, string sMethod, float fDue, float fRepeat)
            {
                m_owner = owner;
                m_sMethod = sMethod;
                m_fDue = fDue;
                m_fRepeat = fRepeat;
            }
        }

        internal sealed class LevelLoad
        {
            internal readonly string m_sName;
            internal readonly AsyncOperation m_op;
            internal readonly int m_iFrame;

            internal LevelLoad(string sName, AsyncOperation op, int iFrame)
            {
                m_sName = sName;
                m_op = op;
                m_iFrame = iFrame;
            }
        }

        sealed class Messages
        {
            internal MethodInfo Awake;
            internal MethodInfo OnEnable;
            internal MethodInfo Start;
            internal MethodInfo Update;
            internal MethodInfo LateUpdate;
            internal MethodInfo OnDisable;
            internal MethodInfo OnDestroy;
        }

        // ---- Frame loop ----

        /// <summary>
        /// Runs one frame; the clock advances by the real time since the previous frame, at most
        /// 0.1 s.
        /// </summary>
        public static void RunFrame()
        {
            double dNow = s_clock.Elapsed.TotalSeconds;
            float fDelta = (float)(dNow - s_dLastFrame);
            // Unity caps the step at Time.maximumDeltaTime, one third of a second by default; here
            // the cap is a fixed 0.1 s, so a 0.5 s stall advances time by only 0.1 s.
            if (fDelta > 0.1f)
            {
                fDelta = 0.1f;
            }
            if (fDelta < 0f)
            {
                fDelta = 0f;
            }
            Frame(fDelta, dNow);
        }

        /// <summary>Runs one frame that advances the clock by exactly fDeltaTime seconds.</summary>
        public static void RunFrame(float fDeltaTime)
        {
            Frame(fDeltaTime, s_clock.Elapsed.TotalSeconds);
        }

        /// <summary>
        /// Order: clock, pending level change, Start of new behaviours, Update, coroutines,
        /// Invokes, animations (a clip played in an earlier frame ends), LateUpdate, then the
        /// Destroys that are due.
        /// </summary>
        static void Frame(float fDelta, double dNow)
        {
            if (s_bInFrame)
            {
                throw new InvalidOperationException("Engine.RunFrame called from inside a frame");
            }
            s_bInFrame = true;
            try
            {
                s_dLastFrame = dNow;
                s_iFrameCount++;
                s_fDeltaTime = fDelta;
                s_fTime += fDelta;

                ProcessLevelLoads();
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_bOnEnabled && !mb.m_bStarted && !mb.m_bDestroyed)
                    {
                        CallStart(mb);
                    }
                }
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (!mb.m_bOnEnabled || mb.m_bDestroyed)
                    {
                        continue;
                    }
                    if (!mb.m_bStarted)
                    {
                        CallStart(mb);
                    }
                    if (mb.m_bOnEnabled && !mb.m_bDestroyed)
                    {
                        Call(mb, GetMessages(mb.GetType()).Update);
                    }
                }
                RunCoroutines();
                RunInvokes();
                foreach (Animation a in s_animations.ToArray())
                {
                    // A clip played in an earlier frame ends here whatever its length, while Unity
                    // plays it for the clip's length or keeps it looping by its wrap mode.
                    if (a.m_iPlayFrame < s_iFrameCount && s_animations.Contains(a))
                    {
                        a.End();
                    }
                }
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_bOnEnabled && mb.m_bStarted && !mb.m_bDestroyed)
                    {
                        Call(mb, GetMessages(mb.GetType()).LateUpdate);
                    }
                }
                ProcessDestroys();
            }
            finally
            {
                s_bInFrame = false;
            }
        }

        /// <summary>
        /// Destroys every object (OnDisable/OnDestroy are called) and clears all engine state:
        /// behaviours, coroutines, Invokes, pending destroys and level changes, loaded resources,
        /// the clock (time 0, frame 0), QuitRequested, LevelLoaded handlers, PrefabProvider and
        /// the PlayerPrefs cache (the file is re-read). ResourcesPath and PlayerPrefsPath are kept.
        /// </summary>
        public static void Reset()
        {
            if (s_bInFrame)
            {
                throw new InvalidOperationException("Engine.Reset called from inside a frame");
            }
            s_iSceneDepth = 0;
            // An OnDestroy may make a new object (BaseBuild.OnDestroy reaches Client.GetClient,
            // which makes a ClientData from its prefab): that one goes too, in a further pass.
            for (bool bAny = true; bAny; )
            {
                bAny = false;
                foreach (GameObject go in s_objects.ToArray())
                {
                    if (!go.m_bDestroyed && go.m_transform.m_parent == null)
                    {
                        DestroyNow(go);
                        bAny = true;
                    }
                }
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_animations.Clear();
            s_destroyQueue.Clear();
            s_levelLoads.Clear();
            s_resources.Clear();
            s_fTime = 0f;
            s_fDeltaTime = 0f;
            s_iFrameCount = 0;
            s_dLastFrame = s_clock.Elapsed.TotalSeconds;
            QuitRequested = false;
            LevelLoaded = null;
            PrefabProvider = null;
            PlayerPrefs.Forget();
            Application.ResetSettings();
        }

        /// <summary>
        /// Starts building a scene: until the matching EndScene, new objects get no Awake or
        /// OnEnable, so their inspector fields can be set first, as Unity loads a scene.
        /// </summary>
        public static void BeginScene()
        {
            s_iSceneDepth++;
        }

        /// <summary>
        /// Ends the scene build: every active scene object gets its pending Awake and OnEnable
        /// (roots in creation order, parents before children). Start follows in the next frame.
        /// </summary>
        public static void EndScene()
        {
            if (s_iSceneDepth == 0)
            {
                throw new InvalidOperationException("Engine.EndScene without BeginScene");
            }
            s_iSceneDepth--;
            if (s_iSceneDepth > 0)
            {
                return;
            }
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.m_transform.m_parent == null)
                {
                    Activate(go);
                }
            }
        }

        /// <summary>
        /// A prefab: a GameObject outside the scene (never found, no messages, kept across level
        /// changes). Give it components and fields, and children made with CreatePrefab too
        /// (then set their transform.parent); Instantiate copies the whole tree into the scene.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_bTemplate = true;
            return go;
        }

        // ---- Level change ----

        static void ProcessLevelLoads()
        {
            while (s_levelLoads.Count > 0 && s_levelLoads[0].m_iFrame < s_iFrameCount)
            {
                LevelLoad load = s_levelLoads[0];
                s_levelLoads.RemoveAt(0);
                foreach (GameObject go in s_objects.ToArray())
                {
                    if (!go.m_bDestroyed && go.m_transform.m_parent == null && !go.m_bTemplate && !go.m_bDontDestroyOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                BeginScene();
                try
                {
                    if (LevelLoaded != null)
                    {
                        LevelLoaded(load.m_sName);
                    }
                }
                finally
                {
                    EndScene();
                }
                load.m_op.m_bDone = true;
            }
        }

        // ---- Lifecycle ----

        static Messages GetMessages(Type t)
        {
            Messages m;
            if (!s_messages.TryGetValue(t, out m))
            {
                m = new Messages();
                m.Awake = FindMessage(t, "Awake");
                m.OnEnable = FindMessage(t, "OnEnable");
                m.Start = FindMessage(t, "Start");
                m.Update = FindMessage(t, "Update");
                m.LateUpdate = FindMessage(t, "LateUpdate");
                m.OnDisable = FindMessage(t, "OnDisable");
                m.OnDestroy = FindMessage(t, "OnDestroy");
                s_messages[t] = m;
            }
            return m;
        }

        // The most derived parameterless method of that name, public or not.
        static MethodInfo FindMessage(Type t, string sName)
        {
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                MethodInfo mi = k.GetMethod(sName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (mi != null)
                {
                    return mi;
                }
            }
            return null;
        }

        // Calls a message; an exception is logged with its stack and the frame goes on.
        static void Call(MonoBehaviour mb, MethodInfo mi)
        {
            if (mi == null)
            {
                return;
            }
            object result = null;
            try
            {
                result = mi.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            if (result is IEnumerator)
            {
                mb.StartCoroutine((IEnumerator)result);
            }
        }

        internal static void LogException(Exception e)
        {
            Debug.Write(e.ToString());
        }

        static void CallStart(MonoBehaviour mb)
        {
            mb.m_bStarted = true;
            Call(mb, GetMessages(mb.GetType()).Start);
        }

        /// <summary>Awake once, then OnEnable when enabled, for a behaviour of a live object.</summary>
        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (s_iSceneDepth > 0)
            {
                return;
            }
            if (!mb.m_bAwoken)
            {
                mb.m_bAwoken = true;
                Call(mb, GetMessages(mb.GetType()).Awake);
            }
            if (mb.m_bEnabled && !mb.m_bOnEnabled && !mb.m_bDestroyed && mb.m_gameObject.IsLive)
            {
                mb.m_bOnEnabled = true;
                Call(mb, GetMessages(mb.GetType()).OnEnable);
            }
        }

        /// <summary>
        /// Awake/OnEnable for every behaviour of a live object's tree that needs them; an
        /// Animation that has just become live plays its default clip (playAutomatically).
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (s_iSceneDepth > 0 || !go.IsLive)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_bDestroyed && go.IsLive)
                {
                    AwakeAndEnable(mb);
                }
                Animation anim = c as Animation;
                if (anim != null && !anim.m_bLive && go.IsLive)
                {
                    anim.m_bLive = true;
                    if (anim.enabled && anim.playAutomatically && anim.clip != null)
                    {
                        anim.Play(anim.clip);
                    }
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                Activate(child.m_gameObject);
            }
        }

        /// <summary>OnDisable for every enabled behaviour of the tree; its coroutines and animations stop.</summary>
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                Animation anim = c as Animation;
                if (anim != null)
                {
                    anim.m_bLive = false;
                    anim.Stop();
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    continue;
                }
                if (mb.m_bOnEnabled)
                {
                    mb.m_bOnEnabled = false;
                    Call(mb, GetMessages(mb.GetType()).OnDisable);
                }
                StopCoroutines(mb);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                Deactivate(child.m_gameObject);
            }
        }

        /// <summary>After SetActive or a parent change: enable or disable the tree as needed.</summary>
        internal static void LiveChanged(GameObject go, bool bWasLive)
        {
            bool bLive = go.IsLive;
            if (bWasLive && !bLive)
            {
                Deactivate(go);
            }
            else if (!bWasLive && bLive)
            {
                Activate(go);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_bEnabled)
            {
                if (!mb.m_bOnEnabled && mb.m_bAwoken && !mb.m_bDestroyed && mb.m_gameObject.IsLive && s_iSceneDepth == 0)
                {
                    mb.m_bOnEnabled = true;
                    Call(mb, GetMessages(mb.GetType()).OnEnable);
                }
            }
            else if (mb.m_bOnEnabled)
            {
                mb.m_bOnEnabled = false;
                Call(mb, GetMessages(mb.GetType()).OnDisable);
            }
        }

        // ---- Destroy ----

        static void ProcessDestroys()
        {
            for (;;)
            {
                int i = s_destroyQueue.FindIndex(p => p.Value <= s_fTime);
                if (i < 0)
                {
                    break;
                }
                Object o = s_destroyQueue[i].Key;
                s_destroyQueue.RemoveAt(i);
                DestroyNow(o);
            }
            s_objects.RemoveAll(go => go.m_bDestroyed);
            s_behaviours.RemoveAll(mb => mb.m_bDestroyed);
        }

        /// <summary>
        /// OnDisable for the enabled behaviours, OnDestroy for the awoken ones, then the object
        /// (with its children) is gone: it compares equal to null and is out of its parent.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.m_bDestroyed)
            {
                return;
            }
            GameObject go = o as GameObject;
            if (go != null)
            {
                Deactivate(go);
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_bAwoken && !mb.m_bDestroyed)
                        {
                            Call(mb, GetMessages(mb.GetType()).OnDestroy);
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    g.m_bDestroyed = true;
                    foreach (Component c in g.m_components)
                    {
                        c.m_bDestroyed = true;
                        if (c is MonoBehaviour)
                        {
                            Forget((MonoBehaviour)c);
                        }
                    }
                }
                Transform parent = go.m_transform.m_parent;
                if (parent != null)
                {
                    parent.m_children.Remove(go.m_transform);
                    go.m_transform.m_parent = null;
                }
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
                    return;
                }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.m_bOnEnabled)
                    {
                        mb.m_bOnEnabled = false;
                        Call(mb, GetMessages(mb.GetType()).OnDisable);
                    }
                    if (mb.m_bAwoken)
                    {
                        Call(mb, GetMessages(mb.GetType()).OnDestroy);
                    }
                    Forget(mb);
                }
                comp.m_gameObject.m_components.Remove(comp);
                comp.m_bDestroyed = true;
                return;
            }
            o.m_bDestroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.m_transform.m_children)
            {
                CollectTree(child.m_gameObject, tree);
            }
        }

        static void Forget(MonoBehaviour mb)
        {
            mb.m_bOnEnabled = false;
            StopCoroutines(mb);
            s_invokes.RemoveAll(e => e.m_owner == (object)mb);
        }

        // ---- Coroutines and Invoke ----

        /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
        internal static void StepCoroutine(Coroutine co)
        {
            bool bMore;
            try
            {
                bMore = co.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                bMore = false;
            }
            if (!bMore)
            {
                co.m_bDone = true;
                s_coroutines.Remove(co);
                return;
            }
            object wait = co.m_routine.Current;
            co.m_iYieldFrame = s_iFrameCount;
            if (wait is WaitForSeconds)
            {
                co.m_fResumeTime = s_fTime + ((WaitForSeconds)wait).m_fSeconds;
            }
            else if (wait is IEnumerator)
            {
                wait = co.m_owner.StartCoroutine((IEnumerator)wait);
            }
            co.m_wait = wait;
        }

        // Ready when what it yielded is over: null, a number or anything else just waits a frame.
        static bool Ready(Coroutine co)
        {
            object wait = co.m_wait;
            if (wait is WaitForSeconds)
            {
                return s_fTime >= co.m_fResumeTime;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).m_bDone;
            }
            if (wait is AsyncOperation)
            {
                return ((AsyncOperation)wait).isDone;
            }
            if (wait is WWW)
            {
                return ((WWW)wait).isDone;
            }
            // Any other yield waits until the next frame, so a WaitForEndOfFrame, which Unity
            // resumes at the end of the same frame, resumes one frame later here.
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_bDone)
                {
                    continue;
                }
                if (co.m_owner.m_bDestroyed || !co.m_owner.m_gameObject.IsLive)
                {
                    co.m_bDone = true;
                    s_coroutines.Remove(co);
                    continue;
                }
                if (s_iFrameCount > co.m_iYieldFrame && Ready(co))
                {
                    StepCoroutine(co);
                }
            }
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_owner == (object)mb)
                {
                    co.m_bDone = true;
                    s_coroutines.Remove(co);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e) || e.m_fDue > s_fTime)
                {
                    continue;
                }
                if (e.m_fRepeat > 0f)
                {
                    e.m_fDue += e.m_fRepeat;
                }
                else
                {
                    s_invokes.Remove(e);
                }
                MethodInfo mi = null;
                foreach (MethodInfo m in FindReceivers(e.m_owner.GetType(), e.m_sMethod))
                {
                    if (m.GetParameters().Length == 0)
                    {
                        mi = m;
                    }
                }
                if (mi == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.m_owner.GetType().Name + "." + e.m_sMethod + " couldn't be called.");
                    continue;
                }
                Call(e.m_owner, mi);
            }
        }

        // ---- Messages ----

        // Methods of that name with 0 or 1 parameter, public or not, most derived first.
        static MethodInfo[] FindReceivers(Type t, string sName)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(t, sName);
            MethodInfo[] found;
            if (s_receivers.TryGetValue(key, out found))
            {
                return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            List<string> signatures = new List<string>();
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != sName || mi.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length > 1)
                    {
                        continue;
                    }
                    string sSignature = ps.Length == 0 ? string.Empty : ps[0].ParameterType.FullName;
                    if (!signatures.Contains(sSignature))
                    {
                        signatures.Add(sSignature);
                        list.Add(mi);
                    }
                }
            }
            found = list.ToArray();
            s_receivers[key] = found;
            return found;
        }

        // Calls the method on every MonoBehaviour of the object that has it; returns whether any had.
        static bool Deliver(GameObject go, string sName, object value, bool bHasValue)
        {
            if (go.m_bDestroyed || !go.activeInHierarchy)
            {
                return false;
            }
            bool bAny = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_bDestroyed)
                {
                    continue;
                }
                MethodInfo[] methods = FindReceivers(mb.GetType(), sName);
                if (methods.Length == 0)
                {
                    continue;
                }
                bAny = true;
                MethodInfo chosen = null;
                object[] args = null;
                if (bHasValue)
                {
                    foreach (MethodInfo mi in methods)
                    {
                        ParameterInfo[] ps = mi.GetParameters();
                        if (ps.Length == 1 && Accepts(ps[0].ParameterType, value))
                        {
                            chosen = mi;
                            args = new object[] { value };
                            break;
                        }
                    }
                }
                if (chosen == null)
                {
                    foreach (MethodInfo mi in methods)
                    {
                        if (mi.GetParameters().Length == 0)
                        {
                            chosen = mi;
                            break;
                        }
                    }
                }
                if (chosen == null)
                {
                    Debug.LogError("Failed to call function " + sName + " of class " + mb.GetType().Name
                        + (bHasValue ? ": its parameter does not take a " + (value == null ? "null" : value.GetType().Name)
                                     : ": called with no parameters but the function requires 1."));
                    continue;
                }
                try
                {
                    chosen.Invoke(mb, args);
                }
                catch (TargetInvocationException e)
                {
                    LogException(e.InnerException ?? e);
                }
            }
            return bAny;
        }

        static bool Accepts(Type parameter, object value)
        {
            if (value == null)
            {
                return !parameter.IsValueType || Nullable.GetUnderlyingType(parameter) != null;
            }
            return parameter.IsInstanceOfType(value);
        }

        internal static void SendMessage(GameObject go, string sName, object value, bool bHasValue, SendMessageOptions options)
        {
            if (!Deliver(go, sName, value, bHasValue) && options == SendMessageOptions.RequireReceiver)
            {
                // The missing receiver is written as a plain line, without the "Error: " prefix
                // that Debug.LogError adds; Unity reports it as an error.
                Debug.Write("SendMessage " + sName + " has no receiver! (object '" + go.name + "')");
            }
        }

        internal static void BroadcastMessage(GameObject go, string sName, object value, bool bHasValue)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go, tree);
            bool bAny = false;
            foreach (GameObject g in tree)
            {
                bAny |= Deliver(g, sName, value, bHasValue);
            }
            if (!bAny)
            {
                Debug.Write("BroadcastMessage " + sName + " has no receiver! (object '" + go.name + "')");
            }
        }

        // ---- Instantiate ----

        /// <summary>
        /// Copies the tree: objects (name, tag, layer, active flag, local transform) and their
        /// components. A component copy is made with its constructor, then its fields are copied:
        /// values and strings as they are, references to objects inside the tree point to the
        /// copies, arrays and lists are new with their elements mapped the same way; delegates and
        /// other references keep the constructor's value (Unity does not copy them either).
        /// </summary>
        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneObject(source, null, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            return root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.m_sName);
            dst.m_sTag = src.m_sTag;
            dst.m_iLayer = src.m_iLayer;
            dst.m_bActiveSelf = src.m_bActiveSelf;
            Transform t = dst.m_transform;
            t.m_localPosition = src.m_transform.m_localPosition;
            t.m_localRotation = src.m_transform.m_localRotation;
            t.m_localScale = src.m_transform.m_localScale;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            map[src] = dst;
            map[src.m_transform] = t;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_bDestroyed)
                {
                    continue;
                }
                Component copy = NewComponent(c.GetType());
                dst.AttachComponent(copy);
                if (c is Behaviour)
                {
                    ((Behaviour)copy).m_bEnabled = ((Behaviour)c).m_bEnabled;
                }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.m_transform.m_children)
            {
                CloneObject(child.m_gameObject, t, map, pairs);
            }
            return dst;
        }

        static Component NewComponent(Type t)
        {
            try
            {
                return (Component)Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return (Component)RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private and unmarked ones too; Unity's
                    // Instantiate copies only serialized fields, so in Unity a private field
                    // without [SerializeField] keeps its initializer value in the copy.
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.GetValue(dst), map));
                }
            }
        }

        static object CopyValue(object value, object fresh, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                return Remap((Object)value, map);
            }
            Type t = value.GetType();
            if (value is string || t.IsValueType)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1 && typeof(Object).IsAssignableFrom(t.GetElementType()))
                {
                    for (int i = 0; i < array.Length; ++i)
                    {
                        copy.SetValue(Remap((Object)array.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    copy.Add(item is Object ? Remap((Object)item, map) : item);
                }
                return copy;
            }
            // A field holding an instance of a [Serializable] class keeps the constructor's value
            // here, while Unity copies that instance's serialized contents into the clone.
            return fresh;
        }

        static Object Remap(Object o, Dictionary<Object, Object> map)
        {
            Object copy;
            if (!ReferenceEquals(o, null) && map.TryGetValue(o, out copy))
            {
                return copy;
            }
            return o;
        }

        // ---- Paths ----

        static string FindResources()
        {
            foreach (string sStart in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(sStart); d != null; d = d.Parent)
                {
                    string sDir = Path.Combine(d.FullName, "Resources");
                    if (Directory.Exists(Path.Combine(sDir, "DBConfig")))
                    {
                        return sDir;
                    }
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }
    }
}
