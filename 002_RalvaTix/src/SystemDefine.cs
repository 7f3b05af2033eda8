using System;
using System.Reflection;
using System.Xml;
using UnityEngine;

namespace RalvaTix
{
    /// <summary>
    /// 系统定义: the settings that StreamingAssets/settings.xml holds.
    /// </summary>
    public static class SystemDefine
    {
        /// <summary>
        /// 发布工程: the launcher copies the package files, updates them and loads the game from its cache
        /// </summary>
        public static bool isPublishProject = false;

        /// <summary>
        /// 使用SDK
        /// </summary>
        public static bool isUseSdk = false;

        /// <summary>
        /// 下载失败后的重试次数
        /// </summary>
        public static int maxDownloadRetryCount = 2;

        /// <summary>
        /// 配置文件地址
        /// </summary>
        public static string cfg = string.Empty;

        /// <summary>
        /// Reads each element of the settings file into the field of the same name.
        /// </summary>
        public static void Init()
        {
            string settingsFile = Application.streamingAssetsPath + "/settings.xml";
            string text = Utils.LoadFileText(settingsFile);
            if (string.IsNullOrEmpty(text))
            {
                LoggerHelper.Error("未找到配置文件:" + settingsFile, true);
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                FieldInfo field = typeof(SystemDefine).GetField(node.Name, BindingFlags.Public | BindingFlags.Static);
                if (field != null)
                {
                    field.SetValue(null, Convert.ChangeType(node.InnerText.Trim(), field.FieldType));
                }
            }
        }
    }
}
