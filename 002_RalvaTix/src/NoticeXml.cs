/*
 * Downloads the announcement list at CfgXml.Notice, parses it into NoticeInfo entries, then calls
 * the caller's continuation. If the download fails, a dialog offers a retry, which re-enters Init
 * with the same callback, or quits the app. GetNotice exposes only the last entry in the list.
 */
using System;
using System.Collections.Generic;
using RalvaTix;
using RalvaTix.UI;

namespace RalvaTix
{
    /// <summary>
    /// NoticeXml
    /// </summary>
    public static class NoticeXml
    {
        /// <summary>
        /// 公告列表
        /// </summary>
        public static List<NoticeInfo> noticeText = new List<NoticeInfo>();

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(Action callback)
        {
            string noticeUrl = CfgXml.Notice;

            WebDownloader.DownloadText(noticeUrl, true, (ok, content) =>
            {
                if (ok)
                {
                    // Replaces the whole list, and the callback runs only after this parse.
                    noticeText = Utils.LoadXmlText<NoticeInfo>(new KeyValuePair<string, string>(noticeUrl, content));
                    callback();
                }
                else
                {
                    BaseUI<TipBoxUI>.Instance.ShowConfirmBox("访问远程公告文件失败\n请检查网络连接", "重试", "退出", (isRetry) =>
                    {
                        if (isRetry)
                        {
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

        public static string GetNotice()
        {
            if (noticeText.Count > 0)
            {
                // With several notices, only the final one in the file is shown; an empty list
                // yields an empty string.
                return noticeText[noticeText.Count - 1].content;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
