/*
 * Gives key-based lookups over the global parameter table, whose rows carry a key and a string
 * value. The private dataMap builds instances on first use from the raw table fetched through
 * LuaGameDataControler. Every public getter scans it for the first row whose key matches, then
 * parses that row's value as an int, string, map, pair list or int list.
 */
using GameLogic;
using System;
using System.Collections.Generic;

namespace Mango.GameData
{
	public class GlobalParamsData
	{
		private static Dictionary<int, GlobalParamsData> _dataMap;
		private static Dictionary<int, LuaGameDataItem> _cachedRawData = null;

		public int id { get; set; }

		public string key { get; set; }

		public string value { get; set; }

		private static Dictionary<int, GlobalParamsData> dataMap
		{
			get
			{
				// The map is rebuilt whenever it is empty, so an empty table is read again on
				// every access. The raw rows are fetched once and kept in _cachedRawData.
				if (_dataMap == null || _dataMap.Count == 0)
				{
					if (_cachedRawData == null)
					{
						var gameData = LuaGameDataControler.Instance.GetData("GlobalParamsData");
						if (gameData != null && gameData.dataMap != null)
						{
							_cachedRawData = gameData.dataMap;
						}
					}
					_dataMap = new Dictionary<int, GlobalParamsData>();

					foreach (var pair in _cachedRawData)
					{
						int id = pair.Key;
						string key = pair.Value.GetValue<string>("key");
						string value = pair.Value.GetValue<string>("value");
						_dataMap.Add(id, new GlobalParamsData(){id = id, key = key, value = value});
					}
				}
				return _dataMap;
			}
		}

		public static int GetInt(string key)
		{
			foreach(var pair in dataMap)
			{
				if (pair.Value.key == key)
				{
					// int.Parse is not guarded, so a non-numeric value throws; a missing key
					// returns 0.
					return int.Parse(pair.Value.value);
				}
			}
			return 0;
		}

		public static string GetString(string key)
		{
			foreach(var pair in dataMap)
			{
				if (pair.Value.key == key)
				{
					return pair.Value.value;
				}
			}
			return string.Empty;
		}

		public static Dictionary<int, int> GetDictionary(string key)
		{
			foreach(var data in dataMap.Values)
			{
				if (data.key == key)
				{
					try
					{
						Dictionary<int, int> goldMap = new Dictionary<int, int>();
						// Entries are separated by commas and each splits on ':' into key and
						// value, so "1:10,2:20" gives {1:10, 2:20}. A repeated key, a missing ':'
						// or non-numeric text throws; the exception is caught, logged and turned
						// into null.
						string[] list = data.value.Split(',');
						for (int i = 0; i < list.Length; i++)
						{
							goldMap.Add(int.Parse(list[i].Split(':')[0]), int.Parse(list[i].Split(':')[1]));
						}
						return goldMap;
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

		public static List<KeyValuePair<int, int>> GetKeyValuePariList(string key)
		{
			foreach (var data in dataMap.Values)
			{
				if (data.key == key)
				{
					try
					{
						// Unlike GetDictionary, the list keeps repeated keys in their order, and a
						// failure returns null without logging.
						List<KeyValuePair<int, int>> kvList = new List<KeyValuePair<int, int>>();
						string[] list = data.value.Split(',');
						for (int i = 0; i < list.Length; i++)
						{
							kvList.Add(new KeyValuePair<int, int>(
								int.Parse(list[i].Split(':')[0]), 
								int.Parse(list[i].Split(':')[1])));
						}
						return kvList;
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
			return null;
		}

		public static List<int> GetList(string key)
		{
			foreach(var data in dataMap.Values)
			{
				if (data.key == key)
				{
					try
					{
						List<int> list = new List<int>();
						string[] intStringList = data.value.Split(',');
						for (int i = 0; i < intStringList.Length; i++)
						{
							list.Add(int.Parse(intStringList[i]));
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
