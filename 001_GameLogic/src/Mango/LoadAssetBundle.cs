/*
 * Loads assets and scenes from AssetBundles on disk. Init sets the root folders, reads
 * PackageNameMapping.xml into a map from asset file name to bundle name, and then loads the
 * manifest. That order matters: path lookups need the folders, and dependency lookups need the
 * manifest. Each request becomes a coroutine that first brings the bundle and its manifest
 * dependencies into assetBundleCache, then loads from the cached bundle. Entries are marked
 * Loading before the file is opened, so concurrent requests for one bundle wait for the first; a
 * failed open removes the entry so it can be tried again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Mango
{
    /// <summary>
    /// Cache entry. A Loading entry with a null bundle is a placeholder that other coroutines poll
    /// until it turns Loaded.
    /// </summary>
    public class AssetBundleEx
    {
        public AssetBundleLoadState loadState;
        public AssetBundle assetBundle;

        public AssetBundleEx(AssetBundleLoadState _loadState, AssetBundle _assetBundle)
        {
            loadState = _loadState;
            assetBundle = _assetBundle;
        }
    }

    public class LoadAssetBundle : MonoBehaviour
    {
        private const string ASSET_BUNDLE_NAME = "AssetBundles";
        private const string ASSET_BUNDLE_NAME_EDITOR = "AssetBundles_Editor";
        /// <summary>
        /// Non-publish builds read bundles whose names start with these prefixes from the
        /// AssetBundles_Editor folder instead of AssetBundles.
        /// </summary>
        private static readonly HashSet<string> ASSET_BUNDLE_USE_EDITOR_PATH_PREFIXES = new HashSet<string>() { "assets$resources$shaders" };

        private string rootPath;
        private string rootPathForEditor;
        private string patchPath;                                                                 // persistentPath/AssetBundles
        private AssetBundleManifest manifest;
        private Dictionary<string, string> packageNameMapping = new Dictionary<string, string>(); // xxxx.prefab -> assets$resources$prefabs$xxx.uab
        private Dictionary<string, AssetBundleEx> assetBundleCache = new Dictionary<string, AssetBundleEx>();   // bundleName -> assetBundle

        public void Init()
        {
            // Publish builds look in the persistent patch folder first and fall back to rootPath.
            // Other builds use folders beside the project's Assets folder, and patchPath stays
            // null there.
            if (SystemDefine.isPublishProject)
            {
                rootPath = Application.dataPath + "!assets";
                patchPath = Path.Combine(Utils.GetPersistentDataPath(), ASSET_BUNDLE_NAME);
            }
            else
            {
                DirectoryInfo dataPath = new DirectoryInfo(Application.dataPath);
                rootPath = Path.Combine(dataPath.Parent.FullName, ASSET_BUNDLE_NAME);
                rootPathForEditor = Path.Combine(dataPath.Parent.FullName, ASSET_BUNDLE_NAME_EDITOR);
            }

            InitPackageNameMapping();

            // The manifest bundle has the same name as its folder and is opened synchronously; it
            // is not kept in assetBundleCache.
            string path = GetBundlePath(ASSET_BUNDLE_NAME);
            AssetBundle bundle = AssetBundle.LoadFromFile(path);
            manifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        }

        public void Load<T>(string assetName, Action<T> action)
            where T : UnityEngine.Object
        {
            // Unknown names are answered synchronously with null, before this method returns,
            // while known names are answered in a later frame. An empty name gets null without a
            // log line.
            if (packageNameMapping.ContainsKey(assetName))
            {
                string bundleName = packageNameMapping[assetName];
                StartCoroutine(LoadAssetAsync<T>(bundleName, assetName, action));
            }
            else
            {
                // 找不到对应的资源
                if (!string.IsNullOrEmpty(assetName))
                {
                    LoggerHelper.Error("bundle name not found:" + assetName, true);
                }
                if (action != null)
                {
                    action(null);
                }
            }
        }

        public void LoadAllAssets<T>(string bundleName, Action<T[]> action)
            where T : UnityEngine.Object
        {
            StartCoroutine(LoadAllAssetsAsync<T>(bundleName, action));
        }

        /// <summary>
        /// Results land at the index of their name, whatever order the loads finish in, and a
        /// failed load still counts, leaving null in its slot. For example, with three names and
        /// the second unknown, its null arrives at once (count 1), and action fires when the other
        /// two finish (count 3). An empty array is answered immediately.
        /// </summary>
        public void LoadAllAssets(string[] assetNames, Action<UnityEngine.Object[]> action)
        {
            UnityEngine.Object[] assets = new UnityEngine.Object[assetNames.Length];

            if (assetNames.Length == 0)
            {
                if (action != null)
                {
                    action(assets);
                }
                return;
            }

            int loadedCount = 0;
            for (int i = 0; i < assetNames.Length; i++)
            {
                int assetIndex = i;
                string assetName = assetNames[assetIndex];
                Load<UnityEngine.Object>(assetName, (go) =>
                {
                    assets[assetIndex] = go;
                    loadedCount += 1;

                    if (loadedCount == assets.Length)
                    {
                        if (action != null)
                        {
                            action(assets);
                        }
                    }
                });
            }
        }

        public void LoadScene(string sceneName, Action<bool> action)
        {
            // Scenes are mapped by file name, so scene Battle is looked up as Battle.unity.
            string fileName = sceneName + ".unity";
            if (packageNameMapping.ContainsKey(fileName))
            {
                string bundleName = packageNameMapping[fileName];
                this.StartCoroutine(LoadSceneAsync(bundleName, sceneName, action));
            }
            else
            {
                LoggerHelper.Error("bundle name not found:" + fileName, true);
                if (action != null)
                {
                    action(false);
                }
            }
        }

        /// <summary>
        /// In a publish build, name X resolves to the patch folder's X when that file exists, else
        /// to rootPath's X. The check is made per file, so a patch can replace only some bundles.
        /// </summary>
        private string GetBundlePath(string name)
        {
            string path;
            if (SystemDefine.isPublishProject)
            {
                // 优先从持久化目录加载AssetBundle
                path = Path.Combine(patchPath, name);
                if (!File.Exists(path))
                {
                    path = Path.Combine(rootPath, name);
                }
            }
            else
            {
                if (ASSET_BUNDLE_USE_EDITOR_PATH_PREFIXES.Count(x => name.StartsWith(x)) > 0)
                {
                    path = Path.Combine(rootPathForEditor, name);
                }
                else
                {
                    path = Path.Combine(rootPath, name);
                }
            }
            return path;
        }

        // 加载bundle
        private IEnumerator LoadBundleAsync(string bundleName)
        {
            string[] deps = manifest.GetAllDependencies(bundleName);
            foreach (string dep in deps)
            {
                if (!assetBundleCache.ContainsKey(dep))
                {
                    AssetBundleEx assetBundleEx = new AssetBundleEx(AssetBundleLoadState.Loading, null);
                    // Registered before the yield so a request arriving during the load waits on
                    // this entry instead of opening the file again.
                    assetBundleCache[dep] = assetBundleEx;

                    string depPath = GetBundlePath(dep);
                    AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(depPath);
                    yield return request;

                    // Set to Loaded before the null check so waiters stop polling even when the
                    // open failed.
                    assetBundleEx.loadState = AssetBundleLoadState.Loaded;
                    // If the file fails to load, the entry is dropped from the cache so that a
                    // later request can try again.
                    assetBundleEx.assetBundle = request.assetBundle;
                    if (request.assetBundle == null)
                    {
                        assetBundleCache.Remove(dep);
                    }
                }
                else
                {
                    AssetBundleEx assetBundleEx = assetBundleCache[dep];
                    while (assetBundleEx.loadState == AssetBundleLoadState.Loading)
                    {
                        yield return null;
                    }
                }
            }

            if (!assetBundleCache.ContainsKey(bundleName))
            {
                AssetBundleEx assetBundleEx = new AssetBundleEx(AssetBundleLoadState.Loading, null);
                assetBundleCache[bundleName] = assetBundleEx;

                string bundlePath = GetBundlePath(bundleName);
                AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(bundlePath);
                yield return request;

                assetBundleEx.loadState = AssetBundleLoadState.Loaded;
                assetBundleEx.assetBundle = request.assetBundle;
                if (request.assetBundle == null)
                {
                    assetBundleCache.Remove(bundleName);
                }
            }
            else
            {
                AssetBundleEx assetBundleEx = assetBundleCache[bundleName];
                while (assetBundleEx.loadState == AssetBundleLoadState.Loading)
                {
                    yield return null;
                }
            }
        }

        // 加载资源
        private IEnumerator LoadAssetAsync<T>(string bundleName, string assetName, Action<T> action)
            where T : UnityEngine.Object
        {
            // Runs LoadBundleAsync to completion before touching the cache.
            yield return StartCoroutine(LoadBundleAsync(bundleName));

            AssetBundleEx assetBundleEx;
            // A missing entry means the open failed and was removed; a null bundle is treated the
            // same way.
            if (!assetBundleCache.TryGetValue(bundleName, out assetBundleEx) || assetBundleEx.assetBundle == null)
            {
                if (action != null)
                {
                    action(null);
                }
                yield break;
            }
            AssetBundleRequest request = assetBundleEx.assetBundle.LoadAssetAsync<T>(assetName);
            yield return request;

            if (action != null)
            {
                // The as cast gives null when the asset is missing or of another type.
                action(request.asset as T);
            }
        }

        // 加载使用同一后缀的所有资源
        private IEnumerator LoadAllAssetsAsync<T>(string bundleName, Action<T[]> action)
            where T : UnityEngine.Object
        {
            yield return StartCoroutine(LoadBundleAsync(bundleName));

            AssetBundleEx assetBundleEx;
            if (!assetBundleCache.TryGetValue(bundleName, out assetBundleEx) || assetBundleEx.assetBundle == null)
            {
                if (action != null)
                {
                    // Failure gives an empty array, not null, so callers can iterate without a
                    // check.
                    action(new T[0]);
                }
                yield break;
            }
            AssetBundleRequest request = assetBundleEx.assetBundle.LoadAllAssetsAsync<T>();
            yield return request;

            if (action != null)
            {
                // Converted element by element because allAssets is typed UnityEngine.Object[].
                T[] assets = new T[request.allAssets.Length];
                for (int i = 0; i < assets.Length; i++)
                {
                    assets[i] = request.allAssets[i] as T;
                }

                action(assets);
            }
        }

        // 加载场景
        private IEnumerator LoadSceneAsync(string bundleName, string sceneName, Action<bool> action)
        {
            // Opening the scene's bundle first is what lets SceneManager find the scene by name.
            yield return StartCoroutine(LoadBundleAsync(bundleName));

            yield return SceneManager.LoadSceneAsync(sceneName);

            // 释放掉仍然占用的内存
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();

            if (action != null)
            {
                // Only true is reported here; false comes from LoadScene when the scene has no
                // mapping.
                action(true);
            }
        }

        // 初始化包名映射表
        private void InitPackageNameMapping()
        {
            // Clearing makes a repeated Init rebuild the map rather than add to it.
            packageNameMapping.Clear();

            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the parser from fetching external entities or DTDs.
            xmlDoc.XmlResolver = null;
            string path = string.Empty;
            if (SystemDefine.isPublishProject)
            {
                // Publish builds read the mapping from the patch folder, not from rootPath.
                path = patchPath;
            }
            else
            {
                path = Application.dataPath + "/Resources";
            }
            path += "/PackageNameMapping.xml";
            string xmlString = Utils.LoadFileText(path);
            xmlDoc.LoadXml(xmlString);
            // FirstChild is taken as the list element, so nothing such as a declaration or comment
            // may come before it. Each child must be an element with k and v attributes; for a
            // duplicate key, the first value is kept and the rest are logged.
            foreach (XmlNode childNode in xmlDoc.FirstChild.ChildNodes)
            {
                XmlElement xmlElement = childNode as XmlElement;
                string key = xmlElement.GetAttribute("k");
                string value = xmlElement.GetAttribute("v");
                if (!packageNameMapping.ContainsKey(key))
                {
                    packageNameMapping[key] = value;
                }
                else
                {
                    LoggerHelper.Error("same file name:" + key, true);
                }
            }
        }
    }
}
