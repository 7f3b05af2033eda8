using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using DG.Tweening;
using GameLogic;
using GameLogic.SceneManagement;
using Mango;
using Mango.GameData;
using Mango.Net;
using Mango.Net.RPC;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The systems around the game: tweens, sound, the effect pool, billboards and ping.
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
            TestEngine.RunUntil(() => first != null);
            pool.RecycleFx("fx_hit.prefab", first);
            Assert.False(first.activeSelf);

            pool.GetFx("fx_hit.prefab", go => second = go);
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

            EventDispatcher.TriggerEvent<uint, uint>(LogicEvent.SceneEvent.BeforeSceneUnload, 1, 2);
            EngineHost.RunFrame();

            Assert.True(kept != null);
            Assert.True(dropped == null);
        }

        [Fact]
        public void BillboardDrawsOneSeparatorPerHpUnitAndShrinksWithHp()
        {
            Start();
            LuaGameDataControler.Instance.dataMap["GlobalParamsData"] = new LuaGameData("GlobalParamsData",
                new Dictionary<string, string> { { "key", "string" }, { "value", "string" } },
                new Dictionary<int, Dictionary<string, string>>
                {
                    { 1, new Dictionary<string, string> { { "key", "battle_state_duration" }, { "value", "5000" } } },
                    { 2, new Dictionary<string, string> { { "key", "hpUnit" }, { "value", "200" } } },
                    { 3, new Dictionary<string, string> { { "key", "float_text_max_scale" }, { "value", "1.5" } } },
                    { 4, new Dictionary<string, string> { { "key", "float_text_timestamp" }, { "value", "100,300,600,900" } } },
                });
            // GlobalParamsData keeps the first table it read; this test's rows replace it.
            foreach (string cache in new[] { "_dataMap", "_cachedRawData" })
            {
                typeof(GlobalParamsData).GetField(cache, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            }
            if (!GameObject.Find("UIFrame/BottommostStage"))
            {
                new GameObject("BottommostStage", typeof(RectTransform)).transform.SetParent(new GameObject("UIFrame", typeof(RectTransform)).transform);
            }
            ModelData model = new ModelData();
            model.SetData(new KeyValuePair<int, Dictionary<string, string>>(1, new Dictionary<string, string> { { "floatTextAreaSize", "80,100" } }));
            BoardMonster monster = new BoardMonster(model) { eid = 9100, hp = 1000, maxHp = 1000 };
            GameWorld.Instance.thePlayer = GameWorld.Instance.thePlayer ?? new EntityAvatar();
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
            panel.SetOwner(monster);
            panel.AddBillBoardItem(new BillBoardData { type = BillBoardType.HpBoard1, owner = monster, prefab = BillboardItem.ITEM_PREFAB, prefix = "Hp", scale = 1f, h = 20f });
            Func<IEnumerable<Transform>> lines = () => GameObject.Find("UIFrame/BottommostStage").transform.GetComponentsInChildren<Transform>()
                .Where(t => t.gameObject.activeInHierarchy && t.parent.name == "LineList");
            TestEngine.RunUntil(() => lines().Count() == 4);
            Assert.Equal(new[] { 15f, 30f, 45f, 60f }, lines().Select(t => ((RectTransform)t).anchoredPosition.x).OrderBy(x => x));

            monster.hp = 400;
            Transform fg = null;
            TestEngine.RunUntil(() => (fg = GameObject.Find("UIFrame/BottommostStage").transform.GetComponentsInChildren<Transform>()
                .First(t => t.name == "FG" && t.parent.name == "FG")) != null && ((RectTransform)fg).sizeDelta.x == 30f);
            UnityEngine.Object.Destroy(panel.gameObject);
            UnityEngine.Object.Destroy(go);
        }

        [Fact]
        public void PingIsSentAndItsReplyPublishedInMilliseconds()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "RalvaTix.slnx")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            // The avatar of an earlier test would leave the world through Lua (not running here).
            GameWorld.Instance.thePlayer = null;
            var listener = GameServer.Program.Start(Path.Combine(dir, "001_GameLogic/Resources/data/entity_defs"), 0);
            ServerProxy proxy = ServerProxy.Instance;
            int ping = -1;
            Action<object[]> onBaseLogin = args => proxy.BaseLogin((string)args[2]);
            Action<BaseAttachedInfo> onAttached = a => GameWorld.Instance.AttachPlayer(a);
            Action<int> onPing = ms => ping = ms;
            EventDispatcher.AddEventListener_Objects(Events.PlutoEvents.BaseLogin, onBaseLogin);
            EventDispatcher.AddEventListener(Events.PlutoEvents.EntityAttached, onAttached);
            EventDispatcher.AddEventListener(LogicEvent.PingEvent.RefreshPing, onPing);
            try
            {
                Assert.True(proxy.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ServerProxy.DEFAULT_TIMEOUT));
                proxy.CheckDefMD5(DefParser.Instance.DefMd5);
                proxy.Login("pinger", "secret", "");
                TestEngine.RunUntil(() =>
                {
                    proxy.Update();
                    Singleton<PingSystem>.Instance.Update();
                    return ping >= 10 && ping < 500;
                });
            }
            finally
            {
                proxy.Disconnect();
                listener.Stop();
                EventDispatcher.RemoveEventListener_Objects(Events.PlutoEvents.BaseLogin, onBaseLogin);
                EventDispatcher.RemoveEventListener(Events.PlutoEvents.EntityAttached, onAttached);
                EventDispatcher.RemoveEventListener(LogicEvent.PingEvent.RefreshPing, onPing);
            }
        }
        [Fact]
        public void TweenRunsOverFramesToItsEndThenCompletesOnce()
        {
            Transform t = new GameObject("TweenTarget").transform;
            int completed = 0;
            Tweener tw = TweenUtils.DOScale(t, Vector3.one, new Vector3(4, 4, 0), 0.2f);
            TweenUtils.SetComplete(TweenUtils.SetEase(tw, Ease.InQuad), () => completed++);

            EngineHost.RunFrame();
            Assert.True(TweenUtils.IsPlaying(tw));
            Assert.True(t.localScale.x >= 1f && t.localScale.x < 4f);
            TestEngine.RunUntil(() => completed > 0);
            EngineHost.RunFrame();

            Assert.Equal(new Vector3(4, 4, 0), t.localScale);
            Assert.Equal(1, completed);
            Assert.False(TweenUtils.IsPlaying(tw));
            UnityEngine.Object.Destroy(t.gameObject);
        }

        [Fact]
        public void TweenPlayedBackwardsReturnsToItsStartWithoutCompleting()
        {
            Transform t = new GameObject("TweenBack").transform;
            int completed = 0;
            Tweener tw = TweenUtils.SetAutoKill(TweenUtils.DOLocalMoveX(t, 0f, 10f, 0.1f), false);
            TweenUtils.SetComplete(tw, () => completed++);
            TestEngine.RunUntil(() => completed == 1);

            TweenUtils.Play(tw, false);
            TestEngine.RunUntil(() => !TweenUtils.IsPlaying(tw));

            Assert.Equal(0f, t.localPosition.x);
            Assert.Equal(1, completed);
            UnityEngine.Object.Destroy(t.gameObject);
        }

        [Fact]
        public void SoundPlaysOnTheSourceAtTheEffectVolume()
        {
            AudioSource source = new GameObject("Speaker").AddComponent<AudioSource>();
            SoundSystem.SetVolume(0.5f);
            Singleton<SoundSystem>.Instance.Play((int)SoundID.COMMON_0012, source, false);
            SoundSystem.SetVolume(1f);

            Assert.True(source.isPlaying);
            Assert.Equal("Sound_12", source.clip.name);
            Assert.False(source.loop);
            Assert.Equal(0.5f, source.volume);
            UnityEngine.Object.Destroy(source.gameObject);
        }
    }
}
