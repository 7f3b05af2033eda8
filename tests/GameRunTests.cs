using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        /// The game on its own server with hello.lua, watching for what the server stand-in sends back.
        /// </summary>
        public class Game : GameFixture
        {
            /// <summary>
            /// Whether a damage number of the server stand-in's has been on show.
            /// </summary>
            public bool numberShown;

            /// <summary>
            /// The avatar's position that the server echoes back from the Move it got.
            /// </summary>
            public Vector3 serverPos;

            /// <summary>
            /// The monster's hp in the frame it died (the server's later values may lag behind).
            /// </summary>
            public uint? hpAtDeath;

            public Game() : base("examples/hello.lua")
            {
                EventDispatcher.AddEventListener<AOIFrame>(Events.PlutoEvents.AOI, OnFrame);
                host.AddComponent<Watcher>().game = this;
            }

            /// <summary>
            /// Looks for the damage numbers (they show for under a second) and the monster's death each frame.
            /// </summary>
            class Watcher : MonoBehaviour
            {
                public Game game;

                void LateUpdate()
                {
                    EntityBase monster = GameWorld.Entities.GetValueOrDefault(Session.MONSTER_EID);
                    if (game.hpAtDeath == null && monster?.CurrentMotionState == "dead")
                    {
                        game.hpAtDeath = monster.hp;
                    }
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

            public override void Dispose()
            {
                EventDispatcher.RemoveEventListener<AOIFrame>(Events.PlutoEvents.AOI, OnFrame);
                base.Dispose();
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
            TestEngine.RunUntil(() => game.hpAtDeath != null);
            Assert.Equal(0u, game.hpAtDeath);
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

            // A reply 600 ms late shows as the 500 ms limit.
            TestEngine.RunUntil(() => Time.time > 1f);
            int shown = 0;
            Action<int> show = ms => shown = ms;
            EventDispatcher.AddEventListener<int>("LogicEvent.PingEvent.RefreshFPS", show);
            PingSystem.Instance.PingResp((uint)Math.Floor(Time.time * 1000) - 600);
            EventDispatcher.RemoveEventListener<int>("LogicEvent.PingEvent.RefreshFPS", show);
            Assert.Equal(500, shown);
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
