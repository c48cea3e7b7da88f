// Stand-in for Unity's UnityEngine.BoxCollider: holds its centre and size (1 x 1 x 1 by default);
// nothing collides.
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        Vector3 m_center = Vector3.zero;
        Vector3 m_size = new Vector3(1f, 1f, 1f);

        public Vector3 center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public Vector3 size
        {
            get { return m_size; }
            set { m_size = value; }
        }
    }
}
