// Stand-in for Unity's UnityEngine.Camera: an orthographic camera that maps screen pixels to the
// world through its transform (screen centre = camera position, 2 * orthographicSize world units
// per screen height).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_fOrthographicSize = 5f;

        public float orthographicSize
        {
            get { return m_fOrthographicSize; }
            set { m_fOrthographicSize = value; }
        }

        float UnitsPerPixel
        {
            get { return 2f * m_fOrthographicSize / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = UnitsPerPixel;
            Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * k, (position.y - Screen.height * 0.5f) * k, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float k = UnitsPerPixel;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / k + Screen.width * 0.5f, local.y / k + Screen.height * 0.5f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }
    }
}
