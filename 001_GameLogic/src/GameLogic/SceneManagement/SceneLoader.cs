using Mango;

namespace GameLogic.SceneManagement
{
    /// <summary>
    /// The scene side of AssetLoader (AssetLoader.Init(new SceneLoader())): names a map's scene
    /// from MapData, and when it has loaded makes the SceneBase, lets the world run again and
    /// asks the server to start the frame sync.
    /// </summary>
    public class SceneLoader : ILoadSceneHelper
    {
        private SceneBase lastScene;

        /// <summary>
        /// The MapData "sceneName" of the map; the map id when the table has no row for it.
        /// </summary>
        public string GetSceneName(uint sceneId)
        {
            LuaGameDataItem mapData = LuaGameDataControler.Instance.GetDataItem("MapData", (int)sceneId);
            string sceneName = mapData != null ? mapData.GetValue<string>("sceneName") : null;
            return string.IsNullOrEmpty(sceneName) ? sceneId.ToString() : sceneName;
        }

        public void OnLoadSceneFinished(uint sceneId)
        {
            LuaGameDataItem mapData = LuaGameDataControler.Instance.GetDataItem("MapData", (int)sceneId);
            // The last map's scene object goes with its scene.
            if (lastScene != null)
            {
                UnityEngine.Object.Destroy(lastScene.gameObject);
            }
            lastScene = SceneBase.Create(mapData);
            GameWorld.Instance.curScene = lastScene;
            GameWorld.isLoadingScene = false;
            SceneBase.RefreshMainCamera();
            LoggerHelper.Info("scene loaded: " + sceneId, false);
            EventDispatcher.TriggerEvent(LogicEvent.SceneEvent.AfterSceneLoaded, mapData);
            GameWorld.Instance.StartFrame();
        }
    }
}
