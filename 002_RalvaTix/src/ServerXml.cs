/*
 * Fetches the server list from CfgXml.Server, parses it into ServerInfo entries sorted by zone,
 * then hands control to the callback. A failed fetch offers a retry or quits the app.
 * selectedServerId is a public field, and GetSelectedServerInfo looks it up in the loaded list.
 */
using System;
using System.Collections.Generic;
using RalvaTix;
using RalvaTix.UI;

namespace RalvaTix
{
    /// <summary>
    /// ServerXml
    /// </summary>
    public static class ServerXml
    {
        /// <summary>
        /// 服务器列表
        /// </summary>
        public static List<ServerInfo> serverList = new List<ServerInfo>();

        /// <summary>
        /// 当前选择的Id
        /// </summary>
        public static int selectedServerId = 0;

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(Action callback)
        {
            string serverUrl = CfgXml.Server;

            WebDownloader.DownloadText(serverUrl, true, (ok, content) =>
            {
                if (ok)
                {
                    serverList = Utils.LoadXmlText<ServerInfo>(new KeyValuePair<string, string>(serverUrl, content));
                    // Ascending by zone. List.Sort is not stable, so servers sharing a zone may
                    // come out in any order.
                    serverList.Sort((a, b) =>
                    {
                        return a.zone - b.zone;
                    }
                    );
                    callback();
                }
                else
                {
                    BaseUI<TipBoxUI>.Instance.ShowConfirmBox("访问远程服务器列表文件失败\n请检查网络连接", "重试", "退出", (isRetry) =>
                    {
                        if (isRetry)
                        {
                            // A retry reruns the whole fetch with the same callback.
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

        /// <summary>
        /// GetSelectedServerInfo
        /// </summary>
        public static ServerInfo GetSelectedServerInfo()
        {
            // The first server with a matching id wins; the method returns null when none matches.
            foreach (ServerInfo info in serverList)
            {
                if (info.id == selectedServerId)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
