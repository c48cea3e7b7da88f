// Stand-in for Unity's UnityEngine.Mesh and MeshFilter: no geometry; a blank mesh has empty
// bounds.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds { get; }
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;

        public Mesh mesh
        {
            get
            {
                if (m_mesh == null)
                {
                    m_mesh = new Mesh();
                }
                return m_mesh;
            }
        }
    }
}
