// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
namespace UnityEngine
{
    /// <summary>
    /// A camera; nothing is rendered (the screen is the console).
    /// </summary>
    public class Camera : Behaviour
    {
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
