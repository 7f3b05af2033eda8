using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Mango
{
    /// <summary>
    /// A Lua table on the C# side: keys are held as strings, each marked as a string key or a number key
    /// (Add(int, ...) or isStringKey false); enumeration keeps the order of insertion.
    /// </summary>
    public class LuaTable : IEnumerable<KeyValuePair<string, object>>
    {
        readonly Dictionary<string, object> items = new Dictionary<string, object>();
        readonly HashSet<string> stringKeys = new HashSet<string>();

        /// <summary>
        /// The value of the key, null when absent; setting a new key adds it as a string key.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object value;
                items.TryGetValue(key, out value);
                return value;
            }
            set
            {
                if (!items.ContainsKey(key))
                {
                    stringKeys.Add(key);
                }
                items[key] = value;
            }
        }

        /// <summary>
        /// The number of entries.
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The keys, as strings.
        /// </summary>
        public Dictionary<string, object>.KeyCollection Keys
        {
            get { return items.Keys; }
        }

        /// <summary>
        /// The values.
        /// </summary>
        public Dictionary<string, object>.ValueCollection Values
        {
            get { return items.Values; }
        }

        /// <summary>
        /// Sets a string key.
        /// </summary>
        public void Add(string key, object value)
        {
            Add(key, true, value);
        }

        /// <summary>
        /// Sets a number key.
        /// </summary>
        public void Add(int key, object value)
        {
            Add(key.ToString(CultureInfo.InvariantCulture), false, value);
        }

        /// <summary>
        /// Sets a key, marked as a string key or a number key.
        /// </summary>
        public void Add(string key, bool isStringKey, object value)
        {
            items[key] = value;
            if (isStringKey)
            {
                stringKeys.Add(key);
            }
            else
            {
                stringKeys.Remove(key);
            }
        }

        /// <summary>
        /// Removes the key.
        /// </summary>
        public bool Remove(string key)
        {
            stringKeys.Remove(key);
            return items.Remove(key);
        }

        /// <summary>
        /// Removes every entry.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            stringKeys.Clear();
        }

        /// <summary>
        /// Whether the key is a string key (else a number key).
        /// </summary>
        public bool IsKeyString(string key)
        {
            return stringKeys.Contains(key);
        }

        /// <summary>
        /// Whether the value of the key is a table.
        /// </summary>
        public bool IsLuaTable(string key)
        {
            return this[key] is LuaTable;
        }

        /// <summary>
        /// The value of the key as a table, or null.
        /// </summary>
        public LuaTable GetLuaTable(string key)
        {
            return this[key] as LuaTable;
        }

        public bool TryGetValue(string key, out object value)
        {
            return items.TryGetValue(key, out value);
        }

        public bool ContainsKey(string key)
        {
            return items.ContainsKey(key);
        }

        public bool ContainsValue(object value)
        {
            return items.ContainsValue(value);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The table as a Lua table constructor, e.g. {["name"]="a",[1]=2,["sub"]={}}.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<string, object> kv in items)
            {
                if (sb.Length > 1)
                {
                    sb.Append(',');
                }
                sb.Append('[').Append(IsKeyString(kv.Key) ? Quote(kv.Key) : kv.Key).Append("]=");
                sb.Append(ValueToString(kv.Value));
            }
            return sb.Append('}').ToString();
        }

        static string ValueToString(object value)
        {
            if (value == null)
            {
                return "nil";
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is string || value is char || value is Enum)
            {
                return value is Enum ? Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture) : Quote(value.ToString());
            }
            if (value is IFormattable)
            {
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            }
            return value is LuaTable ? value.ToString() : Quote(value.ToString());
        }

        static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
        }
    }
}
