/*
 * Downloads a URL on coroutines of one persistent host object and hands the result to a text or
 * byte callback. Init must run before any download, because Download starts its coroutine on the
 * runner that Init creates. DoDownload polls the request each frame and reports progress. On an
 * error it runs itself again with one fewer retry, so the callback comes once, with the request or
 * with null when retries run out.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RalvaTix
{
    /// <summary>
    /// Downloader: downloads through WWW on a host object's coroutines, reporting progress each frame and
    /// retrying SystemDefine.maxDownloadRetryCount times; the callback comes on a later frame.
    /// </summary>
    public static class WebDownloader
    {
        /// <summary>
        /// Null until Init; shared by every download.
        /// </summary>
        static WebDownloadRunner runner;

        /// <summary>
        /// Creates the host object
        /// </summary>
        public static void Init()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("WebDownloader");
                // Keeps the host, and its running downloads, alive across scene loads.
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<WebDownloadRunner>();
            }
        }

        /// <summary>
        /// 下载文本
        /// </summary>
        public static void DownloadText(string url, bool isAddRandomParams, Action<bool, string> callback, Action<float> progress)
        {
            // A null WWW marks failure, so text is read only when one came back.
            Download(url, isAddRandomParams, www => callback(www != null, www != null ? www.text : null), progress);
        }

        /// <summary>
        /// 下载字节数据
        /// </summary>
        public static void DownloadBytes(string url, bool isAddRandomParams, Action<bool, byte[]> callback, Action<float> progress)
        {
            Download(url, isAddRandomParams, www => callback(www != null, www != null ? www.bytes : null), progress);
        }

        static void Download(string url, bool isAddRandomParams, Action<WWW> callback, Action<float> progress)
        {
            if (isAddRandomParams)
            {
                url = GetRandomParamsUrl(url);
            }
            LoggerHelper.Info("URL:" + url, false);
            runner.StartCoroutine(DoDownload(url, callback, progress, SystemDefine.maxDownloadRetryCount));
        }

        static IEnumerator DoDownload(string url, Action<WWW> callback, Action<float> progress, int retryCount)
        {
            // The do-while reports progress at least once before the first yield.
            WWW www = new WWW(url);
            do
            {
                if (progress != null)
                {
                    progress(www.progress);
                }
                yield return null;
            }
            while (!www.isDone);

            if (progress != null)
            {
                // Reports the final progress once the request is done.
                progress(www.progress);
            }

            if (string.IsNullOrEmpty(www.error))
            {
                callback(www);
            }
            else if (retryCount <= 0)
            {
                LoggerHelper.Error("Download Failed!  URL: " + url + ", Error: " + www.error, false);
                callback(null);
            }
            else
            {
                yield return runner.StartCoroutine(DoDownload(url, callback, progress, retryCount - 1));
            }
        }

        static string GetRandomParamsUrl(string url)
        {
            System.Random rand = new System.Random();
            // Gives for example url?type=42&ver=7&sign= and the first 8 characters of a new Guid;
            // each number is 0 to 99.
            return string.Format("{0}?type={1}&ver={2}&sign={3}", url.Trim(), rand.Next(100), rand.Next(100), Guid.NewGuid().ToString().Substring(0, 8));
        }
    }

    /// <summary>
    /// Runs WebDownloader's coroutines.
    /// </summary>
    public class WebDownloadRunner : MonoBehaviour
    {
    }
}
