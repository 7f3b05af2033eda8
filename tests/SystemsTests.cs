/*
 * Tests the effect pool and the HP billboard on the one engine that TestEngine builds for the run.
 * Each test first calls Start, which sets up the pools and the asset loader, then runs frames with
 * TestEngine.RunUntil or EngineHost.RunFrame until the awaited state appears. The billboard test
 * swaps in its own global params and player and restores them in a finally block, so later tests
 * see the earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic;
using GameLogic.SceneManagement;
using Mango;
using Mango.GameData;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The systems around the game: the effect pool and billboards.
    /// </summary>
    public class SystemsTests
    {
        /// <summary>
        /// A monster whose model table row is given, as CreateModel would set it.
        /// </summary>
        class BoardMonster : EntityMonster
        {
            public BoardMonster(ModelData model)
            {
                modelData = model;
            }
        }

        /// <summary>
        /// Static, so Start initialises the pool manager and asset loader once per run, however
        /// many tests call it.
        /// </summary>
        static bool started;

        /// <summary>
        /// What LaunchSystem starts first: the pools, then the asset loader.
        /// </summary>
        static void Start()
        {
            if (!started)
            {
                started = true;
                Singleton<PoolManager>.Instance.Init();
                AssetLoader.Init(new SceneLoader());
            }
        }

        [Fact]
        public void EffectPoolReusesAReturnedEffectAndClonesABusyOne()
        {
            Start();
            SfxPool pool = PoolBase<SfxPool>.Instance;
            GameObject first = null, second = null, third = null;
            pool.GetFx("fx_hit.prefab", go => first = go);
            // GetFx hands the effect to the callback, possibly after a load, so frames run until
            // it arrives.
            TestEngine.RunUntil(() => first != null);
            pool.RecycleFx("fx_hit.prefab", first);
            Assert.False(first.activeSelf);

            // With the recycled effect free, this request gets it back at once, with no frames
            // run.
            pool.GetFx("fx_hit.prefab", go => second = go);
            // The recycled effect is busy again, so this request gets a separate clone, also
            // without frames.
            pool.GetFx("fx_hit.prefab", go => third = go);

            Assert.Same(first, second);
            Assert.True(second.activeSelf);
            Assert.NotNull(third);
            Assert.NotSame(second, third);
        }

        [Fact]
        public void SceneUnloadDestroysFreeEffectsButKeepsTheWhiteListed()
        {
            Start();
            SfxPool pool = PoolBase<SfxPool>.Instance;
            SfxPool.whiteList.Add("fx_born.prefab");
            GameObject kept = null, dropped = null;
            pool.GetFx("fx_born.prefab", go => kept = go);
            pool.GetFx("fx_exp_orb.prefab", go => dropped = go);
            TestEngine.RunUntil(() => kept != null && dropped != null);
            pool.RecycleFx("fx_born.prefab", kept);
            pool.RecycleFx("fx_exp_orb.prefab", dropped);

            // The unload destroys only effects not in use and not white-listed; the frame
            // afterwards lets the destruction take effect.
            EventDispatcher.TriggerEvent<uint, uint>(LogicEvent.SceneEvent.BeforeSceneUnload, 1, 2);
            EngineHost.RunFrame();

            // Unity's overloaded equality makes a destroyed object compare equal to null, which
            // these checks rely on.
            Assert.True(kept != null);
            Assert.True(dropped == null);
        }

        [Fact]
        public void BillboardDrawsOneSeparatorPerHpUnitAndShrinksWithHp()
        {
            Start();
            // With hpUnit 200 and maxHp 1000, the bar has 1000 / 200 = 5 units and 4 separators.
            // The asserted positions 15, 30, 45 and 60 imply a bar 75 wide.
            LuaGameData savedParams = TestEngine.SwapGlobalParams(TestEngine.GlobalParams("battle_state_duration", "5000", "hpUnit", "200",
                "float_text_max_scale", "1.5", "float_text_timestamp", "100,300,600,900"));
            EntityAvatar savedPlayer = GameWorld.Instance.thePlayer;
            // A fresh avatar stands in as the player. Its listeners are removed in the finally
            // block before the saved player comes back.
            GameWorld.Instance.thePlayer = new EntityAvatar();
            ModelData model = new ModelData();
            model.SetData(new KeyValuePair<int, Dictionary<string, string>>(1, new Dictionary<string, string> { { "floatTextAreaSize", "80,100" } }));
            BoardMonster monster = new BoardMonster(model) { eid = 9100, hp = 1000, maxHp = 1000 };
            GameObject go = new GameObject("boardMonster");
            monster.GameObject = go;
            monster.Transform = go.transform;
            ActorMonster actor = go.AddComponent<ActorMonster>();
            actor.theEntity = monster;
            actor.billboardSlot = go.transform;
            monster.actor = actor;

            // The HP board as BillBoardSystem.ShowBillboard adds it (its chat board goes to Lua, not running here).
            BillboardPanel panel = new GameObject("panel", typeof(RectTransform)).AddComponent<BillboardPanel>();
            panel.transform.SetParent(GameObject.Find("UIFrame/BottommostStage").transform);
            try
            {
                panel.SetOwner(monster);
                panel.AddBillBoardItem(new BillBoardData { type = BillBoardType.HpBoard1, owner = monster, prefab = BillboardItem.ITEM_PREFAB, prefix = "Hp", scale = 1f, h = 20f });
                // Only active lines under LineList are counted, so inactive ones left in the
                // hierarchy do not add to the count.
                Func<IEnumerable<Transform>> lines = () => panel.GetComponentsInChildren<Transform>().Where(t => t.gameObject.activeInHierarchy && t.parent.name == "LineList");
                TestEngine.RunUntil(() => lines().Count() == 4);
                // The positions are sorted before the check because the order of the children is
                // not relied on.
                Assert.Equal(new[] { 15f, 30f, 45f, 60f }, lines().Select(t => ((RectTransform)t).anchoredPosition.x).OrderBy(x => x));

                monster.hp = 400;
                // At hp 400 the fill shrinks to 400 / 1000 × 75 = 30.
                TestEngine.RunUntil(() => ((RectTransform)panel.GetComponentsInChildren<Transform>().First(t => t.name == "FG" && t.parent.name == "FG")).sizeDelta.x == 30f);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(panel.gameObject);
                UnityEngine.Object.DestroyImmediate(go);
                TestEngine.Forget(GameWorld.Instance.thePlayer);
                GameWorld.Instance.thePlayer = savedPlayer;
                TestEngine.SwapGlobalParams(savedParams);
            }
        }
    }
}
