// Stands in for the Unity engine's Camera: projection between the full-screen viewport and the world.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        // The first enabled camera of an active scene object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        // Half the height of the view at that depth along forward.
        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        // Camera-space point (x right, y up, z along forward) seen at the screen point, at depth z.
        Vector3 ScreenToLocal(Vector3 screen, float depth)
        {
            float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
            float halfH = HalfHeight(depth);
            return new Vector3(nx * halfH * aspect, ny * halfH, depth);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform;
            Vector3 origin = t.position + t.rotation * ScreenToLocal(position, nearClipPlane);
            Vector3 direction = orthographic ? t.forward : origin - t.position;
            return new Ray(origin, direction);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            return t.position + t.rotation * ScreenToLocal(position, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 l = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfH = HalfHeight(l.z);
            return new Vector3((l.x / (halfH * aspect) + 1f) * 0.5f * Screen.width, (l.y / halfH + 1f) * 0.5f * Screen.height, l.z);
        }
    }
}
