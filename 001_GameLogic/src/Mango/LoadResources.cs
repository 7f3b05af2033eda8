/*
 * Loads assets and scenes from Unity's Resources folders through the same method set as the
 * AssetBundle loader, so AssetLoader can use either one. Init turns PackageNameMapping entries
 * into Resources paths. Single loads run as coroutines over ResourceRequest, while loading a whole
 * folder answers synchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mango
{
    public class LoadResources : MonoBehaviour
    {
        private Dictionary<string, string> packageNameMapping = new Dictionary<string, string>();      // xxxx.prefab -> prefabs/xxx

        public void Init()
        {
            InitPackageNameMapping();
        }

        public void Load<T>(string assetName, Action<T> action)
            where T : UnityEngine.Object
        {
            // Missing names are answered with null at once, as in the bundle loader.
            if (packageNameMapping.ContainsKey(assetName))
            {
                string resourcePath = packageNameMapping[assetName];
                StartCoroutine(LoadAssetAsync<T>(resourcePath, action));
            }
            else
            {
                // 找不到对应的资源
                if (!string.IsNullOrEmpty(assetName))
                {
                    LoggerHelper.Error("resources name not found:" + assetName, true);
                }
                if (action != null)
                {
                    action(null);
                }
            }
        }

        /// <summary>
        /// Resources.LoadAll runs synchronously, so action is called before this method returns.
        /// </summary>
        public void LoadAllAssets<T>(string bundleName, Action<T[]> action)
            where T : UnityEngine.Object
        {
            string path = BundleNameToResourcePath(bundleName);
            T[] assets = Resources.LoadAll<T>(path);
            if (action != null)
            {
                action(assets);
            }
        }

        /// <summary>
        /// Same ordering and counting as the bundle version; here each known name completes in a
        /// later frame through Resources.LoadAsync.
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

        /// <summary>
        /// There is no mapping lookup: the name goes straight to SceneManager, so the scene must be
        /// listed in the build settings.
        /// </summary>
        public void LoadScene(string sceneName, Action<bool> action)
        {
            StartCoroutine(LoadSceneAsync(sceneName, action));
        }

        // 加载资源
        private IEnumerator LoadAssetAsync<T>(string resourcePath, Action<T> action)
            where T : UnityEngine.Object
        {
            ResourceRequest request = Resources.LoadAsync<T>(resourcePath);
            yield return request;

            if (action != null)
            {
                action(request.asset as T);
            }
        }

        // 加载场景
        private IEnumerator LoadSceneAsync(string sceneName, Action<bool> action)
        {
            yield return SceneManager.LoadSceneAsync(sceneName);

            // 释放掉仍然占用的内存
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();

            if (action != null)
            {
                action(true);
            }
        }

        // 初始化包名映射表
        private void InitPackageNameMapping()
        {
            packageNameMapping.Clear();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string xmlString = Resources.Load<TextAsset>("PackageNameMapping").text;
            xmlDoc.LoadXml(xmlString);
            foreach (XmlNode childNode in xmlDoc.FirstChild.ChildNodes)
            {
                XmlElement xmlElement = childNode as XmlElement;
                string key = xmlElement.GetAttribute("k");
                string value = xmlElement.GetAttribute("v");
                if (!packageNameMapping.ContainsKey(key))
                {
                    // For example, k hero.prefab with v assets$resources$prefabs.uab becomes
                    // assets/resources/prefabs.uab, then assets/resources/prefabs/, then prefabs/,
                    // then prefabs/hero.prefab, and finally prefabs/hero. The extension is dropped
                    // because Resources paths carry none.
                    value = value.Replace("$", "/");
                    value = value.Replace(".uab", "/");
                    value = value.Replace("assets/resources/", string.Empty);
                    value = value + key;
                    // Everything from the last dot onward is dropped, so keys are expected to
                    // carry an extension.
                    value = value.Remove(value.LastIndexOf('.'));
                    packageNameMapping[key] = value;
                }
                else
                {
                    LoggerHelper.Error("same file name:" + key, true);
                }
            }
        }

        /// <summary>
        /// The result keeps a trailing slash; for example, assets$resources$data$xml.uab gives
        /// data/xml/.
        /// </summary>
        private string BundleNameToResourcePath(string bundleName)
        {
            // assets$resources$animator$xxxx.uab -> animator/
            return bundleName.Replace("$", "/").Replace(".uab", "/").Replace("assets/resources/", string.Empty);
        }
    }
}
