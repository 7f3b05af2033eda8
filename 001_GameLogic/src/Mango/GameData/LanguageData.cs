/*
 * Looks up display text by numeric id. The private dataMap builds LanguageData instances on first
 * use from the raw ChineseData table fetched through LuaGameDataControler, and rebuilds them
 * whenever the map is empty. GetContent returns an entry's content, optionally formatted with
 * arguments.
 */
using System.Collections.Generic;
using GameLogic;

namespace Mango.GameData
{
	public class LanguageData
	{
		private static Dictionary<int, LanguageData> _dataMap;
		private static Dictionary<int, LuaGameDataItem> _cachedRawData = null;

		public int id { get; protected set; }

		public string content { get; protected set; }

		private static Dictionary<int, LanguageData> dataMap
		{
			get
			{
				if (_dataMap == null || _dataMap.Count == 0)
				{
					if (_cachedRawData == null)
					{
						var gameData = LuaGameDataControler.Instance.GetData("ChineseData");
						if (gameData != null && gameData.dataMap != null)
						{
							_cachedRawData = gameData.dataMap;
						}
					}
					_dataMap = new Dictionary<int, LanguageData>();

					foreach (var pair in _cachedRawData)
					{
						int id = pair.Key;
						string content = pair.Value.GetValue<string>("content");
						_dataMap.Add(id, new LanguageData(){id = id, content = content});
					}
				}
				return _dataMap;
			}
		}

		public string Format(params object[] args)
		{
			// string.Format throws FormatException when content has a placeholder index beyond the
			// supplied arguments, and ArgumentNullException when content is null.
			return string.Format(content, args);
		}

		public static string GetContent(int id)
		{
			if (dataMap.ContainsKey(id))
			{
				return dataMap.Get(id).content;
			}
			// An unknown id is logged and yields the "***" placeholder rather than throwing.
			LoggerHelper.Error(string.Format("Language key {0:0} not exists", id), true);
			return "***";
		}

		public static string GetContent(int id, params object[] args)
		{
			if (dataMap.ContainsKey(id))
			{
				return dataMap.Get(id).Format(args);
			}
			LoggerHelper.Error(string.Format("Language key {0:0} not exists", id), true);
			return "***";
		}
	}
}
