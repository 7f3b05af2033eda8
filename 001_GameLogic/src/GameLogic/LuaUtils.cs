/*
 * Converts between Lua-side representations and C# ones. ToDict turns a Lua table into nested
 * string-keyed dictionaries, and ToDict<TValue> casts their values. ToMangoLuaTable and
 * ToULuaTable copy tables recursively in either direction between LuaInterface.LuaTable and
 * Mango.LuaTable. ToType parses type strings, including nested List<> and Dictionary<,> forms, and
 * memoizes them in typeDict. StringFormat fills {key} placeholders from a table.
 */
using System.Collections.Generic;
using UnityEngine;
using Mango;
using System;

namespace GameLogic
{
    public static class LuaUtils
    {
        /// <summary>
        /// Seeded with primitive and Unity type names and also used as the ToType cache, so parsed
        /// generic names and unparsable names (stored as null) are added at run time.
        /// </summary>
        static Dictionary<string, Type> typeDict = new Dictionary<string, Type>()
        {
            {"string"   ,typeof(string)     },
            {"int"      ,typeof(int)        },
            {"float"    ,typeof(float)      },
            {"byte"     ,typeof(byte)       },
            {"sbyte"    ,typeof(sbyte)      },
            {"uint"     ,typeof(uint)       },
            {"short"    ,typeof(short)      },
            {"long"     ,typeof(long)       },
            {"ushort"   ,typeof(ushort)     },
            {"ulong"   ,typeof(ulong)      },
            {"double"   ,typeof(double)     },
            {"bool"     ,typeof(bool)       },
            {"Vector3"  ,typeof(Vector3)    },
            {"Vector4"  ,typeof(Vector4)    },
            {"Quaternion",typeof(Quaternion)},
            {"Color"    ,typeof(Color)      },
        };

        public static Dictionary<string, object> ToDict(this LuaInterface.LuaTable table)
        {
            var ret = new Dictionary<string, object>();
            // Iterates keys as strings, so a table with numeric keys fails with an
            // InvalidCastException; nested tables are converted recursively into nested
            // dictionaries.
            foreach (string key in table.Keys)
            {
                var v = table[key];
                if (v.GetType() == typeof(LuaInterface.LuaTable))
                {
                    ret[key] = (v as LuaInterface.LuaTable).ToDict();
                }
                else
                {
                    ret[key] = v;
                }
            }
            return ret;
        }

        public static Dictionary<string, TValue> ToDict<TValue>(this Dictionary<string, object> srcDict)
        {
            var ret = new Dictionary<string, TValue>();
            foreach ( var kv in srcDict)
            {
                // Direct cast per value, so every value must already be a TValue; a Lua number
                // arrives as a double and cannot be read as int this way.
                ret[kv.Key] = (TValue)kv.Value;
            }
            return ret;
        }

        public static void ToMangoLuaTable(this LuaInterface.LuaTable table, ref Mango.LuaTable destTable)
        {
            foreach (object key in table.Keys)
            {
                // String keys are added with the flag set to true. Every other key is treated as a
                // Lua number, which arrives as a double and is truncated to int, e.g. 2.0 becomes
                // 2.
                if (key.GetType() == typeof(string))
                {
                    var strKey = (string)key;
                    var v = table[strKey];
                    if (v.GetType() == typeof(LuaInterface.LuaTable))
                    {
                        var subTable = new Mango.LuaTable();
                        (v as LuaInterface.LuaTable).ToMangoLuaTable(ref subTable);
                        destTable.Add(strKey, true, subTable);
                    }
                    else
                    {
                        destTable.Add(strKey, true, v);
                    }
                }
                else
                {
                    var intKey = (int)(double)key;
                    var v = table[intKey];
                    if (v.GetType() == typeof(LuaInterface.LuaTable))
                    {
                        var subTable = new Mango.LuaTable();
                        (v as LuaInterface.LuaTable).ToMangoLuaTable(ref subTable);
                        destTable.Add(intKey, subTable);
                    }
                    else
                    {
                        destTable.Add(intKey, v);
                    }
                }
            }
            // Releases the source table after copying, and each nested table is released by its
            // own recursive call, so the caller must not use the source afterwards.
            table.Release();
        }

        public static void ToULuaTable(this Mango.LuaTable table, ref LuaInterface.LuaTable uLuaTable)
        {
            // Keys come back as strings; IsKeyString tells which were string keys, and the rest
            // are parsed back to ints, e.g. "3" becomes 3, so the Lua table keeps numeric indices.
            foreach (string key in table.Keys)
            {
                if (table.IsKeyString(key))
                {
                    var v = table[key];
                    if (v.GetType() == typeof(Mango.LuaTable))
                    {
                        // Nested tables are created in the running Lua state, so LuaSystem must be
                        // initialized.
                        var subTable = LuaSystem.Instance.NewTable();
                        (v as Mango.LuaTable).ToULuaTable(ref subTable);
                        uLuaTable[key] = subTable;
                    }
                    else
                    {
                        uLuaTable[key] = v;
                    }
                }
                else
                {
                    var intKey = Int32.Parse(key);
                    var v = table[key];
                    if (v.GetType() == typeof(Mango.LuaTable))
                    {
                        var subTable = LuaSystem.Instance.NewTable();
                        (v as Mango.LuaTable).ToULuaTable(ref subTable);
                        uLuaTable[intKey] = subTable;
                    }
                    else
                    {
                        uLuaTable[intKey] = v;
                    }
                }
            }
        }

        /// <summary>
        /// Class Type转换为c#类型  合法的格式：string;List<string>
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static Type ToType(this string typeName)
        {
            // Null or empty input returns null without being cached or logged.
            if (string.IsNullOrEmpty(typeName)) return null;

            typeName = typeName.Trim();

            // 从缓存中取已经解析过的类型
            if (typeDict.ContainsKey(typeName))
            {
                return typeDict[typeName];
            }

            Type srcType = null;

            if (typeName.StartsWith("List<") && typeName.EndsWith(">"))
            {
                Type baseListType = typeof(List<>);
                //去掉前后子串的长度
                int len = typeName.Length - 5 - 1;
                string insideName = typeName.Substring(5, len);
                Type insideListType = insideName.ToType(); // 解析用尖括号包裹起来的类型
                if (insideListType != null)
                    srcType = baseListType.MakeGenericType(insideListType);
            }
            else if (typeName.StartsWith("Dictionary<") && typeName.EndsWith(">"))
            {
                Type baseDictType = typeof(Dictionary<,>);
                // 11 is the length of "Dictionary<", e.g. "Dictionary<int,string>" has length 22,
                // so len is 10 and the inner text is "int,string".
                int len = typeName.Length - 11 - 1;
                string insideName1 = typeName.Substring(11, len);
                int commaIndex = insideName1.IndexOf(',');   // 先找第一个','的索引
                string keyTypeString = insideName1.Substring(0, commaIndex);   // 截取去除第一个','前面的合法字符为key字符串type
                // The split is at the first comma, so "int,string" gives key "int" and value
                // "string". The value part may itself hold commas, as in
                // "Dictionary<int,Dictionary<int,string>>". Spaces around each part are trimmed by
                // the recursive call, and a string with no comma throws in Substring.
                Type keyType = keyTypeString.ToType();
                string valueTypeString = insideName1.Substring(commaIndex + 1);   // 再截取出去除keyType中逗号后面的部分为valueString
                Type valueType = valueTypeString.ToType();
                if (keyType != null && valueType != null)
                    srcType = baseDictType.MakeGenericType(keyType, valueType);
            }

            // A null result is still cached below, so each unparsable name is logged once and
            // later calls return null from the cache.
            if (srcType == null)
            {
                LoggerHelper.Error(string.Format("类型字符串为'{0}'无法解析出正确的类型...", typeName), false);
            }

            // 将新解析的类型 加入到缓存
            typeDict.Add(typeName, srcType);

            return srcType;
        }

        /// <summary>
        /// 带{key}的字符串（key是lua参数列表中有的），将key相应的value值替换出来
        /// </summary>
        /// <param name="str">带有{key}的字符串</param>
        /// <param name="lt">参数列表</param>
        /// <returns></returns>
        public static string StringFormat(string str, Mango.LuaTable lt)
        {
            foreach (var item in lt)
            {
                // Replaces every occurrence of each {key}, e.g. "Lv {lv}" with lv = 5 gives "Lv
                // 5"; placeholders with no matching key stay as written.
                str = str.Replace("{" + item.Key + "}", Convert.ToString(item.Value));
            }
            return str;
        }
    }
}
