/*
 * Each test opens a GameFixture, types a command on its server console through
 * game.server.Command, and then steps engine frames with TestEngine.RunUntil until the game shows
 * the effect. Only after that wait does it assert. The tests read and change the static GameWorld,
 * so they depend on each fixture being disposed and on the assembly running tests one at a time.
 * Spawn turns a spawn line into the eid that the game's entity map is keyed by.
 */
using System;
using System.IO;
using System.Linq;
using GameLogic;
using GameServer;
using Mango;
using Mango.Net;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that the server starts, each in a game of its own: a line typed on the server stand-in's console
    /// reaches the game through the entity definitions.
    /// </summary>
    public class ServerEventTests
    {
        /// <summary>
        /// The eid that the server printed for a spawn line.
        /// </summary>
        static uint Spawn(GameFixture game, string line)
        {
            // The reply is expected to end with the new eid, for example "spawned ... 1234", which
            // gives 1234.
            string said = game.server.Command("spawn " + line);
            // This check comes before the parse, so a refused spawn fails with the reply in the
            // message instead of a format exception.
            Assert.StartsWith("spawned", said);
            return uint.Parse(said.Split(' ').Last());
        }

        [Fact]
        public void EachEntityTypeComesInAsItsClassAndLeaves()
        {
            using (GameFixture game = new GameFixture())
            {
                var spawned = new[]
                {
                    Tuple.Create(typeof(EntityBullet), Spawn(game, "Bullet 100 100 configID=1 masterEID=100 range=1000")),
                    Tuple.Create(typeof(EntityTrap), Spawn(game, "Trap 300 -200 configID=1 dress=5 hp=50 maxHp=50")),
                    Tuple.Create(typeof(EntityBeast), Spawn(game, "Beast -200 300 configID=1 nickName=Wolf hp=80 maxHp=80")),
                    Tuple.Create(typeof(EntityDrop), Spawn(game, "Drop 400 400 configID=1")),
                    Tuple.Create(typeof(EntityBomb), Spawn(game, "Bomb 0 300 configID=1 skillID=5001 masterEID=201 endx=500 speed=300")),
                };
                // Entities arrive over the connection some frames later, so all five must be
                // present before the type checks run; RunUntil fails after ten seconds.
                TestEngine.RunUntil(() => spawned.All(s => GameWorld.Entities.ContainsKey(s.Item2)));
                Assert.All(spawned, s => Assert.IsType(s.Item1, GameWorld.Entities[s.Item2]));
                // Index 2 is the Beast, so this checks that a string property on the spawn line
                // reached the entity.
                Assert.Equal("Wolf", GameWorld.Entities[spawned[2].Item2].nickName);

                // The reply echoes the eid, but the entity only leaves the map once the client has
                // handled the removal, hence the wait below.
                Assert.Equal("removed " + spawned[2].Item2, game.server.Command("remove " + spawned[2].Item2));
                TestEngine.RunUntil(() => !GameWorld.Entities.ContainsKey(spawned[2].Item2));
                // The server answers a missing eid with text and does not throw.
                Assert.Equal("no entity 999", game.server.Command("remove 999"));

                // The monster's die effect plays where it stood as it leaves.
                Vector3 at = GameWorld.Entities[Session.MONSTER_EID].Transform.position;
                // The position has to be read before this removal, since the entity is no longer
                // in the map afterwards.
                game.server.Command("remove " + Session.MONSTER_EID);
                // The whole scene is scanned each frame for the effect object, matched by name
                // prefix and an exact position.
                TestEngine.RunUntil(() => UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Any(go => go.name.StartsWith("fx_born") && go.transform.position == at));
            }
        }

        [Fact]
        public void DropBesideTheAvatarIsPickedUpAndLeaves()
        {
            using (GameFixture game = new GameFixture())
            {
                // The drop is one unit along x from the avatar, which spawns at the origin.
                uint drop = Spawn(game, "Drop 100 0 configID=1");
                TestEngine.RunUntil(() => GameWorld.Entities.ContainsKey(drop));
                // The avatar stands a unit away: the client asks for it, the server grants it and takes it away.
                TestEngine.RunUntil(() => !GameWorld.Entities.ContainsKey(drop));
            }
        }

        [Fact]
        public void AvatarDiesAndGetsUpByItsStateFlag()
        {
            using (GameFixture game = new GameFixture())
            {
                EntityAvatar player = GameWorld.Instance.thePlayer;
                // Eid 100 is the avatar; a stateFlag of 1 drives it into the dead motion state.
                game.server.Command("set 100 stateFlag=1");
                TestEngine.RunUntil(() => player.CurrentMotionState == "dead");
                Assert.True(player.IsDead);

                game.server.Command("set 100 stateFlag=0");
                // This separate wait proves the avatar went through the get-up phase and did not
                // jump straight from dead to idle.
                TestEngine.RunUntil(() => player.isGettingUpFromDeath);
                TestEngine.RunUntil(() => player.CurrentMotionState == "idle" && !player.isGettingUpFromDeath);
                Assert.False(player.IsDead);
            }
        }

        [Fact]
        public void SceneSwitchLoadsTheNewMapPutsTheAvatarAtItsEntryAndBringsTheAoiBackAsItStands()
        {
            using (GameFixture game = new GameFixture())
            {
                // The monster is killed first so that the check after the switch can show the AOI
                // resent it still dead.
                game.server.Command("set " + Session.MONSTER_EID + " hp=0 stateFlag=1");
                TestEngine.RunUntil(() => GameWorld.Entities[Session.MONSTER_EID].CurrentMotionState == "dead");
                EntityBase before = GameWorld.Entities[Session.MONSTER_EID];

                game.server.Command("set 100 sceneID=1002");
                // "monster != before" requires a new object, which means the entity was sent again
                // for the new map and not kept over.
                TestEngine.RunUntil(() => GameWorld.Instance.curMapId == 1002 && !GameWorld.isLoadingScene
                    && GameWorld.Entities.TryGetValue(Session.MONSTER_EID, out EntityBase monster) && monster != before && monster.CurrentMotionState == "dead");

                Assert.Equal(1002, GameWorld.Instance.curMapData.id);
                // The avatar's last server position, the origin, is off map 1002's ground: it stands at the entry.
                Vector3 at = GameWorld.Instance.thePlayer.Transform.position;
                // Only x and z are compared; the height is left to the map's ground.
                Assert.Equal((5f, 5f), (at.x, at.z));
                Assert.True(GameWorld.Entities[Session.MONSTER_EID].IsDead);
            }
        }

        [Fact]
        public void EachMainWeaponFiresItsOwnSkillsOnAFightingMap()
        {
            using (GameFixture game = new GameFixture())
            {
                // The weapons are only tried after moving to map 1002, the fighting map.
                game.server.Command("set 100 sceneID=1002");
                TestEngine.RunUntil(() => GameWorld.Instance.curMapId == 1002 && !GameWorld.isLoadingScene);
                EntityAvatar player = GameWorld.Instance.thePlayer;
                // The rocket gun, the gatling and the shotgun (the default handler), pressed as the skill panel does.
                foreach (var (item, skill) in new[] { (2, 1001), (5, 1051), (1, 1011) })
                {
                    // Each weapon item id is paired with the skill it should cast: 2 with 1001, 5
                    // with 1051 and 1 with 1011.
                    game.server.Command("set 100 weapon=" + item);
                    // The full press is repeated every frame because the weapon change reaches the
                    // avatar only after some frames.
                    TestEngine.RunUntil(() =>
                    {
                        CSharpBridge.UI_CastSkillPanel_Button_Down();
                        CSharpBridge.UI_CastSkillPanel_Button_Press();
                        CSharpBridge.UI_CastSkillPanel_Button_Up();
                        return player.curSkillID == skill;
                    });
                }
            }
        }

        [Fact]
        public void DroppedConnectionReconnectsToTheSameAvatar()
        {
            using (GameFixture game = new GameFixture())
            {
                EntityAvatar player = GameWorld.Instance.thePlayer;
                EntityBase monster = GameWorld.Entities[Session.MONSTER_EID];
                Assert.Equal("dropped the connection", game.server.Command("drop"));

                // The reconnect shows up as a fresh monster object replacing the one kept above.
                TestEngine.RunUntil(() => GameWorld.Entities.TryGetValue(Session.MONSTER_EID, out EntityBase again) && again != monster);
                // The avatar object survives the reconnect and is not rebuilt.
                Assert.Same(player, GameWorld.Instance.thePlayer);
                Assert.False(GameWorld.Instance.isReconneting);
                Assert.True(ServerProxy.Instance.Connected);
                // The monster sent again is counted once.
                Assert.Equal(1, GameWorld.Instance.MonsterCount);
            }
        }

        [Fact]
        public void ReconnectWithAKeyTheServerDoesNotKnowAsksToRestart()
        {
            using (GameFixture game = new GameFixture())
            {
                // A new server on the same port has given out no key.
                game.server.Stop();
                // The new server listens on the old port, so the client's reconnect reaches it,
                // but it holds no key for this client.
                Server fresh = GameServer.Program.Start(Path.Combine(TestEngine.repo, "001_GameLogic/Resources/data/entity_defs"), game.server.Port);
                try
                {
                    // A confirmAction set on the Lua bridge stands for the restart prompt shown to
                    // the player.
                    TestEngine.RunUntil(() => LuaSystem.Instance.GetProperty("LuaSystemBridge", "confirmAction") != null);
                    Assert.True(GameWorld.Instance.isReconneting);
                }
                finally
                {
                    // The new server is stopped even when the wait fails, so it does not keep the
                    // port during later tests.
                    fresh.Stop();
                }
            }
        }

        [Fact]
        public void BroadcastShowsAsWaveTextOrTipBoxByItsKind()
        {
            using (GameFixture game = new GameFixture())
            {
                // UI messages are written to the console, so it is captured to read them and
                // restored in the finally block.
                TextWriter saved = Console.Out;
                StringWriter shown = new StringWriter();
                Console.SetOut(shown);
                try
                {
                    // Kind 2 is expected to show as wave text and kind 1 as a tip box.
                    game.server.Command("rpc broadCastResp 2 server going down");
                    game.server.Command("rpc broadCastResp 1 welcome back");
                    // The tip-box command is sent second, so waiting for its line is taken as the
                    // point where both messages have been shown.
                    TestEngine.RunUntil(() => shown.ToString().Contains("[TipBox]"));
                }
                finally
                {
                    Console.SetOut(saved);
                }
                Assert.Contains("[WaveText] server going down", shown.ToString());
                // Single requires exactly one tip-box line, which carries the fixed prefix in
                // front of the text.
                Assert.Contains("[TipBox] 系统消息: welcome back", shown.ToString().Split('\n').Single(l => l.Contains("[TipBox]")));
            }
        }

        [Fact]
        public void ServerTimeZoneOpeningAndEscapeTimeReachTheGameClock()
        {
            // The cached time data is cleared and the zone set to 99 before the fixture connects,
            // so the wait below can tell when the server's values have replaced them.
            MangoTime.Instance.ReleaseMangoTimeData();
            MangoTime.Instance.SetTimeZone(99);
            using (GameFixture game = new GameFixture())
            {
                TestEngine.RunUntil(() => MangoTime.Instance.GetServerOpenTime() != 0 && MangoTime.Instance.GetTimeZone() != 99);
                int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // An opening time within the last minute shows that the server started during this
                // test.
                Assert.InRange(MangoTime.Instance.GetServerOpenTime(), now - 60, now);
                Assert.InRange(MangoTime.Instance.GetEscapeSecond(), 0, 60);
                // The game clock must be within two seconds of wall-clock time.
                Assert.InRange(MangoTime.Instance.GetSecond(), now - 2, now + 2);
            }
        }
    }
}
