using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using GameLogic;
using GameServer;
using Mango;
using Mango.Net.RPC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game from its start against the server stand-in, as LaunchSystem joins it, with examples/hello.lua as
    /// the Lua UI: the joystick held right, the attack button on each ping reply, the minor weapon on every tenth.
    /// </summary>
    public class GameRunTests : IClassFixture<GameRunTests.Game>
    {
        /// <summary>
        /// The server stand-in on a free port and the game pointed at it (settings and Lua.zip in temporary folders),
        /// run until the player is attached and the monster has entered; disposing quits as Escape does and puts the
        /// paths and settings back.
        /// </summary>
        public class Game : IDisposable
        {
            readonly string savedStreaming = Application.streamingAssetsPath;
            readonly string savedPersistent = Application.persistentDataPath;
            readonly TcpListener server;
            readonly GameObject host = new GameObject("GameRun");
            readonly FieldInfo[] defines = typeof(SystemDefine).GetFields().Where(f => !f.IsLiteral).ToArray();
            readonly object[] savedDefines;

            /// <summary>
            /// Whether a damage number of the server stand-in's has been on show.
            /// </summary>
            public bool numberShown;

            /// <summary>
            /// The avatar's position that the server echoes back from the Move it got.
            /// </summary>
            public Vector3 serverPos;

            public Game()
            {
                savedDefines = defines.Select(f => f.GetValue(null)).ToArray();
                string repo = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(repo, "RalvaTix.slnx")))
                {
                    repo = Path.GetDirectoryName(repo.TrimEnd('/'));
                }
                server = GameServer.Program.Start(Path.Combine(repo, "001_GameLogic/Resources/data/entity_defs"), 0);
                string dir = Path.Combine(TestEngine.root, "run");
                Directory.CreateDirectory(dir + "/StreamingAssets");
                Directory.CreateDirectory(dir + "/persistent/AssetBundles");
                File.WriteAllText(dir + "/StreamingAssets/settings.xml", Regex.Replace(File.ReadAllText(savedStreaming + "/settings.xml"),
                    "<serverIpAndPort>.*</serverIpAndPort>", "<serverIpAndPort>127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "</serverIpAndPort>"));
                File.Copy(savedStreaming + "/Lua.zip", dir + "/persistent/AssetBundles/Lua.zip");
                Application.streamingAssetsPath = dir + "/StreamingAssets";
                Application.persistentDataPath = dir + "/persistent";
                EventDispatcher.AddEventListener<AOIFrame>(Events.PlutoEvents.AOI, OnFrame);

                host.AddComponent<Watcher>().game = this;
                host.AddComponent<LaunchSystem>();
                EngineHost.RunFrame();
                LuaSystem.Instance.CallMethod("_G", "dofile", Path.Combine(repo, "examples/hello.lua"));
                TestEngine.RunUntil(() => GameWorld.Instance.thePlayer != null && GameWorld.Entities.ContainsKey(Session.MONSTER_EID));
            }

            /// <summary>
            /// Looks for the damage numbers each frame (they show for under a second).
            /// </summary>
            class Watcher : MonoBehaviour
            {
                public Game game;

                void LateUpdate()
                {
                    game.numberShown |= FindObjectsOfType<Text>().Any(t => t.name == "FloatText(Clone)" && t.text == Session.DAMAGE.ToString());
                }
            }

            void OnFrame(AOIFrame frame)
            {
                if (frame.myselfUpdateInfo != null)
                {
                    serverPos = frame.myselfUpdateInfo.firstPosition;
                }
            }

            public void Dispose()
            {
                EventDispatcher.RemoveEventListener<AOIFrame>(Events.PlutoEvents.AOI, OnFrame);
                BillBoardSystem.Instance.ReleaseAllBillboard();
                typeof(LaunchSystem).GetMethod("OnApplicationQuit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host.GetComponent<LaunchSystem>(), null);
                UnityEngine.Object.Destroy(host);
                EngineHost.RunFrame();
                server.Stop();
                GameWorld.Entities.Clear();
                Application.streamingAssetsPath = savedStreaming;
                Application.persistentDataPath = savedPersistent;
                for (int i = 0; i < defines.Length; i++)
                {
                    defines[i].SetValue(null, savedDefines[i]);
                }
            }
        }

        readonly Game game;

        public GameRunTests(Game game)
        {
            this.game = game;
        }

        [Fact]
        public void JoystickWalksTheAvatarAndItsPositionReachesTheServer()
        {
            TestEngine.RunUntil(() => game.serverPos.x > 1f);
            Assert.True(GameWorld.Instance.thePlayer.Transform.position.x >= game.serverPos.x);
            Assert.Equal(0f, game.serverPos.z, 2);
        }

        [Fact]
        public void MainWeaponHitsTakeTheMonstersHpWithDamageNumbersUntilItDies()
        {
            EntityBase monster = GameWorld.Entities[Session.MONSTER_EID];
            TestEngine.RunUntil(() => monster.CurrentMotionState == "dead");
            Assert.Equal(0u, monster.hp);
            Assert.True(game.numberShown);
        }

        [Fact]
        public void MinorWeaponCastsAndItsCooldownIsSet()
        {
            EntityAvatar player = GameWorld.Instance.thePlayer;
            Assert.Equal(101u, player.MinorWeapon01);
            TestEngine.RunUntil(() => player.GetMinorWeaponUseTime(5001) > 0);
        }

        [Fact]
        public void PingReplyReachesTheLuaSide()
        {
            TestEngine.RunUntil(() => LuaSystem.Instance.GetProperty("LuaSystemBridge", "ping") is double ms && ms >= 10 && ms < 500);
        }

        [Fact]
        public void HitEffectPlaysAndIsRemovedAfterItsDuration()
        {
            Func<GameObject[]> shown = () => UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(go => go.name.StartsWith("fx_hit")).ToArray();
            GameObject[] before = shown();
            GameObject fx = null;
            TestEngine.RunUntil(() => (fx = shown().Except(before).FirstOrDefault()) != null);
            float start = Time.time;
            TestEngine.RunUntil(() => fx == null);
            Assert.True(Time.time - start >= 0.9f);
        }

        [Fact]
        public void HeldJoystickWalksTheAvatarToTheMapsEdgeAndNoFurther()
        {
            // Half a unit before the east edge (x = 6) of map 1001's ground; the joystick is still held right.
            EntityAvatar player = GameWorld.Instance.thePlayer;
            player.Transform.position = new Vector3(5.5f, 0f, 0f);
            FieldInfo sideCrash = typeof(MotorBase).GetField("sideCrash", BindingFlags.NonPublic | BindingFlags.Instance);
            TestEngine.RunUntil(() => (bool)sideCrash.GetValue(player.motor));

            Assert.InRange(player.Transform.position.x, 5.6f, 6f);
        }
    }
}
