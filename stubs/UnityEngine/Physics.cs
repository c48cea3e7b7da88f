// Stand-in for Unity's UnityEngine.Physics, Ray, RaycastHit and LayerMask. There are no colliders
// to hit, so every raycast misses.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_origin;
        Vector3 m_direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_origin = origin;
            m_direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_origin; }
        }

        public Vector3 direction
        {
            get { return m_direction; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; }
    }

    public struct LayerMask
    {
        int m_iMask;

        public int value
        {
            get { return m_iMask; }
            set { m_iMask = value; }
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_iMask = intVal;
            return mask;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        /// <summary>
        /// Distance and layerMask go unused, whereas in Unity they limit how far the ray reaches
        /// and which layers it can hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
