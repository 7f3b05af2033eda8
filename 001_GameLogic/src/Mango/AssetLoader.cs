/*
 * Routes the game's asset, scene and download requests through one static facade. Init builds a
 * persistent GameObject that carries DownloadWWW and one of two loaders: LoadAssetBundle or
 * LoadResources, picked by SystemDefine.isForceLoadAssetBundle. Each Load, LoadAll and LoadScene
 * call reads that flag again to pick the same loader, so Init must run first and the flag must
 * keep its Init value. Scene requests are serialized: one load runs at a time, and only the latest
 * differing request waits behind it. Download calls go to DownloadWWW coroutines, and text and
 * byte downloads are retried.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Mango
{
    public static class AssetLoader
    {
        private static GameObject assetLoaderObj;
        private static DownloadWWW downloadWWW;
        private static LoadAssetBundle loadAssetBundle;
        private static LoadResources loadResources;
        private static ILoadSceneHelper loadSceneHelper;

        // 下面两个变量控制不同的场景同时加载同一个场景会出现：loadScene不出现的问题
        private static uint currentLoadingSceneId;
        /// <summary>
        /// Zero means nothing is queued. Only the most recent request that differs from the running
        /// one is kept, so requesting B and then C while A loads ends with C loaded after A, and B
        /// is never loaded.
        /// </summary>
        private static uint nextLoadingSceneId;
        
        public static void Init(ILoadSceneHelper _loadSceneHelper)
        {
            assetLoaderObj = new GameObject("AssetLoader");
            // Kept across scene loads because the scene coroutines run on these components; if
            // they were destroyed by a scene switch, LoadSceneAsync would stop before its
            // callback.
            GameObject.DontDestroyOnLoad(assetLoaderObj);

            downloadWWW = assetLoaderObj.AddComponent<DownloadWWW>();

            // Only the loader matching this flag is created and the other field stays null, which
            // is why every dispatcher below must see the same flag value.
            if (SystemDefine.isForceLoadAssetBundle)
            {
                loadAssetBundle = assetLoaderObj.AddComponent<LoadAssetBundle>();
                loadAssetBundle.Init();
            }
            else
            {
                loadResources = assetLoaderObj.AddComponent<LoadResources>();
                loadResources.Init();
            }

            loadSceneHelper = _loadSceneHelper;
        }

        // 加载资源
        public static void Load<T>(string assetName, Action<T> action)
            where T : UnityEngine.Object
        {
            if (SystemDefine.isForceLoadAssetBundle)
            {
                loadAssetBundle.Load<T>(assetName, action);
            }
            else
            {
                loadResources.Load<T>(assetName, action);
            }
        }

        // 加载资源
        public static void Load(string assetName, Action<UnityEngine.Object> action)
        {
            AssetLoader.Load<UnityEngine.Object>(assetName, action);
        }

        #region LoadAssetBundle
        // 加载带有相同后缀的Asset
        public static void LoadAll<T>(string bundleName, Action<T[]> action)
            where T : UnityEngine.Object
        {
            if (SystemDefine.isForceLoadAssetBundle)
            {
                loadAssetBundle.LoadAllAssets<T>(bundleName, action);
            }
            else
            {
                loadResources.LoadAllAssets<T>(bundleName, action);
            }
        }

        // 加载带有相同后缀的Asset
        public static void LoadAll(string bundleName, Action<UnityEngine.Object[]> action)
        {
            AssetLoader.LoadAll<UnityEngine.Object>(bundleName, action);
        }

        // 加载指定的Asset
        public static void LoadAll(string[] assetNames, Action<UnityEngine.Object[]> action)
        {
            // The array form loads each listed name separately and returns the results in the same
            // order as assetNames.
            if (SystemDefine.isForceLoadAssetBundle)
            {
                loadAssetBundle.LoadAllAssets(assetNames, action);
            }
            else
            {
                loadResources.LoadAllAssets(assetNames, action);
            }
        }
        #endregion

        #region LoadScene
        public static void LoadScene(uint sceneId)
        {
            // Zero doubles as the idle marker. While a load runs, a repeat of the same id is
            // dropped and a different id only replaces the queued one.
            if (currentLoadingSceneId == 0)
            {
                currentLoadingSceneId = sceneId;
                // Clearing here matters when this call comes from OnLoadSceneFinished for the
                // queued id; without it the same scene would be queued again behind itself.
                nextLoadingSceneId = 0;

                string sceneName = loadSceneHelper.GetSceneName(sceneId);

                if (SystemDefine.isForceLoadAssetBundle)
                {
                    loadAssetBundle.LoadScene(sceneName, (isLoadSuccess) => { OnLoadSceneFinished(isLoadSuccess, sceneId); });
                }
                else
                {
                    loadResources.LoadScene(sceneName, (isLoadSuccess) => { OnLoadSceneFinished(isLoadSuccess, sceneId); });
                }
            }
            else if (currentLoadingSceneId != sceneId)
            {
                nextLoadingSceneId = sceneId;
            }
        }

        /// <summary>
        /// Runs when the loader's scene coroutine ends. The idle marker is reset first so the
        /// queued LoadScene call can start. When a scene was queued, the finished scene's
        /// notification is skipped and only the last scene reaches loadSceneHelper; a false result
        /// sends no notification either.
        /// </summary>
        static void OnLoadSceneFinished(bool isLoadSuccess, uint sceneId)
        {
            currentLoadingSceneId = 0;
            if (nextLoadingSceneId != 0)
            {
                LoadScene(nextLoadingSceneId);
                return;
            }

            if (isLoadSuccess)
            {
                loadSceneHelper.OnLoadSceneFinished(sceneId);
            }
        }
        #endregion

        // 下载文本
        public static void DownloadText(string url, bool isAddRandomParams, Action<bool, string> callback, Action<float> progress)
        {
            // The retry count allows that many extra attempts after the first, so a value of 2
            // gives up to three downloads.
            downloadWWW.DownloadText(url, isAddRandomParams, callback, progress, SystemDefine.maxDownloadRetryCount);
        }

        // 下载字节数据
        public static void DownloadBytes(string url, bool isAddRandomParams, Action<bool, byte[]> callback, Action<float> progress)
        {
            downloadWWW.DownloadBytes(url, isAddRandomParams, callback, progress, SystemDefine.maxDownloadRetryCount);
        }

        // 访问Http请求
        public static void GetHttp(string url, Action<string> onDone, Action<string> onFail)
        {
            downloadWWW.GetHttp(url, onDone, onFail);
        }

        public static void GetHttpViaPost(string url, byte[] postData, Action<string> onDone, Action<string> onFail)
        {
            // Handles the response the same way as GetHttp, but passing postData makes WWW send a
            // POST.
            downloadWWW.GetHttp(url, postData, onDone, onFail);
        }
    }

    /// <summary>
    /// Runs each request as its own coroutine on the persistent AssetLoader object, so callbacks
    /// fire on the main thread when the request ends.
    /// </summary>
    public class DownloadWWW : MonoBehaviour
    {
        #region DownloadText
        public void DownloadText(string url, bool isAddRandomParams, Action<bool, string> callback, Action<float> progress, int retryCount)
        {
            // The random query gives each request a distinct URL.
            if (isAddRandomParams)
            {
                url = GetRandomParamsUrl(url);
            }

            LoggerHelper.Info("URL:" + url);
            StartCoroutine(DoDownloadText(url, callback, progress, retryCount));
        }

        /// <summary>
        /// Polls once per frame and reports progress (0 to 1) every frame, then once more after
        /// completion so listeners see the final value. On error it retries by starting a nested
        /// coroutine with one fewer retry and waiting for it. Only the last attempt logs and
        /// reports failure, so callback fires once per call.
        /// </summary>
        IEnumerator DoDownloadText(string url, Action<bool, string> callback, Action<float> progress, int retryCount)
        {
            WWW www = new WWW(url);
            while (!www.isDone)
            {
                if (progress != null)
                {
                    progress(www.progress);
                }

                yield return null;
            }

            if (progress != null)
            {
                progress(www.progress);
            }

            if (string.IsNullOrEmpty(www.error))
            {
                if (callback != null)
                {
                    callback(true, www.text);
                }
            }
            else
            {
                if (retryCount <= 0)
                {
                    LoggerHelper.Error("DownloadText Failed!  URL: " + url + ", Error: " + www.error);
                    if (callback != null)
                    {
                        callback(false, null);
                    }
                }
                else
                {
                    // The pre-decrement passes the reduced count; once it reaches 0, the next
                    // failure is final.
                    yield return StartCoroutine(DoDownloadText(url, callback, progress, --retryCount));
                }
            }
        }
        #endregion

        #region DownloadBytes
        public void DownloadBytes(string url, bool isAddRandomParams, Action<bool, byte[]> callback, Action<float> progress, int retryCount)
        {
            if (isAddRandomParams)
            {
                url = GetRandomParamsUrl(url);
            }

            LoggerHelper.Info("URL:" + url);
            StartCoroutine(DoDownloadBytes(url, callback, progress, retryCount));
        }

        IEnumerator DoDownloadBytes(string url, Action<bool, byte[]> callback, Action<float> progress, int retryCount)
        {
            WWW www = new WWW(url);
            while (!www.isDone)
            {
                if (progress != null)
                {
                    progress(www.progress);
                }

                yield return null;
            }

            if (progress != null)
            {
                progress(www.progress);
            }

            if (string.IsNullOrEmpty(www.error))
            {
                if (callback != null)
                {
                    callback(true, www.bytes);
                }
            }
            else
            {
                if (retryCount <= 0)
                {
                    LoggerHelper.Error("DownloadBytes Failed!  URL: " + url + ", Error: " + www.error);
                    if (callback != null)
                    {
                        callback(false, null);
                    }
                }
                else
                {
                    yield return StartCoroutine(DoDownloadBytes(url, callback, progress, --retryCount));
                }
            }
        }
        #endregion

        /// <summary>
        /// Appends a query to the trimmed url. For example, "list.txt " becomes
        /// "list.txt?type=37&amp;ver=5&amp;sign=" followed by the first eight hex characters of a
        /// new GUID; each of the two numbers ranges from 0 to 99.
        /// </summary>
        string GetRandomParamsUrl(string url)
        {
            var rand = Utils.CreateRandom();
            return string.Format("{0}?type={1}&ver={2}&sign={3}", url.Trim(), rand.Next(100), rand.Next(100), System.Guid.NewGuid().ToString().Substring(0, 8));
        }

        public void GetHttp(string url, Action<string> onDone, Action<string> onFail)
        {
            LoggerHelper.Info("URL:" + url);
            StartCoroutine(DoGetHttp(url, onDone, onFail));
        }

        /// <summary>
        /// Waits on the WWW directly, with no progress or retry. onDone and onFail are invoked
        /// without null checks, so callers must pass both.
        /// </summary>
        IEnumerator DoGetHttp(string url, Action<string> onDone, Action<string> onFail)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                onDone(www.text);
            }
            else
            {
                LoggerHelper.Info("HttpResponse onFail:" + www.error, true);
                onFail(www.error);
            }
        }

        public void GetHttp(string url, byte[] postData, Action<string> onDone, Action<string> onFail)
        {
            StartCoroutine(DoGetHttp(url, postData, onDone, onFail));
        }

        /// <summary>
        /// The POST variant checks both callbacks for null, so either one may be omitted.
        /// </summary>
        IEnumerator DoGetHttp(string url, byte[] postData, Action<string> onDone, Action<string> onFail)
        {
            WWW www = new WWW(url, postData);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                if (onDone != null)
                {
                    onDone(www.text);
                }
            }
            else
            {
                if (onFail != null)
                {
                    onFail(www.error);
                }
            }
        }
    }
}
