using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameLogic;
using GameServer;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// The game from its start against the server stand-in on a free port, as LaunchSystem joins it (its settings
    /// and Lua.zip in fresh folders), run until the player is attached and the monster has entered; a Lua file given
    /// runs as the game's Lua UI. Disposing quits as Escape does, destroys what the game made, stops the server and
    /// puts the paths back and has the settings read again, so nothing of the game runs on.
    /// </summary>
    public class GameFixture : IDisposable
    {
        readonly string savedStreaming = Application.streamingAssetsPath;
        readonly string savedPersistent = Application.persistentDataPath;
        readonly Transform[] before = UnityEngine.Object.FindObjectsOfType<Transform>();

        /// <summary>
        /// The game's server: a test types its console lines through Command.
        /// </summary>
        public readonly Server server;

        /// <summary>
        /// The object that holds LaunchSystem, as the launcher's object does.
        /// </summary>
        public readonly GameObject host = new GameObject("GameRun");

        public GameFixture() : this(null)
        {
        }

        protected GameFixture(string luaFile)
        {
            server = GameServer.Program.Start(Path.Combine(TestEngine.repo, "001_GameLogic/Resources/data/entity_defs"), 0);
            string dir = Path.Combine(TestEngine.root, "game-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir + "/StreamingAssets");
            Directory.CreateDirectory(dir + "/persistent/AssetBundles");
            File.Copy(savedStreaming + "/Lua.zip", dir + "/persistent/AssetBundles/Lua.zip");
            Application.streamingAssetsPath = dir + "/StreamingAssets";
            Application.persistentDataPath = dir + "/persistent";
            TestEngine.WriteSettings(Application.streamingAssetsPath, server.Port);

            host.AddComponent<LaunchSystem>();
            try
            {
                EngineHost.RunFrame();
                if (luaFile != null)
                {
                    LuaSystem.Instance.CallMethod("_G", "dofile", Path.Combine(TestEngine.repo, luaFile));
                }
                TestEngine.RunUntil(() => GameWorld.Instance.thePlayer != null && GameWorld.Entities.ContainsKey(Session.MONSTER_EID));
            }
            catch
            {
                // xunit disposes no fixture that failed to start: the game stops here.
                Dispose();
                throw;
            }
        }

        public virtual void Dispose()
        {
            foreach (EntityBase entity in GameWorld.Entities.Values.ToArray())
            {
                entity.OnLeaveWorld();
            }
            BillBoardSystem.Instance.ReleaseAllBillboard();
            typeof(LaunchSystem).GetMethod("OnApplicationQuit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host.GetComponent<LaunchSystem>(), null);
            DestroyNewObjects();
            server.Stop();
            // The world as a new process has it, for the next game.
            GameWorld.Instance = new GameWorld();
            GameWorld.Instance.ClearGameWorldCache();
            GameWorld.Entities.Clear();
            GameWorld.Bullets.Clear();
            GameWorld.aoiFrameStart = GameWorld.isLoadingScene = false;
            Application.streamingAssetsPath = savedStreaming;
            Application.persistentDataPath = savedPersistent;
            RalvaTix.SystemDefine.Init();
            Mango.SystemDefine.Init();
        }

        void DestroyNewObjects()
        {
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Except(before))
            {
                if (t != null && (t.parent == null || before.Contains(t.parent)))
                {
                    UnityEngine.Object.DestroyImmediate(t.gameObject);
                }
            }
        }
    }
}
