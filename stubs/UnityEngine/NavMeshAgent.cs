// Stand-in for Unity's UnityEngine.NavMeshAgent: holds the destination it is given; nothing moves.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 m_destination;

        public Vector3 destination
        {
            get { return m_destination; }
            set { m_destination = value; }
        }
    }
}
