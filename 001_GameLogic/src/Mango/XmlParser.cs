/*
 * Turns a data XML text into rows keyed by integer id, each row a map from field name to text,
 * which GameDataControler then converts into typed objects.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Mango
{
    public class XmlParser
    {
        /// <summary>
        /// xml.Key is the file name and is used only in messages; xml.Value is the text. Any
        /// exception, such as malformed XML, no root element or a non-numeric id, is logged and
        /// returns false with map set to null, dropping rows already read. Rows that are merely
        /// skipped still give true.
        /// </summary>
        public static bool LoadIntMap(KeyValuePair<string, string> xml, out Dictionary<int, Dictionary<string, string>> map)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml.Value);

                map = new Dictionary<int, Dictionary<string, string>>();

                // Takes the first element named root anywhere in the document, and its element
                // children are the rows.
                XmlElement xmlRoot = doc.GetElementsByTagName("root").Item(0) as XmlElement;
                foreach (XmlNode refChild in xmlRoot.ChildNodes)
                {
                    // Comments and text between rows or fields are skipped.
                    XmlElement element = refChild as XmlElement;
                    if (element == null || element.ChildNodes == null || element.ChildNodes.Count == 0)
                        continue;

                    List<XmlElement> fields = new List<XmlElement>();
                    foreach (XmlNode node in element.ChildNodes)
                    {
                        if (node is XmlElement)
                            fields.Add((XmlElement)node);
                    }
                    XmlElement firstElement = fields.Count > 0 ? fields[0] : null;
                    // Only the id prefix is checked, so both id and id_i pass; any other first
                    // field skips the row with an error.
                    if (firstElement == null || !firstElement.Name.StartsWith("id"))
                    {
                        LoggerHelper.Error(string.Format("First element '{0}' not name as 'id_i', in {1}.", firstElement == null ? "" : firstElement.Name, xml.Key), true);
                        continue;
                    }

                    // int.Parse throws on non-numeric text, which fails the whole file through the
                    // catch below.
                    int id = int.Parse(firstElement.InnerText);
                    // For a duplicate id, the first row is kept.
                    if (map.ContainsKey(id))
                    {
                        LoggerHelper.Error(string.Format("Key {0} already exist, in {1}.", id, xml.Key), true);
                        continue;
                    }

                    Dictionary<string, string> unit = new Dictionary<string, string>();
                    map.Add(id, unit);

                    for (int childIndex = 1; childIndex < fields.Count; childIndex++)
                    {
                        XmlElement chield = fields[childIndex];
                        string key;
                        // Names shorter than three characters cannot carry a suffix and are kept
                        // whole.
                        if (chield.Name.Length < 3)
                        {
                            key = chield.Name;
                        }
                        else
                        {
                            string suffix = chield.Name.Substring(chield.Name.Length - 2, 2);
                            // Type suffixes are stripped so keys match property names: hp_i gives
                            // hp, while hp_x stays hp_x.
                            if (suffix == "_i" || suffix == "_s" || suffix == "_f" || suffix == "_l" || suffix == "_m")
                            {
                                key = chield.Name.Substring(0, chield.Name.Length - 2);
                            }
                            else
                            {
                                key = chield.Name;
                            }
                        }

                        // A repeated field name keeps its first value, and empty elements store an
                        // empty string.
                        if (!unit.ContainsKey(key))
                        {
                            if (string.IsNullOrEmpty(chield.InnerText))
                            {
                                unit.Add(key, string.Empty);
                            }
                            else
                            {
                                unit.Add(key, chield.InnerText);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LoggerHelper.Except(ex, "xml parse error:" + xml.Key);
                map = null;
                return false;
            }
        }
    }
}
