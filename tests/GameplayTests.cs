/*
 * Tests for the combat rules: the damage areas, the queued hits, the motion state machine and what
 * one hit does to its target. Each test builds its world through NewWorld, which swaps in a
 * one-skill SkillData table and an empty upgrade table. Monster adds the other entities, each with
 * a GameObject and its components. The fields save the loaded tables, the global params and the
 * world's player when the test object is made, and Dispose destroys what the test built and puts
 * them back. Frames are driven by EngineHost.RunFrame, GameWorld.Instance.Update and
 * TestEngine.RunUntil.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using GameLogic.BattleManagement;
using GameLogic.BattlePhysical;
using GameLogic.BattlePhysical.DamageCheck;
using Mango.GameData;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the fighting rests on: the damage areas, the hit queue, the motion state machine
    /// and a hit's effect on its target.
    /// </summary>
    public class GameplayTests : IDisposable
    {
        /// <summary>
        /// The skill id that NewWorld puts in the SkillData table; hits carry it and a killed
        /// target records it.
        /// </summary>
        const int SKILL = 1001;
        /// <summary>
        /// The skill's victimAction value, which a hit sets as the victim's Action animator
        /// integer.
        /// </summary>
        const int VICTIM_ACTION = 5;

        /// <summary>
        /// Swapping in a param set with a 5000 battle-state duration returns the params loaded
        /// before, so Dispose can swap them back.
        /// </summary>
        readonly LuaGameData savedGlobalParams = TestEngine.SwapGlobalParams(TestEngine.GlobalParams("battle_state_duration", "5000"));
        /// <summary>
        /// The loaded tables are kept by reference, because NewWorld assigns new dictionaries
        /// rather than changing these ones.
        /// </summary>
        readonly Dictionary<int, SkillData> savedSkills = GameData<SkillData>.dataMap;
        readonly Dictionary<int, PlayerUpgradeData> savedUpgrades = GameData<PlayerUpgradeData>.dataMap;
        readonly EntityAvatar savedPlayer = GameWorld.Instance.thePlayer;

        /// <summary>
        /// Destroys the test's objects and puts the world and the loaded tables back.
        /// </summary>
        public void Dispose()
        {
            // Every entity a test registered, which includes each monster, has its GameObject
            // destroyed before the map is cleared.
            foreach (EntityBase e in GameWorld.Entities.Values)
            {
                UnityEngine.Object.DestroyImmediate(e.GameObject);
            }
            // The player is not in GameWorld.Entities, so it is handled here; it is null when a
            // test never called NewWorld.
            if (player != null)
            {
                TestEngine.Forget(player);
                UnityEngine.Object.DestroyImmediate(player.GameObject);
            }
            // The entity map and the hit queue are static, so leftovers would carry into the next
            // test.
            GameWorld.Entities.Clear();
            GameWorld.cachedHitQueue.Clear();
            GameWorld.Instance.thePlayer = savedPlayer;
            GameData<SkillData>.dataMap = savedSkills;
            GameData<PlayerUpgradeData>.dataMap = savedUpgrades;
            TestEngine.SwapGlobalParams(savedGlobalParams);
        }

        /// <summary>
        /// A fresh world: the local player (eid 1, faction 1) at the origin facing +z, no other
        /// entities and a skill with a hit action (the battle-state duration is the test's from its start).
        /// </summary>
        EntityAvatar player;

        EntityAvatar NewWorld()
        {
            // Clearing the map and queue lets NewWorld also be used again mid-test; isLoadingScene
            // is cleared for the code under test.
            GameWorld.Entities.Clear();
            GameWorld.cachedHitQueue.Clear();
            GameWorld.isLoadingScene = false;
            SkillData skill = new SkillData();
            // The skill gets one field, victimAction; that is all the hit tests read from it.
            skill.SetData(new KeyValuePair<int, Dictionary<string, string>>(SKILL, new Dictionary<string, string> { { "victimAction", VICTIM_ACTION.ToString() } }));
            GameData<SkillData>.dataMap = new Dictionary<int, SkillData> { { SKILL, skill } };
            // An empty upgrade table, so no upgrade data from the loaded game reaches these tests.
            GameData<PlayerUpgradeData>.dataMap = new Dictionary<int, PlayerUpgradeData>();
            player = new EntityAvatar();
            player.eid = 1;
            player.factionID = 1;
            // The player is made the world's local player and is given only a GameObject, with no
            // animator, actor or motor.
            GameWorld.Instance.thePlayer = player;
            GameObject go = new GameObject("avatar");
            player.GameObject = go;
            player.Transform = go.transform;
            return player;
        }

        /// <summary>
        /// A monster with a model (animator, actor, motor) at the point, as its SetupComponents
        /// builds it.
        /// </summary>
        static EntityMonster Monster(uint eid, float x, float z, ulong faction = 2)
        {
            // Faction 2 by default, which is an enemy of the player's faction 1, with 100 of 100
            // hp.
            EntityMonster m = new EntityMonster { eid = eid, factionID = faction, hp = 100, maxHp = 100 };
            // Each monster gets a timer manager of its own.
            m.timerManager = Mango.TimerManager.Create();
            GameObject go = new GameObject("monster" + eid);
            go.transform.position = new Vector3(x, 0f, z);
            m.GameObject = go;
            m.Transform = go.transform;
            m.animator = go.AddComponent<Animator>();
            // The animator is given an empty controller.
            m.animator.runtimeAnimatorController = new RuntimeAnimatorController();
            ActorMonster actor = go.AddComponent<ActorMonster>();
            actor.theEntity = m;
            m.actor = actor;
            m.motor = go.AddComponent<MotorMonster>();
            // Registering by eid is what lets area checks find the monster and lets hits reach it
            // by its id.
            GameWorld.Entities[eid] = m;
            return m;
        }

        #region damage areas

        [Fact]
        public void RectangleCheckFindsTheEnemiesInTheBoxAhead()
        {
            EntityAvatar player = NewWorld();
            EntityMonster ahead = Monster(10, 0f, 3f);
            Monster(11, 0f, -3f);
            Monster(12, 3f, 0.5f);
            Monster(13, 0.5f, 1f, 1);

            // The player faces +z. Only 10, straight ahead at z=3, is returned. Monster 11 is
            // behind, 12 is off to the side at x=3, and 13 is near and ahead but shares the
            // player's faction 1.
            Assert.Equal(new List<EntityBase> { ahead }, RectangleCheck.GetLegitEnemyList(4f, 1f, player));

            // Turned to face +x, the same box takes the one on the right.
            player.Transform.eulerAngles = new Vector3(0f, 90f, 0f);
            // Facing +x, monster 12 at (3, 0.5) lies ahead, and monster 10 at (0, 3) is now off to
            // the side.
            List<EntityBase> right = RectangleCheck.GetLegitEnemyList(4f, 1f, player);
            Assert.Equal(new uint[] { 12 }, right.ConvertAll(e => e.eid).ToArray());
        }

        [Fact]
        public void DistanceCheckReportsTheEnemiesOnceThenStops()
        {
            EntityAvatar player = NewWorld();
            Monster(10, 0f, 2f);
            List<EntityBase> found = null;
            int calls = 0;
            DistanceCheck check = player.GameObject.AddComponent<DistanceCheck>();
            // The callback counts its calls and keeps the list it was given; the monster is 2
            // units ahead.
            check.Init(player, 1f, 4f, enemies => { found = enemies; calls++; }, null);

            // The second frame shows that the check reports once: it disables itself after its
            // first report.
            EngineHost.RunFrame();
            EngineHost.RunFrame();

            Assert.Equal(1, calls);
            Assert.Equal(10u, found[0].eid);
            Assert.False(check.enabled);
        }

        [Theory]
        [InlineData(0f, 3.9f, 0f, true)]      // inside along the box's own axis
        [InlineData(1.4f, 0f, 0f, true)]      // the circle reaches over the side
        [InlineData(1.9f, 3.9f, 0f, false)]   // beyond the corner
        [InlineData(3.9f, 0f, -90f, true)]    // turned a quarter, the long side lies along x
        public void BoxCircleIntersectionFollowsTheTurnedBox(float px, float py, float angle, bool meets)
        {
            Vector2 halfSize = new Vector2(1f, 4f);
            // The box has half-sizes 1 by 4 at the origin and the circle has radius 0.5. At x=1.4
            // the circle reaches 0.4 past the side, which is inside 0.5. At (1.9, 3.9) the gap in
            // x is 0.9, so they do not meet.
            Assert.Equal(meets, BattleManagerHelper.OBB_BoxCircleIntersect(Vector2.zero, halfSize, new Vector2(px, py), 0.5f, angle));
        }

        #endregion

        #region hits

        [Fact]
        public void HitQueueAppliesFivePerFrameAndDropsTheBacklogBeyondTwenty()
        {
            NewWorld();
            EntityMonster target = Monster(10, 0f, 5f);
            target.hp = 1000;
            // Thirty hits of 1 damage each, from the player (eid 1) on monster 10, all queued
            // before any frame runs.
            for (int i = 0; i < 30; i++)
            {
                GameWorld.cachedHitQueue.Enqueue(BattleManagerBase.GetHitArg(HitArgType.Weapon, 1, 10, SKILL, new List<float> { 0f, 1f }));
            }

            // The 9 oldest are dropped until 20 wait behind the one dequeued; then 5 are applied.
            GameWorld.Instance.Update();
            // Update dequeues one hit and drops the 9 oldest of the 29 behind it, leaving 20. It
            // applies 5 hits in all, so hp goes from 1000 to 995 and the queue goes from 21 to 16.
            Assert.Equal(995u, target.hp);
            Assert.Equal(16, GameWorld.cachedHitQueue.Count);

            // With 16 waiting nothing is dropped, so 5 more apply: hp goes to 990 and the queue to
            // 11.
            GameWorld.Instance.Update();
            Assert.Equal(990u, target.hp);
            Assert.Equal(11, GameWorld.cachedHitQueue.Count);
        }

        [Fact]
        public void HitTakesHpAndShieldPlaysTheHitActionAndKillsAtZero()
        {
            NewWorld();
            EntityMonster target = Monster(10, 0f, 5f);
            target.hp = 30;

            // The second value of the list is the damage: 20 of 30 hp leaves 10.
            BattleManagerBase.OnEntityHit(BattleManagerBase.GetHitArg(HitArgType.Weapon, 1, 10, SKILL, new List<float> { 0f, 20f }));
            Assert.Equal(10u, target.hp);
            Assert.Equal("hit", target.CurrentMotionState);
            Assert.Equal(VICTIM_ACTION, target.animator.GetInteger("Action"));
            // The hit also records its attacker, the player's eid 1.
            Assert.Equal(1u, target.lastAttacker);

            // A 25 damage hit on 10 hp ends at 0 rather than going below it, and the hit's skill
            // is kept as the killer action.
            BattleManagerBase.OnEntityHit(BattleManagerBase.GetHitArg(HitArgType.Weapon, 1, 10, SKILL, new List<float> { 0f, 25f }));
            Assert.Equal(0u, target.hp);
            Assert.True(target.IsDead);
            Assert.Equal("dead", target.CurrentMotionState);
            Assert.Equal(SKILL, target.killerActionId);

            // The dead take no more hits.
            BattleManagerBase.OnEntityHit(BattleManagerBase.GetHitArg(HitArgType.Weapon, 1, 10, SKILL, new List<float> { 0f, 5f }));
            // A third hit of 5 damage leaves hp at 0, because hits on a dead entity are ignored.
            Assert.Equal(0u, target.hp);
        }

        #endregion

        #region motion state machine

        [Fact]
        public void MotionStateChangesIgnoreTheSameStateButRestartTheLoopingOnes()
        {
            NewWorld();
            EntityMonster m = Monster(10, 0f, 5f);
            MotorBase motor = m.motor;

            // Entering walking sets the motor's target animator speed to 0.4.
            m.ChangeMotionState("walking");
            Assert.Equal("walking", m.CurrentMotionState);
            Assert.Equal(0.4f, motor.targetAnimatorSpeed);
            // Walking is re-entered: its Process runs again.
            motor.targetAnimatorSpeed = 0.9f;
            // The speed is changed by hand first so the test can see whether the state's Process
            // ran again.
            m.ChangeMotionState("walking");
            Assert.Equal(0.4f, motor.targetAnimatorSpeed);

            m.ChangeMotionState("idle");
            Assert.Equal("idle", m.CurrentMotionState);
            Assert.Equal(0f, motor.targetAnimatorSpeed);
            // Idle is not: a second change to it does nothing.
            motor.targetAnimatorSpeed = 0.9f;
            // Idle is not re-entered, so the 0.9 set by hand stays.
            m.ChangeMotionState("idle");
            Assert.Equal(0.9f, motor.targetAnimatorSpeed);

            // An unknown state name leaves the current state as it was.
            m.ChangeMotionState("no such state");
            Assert.Equal("idle", m.CurrentMotionState);
        }

        [Fact]
        public void ActorPlaysAnActionParkedDuringATransitionAndReturnsToIdleAfterTwoSeconds()
        {
            NewWorld();
            EntityMonster m = Monster(10, 0f, 5f);
            // An action is parked on the actor as its last action, and the next frame plays it on
            // the animator.
            m.actor.lastAction = 7;
            EngineHost.RunFrame();
            Assert.Equal(7, m.animator.GetInteger("Action"));
            // After that frame the actor's lastSetActionTime is 2.
            Assert.Equal(2f, m.actor.lastSetActionTime);

            // Running until 2.1 seconds have passed lets the actor set Action back to 0, while the
            // entity's lastSetAction keeps 7.
            float end = Time.time + 2.1f;
            TestEngine.RunUntil(() => Time.time > end);
            Assert.Equal(0, m.animator.GetInteger("Action"));
            Assert.Equal(7, m.lastSetAction);
        }

        #endregion
    }
}
