using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

namespace RalvaTix
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The writable folder, without a trailing slash
        /// </summary>
        public static string GetPersistentDataPath()
        {
            return Application.persistentDataPath.TrimEnd('/', '\\');
        }

        /// <summary>
        /// A text file's text, "" when the file is missing
        /// </summary>
        public static string LoadFileText(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            return File.ReadAllText(path).TrimStart('\uFEFF');
        }

        /// <summary>
        /// Parses xml: each row of the root becomes one T, each child element of the row fills the property of its name
        /// (a type suffix such as _i or _s is stripped). Key is the source's name, Value the xml text.
        /// </summary>
        public static List<T> LoadXmlText<T>(KeyValuePair<string, string> xml) where T : new()
        {
            List<T> list = new List<T>();
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml.Value);
            }
            catch (XmlException e)
            {
                LoggerHelper.Error("解析xml失败:" + xml.Key + " " + e.Message, false);
                return list;
            }

            foreach (XmlNode row in doc.DocumentElement.ChildNodes)
            {
                if (row.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                T item = new T();
                foreach (XmlNode field in row.ChildNodes)
                {
                    if (field.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    string name = Regex.Replace(field.Name, "_[isflm]$", string.Empty);
                    PropertyInfo property = typeof(T).GetProperty(name);
                    if (property != null)
                    {
                        property.SetValue(item, Convert.ChangeType(field.InnerText.Trim(), property.PropertyType));
                    }
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Reads the settings: each element of StreamingAssets/settings.xml into the public static field of the same name
        /// </summary>
        public static void LoadSettings(Type settingsType)
        {
            string settingsFile = Application.streamingAssetsPath + "/settings.xml";
            string text = LoadFileText(settingsFile);
            if (string.IsNullOrEmpty(text))
            {
                LoggerHelper.Error("未找到配置文件:" + settingsFile, true);
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                FieldInfo field = settingsType.GetField(node.Name, BindingFlags.Public | BindingFlags.Static);
                if (field != null)
                {
                    field.SetValue(null, Convert.ChangeType(node.InnerText.Trim(), field.FieldType));
                }
            }
        }
    }
}
