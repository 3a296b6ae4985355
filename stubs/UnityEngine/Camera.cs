// Stand-in for Unity's Camera (not available here): an orthographic camera whose view follows its transform and the Screen size.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        // Like Unity, a left press sends OnMouseDown to the object whose collider is under the mouse (before Update).
        static Camera()
        {
            EngineLoop.PhysicsStepping += () =>
            {
                var cam = main;
                if (cam == null || !Input.GetMouseButtonDown(0)) return;
                var origin = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                var hit = (Component)Physics.RaycastAll(origin, cam.transform.forward).FirstOrDefault().collider ??
                          Physics2D.RaycastAll(origin, Vector2.zero).FirstOrDefault().collider;
                if (hit != null) hit.SendMessage("OnMouseDown");
            };
        }

        // The enabled camera tagged "MainCamera", else the first enabled one.
        public static Camera main
        {
            get
            {
                var cameras = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        // Screen pixels (0,0 bottom left) and z = distance in front of the camera, to world space.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            var t = transform;
            return t.position + t.right * x + t.up * y + t.forward * position.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var d = position - t.position;
            float x = Vector3.Dot(d, t.right), y = Vector3.Dot(d, t.up);
            return new Vector3((x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, (y / (2f * orthographicSize) + 0.5f) * Screen.height, Vector3.Dot(d, t.forward));
        }
    }
}
