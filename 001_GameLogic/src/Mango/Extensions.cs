using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Mango
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Null or "".
        /// </summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Null or without items (lists, arrays, dictionaries, queues, sets).
        /// </summary>
        public static bool IsNullOrEmpty(this IEnumerable collection)
        {
            if (collection == null)
            {
                return true;
            }
            ICollection counted = collection as ICollection;
            return counted != null ? counted.Count == 0 : !collection.GetEnumerator().MoveNext();
        }

        /// <summary>
        /// Calls the action unless it is null.
        /// </summary>
        public static void SafeInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Calls the action unless it is null.
        /// </summary>
        public static void SafeInvoke<T>(this Action<T> action, T arg)
        {
            if (action != null)
            {
                action(arg);
            }
        }

        /// <summary>
        /// Calls the action unless it is null.
        /// </summary>
        public static void SafeInvoke<T, U>(this Action<T, U> action, T arg1, U arg2)
        {
            if (action != null)
            {
                action(arg1, arg2);
            }
        }

        /// <summary>
        /// The object's component of type T, added when missing.
        /// </summary>
        public static T AddMissingComponent<T>(this GameObject go) where T : Component
        {
            return Utils.AddMissingComponent<T>(go);
        }

        /// <summary>
        /// The squared distance to the other point on the ground plane (y ignored).
        /// </summary>
        public static float XZSqrMagnitude(this Vector3 a, Vector3 b)
        {
            return Utils.XZSqrMagnitude(a, b);
        }

        /// <summary>
        /// The value of the key, or the type's default when absent.
        /// </summary>
        public static V Get<K, V>(this Dictionary<K, V> dict, K key)
        {
            V value;
            dict.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Adds one to the key's count (from 0 when absent).
        /// </summary>
        public static void Increase<K>(this Dictionary<K, int> dict, K key)
        {
            dict[key] = dict.Get(key) + 1;
        }

        /// <summary>
        /// Takes one from the key's count, not below 0.
        /// </summary>
        public static void DecreaseToZero<K>(this Dictionary<K, int> dict, K key)
        {
            dict[key] = Math.Max(0, dict.Get(key) - 1);
        }

        /// <summary>
        /// Whether the key's count is above 0.
        /// </summary>
        public static bool ContainsKeyAndAboveZero<K>(this Dictionary<K, int> dict, K key)
        {
            return dict.Get(key) > 0;
        }

        /// <summary>
        /// 1 when the bit is set, else 0.
        /// </summary>
        public static int BitTest(this ulong value, int bit)
        {
            return Utils.BitTest(value, bit);
        }

        /// <summary>
        /// The value for a log line: tables, dictionaries and lists with their contents.
        /// </summary>
        public static string ToReadableString(this object value)
        {
            return Utils.ToReadableString(value);
        }
    }
}
