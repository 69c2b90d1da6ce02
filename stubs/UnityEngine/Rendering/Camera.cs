// Stand-in for UnityEngine.Camera: it renders nothing, and its point conversions are plain projections onto the 854x480 screen.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        const float W = 854, H = 480;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5;

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        Vector2 Half()
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector2(h * W / H, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformDirection(position - transform.position);
            Vector2 half = Half();
            float d = orthographic ? 1 : p.z;
            return new Vector3((p.x / (half.x * d) + 1) * W / 2, (p.y / (half.y * d) + 1) * H / 2, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 half = Half();
            Vector3 v = new Vector3((position.x * 2 / W - 1) * half.x, (position.y * 2 / H - 1) * half.y, orthographic ? 0 : 1);
            if (orthographic) return new Ray(transform.position + transform.TransformDirection(v), transform.forward);
            // Unity starts a perspective ray on the camera's near clip plane; this stub starts it
            // at the camera's own position.
            return new Ray(transform.position, transform.TransformDirection(v));
        }
    }
}
