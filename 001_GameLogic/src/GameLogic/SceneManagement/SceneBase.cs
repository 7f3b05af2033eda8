using Mango;
using UnityEngine;

namespace GameLogic.SceneManagement
{
    /// <summary>
    /// The loaded map: its MapData row and its timer, which runs the map's delayed actions
    /// (GameWorld.Invoke). It lives from the scene's load until GameWorld unloads it.
    /// </summary>
    public class SceneBase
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

        public SceneBase(LuaGameDataItem _mapData)
        {
            mapData = _mapData;
            mapTimer = TimerManager.Create();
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
