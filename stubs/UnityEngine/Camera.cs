// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
namespace UnityEngine
{
    /// <summary>
    /// A camera; nothing is rendered (the screen is the console).
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The vertical field of view in degrees.
        /// </summary>
        public float fieldOfView { get; set; } = 60f;

        /// <summary>
        /// A world point in screen pixels (origin bottom left) through a perspective projection over the screen;
        /// z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            float depth = local.z == 0 ? 1e-6f : local.z;
            float x = (local.x / (depth * tan * aspect) + 1f) * 0.5f * Screen.width;
            float y = (local.y / (depth * tan) + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, local.z);
        }

        /// <summary>
        /// The enabled camera on an active object tagged "MainCamera", else named "Main Camera" (a placeholder scene's), else the first enabled camera; null if none.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                System.Predicate<Camera> live = c => c.enabled && c.gameObject.activeInHierarchy;
                return System.Array.Find(cameras, c => live(c) && c.gameObject.CompareTag("MainCamera"))
                    ?? System.Array.Find(cameras, c => live(c) && c.name == "Main Camera")
                    ?? System.Array.Find(cameras, live);
            }
        }
    }
}
