// Stand-in for Unity's UnityEngine.GameObject: a named, tagged object in the scene tree that holds
// components; Find, SetActive, Add/GetComponent(s) and SendMessage/BroadcastMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_bActiveSelf = true;
        internal string m_sTag = "Untagged";
        internal int m_iLayer;
        // A template (prefab asset) root: its tree is outside the scene, gets no messages and is
        // never found; Instantiate copies it into the scene.
        internal bool m_bTemplate;
        internal bool m_bDontDestroyOnLoad;

        public GameObject(string name)
        {
            m_sName = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.s_objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public string tag
        {
            get { return m_sTag; }
            // Any string is stored as the tag, whereas Unity throws when the tag is not defined in
            // the project's tag list.
            set { m_sTag = value; }
        }

        public int layer
        {
            get { return m_iLayer; }
            // Any int is stored, whereas Unity accepts only layers 0 to 31 and logs an error for
            // other values.
            set { m_iLayer = value; }
        }

        public bool activeSelf
        {
            get { return m_bActiveSelf; }
        }

        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_bActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>True unless the object belongs to a template (prefab asset) tree.</summary>
        internal bool IsInScene
        {
            get { return !m_transform.root.m_gameObject.m_bTemplate; }
        }

        /// <summary>In the scene, not destroyed and active in the hierarchy: gets engine messages.</summary>
        internal bool IsLive
        {
            get { return !m_bDestroyed && IsInScene && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value)
            {
                return;
            }
            bool bBefore = IsLive;
            m_bActiveSelf = value;
            Engine.LiveChanged(this, bBefore);
        }

        public Renderer renderer
        {
            // Adds a Renderer when none is attached, whereas Unity's renderer property returns
            // null in that case.
            get { return GetOrAdd<Renderer>(); }
        }

        public ParticleSystem particleSystem
        {
            // Adds a ParticleSystem when none is attached, whereas Unity's particleSystem property
            // returns null in that case.
            get { return GetOrAdd<ParticleSystem>(); }
        }

        internal T GetOrAdd<T>() where T : Component
        {
            T c = GetComponent<T>();
            if (c == null)
            {
                c = AddComponent<T>();
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            AttachComponent(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && IsLive)
            {
                Engine.AwakeAndEnable(mb);
            }
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour)
            {
                Engine.s_behaviours.Add((MonoBehaviour)c);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_components)
            {
                T t = c as T;
                if (t != null && !c.m_bDestroyed)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>Depth first over this object and its children; only active objects count.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            if (activeInHierarchy)
            {
                T c = GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                T c = child.m_gameObject.GetComponentInChildren<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found) where T : Component
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components)
            {
                T t = c as T;
                if (t != null && !c.m_bDestroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.m_gameObject.CollectInChildren(found);
            }
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, value, true, options);
        }

        /// <summary>SendMessage to this object and every descendant.</summary>
        public void BroadcastMessage(string methodName)
        {
            Engine.BroadcastMessage(this, methodName, null, false);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            Engine.BroadcastMessage(this, methodName, value, true);
        }

        /// <summary>The first active scene object with that name, or at that path ("a/b", "/root/b").</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            bool bFromRoot = name.StartsWith("/");
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (go.m_bDestroyed || !go.IsInScene || !go.activeInHierarchy)
                {
                    continue;
                }
                if (MatchPath(go, path, bFromRoot))
                {
                    return go;
                }
            }
            return null;
        }

        static bool MatchPath(GameObject go, string[] path, bool bFromRoot)
        {
            Transform t = go.m_transform;
            int iFirst = bFromRoot ? 1 : 0;
            for (int i = path.Length - 1; i >= iFirst; --i)
            {
                if (t == null || t.m_gameObject.m_sName != path[i])
                {
                    return false;
                }
                t = t.m_parent;
            }
            return !bFromRoot || t == null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.s_objects)
            {
                if (!go.m_bDestroyed && go.m_sTag == tag && go.IsInScene && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
