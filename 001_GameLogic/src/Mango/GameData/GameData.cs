/*
 * Holds the game's static data tables and fills them from XML text at startup.
 * GameDataControler.Init loads the TextAssets of one bundle into a name-to-text cache. It then
 * starts a worker task that finds GameData<T> subclasses in the Mango.GameData namespace and reads
 * each one's static fileName. That text is parsed through XmlParser.LoadIntMap, and the resulting
 * id-to-row dictionary is assigned to the subclass's static dataMap. Each row object is filled
 * either by reflection over its public properties or by its own SetData override.
 */
using System.Linq;
using System.Reflection;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mango.GameData
{
    public abstract class GameData
    {
        protected GameData()
        {
        }

        public int id
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reflection fill: the property named id takes the row key, and every other property takes
        /// the row value whose key equals its name. XmlParser has already stripped type suffixes,
        /// so column hp_i fills property hp. Properties with no matching column keep their
        /// defaults, and a conversion failure is rethrown with the property name and type in place
        /// of the original exception.
        /// </summary>
        public void SetData(PropertyInfo[] _props, KeyValuePair<int, Dictionary<string, string>> _item)
        {
            for (int i = 0; i < _props.Length; ++i)
            {
                PropertyInfo prop = _props[i];
                if (prop.Name == "id")
                {
                    prop.SetValue(this, _item.Key, null);
                    continue;
                }

                string content = null;
                if (_item.Value.TryGetValue(prop.Name, out content))
                {
                    try
                    {
                        object val = Utils.ConvertValue(content, prop.PropertyType);
                        prop.SetValue(this, val, null);
                    }
                    catch
                    {
                        throw new Exception(string.Format("PropertyInfo Name={0},Type={1} value is null", prop.Name, prop.PropertyType));
                    }
                }
            }
        }

        /// <summary>
        /// Used when SystemDefine.isLoadXmlViaSetDataCode is set, so a subclass can override it to
        /// copy fields without reflection. The base version leaves every property, id included, at
        /// its default.
        /// </summary>
        public virtual void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
        }

        /// <summary>
        /// Lets callers write if (data) to test a lookup result for null.
        /// </summary>
        public static implicit operator bool(GameData exists)
        {
            return exists != null;
        }
    }

    /// <summary>
    /// 模板类统一生成数据方法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class GameData<T> : GameData
        where T : GameData<T>, new()
    {
        protected GameData()
        {
        }

        /// <summary>
        /// Static per closed generic type, so each T has its own table. It stays null until
        /// InitAsynData assigns it for that type.
        /// </summary>
        public static Dictionary<int, T> dataMap { get; set; }

        /// <summary>
        /// In an unchecked context the cast wraps, so ids above int.MaxValue become negative keys;
        /// for example, 4294967295 looks up -1.
        /// </summary>
        public static T GetData(uint id)
        {
            return GetData((int)id);
        }

        /// <summary>
        /// Returns null for an unknown id rather than throwing.
        /// </summary>
        public static T GetData(int id)
        {
            if (dataMap.ContainsKey(id))
                return dataMap[id];
            else
                return null;
        }

        /// <summary>
        /// Copies the values into a new list, so sorting or editing it leaves dataMap untouched.
        /// Without comp, the order is whatever the dictionary enumerates.
        /// </summary>
        public static List<T> GetAllDataList(Comparison<T> comp = null)
        {
            Dictionary<int, T>.ValueCollection valueCollection = dataMap.Values;
            List<T> resultList = valueCollection.ToList();
            if (comp != null)
            {
                resultList.Sort(comp);
            }

            return resultList;
        }

        /// <summary>
        /// Filters first and then sorts, so comp only compares rows that pred kept. No match gives
        /// an empty list, not null.
        /// </summary>
        public static List<T> GetSpecifiedDataList(Predicate<T> pred = null, Comparison<T> comp = null)
        {
            Dictionary<int, T>.ValueCollection valueCollection = dataMap.Values;
            List<T> resultList = valueCollection.ToList();
            if (pred != null)
            {
                List<T> newResultList = new List<T>();
                foreach (T item in resultList)
                {
                    if (pred(item))
                    {
                        newResultList.Add(item);
                    }
                }

                resultList.Clear();
                resultList = newResultList;
            }

            if (comp != null)
            {
                resultList.Sort(comp);
            }

            return resultList;
        }
    }

    /// <summary>
    /// Singleton that owns the XML text cache and drives the reflective table setup.
    /// </summary>
    public class GameDataControler
    {
        /// <summary>
        /// The Resources loader turns this bundle name into the folder path data/xml/.
        /// </summary>
        private const string XML_BUNDLE_NAME = "assets$resources$data$xml.uab";

        private static readonly GameDataControler instance = new GameDataControler();
        private readonly Dictionary<string, string> xmlTextDic = new Dictionary<string, string>();

        static GameDataControler()
        {
        }

        public GameDataControler()
        {
        }

        public static GameDataControler Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The XML text is read on the caller's side, but parsing runs on a thread-pool thread (a
        /// Task); progress and asynFinished are posted back to the calling (main) thread, in order.
        /// </summary>
        public void Init(Action<int, int> progress = null, Action asynFinished = null)
        {
            AssetLoader.LoadAll<TextAsset>(XML_BUNDLE_NAME, (TextAsset[] assets) =>
            {
                // Cleared first so a second Init replaces the cache. Dictionary.Add throws if two
                // assets share a name.
                xmlTextDic.Clear();
                for (int i = 0; i < assets.Length; i++)
                {
                    TextAsset asset = assets[i];
                    xmlTextDic.Add(asset.name, asset.text);
                }

                // Captured on the thread running the load callback. If that thread has no context,
                // the plain SynchronizationContext posts to the thread pool instead, and progress
                // and asynFinished then do not run on the main thread.
                var mainThread = System.Threading.SynchronizationContext.Current ?? new System.Threading.SynchronizationContext();
                // progress is wrapped only when given, so InitAsynData can skip posting it.
                // asynFinished is always posted and is null-checked when it arrives.
                System.Threading.Tasks.Task.Run(() => { this.InitAsynData(typeof(GameDataControler).Assembly, this.FormatXMLDataMethod, progress == null ? null : new Action<int, int>((i, n) => mainThread.Post(_ => progress(i, n), null)), () => mainThread.Post(_ => { if (asynFinished != null) asynFinished(); }, null)); });
            });
        }

        /// <summary>
        /// Works in two passes: first it collects types in Mango.GameData whose base chain includes
        /// GameData&lt;&gt; (walking up also catches indirect subclasses), then it fills each one.
        /// progress receives (done, total) after every type, including types skipped for lacking
        /// dataMap or fileName, so three types report 1/3, 2/3 and 3/3.
        /// </summary>
        private void InitAsynData(Assembly targetAssembly, Func<string, Type, object> formatDataFunc, Action<int, int> progress, Action asynFinished)
        {
            List<Type> targetTypes = new List<Type>();
            var types = targetAssembly.GetTypes();
            foreach (Type type in types)
            {
                if (type.Namespace == "Mango.GameData")
                {
                    Type check = type.BaseType;
                    while (check != null)
                    {
                        if (check.IsGenericType && check.GetGenericTypeDefinition() == typeof(GameData<>))
                        {
                            targetTypes.Add(type);
                            break;
                        }

                        check = check.BaseType;
                    }
                }
            }

            for (int i = 0; i < targetTypes.Count; i++)
            {
                Type type = targetTypes[i];
                {
                    // ~DeclaredOnly sets every other binding flag, including Static, Public and
                    // FlattenHierarchy, so the static dataMap inherited from GameData<T> is found
                    // on the subclass.
                    PropertyInfo dataMapProperty = type.GetProperty("dataMap", ~BindingFlags.DeclaredOnly);
                    // fileName must be a public static field on the subclass, and its value names
                    // the XML asset in xmlTextDic.
                    FieldInfo fileNameFiled = type.GetField("fileName");
                    if (dataMapProperty != null && fileNameFiled != null)
                    {
                        string fileName = fileNameFiled.GetValue(null) as string;
                        object dataMap = formatDataFunc(fileName, type);
                        // GetSetMethod(true) also accepts a non-public setter.
                        dataMapProperty.GetSetMethod(true).Invoke(null, new[] { dataMap });
                    }
                }

                if (progress != null)
                {
                    progress(i + 1, targetTypes.Count);
                }
            }

            if (asynFinished != null)
            {
                asynFinished();
            }
        }

        private object FormatXMLDataMethod(string fileName, Type type)
        {
            // GetMethod without binding flags finds only public methods, so
            // FormatXMLDataTemplateMethod must stay public.
            MethodInfo refMethodInfo = typeof(GameDataControler).GetMethod("FormatXMLDataTemplateMethod");
            MethodInfo tempMethodInfo = refMethodInfo.MakeGenericMethod(new[] { type });
            return tempMethodInfo.Invoke(this, new object[] { fileName });
        }

        /// <summary>
        /// Builds one table. A missing file is logged and gives an empty map, and so does a parse
        /// failure (LoadIntMap returns false). An exception while filling rows is logged, and the
        /// rows added before it are kept.
        /// </summary>
        public Dictionary<int, T> FormatXMLDataTemplateMethod<T>(string fileName)
            where T : GameData, new()
        {
            Dictionary<int, T> tempDataMap = new Dictionary<int, T>();

            if (xmlTextDic.ContainsKey(fileName))
            {
                try
                {
                    string content = xmlTextDic[fileName];

                    Dictionary<int, Dictionary<string, string>> map;
                    if (XmlParser.LoadIntMap(new KeyValuePair<string, string>(fileName, content), out map))
                    {
                        // Fetched once per file, not once per row.
                        PropertyInfo[] itemProps = typeof(T).GetProperties();
                        foreach (var kv in map)
                        {
                            T t = new T();

                            if (SystemDefine.isLoadXmlViaSetDataCode)
                            {
                                t.SetData(kv);
                            }
                            else
                            {
                                t.SetData(itemProps, kv);
                            }

                            tempDataMap.Add(kv.Key, t);
                        }
                    }
                }
                catch (Exception e)
                {
                    LoggerHelper.Except(e, "FormatXMLData Error: " + fileName);
                }
            }
            else
            {
                LoggerHelper.Error("xml file not found:" + fileName, true);
            }

            return tempDataMap;
        }
    }
}
