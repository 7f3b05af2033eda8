using System.Linq;
using UnityEngine;
using Mango;
using Mango.GameData;
using Mango.Net;
using GameLogic.SceneManagement;

namespace GameLogic
{
    /// <summary>
    /// The game's entry: the launcher adds it to its own object when the update is done. It creates the game's
    /// systems and sets them going, ticks them each frame and releases them on quit (Escape quits).
    /// </summary>
    public class LaunchSystem : MonoBehaviour
    {
        void Start()
        {
            // The launcher released its log just before adding this component.
            LoggerHelper.Init();
            SystemDefine.Init();
            PoolManager.Instance.Init();
            AssetLoader.Init(new SceneLoader());
            SettingSystem.Instance.Init();
            SoundSystem.Instance.Init();
            GameWorld.Instance.Init();
            LuaSystem.Instance.Init();
            // The Lua tables' class list comes from Lua, so the data loads once LuaSystem is up.
            GameDataControler.Instance.Init();
            LuaGameDataControler.Instance.Init(this);
        }

        void Update()
        {
            ServerProxy.Instance.Update();
            LuaSystem.Instance.Update();
            GameWorld.Instance.Update();
            if (GameWorld.Instance.thePlayer != null)
            {
                GameWorld.Instance.thePlayer.Update();
            }
            foreach (EntityBase entity in GameWorld.Entities.Values.ToArray())
            {
                entity.Update();
            }
            if (GameWorld.Instance.curScene != null)
            {
                GameWorld.Instance.curScene.mapTimer.Tick();
            }
            SettingSystem.Instance.Update();
            PingSystem.Instance.Update();

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }

        void LateUpdate()
        {
            LuaSystem.Instance.LateUpdate();
        }

        void FixedUpdate()
        {
            LuaSystem.Instance.FixedUpdate();
        }

        void OnApplicationQuit()
        {
            GameWorld.Instance.Release();
            LuaSystem.Instance.Release();
            PoolManager.Instance.Release();
            ServerProxy.Instance.Disconnect();
            LoggerHelper.Release();
        }
    }
}
