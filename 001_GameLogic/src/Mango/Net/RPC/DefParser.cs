/*
 * Builds a catalogue of entity definitions from XML texts held in defTextDic, keyed by asset name.
 * InitEntityData reads the list document and turns each entry's number into bit flags. It parses
 * only entries with the client flag, and each such entity gets an ID equal to its list position
 * plus one. ParseDef walks an entity's sections in document order and follows Include into the
 * parent's text where it appears, so one ParseDefOffset carries property and method numbering
 * across the whole chain. Texts of MD5-flagged entries are joined into defContent and hashed into
 * DefMd5, and parent links are resolved once all entities exist.
 */
namespace Mango.Net.RPC
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;
    using UnityEngine;

    /// <summary>
    /// 实体定义文件解析
    /// 包含属性,方法的解析
    /// </summary>
    public class DefParser
    {
        //XML解析标签类型
        private const string EL_TYPE = "Type";
        private const string EL_INCLUDE = "Include";
        private const string EL_FLAG_BASE = "Base";
        private const string EL_FLAG_CELL = "Cell";
        private const string EL_FLAG_CLIENT = "Client";
        private const string EL_FLAG_AOI = "AOI";
        private const string EL_EXPOSED = "Exposed";
        //XML解析属性类别
        private const string ATTR_PROPERTIES = "Properties";
        private const string ATTR_CLIENT_METHODS = "ClientMethods";
        private const string ATTR_BASE_METHODS = "BaseMethods";
        private const string ATTR_CELL_METHODS = "CellMethods";
        //属性操作编辑
        private const string TRUE_VALUE = "TRUE";
        private const string FALSE_VALUE = "FALSE";

        public const string AVATAR_NAME = "Player";

        // flags
        public const int FLAG_CLIENT = 0;
        public const int FLAG_NEED_MD5 = 1;
        public const int FLAG_SAVE_DB = 2;

        /// <summary>
        /// Single shared instance; the maps below hold whatever the last Init or InitFromTexts call
        /// parsed.
        /// </summary>
        private static readonly DefParser m_instance = new DefParser();
        /// <summary>
        /// Bundle name handed to AssetLoader.LoadAll; every TextAsset in it becomes one defTextDic
        /// entry named by the asset's name.
        /// </summary>
        private const string DEF_BUNDLE_NAME = "assets$resources$data$entity_defs.uab";
        /// <summary>
        /// Key of the list document that names the entities and their flag numbers; without it
        /// InitEntityData logs an error and leaves the maps untouched.
        /// </summary>
        private static readonly string DEF_LIST_FILE_NAME = "entities";

        /// <summary>
        /// Both maps hold the same EntityDef objects; a later entity with a name or ID already
        /// present is dropped, so the first parsed wins.
        /// </summary>
        private readonly Dictionary<string, EntityDef> m_entitysByName = new Dictionary<string, EntityDef>();
        /// <summary>
        /// Keyed by uint, while GetEntityByID passes a ushort that widens implicitly.
        /// </summary>
        private readonly Dictionary<uint, EntityDef> m_entitysByID = new Dictionary<uint, EntityDef>();
        /// <summary>
        /// Raw XML text per definition name; the list, entity files and included parent files are
        /// all looked up here, so it must be filled before InitEntityData runs.
        /// </summary>
        private readonly Dictionary<string, string> defTextDic = new Dictionary<string, string>();
        /// <summary>
        /// Accumulates the texts of MD5-flagged entities in list order, so reordering the list or
        /// editing any such file changes DefMd5.
        /// </summary>
        private string defContent = string.Empty;

        public static DefParser Instance
        {
            get { return m_instance; }
        }

        public Dictionary<string, EntityDef> EntitysByName
        {
            get { return m_entitysByName; }
        }

        /// <summary>
        /// Assigned only after every list entry has been parsed; an exception before that point
        /// leaves the previous value, which is null until a first parse succeeds.
        /// </summary>
        public byte[] DefMd5 { get; private set; }

        /// <summary>
        /// Parsing runs on a thread-pool thread (a Task); asynFinished is posted back to the calling
        /// (main) thread. The catalogue is complete only once it fires.
        /// </summary>
        public void Init(Action asynFinished = null)
        {
            // The callback fills defTextDic before the parse task starts; for duplicate asset
            // names the first text is kept and the rest are logged.
            AssetLoader.LoadAll<TextAsset>(DEF_BUNDLE_NAME, (assets) => {
                defTextDic.Clear();
                for (int i = 0; i < assets.Length; i++)
                {
                    TextAsset asset = assets[i];
                    if (defTextDic.ContainsKey(asset.name))
                    {
                        LoggerHelper.Error("duplicated entity_def:" + asset.name);
                        continue;
                    }
                    defTextDic.Add(asset.name, asset.text);
                }
                // Captured inside the load callback; when that thread has no context, a plain
                // SynchronizationContext is used, whose Post queues to the thread pool, so
                // asynFinished then runs on a pool thread.
                var mainThread = System.Threading.SynchronizationContext.Current ?? new System.Threading.SynchronizationContext();
                // InitEntityData catches its own exceptions, so asynFinished is posted even when
                // parsing failed and gives no sign of which happened.
                System.Threading.Tasks.Task.Run(() => { InitEntityData(); mainThread.Post(_ => { if (asynFinished != null) asynFinished(); }, null); });
            });
        }

        /// <summary>
        /// Parses the given definition texts (asset name without extension → text) at once, as Init does with the
        /// loaded assets; for a reader without the engine's assets (the game-server stand-in).
        /// </summary>
        public void InitFromTexts(IEnumerable<KeyValuePair<string, string>> texts)
        {
            defTextDic.Clear();
            foreach (var kv in texts)
            {
                // Indexer assignment, so a later duplicate key replaces the earlier text, unlike
                // Init, which keeps the first.
                defTextDic[kv.Key] = kv.Value;
            }
            // Runs on the caller's thread, so the maps are complete when this returns.
            InitEntityData();
        }

        /// <summary>
        /// 通过实体名获取到实体定义
        /// </summary>
        public EntityDef GetEntityByName(string name)
        {
            EntityDef def;
            // Returns null when the name is absent; a null name makes TryGetValue throw
            // ArgumentNullException.
            m_entitysByName.TryGetValue(name, out def);
            return def;
        }

        /// <summary>
        /// 通过实体ID获取到实体定义
        /// </summary>
        public EntityDef GetEntityByID(ushort id)
        {
            EntityDef def;
            // The ID is the entity's list position plus one; null comes back for a position that
            // was skipped or holds no entity.
            m_entitysByID.TryGetValue(id, out def);
            return def;
        }

        /// <summary>
        /// Any exception, such as malformed XML or a flag text uint.Parse rejects, ends the whole
        /// parse and is logged; entities parsed before it stay in the cleared maps.
        /// </summary>
        private void InitEntityData()
        {
            try
            {
                if (defTextDic.ContainsKey(DEF_LIST_FILE_NAME))
                {
                    string entitiesDef = defTextDic[DEF_LIST_FILE_NAME];

                    var entitiesXmlDoc = new XmlDocument();
                    entitiesXmlDoc.LoadXml(entitiesDef);

                    XmlElement entitiesRootElement = entitiesXmlDoc.GetElementsByTagName("root").Item(0) as XmlElement;
                    // Maps and defContent are cleared only when the list has children, so an empty
                    // list keeps the previous catalogue.
                    if (entitiesRootElement != null && entitiesRootElement.ChildNodes.Count != 0)
                    {
                        m_entitysByName.Clear();
                        m_entitysByID.Clear();
                        defContent = string.Empty;
                        for (int i = 0; i < entitiesRootElement.ChildNodes.Count; i++)
                        {
                            // i counts every child node, comments included, so the ID is the raw
                            // position plus one: the third child gets ID 3 whether or not earlier
                            // entries were skipped.
                            var chileNode = entitiesRootElement.ChildNodes[i] as XmlElement;
                            if (chileNode == null) continue;
                            // The inner text is the entry's flag number; a null set (empty text or
                            // zero) or a missing client bit leaves the entity out entirely.
                            var checkList = GetXmChecklFlag(chileNode.InnerText);
                            if (checkList.IsNullOrEmpty() || !checkList.Contains(FLAG_CLIENT))
                            {
                                continue;
                            }
                            // The element name serves both as the key of the entity's text in
                            // defTextDic and as the entity's name.
                            ParseEntitiesXmlFile(chileNode.Name, chileNode.Name, (ushort)(i + 1), checkList);
                        }
                        // Hashed once, after all entries, over the UTF-8 bytes of the joined
                        // texts.
                        DefMd5 = Utils.CreateMD5(Encoding.UTF8.GetBytes(defContent));
                        LoggerHelper.Debug("-entitydef MD5:" + BitConverter.ToString(DefMd5) + ", length=" + defContent.Length);

                        // Links run after every entity is registered so a parent listed later is
                        // still found; a parent that was not parsed leaves Parent unset while
                        // ParentName keeps the name.
                        foreach (var chileEtyDef in m_entitysByName.Values)
                        {
                            foreach (var parentDef in m_entitysByName.Values)
                            {
                                if (chileEtyDef.ParentName == parentDef.Name)
                                {
                                    chileEtyDef.Parent = parentDef;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    LoggerHelper.Error("def file not found:entities");
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Except(ex, string.Format("Define parse error.\nreason: \n{0}", ex.Message));
            }
        }

        /// <summary>
        /// Running numbering for one entity, shared through its include chain. Method counters
        /// start at 0; propOffset starts at -1 because GetProperties increments before use, which
        /// makes the first property 0.
        /// </summary>
        public class ParseDefOffset
        {
            public ushort baseMethodOffset;
            public ushort cellMethodOffset;
            public ushort clientMethodOffset;
            public short propOffset = -1;
        }

        /// <summary>
        /// A name with no text in defTextDic is skipped without a log, leaving that entity with no
        /// definition.
        /// </summary>
        private void ParseEntitiesXmlFile(string fileName, string etyName, ushort entityID, HashSet<int> flagList)
        {
            if (defTextDic.ContainsKey(fileName))
            {
                var entityDef = defTextDic[fileName];

                var entityXmlDoc = new XmlDocument();
                entityXmlDoc.LoadXml(entityDef);

                // Only the entity's own text joins defContent; the texts of files it includes are
                // not added.
                bool isNeedMD5 = flagList.Contains(FLAG_NEED_MD5);
                if (isNeedMD5)
                {
                    defContent += entityDef;
                }
                ParseEntitiesXml(entityXmlDoc, etyName, entityID);
            }
        }

        private void ParseEntitiesXml(XmlDocument xmlDoc, string etyName, ushort entityID)
        {
            XmlElement rootElement = xmlDoc.GetElementsByTagName("root").Item(0) as XmlElement;
            // A missing or childless root registers nothing for this entity.
            if (rootElement != null && rootElement.ChildNodes.Count != 0)
            {
                var etyDef = new EntityDef();
                etyDef.ID = entityID;
                etyDef.Name = etyName;

                // A fresh offset per entity, so each entity's numbering starts again from 0.
                var parseOffset = new ParseDefOffset();

                ParseDef(rootElement, ref parseOffset, ref etyDef);

                if (!m_entitysByName.ContainsKey(etyDef.Name))
                {
                    m_entitysByName.Add(etyDef.Name, etyDef);
                }

                if (!m_entitysByID.ContainsKey(etyDef.ID))
                {
                    m_entitysByID.Add(etyDef.ID, etyDef);
                }
            }
        }

        /// <summary>
        /// Handles sections in document order: with Include before the entity's own sections,
        /// inherited members get the lower IDs, and with Include after them, the entity's own
        /// members come first.
        /// </summary>
        private void ParseDef(XmlElement rootElement, ref ParseDefOffset offset, ref EntityDef etyDef)
        {
            foreach (XmlNode chileNode in rootElement.ChildNodes)
            {
                //跳过XML注释
                if (!(chileNode is XmlElement)) continue;
                if (chileNode.Name == EL_INCLUDE)
                {
                    // The include text names a file; trimming it and removing .xml gives its
                    // defTextDic key, so Foo.xml becomes Foo.
                    string inc = chileNode.InnerText.Trim();
                    string parentEty = inc.Replace(".xml", string.Empty);
                    // Set even when the parent's text is missing, so Parent can still be linked
                    // later if a parsed entity has that name.
                    etyDef.ParentName = parentEty;

                    if (defTextDic.ContainsKey(parentEty))
                    {
                        var defText = defTextDic[parentEty];

                        var xmlDef = new XmlDocument();
                        xmlDef.LoadXml(defText);

                        // Recursing with the same offset and EntityDef merges the parent's
                        // sections into this entity and continues its numbering.
                        ParseDef(xmlDef.GetElementsByTagName("root").Item(0) as XmlElement, ref offset, ref etyDef);
                        // Reassigned because the recursive call sets ParentName to the parent's
                        // own include, which would otherwise leave the grandparent's name here.
                        etyDef.ParentName = parentEty;

                    }
                }
                else if (chileNode.Name == ATTR_CLIENT_METHODS)
                {
                    // Each method reader extends the entity's existing maps, so own and included
                    // sections of each kind accumulate, while IDs keep counting from the shared
                    // offset.
                    GetClientMethods(etyDef, chileNode.ChildNodes, ref offset.clientMethodOffset);
                }
                else if (chileNode.Name == ATTR_BASE_METHODS)
                {
                    GetBaseMethods(etyDef, chileNode.ChildNodes, ref offset.baseMethodOffset);
                }
                else if (chileNode.Name == ATTR_CELL_METHODS)
                {
                    GetCellMethods(etyDef, chileNode.ChildNodes, ref offset.cellMethodOffset);
                }
                else if (chileNode.Name == ATTR_PROPERTIES)
                {
                    // As with methods, the existing property maps are passed in and extended, so
                    // included and own properties accumulate.
                    Dictionary<ushort, EntityDefProperty> editProperties = etyDef.Properties;
                    Dictionary<ushort, EntityDefProperty> aOIProperties = etyDef.AOIProperties;
                    GetProperties(chileNode.ChildNodes, ref editProperties, ref aOIProperties, ref offset.propOffset);
                    // Written back because GetProperties creates new maps when the entity had none
                    // yet.
                    etyDef.Properties = editProperties;
                    etyDef.AOIProperties = aOIProperties;
                }
            }
        }

        /// <summary>
        /// 属性解析
        /// </summary>
        private bool GetProperties(XmlNodeList properties, ref Dictionary<ushort, EntityDefProperty> propList, ref Dictionary<ushort, EntityDefProperty> aoiPropList, ref short index)
        {
            //创建属性
            if (propList == null)
            {
                // Created on first use; later sections, including those of an included parent,
                // extend the same maps.
                propList = new Dictionary<ushort, EntityDefProperty>();
            }
            if (aoiPropList == null)
            {
                aoiPropList = new Dictionary<ushort, EntityDefProperty>();
            }
            // Returns true whenever a node list was given and false only for null; ParseDef does
            // not read the result.
            if (properties != null)
            {
                foreach (XmlNode node in properties)
                {
                    if (!(node is XmlElement)) continue;
                    XmlElement typeChild = null;
                    XmlElement clientChild = null;
                    XmlElement aoiChild = null;
                    // Scans the property's child elements and stops at AOI, so a Type or Client
                    // element placed after AOI is not seen.
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (!(childNode is XmlElement)) continue;
                        if (childNode.Name == EL_TYPE)
                        {
                            typeChild = childNode as XmlElement;
                        }
                        else if (childNode.Name == EL_FLAG_CLIENT)
                        {
                            clientChild = childNode as XmlElement;
                        }
                        else if (childNode.Name == EL_FLAG_AOI)
                        {
                            aoiChild = childNode as XmlElement;
                            break;
                        }
                    }

                    // Incremented for every property element before the client check, so skipped
                    // properties still use up an ID: with A (Client FALSE) then B (Client TRUE)
                    // and propOffset at -1, A takes 0 and B is stored under 1.
                    index++;
                    // A property is kept only when its Client text is exactly TRUE after trimming;
                    // a missing Client element also excludes it.
                    if (clientChild == null || !CheckFlags(clientChild.InnerText.Trim())) continue;
                    var prop = new EntityDefProperty();
                    prop.Name = node.Name;
                    if (typeChild != null)
                    {
                        // Without a Type element, VType stays unset.
                        prop.VType = TypeMapping.GetVObject(typeChild.InnerText.Trim());
                    }
                    // If the ID is already present, the first property stays.
                    if (!propList.ContainsKey((ushort)index))
                    {
                        propList.Add((ushort)index, prop);
                    }
                    // The AOI map holds the same object as the main map, under the same ID.
                    if (aoiChild != null && CheckAOI(aoiChild.InnerText.Trim()) && !aoiPropList.ContainsKey((ushort)index))
                    {
                        aoiPropList.Add((ushort)index, prop);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通用方法解析
        /// </summary>
        private void GetClientMethods(EntityDef entity, XmlNodeList methods, ref ushort index)
        {
            //创建方法列表对象
            Dictionary<ushort, EntityDefMethod> methodsByID = entity.ClientMethodsByID ?? new Dictionary<ushort, EntityDefMethod>();//方法列表
            Dictionary<string, EntityDefMethod> methodsByName = entity.ClientMethodsByName ?? new Dictionary<string, EntityDefMethod>();//方法列表
            if (methods != null)
            {
                //遍历创建方法
                foreach (XmlNode node in methods)
                {
                    if (!(node is XmlElement)) continue;
                    // Client methods have no Exposed filter, so every element child becomes a
                    // method and takes the next ID.
                    EntityDefMethod enetityMethod = new EntityDefMethod();
                    enetityMethod.FuncName = node.Name;
                    enetityMethod.FuncID = index;
                    enetityMethod.ArgsType = new List<VObject>();
                    if (node.ChildNodes != null)
                    {
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            if (!(child is XmlElement)) continue;
                            // Each child element's trimmed text names one argument type, kept in
                            // document order; the child's element name is not read.
                            enetityMethod.ArgsType.Add(TypeMapping.GetVObject(child.InnerText.Trim()));
                        }
                    }
                    methodsByID.Add(enetityMethod.FuncID, enetityMethod);
                    // For a repeated name the ID map keeps both methods and the name map keeps the
                    // first parsed, which is the inherited one when Include precedes this section.
                    if (!methodsByName.ContainsKey(enetityMethod.FuncName))
                    {
                        methodsByName.Add(enetityMethod.FuncName, enetityMethod);
                    }
                    index++;
                }
            }
            // Assigned back so that a newly created map is attached to the entity.
            entity.ClientMethodsByID = methodsByID;
            entity.ClientMethodsByName = methodsByName;
        }

        /// <summary>
        /// 通用方法解析
        /// </summary>
        private void GetBaseMethods(EntityDef entity, XmlNodeList methods, ref ushort index)
        {
            //创建方法列表对象
            Dictionary<ushort, EntityDefMethod> methodsByID = entity.BaseMethodsByID ?? new Dictionary<ushort, EntityDefMethod>();//方法列表
            Dictionary<string, EntityDefMethod> methodsByName = entity.BaseMethodsByName ?? new Dictionary<string, EntityDefMethod>();//方法列表
            if (methods != null)
            {
                foreach (XmlNode node in methods)
                {
                    if (!(node is XmlElement)) continue;
                    // Methods without an Exposed child are not recorded, but the counter still
                    // advances, so recorded ones keep the ID of their position: with A unexposed,
                    // B exposed and the counter at 0, B gets ID 1.
                    var exposedTagIndex = FindExposedTagIndex(node.ChildNodes);
                    if (exposedTagIndex < 0)
                    {
                        index++;
                        continue;
                    }
                    EntityDefMethod enetityMethod = new EntityDefMethod();
                    enetityMethod.FuncName = node.Name;
                    enetityMethod.FuncID = index;
                    enetityMethod.ArgsType = new List<VObject>();
                    // Only child elements after Exposed become arguments; any placed before it are
                    // ignored.
                    for (int i = exposedTagIndex + 1; i < node.ChildNodes.Count; i++)
                    {
                        var child = node.ChildNodes[i] as XmlElement;
                        if (child == null) continue;
                        enetityMethod.ArgsType.Add(TypeMapping.GetVObject(child.InnerText.Trim()));
                    }
                    methodsByID.Add(enetityMethod.FuncID, enetityMethod);
                    if (!methodsByName.ContainsKey(enetityMethod.FuncName))
                    {
                        methodsByName.Add(enetityMethod.FuncName, enetityMethod);
                    }
                    index++;
                }
            }
            entity.BaseMethodsByID = methodsByID;
            entity.BaseMethodsByName = methodsByName;
        }

        /// <summary>
        /// Follows the same rules as GetBaseMethods, applied to the cell section with its own
        /// counter.
        /// </summary>
        private void GetCellMethods(EntityDef entity, XmlNodeList methods, ref ushort index)
        {
            //创建方法列表对象
            Dictionary<ushort, EntityDefMethod> methodsByID = entity.CellMethodsByID ?? new Dictionary<ushort, EntityDefMethod>();//方法列表
            Dictionary<string, EntityDefMethod> methodsByName = entity.CellMethodsByName ?? new Dictionary<string, EntityDefMethod>();//方法列表
            if (methods != null)
            {
                foreach (XmlNode node in methods)
                {
                    if (!(node is XmlElement)) continue;
                    var exposedTagIndex = FindExposedTagIndex(node.ChildNodes);
                    if (exposedTagIndex < 0)
                    {
                        index++;
                        continue;
                    }
                    EntityDefMethod enetityMethod = new EntityDefMethod();
                    enetityMethod.FuncName = node.Name;
                    enetityMethod.FuncID = index;
                    enetityMethod.ArgsType = new List<VObject>();
                    for (int i = exposedTagIndex + 1; i < node.ChildNodes.Count; i++)
                    {
                        var child = node.ChildNodes[i] as XmlElement;
                        if (child == null) continue;
                        enetityMethod.ArgsType.Add(TypeMapping.GetVObject(child.InnerText.Trim()));
                    }
                    methodsByID.Add(enetityMethod.FuncID, enetityMethod);
                    if (!methodsByName.ContainsKey(enetityMethod.FuncName))
                    {
                        methodsByName.Add(enetityMethod.FuncName, enetityMethod);
                    }
                    index++;
                }
            }
            entity.CellMethodsByID = methodsByID;
            entity.CellMethodsByName = methodsByName;
        }

        /// <summary>
        /// Exact, case-sensitive match, so true or True does not count.
        /// </summary>
        private static bool CheckFlags(string flags)
        {
            return !string.IsNullOrEmpty(flags) && flags == TRUE_VALUE;
        }

        /// <summary>
        /// The same exact TRUE test, applied to the AOI element's text.
        /// </summary>
        private static bool CheckAOI(string aoi)
        {
            return !string.IsNullOrEmpty(aoi) && aoi == TRUE_VALUE;
        }

        /// <summary>
        /// Returns the position within the full child list, comment and text nodes included, so
        /// callers can start their argument loop from it directly; -1 when absent.
        /// </summary>
        private int FindExposedTagIndex(XmlNodeList nodeList)
        {
            if (nodeList != null && nodeList.Count != 0)
            {
                for (int i = 0; i < nodeList.Count; i++)
                {
                    var node = nodeList[i] as XmlElement;
                    if (node != null && node.Name == EL_EXPOSED)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Turns the decimal entry text into the set of bit positions 0 to 31 for which
        /// Utils.BitTest reports a set bit. Empty text or zero gives null, and text that uint.Parse
        /// rejects throws, which ends the whole parse.
        /// </summary>
        private static HashSet<int> GetXmChecklFlag(string node)
        {
            if (string.IsNullOrEmpty(node))
            {
                return null;
            }
            uint check = uint.Parse(node);
            if (check == 0)
            {
                return null;
            }
            var checkHashSet = new HashSet<int>();
            var max = sizeof(int) * 8;
            // Reading BitTest as a test of bit i, text 3 gives {0, 1}, so the entry is parsed and
            // its text joins the MD5 input.
            for (int i = 0; i < max; i++)
            {
                if (Utils.BitTest(check, i) > 0)
                {
                    checkHashSet.Add(i);
                }
            }
            return checkHashSet;
        }
    }
}
