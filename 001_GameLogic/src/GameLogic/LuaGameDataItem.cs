/*
 * Converts one raw XML row of string values into typed values, driven by the owner's property type
 * map rather than by the row's own keys. Row keys with no declared type are dropped. Declared
 * properties absent from the row get a default value.
 */
using System;
using System.Collections.Generic;

namespace GameLogic
{
    // 数据单元
    public class LuaGameDataItem
    {
        public LuaGameData owner;
        public int id;
        public Dictionary<string, object> propertyValues = new Dictionary<string, object>();

        public LuaGameDataItem(LuaGameData _owner, KeyValuePair<int, Dictionary<string, string>> _item)
        {
            owner = _owner;
            id = _item.Key;

            foreach (var kv in owner.propertyTypes)
            {
                var propertyName = kv.Key;
                var propertyType = kv.Value;

                object value = null;
                if (_item.Value.ContainsKey(propertyName))
                {
                    string strValue = _item.Value[propertyName];
                    value = Mango.Utils.ConvertValue(strValue, propertyType);
                }
                else
                {
                    // Defaults: string gets an empty string instead of null, and other types get
                    // Activator.CreateInstance, e.g. 0 for int, false for bool, an empty list for
                    // List<int>.
                    if (propertyType == typeof(string))
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        value = Activator.CreateInstance(propertyType);
                    }
                }

                propertyValues[propertyName] = value;
            }
        }

        public object GetValue(string propertyName)
        {
            if (!propertyValues.ContainsKey(propertyName))
            {
                return null;
            }
            return propertyValues[propertyName];
        }

        public T GetValue<T>(string propertyName)
        {
            // Direct unbox, so T must match the stored type exactly.
            return (T)GetValue(propertyName);
        }
    }
}
