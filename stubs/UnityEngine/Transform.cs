// Stand-in for Unity's UnityEngine.Transform: the parent/children tree of GameObjects and their
// local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        /// <summary>Setting it keeps the world position, rotation and scale, as Unity does.</summary>
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                {
                    t = t.m_parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException
            // here, while Unity throws its own exception for a child out of bounds.
            return m_children[index];
        }

        /// <summary>A child by name, or a descendant by path "a/b"; inactive children count.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string sPart in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_children)
                {
                    if (child.m_gameObject.m_sName == sPart && !child.m_bDestroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value.Normalized(); }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 position
        {
            get
            {
                if (m_parent == null)
                {
                    return m_localPosition;
                }
                return m_parent.TransformPoint(m_localPosition);
            }
            set
            {
                if (m_parent == null)
                {
                    m_localPosition = value;
                }
                else
                {
                    m_localPosition = m_parent.InverseTransformPoint(value);
                }
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (m_parent == null)
                {
                    return m_localRotation;
                }
                return m_parent.rotation * m_localRotation;
            }
            set
            {
                if (m_parent == null)
                {
                    m_localRotation = value.Normalized();
                }
                else
                {
                    m_localRotation = (Quaternion.Inverse(m_parent.rotation) * value.Normalized()).Normalized();
                }
            }
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (m_parent == null)
                {
                    return m_localScale;
                }
                // Multiplies the local scales along the parent chain and ignores rotation; Unity
                // derives it from the world matrix, so the two differ when a rotated child sits
                // under a non-uniformly scaled parent.
                return Vector3.Scale(m_parent.lossyScale, m_localScale);
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            return Vector3.InverseScale(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        }

        void SetParent(Transform value)
        {
            if (value == m_parent)
            {
                return;
            }
            for (Transform t = value; t != null; t = t.m_parent)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of its descendant");
                    return;
                }
            }
            Vector3 vPos = position;
            Quaternion qRot = rotation;
            Vector3 vScale = lossyScale;
            bool bBefore = m_gameObject.IsLive;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = value;
            if (value != null)
            {
                value.m_children.Add(this);
            }
            position = vPos;
            rotation = qRot;
            m_localScale = value == null ? vScale : Vector3.InverseScale(vScale, value.lossyScale);
            Engine.LiveChanged(m_gameObject, bBefore);
        }
    }
}
