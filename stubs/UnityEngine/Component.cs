// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour: what is attached to a
// GameObject, with the GameObject shortcuts (transform, GetComponent..., SendMessage, renderer,
// animation, particleSystem, tag, name) and Behaviour.enabled.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.m_transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        internal override string GetName()
        {
            return m_gameObject.name;
        }

        internal override void SetName(string value)
        {
            m_gameObject.name = value;
        }

        public Renderer renderer
        {
            get { return m_gameObject.renderer; }
        }

        public Animation animation
        {
            // Adds an Animation when the object has none, unlike Unity, where this shortcut gives
            // null.
            get { return m_gameObject.GetOrAdd<Animation>(); }
        }

        public ParticleSystem particleSystem
        {
            get { return m_gameObject.particleSystem; }
        }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            m_gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_gameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName)
        {
            m_gameObject.BroadcastMessage(methodName);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            m_gameObject.BroadcastMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;

        /// <summary>Turning a MonoBehaviour off or on calls OnDisable / OnEnable as Unity does.</summary>
        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value)
                {
                    return;
                }
                m_bEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                {
                    Engine.EnabledChanged(mb);
                }
            }
        }
    }
}
