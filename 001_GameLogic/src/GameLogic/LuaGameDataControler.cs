/*
 * Loads game data tables in two stages. Init loads every TextAsset in the xml bundle into a
 * name-to-text map, then starts a coroutine on the given MonoBehaviour. For each class name in the
 * Lua table LuaGameDataBridge.dataClassTable, the coroutine reads that class's fileName and
 * propertyTypeTable from Lua, parses the named XML into rows, stores a LuaGameData under the class
 * name and asks Lua to sync it. A class's data is readable only after the coroutine has reached
 * it, and synFinished runs once all classes are built.
 */
using System.Collections;
using System.Collections.Generic;
using Mango;
using UnityEngine;
using LuaInterface;

namespace GameLogic
{
    public class LuaGameDataControler
    {
        const string XML_BUNDLE_NAME = "assets$resources$data$xml.uab";

        static LuaGameDataControler instance = new LuaGameDataControler();
        public static LuaGameDataControler Instance { get { return instance; } }

        public Dictionary<string, LuaGameData> dataMap = new Dictionary<string, LuaGameData>();

        Dictionary<string, string> xmlTextDic = new Dictionary<string, string>();

        public void Init(MonoBehaviour behaviour, System.Action<int, int> progress = null, System.Action synFinished = null)
        {
            AssetLoader.LoadAll<TextAsset>(XML_BUNDLE_NAME, (assets) =>
            {
                xmlTextDic.Clear();
                for (int i = 0; i < assets.Length; i++)
                {
                    var textAsset = assets[i];
                    // Asset names become the keys LoadXml looks up by fileName; Add throws if two
                    // assets share a name.
                    xmlTextDic.Add(textAsset.name, textAsset.text);
                }

                // The coroutine starts only inside the load callback, so xmlTextDic is filled
                // before any parsing begins.
                behaviour.StartCoroutine(this.InitAsynData(progress, synFinished));
            });
        }

        public LuaGameData GetData(string className)
        {
            if (!dataMap.ContainsKey(className))
            {
                return null;
            }

            return dataMap[className];
        }

        public LuaGameDataItem GetDataItem(string className, int id)
        {
            var data = GetData(className);
            if (data == null)
            {
                return null;
            }

            return data.GetDataItem(id);
        }

        public object GetValue(string className, int id, string propertyName)
        {
            var item = GetDataItem(className, id);
            if (item == null)
            {
                return null;
            }

            return item.GetValue(propertyName);
        }

        /// <summary>
        /// Unboxes with a direct cast, so T must be the exact stored type, and a missing value read
        /// as a value type throws.
        /// </summary>
        public T GetValue<T>(string className, int id, string propertyName)
        {
            return (T)GetValue(className, id, propertyName); 
        }

        // 注意这一版本是逐帧异步解析的
        IEnumerator InitAsynData(System.Action<int, int> progress, System.Action synFinished)
        {
            var dataClassTable = Singleton<LuaSystem>.Instance.GetProperty("LuaGameDataBridge", "dataClassTable") as LuaInterface.LuaTable;
            foreach (string className in dataClassTable.Keys)
            {
                var fileName = Singleton<LuaSystem>.Instance.GetProperty(className, "fileName") as string;
                var propertyTypeTable = Singleton<LuaSystem>.Instance.GetProperty(className, "propertyTypeTable") as LuaInterface.LuaTable;
                // Converts the Lua table to string-keyed objects, then casts each value to string,
                // e.g. a propertyTypeTable of {hp = "int"} yields hp -> "int".
                var propertyTypes = propertyTypeTable.ToDict().ToDict<string>();

                dataMap[className] = new LuaGameData(className, propertyTypes, LoadXml(fileName) ?? new Dictionary<int, Dictionary<string, string>>());

                // 先创建完再同步
                Singleton<LuaSystem>.Instance.CallMethod("LuaGameDataBridge", "SyncData", className);

                // One class per frame, so a table with N classes takes N frames before synFinished
                // runs.
                yield return null;
            }

            if (synFinished != null) synFinished();
        }

        private Dictionary<int, Dictionary<string, string>> LoadXml(string fileName)
        {
            if (xmlTextDic.ContainsKey(fileName))
            {
                string xmlText = xmlTextDic[fileName];

                Dictionary<int, Dictionary<string, string>> dataMap = null;
                // Returns null when parsing fails; the caller then builds the LuaGameData from
                // an empty map.
                if (XmlParser.LoadIntMap(new KeyValuePair<string, string>(fileName, xmlText), out dataMap))
                {
                    return dataMap;
                }
            }
            else
            {
                // A missing file is logged and yields null, the same as a parse failure.
                LoggerHelper.Error("xml file not found:" + fileName, true);
            }

            return null;
        }
    }
}
