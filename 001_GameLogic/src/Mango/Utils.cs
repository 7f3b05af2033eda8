using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Mango
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The height the terrain ray is cast down from.
        /// </summary>
        const float TERRAIN_RAY_HEIGHT = 1000f;

        /// <summary>
        /// The layers of the game's objects as LayerMask bits (1 &lt;&lt; layer).
        /// </summary>
        [Flags]
        public enum LayerMask
        {
            Terrain = 1 << 8,
            Monster = 1 << 26,
            Beast = 1 << 27,
            Pet = 1 << 28,
            Hero = 1 << 30,
        }

        #region 表格数据

        /// <summary>
        /// A table cell's text as the type: numbers, bool ("1"/"0" too), enums (name or number), string,
        /// List&lt;T&gt; ("1,2,3"), Dictionary&lt;K,V&gt; ("1:2,3:4"), and float structs such as Vector3 ("1,2,3").
        /// An empty cell gives the type's default (an empty list or dictionary).
        /// </summary>
        public static object ConvertValue(string value, Type type)
        {
            if (type == typeof(string))
            {
                return value ?? string.Empty;
            }
            value = value == null ? string.Empty : value.Trim();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in ParseList(value, ','))
                {
                    list.Add(ConvertValue(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dict = (IDictionary)Activator.CreateInstance(type);
                Type[] args = type.GetGenericArguments();
                foreach (KeyValuePair<string, string> kv in ParseMap(value, ':', ','))
                {
                    dict[ConvertValue(kv.Key, args[0])] = ConvertValue(kv.Value, args[1]);
                }
                return dict;
            }
            if (value.Length == 0)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }
            if (type == typeof(bool))
            {
                return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            // A struct of floats (Vector3, Color ...): its constructor taking as many floats as the text holds.
            object[] floats = ParseList(value, ',').Select(s => (object)float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return Activator.CreateInstance(type, floats);
        }

        /// <summary>
        /// "k1:v1,k2:v2" to a dictionary of strings; items without the key separator are skipped.
        /// </summary>
        public static Dictionary<string, string> ParseMap(string value, char keyValueSeparator = ':', char itemSeparator = ',')
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (string item in ParseList(value, itemSeparator))
            {
                int index = item.IndexOf(keyValueSeparator);
                if (index > 0)
                {
                    map[item.Substring(0, index).Trim()] = item.Substring(index + 1).Trim();
                }
            }
            return map;
        }

        /// <summary>
        /// "a,b,c" to a list of trimmed strings; empty items are skipped.
        /// </summary>
        public static List<string> ParseList(string value, char separator = ',')
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(value))
            {
                return list;
            }
            foreach (string item in value.Split(separator))
            {
                string s = item.Trim();
                if (s.Length > 0)
                {
                    list.Add(s);
                }
            }
            return list;
        }

        /// <summary>
        /// Converts each string with ConvertValue.
        /// </summary>
        public static List<T> ConvertValueList<T>(List<string> list)
        {
            return list.Select(s => (T)ConvertValue(s, typeof(T))).ToList();
        }

        /// <summary>
        /// Converts each key and value with ConvertValue.
        /// </summary>
        public static Dictionary<K, V> ConvertValueDictionary<K, V>(Dictionary<string, string> map)
        {
            Dictionary<K, V> result = new Dictionary<K, V>();
            foreach (KeyValuePair<string, string> kv in map)
            {
                result[(K)ConvertValue(kv.Key, typeof(K))] = (V)ConvertValue(kv.Value, typeof(V));
            }
            return result;
        }

        /// <summary>
        /// The items joined by the separator.
        /// </summary>
        public static string PackArray<T>(T[] array, char separator = ',')
        {
            return array == null ? string.Empty : string.Join(separator.ToString(), array);
        }

        /// <summary>
        /// The items joined by the separator.
        /// </summary>
        public static string PackList<T>(List<T> list, char separator = ',')
        {
            return list == null ? string.Empty : string.Join(separator.ToString(), list);
        }

        #endregion

        #region 文件与校验

        /// <summary>
        /// The MD5 of the bytes.
        /// </summary>
        public static byte[] CreateMD5(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }

        /// <summary>
        /// The bytes as lower-case hex.
        /// </summary>
        public static string FormatMD5(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", string.Empty).ToLowerInvariant();
        }

        /// <summary>
        /// 1 when the bit is set, else 0.
        /// </summary>
        public static int BitTest(ulong value, int bit)
        {
            return (int)((value >> bit) & 1UL);
        }

        /// <summary>
        /// The writable folder, without a trailing slash
        /// </summary>
        public static string GetPersistentDataPath()
        {
            return RalvaTix.Utils.GetPersistentDataPath();
        }

        /// <summary>
        /// A text file's text, "" when the file is missing
        /// </summary>
        public static string LoadFileText(string path)
        {
            return RalvaTix.Utils.LoadFileText(path);
        }

        /// <summary>
        /// A random generator with its own seed.
        /// </summary>
        public static System.Random CreateRandom()
        {
            return new System.Random(Guid.NewGuid().GetHashCode());
        }

        #endregion

        #region 场景对象

        /// <summary>
        /// The object's component of type T, added when missing.
        /// </summary>
        public static T AddMissingComponent<T>(GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// The distance between two points on the ground plane (y ignored).
        /// </summary>
        public static float XZMagnitude(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt(XZSqrMagnitude(a, b));
        }

        /// <summary>
        /// The squared distance between two points on the ground plane (y ignored).
        /// </summary>
        public static float XZSqrMagnitude(Vector3 a, Vector3 b)
        {
            return Square(a.x - b.x) + Square(a.z - b.z);
        }

        /// <summary>
        /// The squared ground distance between two objects.
        /// </summary>
        public static float XZSqrMagnitude(Transform a, Transform b)
        {
            return XZSqrMagnitude(a.position, b.position);
        }

        public static float Square(float value)
        {
            return value * value;
        }

        /// <summary>
        /// The facing as the server counts it: the y angle in whole degrees, 0..359.
        /// </summary>
        public static ushort GetFace(Transform transform)
        {
            return (ushort)((int)Math.Round(transform.eulerAngles.y) % 360);
        }

        /// <summary>
        /// The first descendant with the name, searched depth first; null when none.
        /// </summary>
        public static Transform GetChild(Transform transform, string name)
        {
            foreach (Transform child in transform)
            {
                Transform found = child.name == name ? child : GetChild(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The ground point below (x, z): a ray cast down onto the terrain's layer. Off the terrain it answers false,
        /// with the point (x, 0, z).
        /// </summary>
        public static bool GetPointInTerrain(float x, float z, out Vector3 point)
        {
            RaycastHit hit;
            if (Physics.Raycast(new Vector3(x, TERRAIN_RAY_HEIGHT, z), Vector3.down, out hit, TERRAIN_RAY_HEIGHT * 2, (int)LayerMask.Terrain))
            {
                point = hit.point;
                return true;
            }
            point = new Vector3(x, 0f, z);
            return false;
        }

        /// <summary>
        /// Sets the layer of the object and all its children.
        /// </summary>
        public static void SetObjectLayer(int layer, GameObject go)
        {
            go.layer = layer;
            foreach (Transform child in go.transform)
            {
                SetObjectLayer(layer, child.gameObject);
            }
        }

        /// <summary>
        /// Turns the object about y to face the target.
        /// </summary>
        public static void RotateToTarget(Transform transform, Vector3 target)
        {
            Vector3 dir = target - transform.position;
            dir.y = 0f;
            if (dir != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(dir);
            }
        }

        /// <summary>
        /// Turns the camera's grayscale effect on or off.
        /// </summary>
        public static void CameraBeGray(Camera camera, bool isGray)
        {
            if (camera != null)
            {
                AddMissingComponent<Grayscale>(camera.gameObject).enabled = isGray;
            }
        }

        /// <summary>
        /// Turns the camera's twirl effect on with the radius and angle.
        /// </summary>
        public static void SetTwirlEffect(Camera camera, Vector2 radius, float angle)
        {
            if (camera != null)
            {
                Twirl twirl = AddMissingComponent<Twirl>(camera.gameObject);
                twirl.radius = radius;
                twirl.angle = angle;
                twirl.enabled = true;
            }
        }

        /// <summary>
        /// Turns the camera's twirl effect off.
        /// </summary>
        public static void StopTwirlEffect(Camera camera)
        {
            Twirl twirl = camera != null ? camera.GetComponent<Twirl>() : null;
            if (twirl != null)
            {
                twirl.enabled = false;
            }
        }

        #endregion

        #region LuaTable

        /// <summary>
        /// A list (keys 1..n) or dictionary, nested ones included, as a LuaTable; false for other values.
        /// </summary>
        public static bool PackLuaTable<T>(T value, out LuaTable table)
        {
            table = PackLuaValue(value) as LuaTable;
            return table != null;
        }

        static object PackLuaValue(object value)
        {
            if (value is LuaTable || value is string || !(value is IEnumerable))
            {
                return value;
            }
            LuaTable table = new LuaTable();
            IDictionary dict = value as IDictionary;
            if (dict != null)
            {
                foreach (DictionaryEntry e in dict)
                {
                    table.Add(Convert.ToString(e.Key, CultureInfo.InvariantCulture), e.Key is string, PackLuaValue(e.Value));
                }
                return table;
            }
            int index = 1;
            foreach (object item in (IEnumerable)value)
            {
                table.Add(index++, PackLuaValue(item));
            }
            return table;
        }

        /// <summary>
        /// A LuaTable as a List&lt;E&gt; (in key order) or Dictionary&lt;K,V&gt;, nested ones included;
        /// false when the table is null or a value does not convert.
        /// </summary>
        public static bool ParseLuaTable<T>(LuaTable table, out T result)
        {
            try
            {
                object value;
                if (table != null && TryParseLuaValue(table, typeof(T), out value))
                {
                    result = (T)value;
                    return true;
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Warning("ParseLuaTable<" + typeof(T).Name + "> failed: " + e.Message);
            }
            result = default(T);
            return false;
        }

        static bool TryParseLuaValue(object value, Type type, out object result)
        {
            result = null;
            LuaTable table = value as LuaTable;
            bool isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            bool isDict = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>);
            if (isList || isDict)
            {
                if (table == null)
                {
                    return false;
                }
                Type[] args = type.GetGenericArguments();
                IList list = isList ? (IList)Activator.CreateInstance(type) : null;
                IDictionary dict = isDict ? (IDictionary)Activator.CreateInstance(type) : null;
                IEnumerable<KeyValuePair<string, object>> entries = table;
                if (isList)
                {
                    entries = table.OrderBy(kv => double.Parse(kv.Key, CultureInfo.InvariantCulture));
                }
                foreach (KeyValuePair<string, object> kv in entries)
                {
                    object item;
                    if (!TryParseLuaValue(kv.Value, args[args.Length - 1], out item))
                    {
                        return false;
                    }
                    if (isList)
                    {
                        list.Add(item);
                    }
                    else
                    {
                        dict[ConvertValue(kv.Key, args[0])] = item;
                    }
                }
                result = isList ? (object)list : dict;
                return true;
            }
            if (value == null || table != null)
            {
                return false;
            }
            result = type.IsInstanceOfType(value) ? value : ConvertValue(Convert.ToString(value, CultureInfo.InvariantCulture), type);
            return true;
        }

        /// <summary>
        /// The value for a log line: tables, dictionaries and lists with their contents.
        /// </summary>
        public static string ToReadableString(object value)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is string || value is LuaTable)
            {
                return value.ToString();
            }
            IDictionary dict = value as IDictionary;
            if (dict != null)
            {
                List<string> items = new List<string>();
                foreach (DictionaryEntry e in dict)
                {
                    items.Add(ToReadableString(e.Key) + ":" + ToReadableString(e.Value));
                }
                return "{" + string.Join(", ", items) + "}";
            }
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                return "[" + string.Join(", ", list.Cast<object>().Select(ToReadableString)) + "]";
            }
            return value.ToString();
        }

        #endregion
    }
}
