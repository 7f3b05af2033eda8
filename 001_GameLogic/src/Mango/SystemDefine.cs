using System;
using System.Reflection;
using System.Xml;
using UnityEngine;

namespace Mango
{
    /// <summary>
    /// 系统定义: the game's settings, read from the launcher's settings file (StreamingAssets/settings.xml).
    /// </summary>
    public static class SystemDefine
    {
        /// <summary>
        /// 发布工程
        /// </summary>
        public static bool isPublishProject = false;

        /// <summary>
        /// 强制从AssetBundle加载资源 (else from Resources)
        /// </summary>
        public static bool isForceLoadAssetBundle = false;

        /// <summary>
        /// 通过各数据类的SetData代码加载xml (else by reflection)
        /// </summary>
        public static bool isLoadXmlViaSetDataCode = false;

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
        /// 服务器地址, "ip:port"
        /// </summary>
        public static string serverIpAndPort = string.Empty;

        /// <summary>
        /// 双摇杆操作
        /// </summary>
        public static bool isUseDoubleStick = false;

        /// <summary>
        /// 编辑器中打印RPC日志
        /// </summary>
        public static bool isPrintRpcLogInEditor = false;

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
