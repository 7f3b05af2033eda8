// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
namespace UnityEngine
{
    /// <summary>
    /// A camera; nothing is rendered (the screen is the console).
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The enabled camera on an active object tagged "MainCamera", else the first enabled camera; null if none.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                Camera named = System.Array.Find(cameras, c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera"));
                return named ?? System.Array.Find(cameras, c => c.enabled && c.gameObject.activeInHierarchy);
            }
        }
    }
}
