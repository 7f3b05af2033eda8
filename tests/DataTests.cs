using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using GameLogic;
using GameLogic.SceneManagement;
using Mango;
using Mango.GameData;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data tables, text and parameters read from the shipped Resources, placeholder prefabs and scene loads.
    /// </summary>
    public class DataTests
    {
        class Host : MonoBehaviour
        {
        }

        static bool started;

        /// <summary>
        /// Starts the game's data side as LaunchSystem does (once: the asset loader with the scene loader, the Lua
        /// state with a LuaDefine that requires the shipped data class definitions), then loads both table kinds
        /// afresh, since other tests put their own rows in the same static tables, and forgets the parameter and
        /// text caches built from them.
        /// </summary>
        static void Load()
        {
            if (!started)
            {
                started = true;
                Start();
            }
            bool tables = false, luaTables = false;
            GameDataControler.Instance.Init(null, () => tables = true);
            LuaGameDataControler.Instance.Init(new GameObject("DataTests").AddComponent<Host>(), null, () => luaTables = true);
            TestEngine.RunUntil(() => tables && luaTables);
            foreach (Type t in new[] { typeof(GlobalParamsData), typeof(LanguageData) })
            {
                foreach (string cache in new[] { "_dataMap", "_cachedRawData" })
                {
                    t.GetField(cache, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }
            }
        }

        static void Start()
        {
            Assert.NotNull(TestEngine.launcher);
            string saved = Application.persistentDataPath;
            string persistent = Path.Combine(TestEngine.root, "data-persistent");
            Directory.CreateDirectory(Path.Combine(persistent, "AssetBundles"));
            using (ZipArchive zip = ZipFile.Open(Path.Combine(persistent, "AssetBundles", "Lua.zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(Path.Combine(Repo(), "001_GameLogic/Lua/GameLogic/LuaGameDataDefine.lua"), "GameLogic/LuaGameDataDefine.lua");
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("GameLogic/LuaDefine.lua").Open()))
                {
                    writer.Write("require \"GameLogic.LuaGameDataDefine\"\nfunction Launch() end\n");
                }
            }
            Application.persistentDataPath = persistent;
            try
            {
                AssetLoader.Init(new SceneLoader());
                Singleton<LuaSystem>.Instance.Init();
            }
            finally
            {
                Application.persistentDataPath = saved;
            }
        }

        static string Repo()
        {
            string repo = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "RalvaTix.slnx")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            }
            return repo;
        }

        static Dictionary<int, Dictionary<string, string>> Parse(string xml)
        {
            Dictionary<int, Dictionary<string, string>> map;
            return XmlParser.LoadIntMap(new KeyValuePair<string, string>("t", xml), out map) ? map : null;
        }

        [Fact]
        public void XmlRowsAreKeyedByIdWithTypeSuffixesStripped()
        {
            var map = Parse("<root><!-- skills --><row><id_i>7</id_i><hp_i>30</hp_i><name_s>axe</name_s><rate_f>1.5</rate_f><ab>x</ab></row>"
                + "<row><!-- no id --><hp_i>1</hp_i></row><row><id_i>8</id_i><!-- note --><list_l>1,2</list_l></row></root>");

            Assert.Equal(new[] { 7, 8 }, map.Keys);
            Assert.Equal("30", map[7]["hp"]);
            Assert.Equal("axe", map[7]["name"]);
            Assert.Equal("1.5", map[7]["rate"]);
            Assert.Equal("x", map[7]["ab"]);
            Assert.Equal("1,2", map[8]["list"]);
        }

        [Fact]
        public void XmlTableWithANonNumericIdFailsWhole()
        {
            Assert.Null(Parse("<root><row><id_i>1</id_i></row><row><id_i>one</id_i></row></root>"));
            Assert.Null(Parse("<root><row>"));
        }

        [Fact]
        public void TablesLoadFromTheShippedFilesAndAnswerById()
        {
            Load();

            SkillData skill = GameData<SkillData>.GetData(1011);
            Assert.Equal(new List<int> { 9000, 3 }, skill.autoRotate);
            Assert.Equal(new List<int> { 300, 800 }, skill.comboTimes);
            Assert.Equal(100, skill.sfx[9001]);
            Assert.Equal(1012, skill.nextSkill);
            Assert.Equal(2f, GameData<SkillData>.GetData(1001).effectiveRadius);
            Assert.Null(GameData<SkillData>.GetData(4242));
            FXData fx = GameData<FXData>.GetData(9010);
            Assert.Equal(-1f, fx.duration);
            Assert.Equal(FXConflict.Conflict, fx.isConflict);
            Assert.Equal(FxReplaceType.EXTEND, fx.replaceType);
            Assert.Equal(FXLocationType.SelfLocal, fx.locationType);
            Assert.Equal(BornFxMode.ALONE, GameData<ModelData>.GetData(10001).bornFxMode);
            Assert.Equal(1050, PlayerUpgradeData.GetPlayerUpgradeData(2).modelScaleRatio);
            Assert.Equal(20001, GameData<ModelData>.GetData(GameData<MonsterData>.GetData(1).model).id);
            Assert.Equal(500, GameData<SkillActionData>.GetData(1).actionTotalDuration);
        }

        [Fact]
        public void HandWrittenSetDataReadsRowsAsReflectionDoes()
        {
            Load();
            bool saved = SystemDefine.isLoadXmlViaSetDataCode;
            SystemDefine.isLoadXmlViaSetDataCode = true;
            try
            {
                foreach (var t in new[] { typeof(SkillData), typeof(FXData), typeof(ModelData), typeof(PlayerUpgradeData), typeof(MonsterData) })
                {
                    var byCode = typeof(GameDataControler).GetMethod("FormatXMLDataTemplateMethod").MakeGenericMethod(t)
                        .Invoke(GameDataControler.Instance, new object[] { t.GetField("fileName").GetValue(null) }) as System.Collections.IDictionary;
                    var byReflection = t.GetProperty("dataMap", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy).GetValue(null) as System.Collections.IDictionary;
                    Assert.Equal(byReflection.Count, byCode.Count);
                    foreach (object id in byReflection.Keys)
                    {
                        foreach (var p in t.GetProperties())
                        {
                            Assert.Equal(p.GetValue(byReflection[id]), p.GetValue(byCode[id]));
                        }
                    }
                }
            }
            finally
            {
                SystemDefine.isLoadXmlViaSetDataCode = saved;
            }
        }

        [Fact]
        public void GlobalParamsAnswerInEachForm()
        {
            Load();

            Assert.Equal(1500, GlobalParamsData.GetInt("fireball_speed"));
            Assert.Equal("1.5", GlobalParamsData.GetString("float_text_max_scale"));
            Assert.Equal(new Dictionary<int, int> { { 1, 9010 } }, GlobalParamsData.GetDictionary("shield_fx"));
            Assert.Equal(new List<int> { 100, 300, 600, 900 }, GlobalParamsData.GetList("float_text_timestamp"));
            Assert.Equal(new KeyValuePair<int, int>(1, 9010), Assert.Single(GlobalParamsData.GetKeyValuePariList("shield_fx")));
            Assert.Equal(0, GlobalParamsData.GetInt("no_such_key"));
        }

        [Fact]
        public void LanguageTextIsFormattedWithArguments()
        {
            Load();

            Assert.Equal("Connecting...", LanguageData.GetContent(1));
            Assert.Equal("Ann got 5 gold", LanguageData.GetContent(3, "Ann", 5));
            Assert.Equal("***", LanguageData.GetContent(999));
            Assert.Equal("map_1002", LuaGameDataControler.Instance.GetValue<string>("MapData", 1002, "sceneName"));
            Assert.Equal(1011, LuaGameDataControler.Instance.GetDataItem("WeaponData", 1).GetValue<int>("skills"));
            Assert.Equal("map_1002", Singleton<LuaSystem>.Instance.CallMethod("MapData", "GetValue", 1002, "sceneName")[0]);
        }

        [Fact]
        public void PlaceholderPrefabIsInstantiatedWithItsChildren()
        {
            Load();
            GameObject first = null, second = null;

            SubAssetLoader.GetUIPrefab("HpBoardUI_1.prefab", go => first = go);
            SubAssetLoader.GetAvatarInstance("avatar_dress_01.prefab", go => second = go, SubAssetLoader.MeshQualityFlag.MID);
            TestEngine.RunUntil(() => first != null && second != null);

            Assert.Equal("HpBoardUI_1(Clone)", first.name);
            Assert.True(first.activeInHierarchy);
            Assert.IsType<RectTransform>(first.transform.FindChild("BG/BulletList/b19"));
            Assert.NotNull(first.transform.FindChild("BG/StarList/Row2/Star4").GetComponent<UnityEngine.UI.Image>());
            Assert.False(first.transform.FindChild("Text/FloatTextContainer/FloatText").gameObject.activeSelf);
            Assert.NotNull(second.transform.FindChild("bip_master/Bip_locomotion/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head"));
            Assert.NotSame(first, UnityEngine.Object.Instantiate(first));
            Assert.Equal(first.transform.childCount, UnityEngine.Object.Instantiate(first).transform.childCount);
        }

        [Fact]
        public void AssetBundleLoaderReadsTheSameShippedFiles()
        {
            Load();
            LoadAssetBundle bundles = new GameObject("bundles").AddComponent<LoadAssetBundle>();
            bundles.Init();
            TextAsset[] xml = null;
            GameObject fx = null;
            bool? sceneLoaded = null;

            bundles.LoadAllAssets<TextAsset>("assets$resources$data$xml.uab", assets => xml = assets);
            bundles.Load<GameObject>("fx_hit.prefab", go => fx = go);
            bundles.LoadScene("map_1001", ok => sceneLoaded = ok);
            TestEngine.RunUntil(() => xml != null && fx != null && sceneLoaded != null);

            Assert.Contains(xml, asset => asset.name == "skill" && asset.text.Contains("<id_i>1011</id_i>"));
            Assert.Equal("fx_hit", fx.name);
            Assert.True(sceneLoaded);
            Assert.Equal("map_1001", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            UnityEngine.Object.Destroy(bundles.gameObject);
        }

        [Fact]
        public void SceneLoadEndsInTheSceneLoadedEvent()
        {
            Load();
            LuaGameDataItem loadedMap = null;
            Action<LuaGameDataItem> onLoaded = map => loadedMap = map;
            EventDispatcher.AddEventListener<LuaGameDataItem>(LogicEvent.SceneEvent.AfterSceneLoaded, onLoaded);
            try
            {
                GameWorld.isLoadingScene = true;
                AssetLoader.LoadScene(1002);
                TestEngine.RunUntil(() => loadedMap != null);
            }
            finally
            {
                EventDispatcher.RemoveEventListener<LuaGameDataItem>(LogicEvent.SceneEvent.AfterSceneLoaded, onLoaded);
            }

            Assert.Equal(1002, loadedMap.id);
            Assert.False(GameWorld.isLoadingScene);
            Assert.Same(loadedMap, GameWorld.Instance.curScene.mapData);
            Assert.NotNull(GameWorld.Instance.curScene.mapTimer);
            Assert.Equal("Main Camera", SceneBase.GetMainCamera().name);
            Assert.Equal("map_1002", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
