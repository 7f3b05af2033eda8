using Mango;
using UnityEngine;

namespace GameLogic.SceneManagement
{
    /// <summary>
    /// The loaded map, a script on the scene's "SceneBase" object (Lua sees it as a Unity object):
    /// its MapData row and its timer, which runs the map's delayed actions (GameWorld.Invoke).
    /// </summary>
    public class SceneBase : MonoBehaviour
    {
        private static Camera mainCamera;

        /// <summary>
        /// The MapData row of the map; null when the table has no row for it.
        /// </summary>
        public LuaGameDataItem mapData;

        /// <summary>
        /// The map's timer (ms), ticked by whoever runs the frame.
        /// </summary>
        public TimerManager mapTimer;

        /// <summary>
        /// Makes the scene object of a map that has loaded.
        /// </summary>
        public static SceneBase Create(LuaGameDataItem _mapData)
        {
            SceneBase scene = new GameObject("SceneBase").AddComponent<SceneBase>();
            scene.mapData = _mapData;
            scene.mapTimer = TimerManager.Create();
            return scene;
        }

        void OnDestroy()
        {
            TimerManager.Destroy(mapTimer);
            mapTimer = null;
        }

        /// <summary>
        /// The camera the scene is seen through, looked up again when the last one is gone.
        /// </summary>
        public static Camera GetMainCamera()
        {
            if (mainCamera == null)
            {
                RefreshMainCamera();
            }
            return mainCamera;
        }

        /// <summary>
        /// Looks the main camera up again, after a scene load or a change of the player's camera.
        /// </summary>
        public static void RefreshMainCamera()
        {
            mainCamera = Camera.main;
        }
    }
}
