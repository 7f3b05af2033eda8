/*
 * Holds one data class loaded from a table: a property name-to-type map, resolved once from type
 * strings through LuaUtils.ToType, and rows keyed by integer id. Each row is built as a
 * LuaGameDataItem that reads the type map from this owner. Lookups return null for an unknown id
 * or property.
 */
using System;
using System.Collections.Generic;
using Mango;

namespace GameLogic
{
    // 数据类
    public class LuaGameData
    {
        public string dataClassName;
        public Dictionary<string, Type> propertyTypes;
        public Dictionary<int, LuaGameDataItem> dataMap;

        public LuaGameData(string _dataClassName, Dictionary<string, string> _propertyTypes, Dictionary<int, Dictionary<string, string>> _dataMap)
        {
            dataClassName = string.Empty;
            propertyTypes = new Dictionary<string, Type>();
            dataMap = new Dictionary<int, LuaGameDataItem>();

            dataClassName = _dataClassName;

            foreach ( var kv in _propertyTypes )
            {
                Type t = LuaUtils.ToType(kv.Value);
                if (t == null)
                {
                    LoggerHelper.Error(string.Format("LuaGameData中无法解析的类型定义=>{0}:{1}@{2}", kv.Key, kv.Value, _dataClassName), false);
                }
                // An unresolvable type string is logged but still stored as null, so every
                // declared property keeps an entry.
                propertyTypes[kv.Key] = t;
            }
            
            // Rows are built only after the type map is complete, because each item's constructor
            // iterates owner.propertyTypes.
            foreach ( var kv in _dataMap)
            {
                dataMap[kv.Key] = new LuaGameDataItem(this, kv);
            }
        }

        public LuaGameDataItem GetDataItem(int id)
        {
            if (!dataMap.ContainsKey(id))
            {
                return null;
            }

            return dataMap[id];
        }

        public object GetValue(int id, string propertyName)
        {
            var item = GetDataItem(id);
            if (item == null)
            {
                return null;
            }

            return item.GetValue(propertyName);
        }

        public T GetValue<T>(int id, string propertyName)
        {
            return (T)GetValue(id, propertyName);
        }
    }
}
