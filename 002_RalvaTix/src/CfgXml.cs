/*
 * Downloads the start configuration as text from the address in SystemDefine.cfg and parses it as
 * XML. It copies the trimmed text of the root's Version, Resource, Server and Notice elements into
 * the static fields, then runs the caller's callback. If the download fails, it asks the player to
 * retry, which restarts Init with the same callback, or to quit the application.
 */
using System;
using System.Xml;
using RalvaTix.UI;

namespace RalvaTix
{
    /// <summary>
    /// The start configuration: downloaded from SystemDefine.cfg
    /// </summary>
    public static class CfgXml
    {
        /// <summary>
        /// 最新版本号
        /// </summary>
        public static string Version = string.Empty;

        /// <summary>
        /// The resource server's address, ending in "/"
        /// </summary>
        public static string Resource = string.Empty;

        /// <summary>
        /// 服务器列表地址
        /// </summary>
        public static string Server = string.Empty;

        /// <summary>
        /// 公告地址
        /// </summary>
        public static string Notice = string.Empty;

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(Action callback)
        {
            WebDownloader.DownloadText(SystemDefine.cfg, true, (ok, content) =>
            {
                if (ok)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(content);
                    XmlElement root = doc.DocumentElement;
                    // All four fields are set before the callback runs, so code inside the
                    // callback can read them.
                    Version = root["Version"].InnerText.Trim();
                    Resource = root["Resource"].InnerText.Trim();
                    Server = root["Server"].InnerText.Trim();
                    Notice = root["Notice"].InnerText.Trim();
                    callback();
                }
                else
                {
                    BaseUI<TipBoxUI>.Instance.ShowConfirmBox("访问远程配置文件失败\n请检查网络连接", "重试", "退出", (isRetry) =>
                    {
                        if (isRetry)
                        {
                            // Each retry starts a new download with the same callback, and the
                            // player can retry any number of times.
                            Init(callback);
                        }
                        else
                        {
                            UnityEngine.Application.Quit();
                        }
                    }
                       );
                }
            },
                null);
        }
    }
}
