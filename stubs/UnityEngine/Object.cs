// Stand-in for Unity's UnityEngine.Object: the base of every engine object (name, Instantiate,
// Destroy, DontDestroyOnLoad, FindObjectsOfType) with Unity's rule that a destroyed object
// compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal string m_sName = string.Empty;
        internal bool m_bDestroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_sName;
        }

        internal virtual void SetName(string value)
        {
            m_sName = value;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
            {
                Transform t = ((GameObject)original).transform;
                return Instantiate(original, t.position, t.rotation);
            }
            if (original is Component)
            {
                Transform t = ((Component)original).transform;
                return Instantiate(original, t.position, t.rotation);
            }
            return Instantiate(original, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source;
            if (original is GameObject)
            {
                source = (GameObject)original;
            }
            else if (original is Component)
            {
                source = ((Component)original).gameObject;
            }
            else
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.m_sName = original.m_sName + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Engine.CloneTree(source, map);
            clone.m_sName = source.m_sName + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Activate(clone);
            if (original is Component)
            {
                return map[original];
            }
            return clone;
        }

        /// <summary>Destroyed at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroyed at the end of the first frame at least t seconds from now.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            Engine.s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Engine.s_fTime + t));
        }

        /// <summary>Marks the object's root so a level change keeps it.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go == null)
            {
                return;
            }
            // Marks the root even when the target is a child; Unity applies DontDestroyOnLoad only
            // to root GameObjects and warns otherwise.
            go.transform.root.gameObject.m_bDontDestroyOnLoad = true;
        }

        /// <summary>Every component of that type (or GameObject) on active scene objects.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (!go.IsInScene || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; ++i)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool bANull = IsNull(a);
            bool bBNull = IsNull(b);
            if (bANull || bBNull)
            {
                return bANull && bBNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            // Compares references only, so a destroyed object is never Equals to null here,
            // whereas Unity's Equals, like its ==, treats a destroyed object as equal to null.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_bDestroyed;
        }
    }
}
