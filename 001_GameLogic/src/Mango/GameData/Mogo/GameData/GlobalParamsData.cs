/*
 * Reads global key/value parameters from the Lua data table named "GlobalParamsData". The first
 * access builds an id-to-record map from the raw rows, which are fetched once and cached. Each
 * getter scans the map for the first record whose key matches, then returns its value as text, as
 * an int, or parsed as a comma-separated list or an "a:b" pair list. A missing key gives 0, an
 * empty string or null, depending on the getter.
 */
using System.Collections.Generic;
using System;
using Mango.GameData.Mogo.GameData.Cache;
using GameLogic;

namespace Mango.GameData.Mogo.GameData
{
    public class GlobalParamsData
    {
        /// <summary>
        /// Rebuilt whenever it is null or empty.
        /// </summary>
        private static Dictionary<int, GlobalParamsData> _dataMap;
        /// <summary>
        /// Kept after the first successful fetch, so later rebuilds reuse these rows without asking
        /// the Lua controller again.
        /// </summary>
        private static Dictionary<int, LuaGameDataItem> _cachedRawData = null;

        public int id { get; set; }
        public string key { get; set; }
        public string value { get; set; }

        /// <summary>
        /// Builds records with id, key and value taken from each raw row.
        /// </summary>
        private static Dictionary<int, GlobalParamsData> dataMap
        {
            get
            {
                // An empty table passes this test again, so with zero rows every lookup repeats
                // the rebuild.
                if (_dataMap == null || _dataMap.Count == 0)
                {
                    if (_cachedRawData == null)
                    {
                        LuaGameData luaGameData = LuaGameDataControler.Instance.GetData("GlobalParamsData");
                        if (luaGameData != null && luaGameData.dataMap != null)
                        {
                            _cachedRawData = luaGameData.dataMap;
                        }
                    }

                    _dataMap = new Dictionary<int, GlobalParamsData>();
                    foreach(var item in _cachedRawData)
                    {
                        int _id = item.Key;
                        string _key = item.Value.GetValue<string>("key");
                        string _value = item.Value.GetValue<string>("value");
                        // Ids come from dictionary keys, so Add never meets a duplicate here.
                        _dataMap.Add(_id, new GlobalParamsData {id = _id, key = _key, value = _value });
                    }
                }
                return _dataMap;
            }
        }

        /// <summary>
        /// Linear scan; if two records share a key, the first in enumeration order wins. int.Parse
        /// is not guarded, so a value like "abc" throws FormatException to the caller. A missing
        /// key returns 0, which looks the same as a configured 0.
        /// </summary>
        public static int GetInt(string key)
        {
            foreach (var _item in dataMap)
            {
                if (_item.Value.key == key)
                {
                    return int.Parse(_item.Value.value);
                }
            }

            return 0;
        }

        /// <summary>
        /// A missing key returns string.Empty, not null.
        /// </summary>
        public static string GetString(string key)
        {
            foreach (var _item in dataMap)
            {
                if (_item.Value.key == key)
                {
                    return _item.Value.value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Example: the value "1:10,2:20" splits on ',' into "1:10" and "2:20", and each splits on
        /// ':', giving {1→10, 2→20}.
        /// </summary>
        public static Dictionary<int, int> GetDictionary(string key)
        {
            foreach (var _item in dataMap.Values)
            {
                if (_item.key == key)
                {
                    try
                    {
                        Dictionary<int, int> dic = new Dictionary<int, int>();
                        var tmp = _item.value.Split(',');
                        for (int i = 0; i < tmp.Length; i++)
                        {
                            // A repeated left number makes Add throw, and a piece without ':'
                            // throws IndexOutOfRangeException. Both go to the catch, which logs
                            // and returns null. In "1:2:3" only the first two numbers are used.
                            dic.Add(int.Parse(tmp[i].Split(':')[0]), int.Parse(tmp[i].Split(':')[1]));
                        }
                        return dic;
                    }
                    catch (Exception ex)
                    {
                        LoggerHelper.Error("全局参数格式配置错误 key: " + key + ", e=" + ex.Message, false);
                        return null;
                    }
                }
            }

            // Null for a missing key, the same result as a bad format, but without a log entry.
            return null;
        }

        /// <summary>
        /// Same "a:b,c:d" format as GetDictionary, but it keeps the order and allows repeated left
        /// numbers. For example, "1:5,1:6" gives [(1,5), (1,6)].
        /// </summary>
        public static List<KeyValuePair<int, int>> GetKeyValuePariList(string key)
        {
            foreach (var _item in dataMap.Values)
            {
                if (_item.key == key)
                {
                    try
                    {
                        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
                        var tmp = _item.value.Split(',');
                        for (int i = 0; i < tmp.Length; i++)
                        {
                            list.Add(new KeyValuePair<int, int> (int.Parse(tmp[i].Split(':')[0]), int.Parse(tmp[i].Split(':')[1])));
                        }
                        return list;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Example: "3,5,8" gives [3, 5, 8]. int.Parse accepts spaces around a number, but a
        /// trailing comma, as in "3,5,", yields an empty piece that throws, and the method returns
        /// null.
        /// </summary>
        public static List<int> GetList(string key)
        {
            foreach (var _item in dataMap.Values)
            {
                if (_item.key == key)
                {
                    try
                    {
                        List<int> list = new List<int>();
                        var tmp = _item.value.Split(',');
                        for (int i = 0; i < tmp.Length; i++)
                        {
                            list.Add(int.Parse(tmp[i]));
                        }
                        return list;
                    }
                    catch (Exception ex)
                    {
                        LoggerHelper.Error("全局参数格式配置错误 key: " + key + ", e=" + ex.Message, false);
                        return null;
                    }
                }
            }

            return null;
        }
    }
}
