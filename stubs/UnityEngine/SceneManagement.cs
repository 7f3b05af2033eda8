// Stand-in for the Unity engine (not Unity's code): scenes. A scene is a placeholder prefab under Resources/scenes
// ("<name>.prefab", its root objects' children become the scene's root objects, e.g. the main camera); loading one
// destroys the root objects of the previous scene, except those kept by Object.DontDestroyOnLoad, and ends the next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads scenes.
    /// </summary>
    public static class SceneManager
    {
        static readonly List<GameObject> sceneObjects = new List<GameObject>();

        /// <summary>
        /// Replaces the scene by the named one; the operation is done when the next frame runs.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { isDone = false };
            GameObject loader = new GameObject("SceneLoader " + sceneName);
            loader.AddComponent<SceneLoadRunner>().Begin(sceneName, operation);
            return operation;
        }

        internal static void Load(string sceneName)
        {
            foreach (GameObject go in sceneObjects.Where(go => go != null && !go.keptOnLoad))
            {
                Object.DestroyImmediate(go);
            }
            sceneObjects.Clear();
            GameObject template = Resources.Load<GameObject>("scenes/" + sceneName);
            if (template == null)
            {
                Debug.LogWarning("scene " + sceneName + " has no placeholder in Resources/scenes");
            }
            else
            {
                foreach (Transform child in template.transform.children.ToArray())
                {
                    GameObject go = Object.Instantiate(child.gameObject);
                    go.name = child.name;
                    sceneObjects.Add(go);
                }
            }
        }
    }

    /// <summary>
    /// Loads the scene on the frame after the request, as the engine's asynchronous load does.
    /// </summary>
    internal class SceneLoadRunner : MonoBehaviour
    {
        string sceneName;
        AsyncOperation operation;

        internal void Begin(string name, AsyncOperation op)
        {
            sceneName = name;
            operation = op;
        }

        void Update()
        {
            SceneManager.Load(sceneName);
            operation.isDone = true;
            Destroy(gameObject);
        }
    }
}
