/*
 * Checks the data layer in two ways: XmlParser.LoadIntMap on inline XML strings, and the tables,
 * global parameters, language text and Lua-side tables read from the shipped Resources. Each test
 * on shipped data calls Load first. Load starts the asset loader and the Lua state through Start
 * only on its first call in the process, then reloads both table kinds by driving frames with
 * TestEngine.RunUntil until both completion callbacks have fired.
 */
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
    /// The data tables, text and parameters read from the shipped Resources.
    /// </summary>
    public class DataTests
    {
        class Host : MonoBehaviour
        {
        }

        /// <summary>
        /// Static, so it is shared by every test in the process; it turns true before Start runs,
        /// so a Start that throws is not retried.
        /// </summary>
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
            // Both Init calls report completion through their callbacks, so the flags stay false
            // until the loads finish and RunUntil keeps running frames until then.
            GameDataControler.Instance.Init(null, () => tables = true);
            GameObject host = new GameObject("DataTests");
            LuaGameDataControler.Instance.Init(host.AddComponent<Host>(), null, () => luaTables = true);
            TestEngine.RunUntil(() => tables && luaTables);
            // The host component is needed only while the Lua tables load; it is destroyed once
            // both flags are set.
            UnityEngine.Object.Destroy(host);
            foreach (Type t in new[] { typeof(GlobalParamsData), typeof(LanguageData) })
            {
                foreach (string cache in new[] { "_dataMap", "_cachedRawData" })
                {
                    // The static fields are cleared by name through reflection, so if either class
                    // lacks one of them, GetField returns null and this line throws a
                    // NullReferenceException.
                    t.GetField(cache, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }
            }
        }

        static void Start()
        {
            string saved = Application.persistentDataPath;
            string persistent = Path.Combine(TestEngine.root, "data-persistent");
            Directory.CreateDirectory(Path.Combine(persistent, "AssetBundles"));
            // The archive holds two entries: the repository's LuaGameDataDefine.lua, and a
            // generated LuaDefine.lua that requires it and defines an empty Launch.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(persistent, "AssetBundles", "Lua.zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(Path.Combine(TestEngine.repo, "001_GameLogic/Lua/GameLogic/LuaGameDataDefine.lua"), "GameLogic/LuaGameDataDefine.lua");
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("GameLogic/LuaDefine.lua").Open()))
                {
                    writer.Write("require \"GameLogic.LuaGameDataDefine\"\nfunction Launch() end\n");
                }
            }
            // The persistent path points at the folder holding the new Lua.zip only while the
            // loader and Lua state initialise; the finally block puts it back even if either Init
            // throws.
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

        static Dictionary<int, Dictionary<string, string>> Parse(string xml)
        {
            Dictionary<int, Dictionary<string, string>> map;
            // LoadIntMap reports failure by returning false, which becomes null here, so tests can
            // assert that a whole table was rejected.
            return XmlParser.LoadIntMap(new KeyValuePair<string, string>("t", xml), out map) ? map : null;
        }

        [Fact]
        public void XmlRowsAreKeyedByIdWithTypeSuffixesStripped()
        {
            // The first row shows that the _i, _s and _f suffixes are removed and that a name with
            // no suffix, ab, is kept. The second row has no id, so it is left out and the keys are
            // only 7 and 8. The comments inside rows are skipped.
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
            // A single id that does not parse as a number rejects the table, even though row 1 is
            // valid; truncated XML is rejected too.
            Assert.Null(Parse("<root><row><id_i>1</id_i></row><row><id_i>one</id_i></row></root>"));
            Assert.Null(Parse("<root><row>"));
        }

        [Fact]
        public void TablesLoadFromTheShippedFilesAndAnswerById()
        {
            Load();

            Assert.Equal(1012, GameData<SkillData>.GetData(1011).nextSkill);
            // An id missing from the table gives null, not an exception.
            Assert.Null(GameData<SkillData>.GetData(4242));
        }

        [Fact]
        public void HandWrittenSetDataReadsRowsAsReflectionDoes()
        {
            Load();
            bool saved = SystemDefine.isLoadXmlViaSetDataCode;
            // With the flag set, FormatXMLDataTemplateMethod reads rows through each type's
            // hand-written SetData code. dataMap, loaded earlier by reflection, gives the
            // reference to compare against. The flag is restored in the finally block so later
            // tests read as before.
            SystemDefine.isLoadXmlViaSetDataCode = true;
            try
            {
                foreach (var t in new[] { typeof(SkillData), typeof(FXData), typeof(ModelData), typeof(PlayerUpgradeData), typeof(MonsterData) })
                {
                    var byCode = typeof(GameDataControler).GetMethod("FormatXMLDataTemplateMethod").MakeGenericMethod(t)
                        .Invoke(GameDataControler.Instance, new object[] { t.GetField("fileName").GetValue(null) }) as System.Collections.IDictionary;
                    // FlattenHierarchy is needed because dataMap is a static public property found
                    // through the data type's hierarchy.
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
            // A key that is not in the table gives 0 rather than throwing.
            Assert.Equal(0, GlobalParamsData.GetInt("no_such_key"));
        }

        [Fact]
        public void LanguageTextIsFormattedWithArguments()
        {
            Load();

            Assert.Equal("连接中...", LanguageData.GetContent(1));
            // Text id 3 takes its arguments in order: "Ann" and 5 fill its two slots.
            Assert.Equal("Ann获得了5金币", LanguageData.GetContent(3, "Ann", 5));
            // An unknown text id gives the placeholder "***".
            Assert.Equal("***", LanguageData.GetContent(999));
            Assert.Equal("map_1002", LuaGameDataControler.Instance.GetValue<string>("MapData", 1002, "sceneName"));
            Assert.Equal(1011, LuaGameDataControler.Instance.GetDataItem("WeaponData", 1).GetValue<int>("skills"));
            // The same MapData value is read once through the C# controller and once by calling
            // the Lua table's GetValue; CallMethod returns the Lua results as an array, so [0] is
            // the first one.
            Assert.Equal("map_1002", Singleton<LuaSystem>.Instance.CallMethod("MapData", "GetValue", 1002, "sceneName")[0]);
        }
    }
}
