/*
 * Runs startup before the game logic loads. It applies engine settings and logging, then fetches
 * the config, notice and server lists in a chain of callbacks, then starts the OnUpdate coroutine.
 * OnUpdate clears stale hot-update data after a reinstall and waits for the Android SDK's version
 * check where one is used. It then fills the persistent folder with packaged files and, if the
 * remote version is newer, diffs the md5 lists and downloads changes through Md5Diff. Only then
 * does InitAfterUpdate attach GameLogic.LaunchSystem from Assembly-CSharp. Callbacks fill
 * isFnSdkNotNewVersion and remoteMd5Text, and the coroutine polls them.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using UnityEngine;
using RalvaTix;
using RalvaTix.UI;

namespace RalvaTix
{
    /// <summary>
    /// 更新模块
    /// 整个C#代码中唯一挂载到场景中的脚本
    /// </summary>
    public class UpdateModule : MonoBehaviour
    {
        /// <summary>
        /// Set once the game logic has been loaded; from then on Update stops handling Escape.
        /// </summary>
        bool isUpdateFinished = false;
        /// <summary>
        /// A null value means a fetch is pending: OnUpdate sets it to null before the download and
        /// polls until the callback stores the text.
        /// </summary>
        string remoteMd5Text = string.Empty;
        /// <summary>
        /// Gate that OnUpdate waits on. It is set directly when no SDK check applies; otherwise
        /// only OnFnSdkNotNewVersion sets it.
        /// </summary>
        bool isFnSdkNotNewVersion = false;

        /// <summary>
        /// Persistent hot-update folder. It ends with a slash because file names are appended to it
        /// directly.
        /// </summary>
        public string updatedAssetBundlePath = string.Empty;

        void Start()
        {
            SetupEngineParameters();

            LoggerHelper.Init();
            SystemDefine.Init();
            LoggerHelper.Info(GetSystemInfoText(), true);

            WebDownloader.Init();

            updatedAssetBundlePath = Utils.GetPersistentDataPath() + @"/AssetBundles/";
            LoggerHelper.Info("热更AssetBundle路径:" + updatedAssetBundlePath, false);

            // Each loader calls the next only on success, so OnUpdate starts only after all three
            // lists are in; failures loop through retry dialogs or quit.
            CfgXml.Init(() =>
            {
                NoticeXml.Init(() =>
                {
                    ServerXml.Init(() =>
                    {
                        StartCoroutine(OnUpdate());
                    }
                               );
                }
                       );
            }
                   );
        }

        /// <summary>
        /// Ends OnUpdate's SDK wait; the message text is not used.
        /// </summary>
        public void OnFnSdkNotNewVersion(string msg)
        {
            isFnSdkNotNewVersion = true;
        }

        //检测是否是覆盖安装
        IEnumerator OnCheckOverrideInstall()
        {
            // Decides whether to wipe the whole hot-update folder. Non-publish builds always wipe
            // it. Publish builds wipe it when no package_version.txt was saved, or when the saved
            // one differs from the version.txt packaged with the app. For example, saved 1.0
            // against packaged 1.1 after installing a new package discards the files downloaded
            // for the old package.
            bool isNeedDeleteUpdatedAssetBundlePath = false;
            if (SystemDefine.isPublishProject)
            {
                string outerPackageVersionText = Utils.LoadFileText(updatedAssetBundlePath + @"package_version.txt");
                if (string.IsNullOrEmpty(outerPackageVersionText))
                {
                    isNeedDeleteUpdatedAssetBundlePath = true;
                }
                else
                {
                    VersionCode outerPackageVersionCode = new VersionCode(outerPackageVersionText);
                    // Force-copies the packaged version over package_version.txt so it can be read
                    // back and compared; if nothing is wiped, the file now records the installed
                    // package.
                    yield return StartCoroutine(OnCopyLocalFile("version.txt", "package_version.txt", true));
                    string innerPackageVersionText = Utils.LoadFileText(updatedAssetBundlePath + @"package_version.txt");
                    VersionCode innerPackageVersionCode = new VersionCode(innerPackageVersionText);
                    if (outerPackageVersionCode.Compare(innerPackageVersionCode) != 0)
                    {
                        isNeedDeleteUpdatedAssetBundlePath = true;
                    }
                }
            }
            else
            {
                isNeedDeleteUpdatedAssetBundlePath = true;
            }

            if (isNeedDeleteUpdatedAssetBundlePath)
            {
                if (Directory.Exists(updatedAssetBundlePath))
                {
                    // A recursive delete; the copies in OnUpdate then recreate the folder from the
                    // package.
                    Directory.Delete(updatedAssetBundlePath, true);
                }
            }
        }

        IEnumerator OnUpdate()
        {
            // Must finish before any copy, or the copied files could be wiped straight afterwards.
            yield return StartCoroutine(OnCheckOverrideInstall());

            if (SystemDefine.isUseSdk)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    // The activity's update methods are called only when the Java side reports a
                    // successful init; the wait below then lasts until OnFnSdkNotNewVersion runs.
                    AndroidJavaClass sdkConfig = new AndroidJavaClass("com.gardemex.mango.SdkConfig");
                    bool isInitSdkSuccessful = sdkConfig.GetStatic<bool>("isInitSuccessful");
                    if (isInitSdkSuccessful)
                    {
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        mainActivity.Call("showText", "SDK更新检查...");
                        mainActivity.Call("updateVersion");
                    }
                    else
                    {
                        // The flag is not set on this path, so the coroutine stays parked until
                        // the tip box quits the app.
                        BaseUI<TipBoxUI>.Instance.ShowTipBox("SDK初始化失败", () =>
                        {
                            Application.Quit();
                        }
                                );
                    }
                }
                else
                {
                    isFnSdkNotNewVersion = true;
                }
            }
            else
            {
                isFnSdkNotNewVersion = true;
            }

            while (!isFnSdkNotNewVersion)
            {
                yield return null;
            }

            // Packaged files are copied only when missing, so files already updated in the
            // persistent folder are kept. version.txt is copied twice so that package_version.txt
            // records the package for the next reinstall check.
            if (SystemDefine.isPublishProject)
            {
                yield return StartCoroutine(OnCopyLocalFile("Lua.zip", "Lua.zip", false));
                yield return StartCoroutine(OnCopyLocalFile("PackageNameMapping.xml", "PackageNameMapping.xml", false));
                yield return StartCoroutine(OnCopyLocalFile("Assembly-CSharp.dll", "Assembly-CSharp.dll", false));
                yield return StartCoroutine(OnCopyLocalFile("md5.txt", "md5.txt", false));
                yield return StartCoroutine(OnCopyLocalFile("version.txt", "package_version.txt", false));
                yield return StartCoroutine(OnCopyLocalFile("version.txt", "version.txt", false));

                string localVersionText = Utils.LoadFileText(updatedAssetBundlePath + @"version.txt");
                // The local version comes from the persistent folder and the remote one from
                // CfgXml.Version.
                Singleton<VersionManager>.Instance.Init(localVersionText, CfgXml.Version, updatedAssetBundlePath);
                BaseUI<LaunchUI>.Instance.RefreshVersionInfo();

                if (Singleton<VersionManager>.Instance.IsNeedUpdate())
                {
                    string localMd5Text = Utils.LoadFileText(updatedAssetBundlePath + @"md5.txt");
                    // Null marks the fetch as pending; the field starts as an empty string, which
                    // would pass the wait at once.
                    remoteMd5Text = null;
                    DoDownloadRemoteMd5();
                    while (remoteMd5Text == null)
                    {
                        yield return null;
                    }
                    Singleton<Md5Diff>.Instance.Init(localMd5Text, remoteMd5Text, updatedAssetBundlePath);
                    yield return StartCoroutine(Singleton<Md5Diff>.Instance.OnDownloadAndCache());
                    // Saved only after every download and deletion has finished. An interrupted
                    // update keeps the old version, so the diff runs again on the next launch, and
                    // md5.txt already lists the files that were done.
                    Singleton<VersionManager>.Instance.SaveVersionCode();
                    BaseUI<LaunchUI>.Instance.RefreshVersionInfo();
                }
            }
            else
            {
                // Non-publish builds only refresh Lua.zip, overwriting it each time, and skip the
                // version check; VersionManager keeps whatever codes it already had.
                yield return StartCoroutine(OnCopyLocalFile("Lua.zip", "Lua.zip", true));
                BaseUI<LaunchUI>.Instance.RefreshVersionInfo();
            }

            InitAfterUpdate();
        }

        /// <summary>
        /// Copies one packaged file into the hot-update folder as destFileName; it skips the copy
        /// when the target exists, unless isForceOverride is set. Android reads from inside the APK
        /// through WWW with a jar:file URL, iOS from Data/Raw, and Windows players from
        /// StreamingAssets. Any other platform, the Unity editor included, only logs an error and
        /// copies nothing.
        /// </summary>
        IEnumerator OnCopyLocalFile(string srcFileName, string destFileName, bool isForceOverride)
        {
            string destFile = updatedAssetBundlePath + destFileName;
            if (!isForceOverride && File.Exists(destFile))
            {
                yield break;
            }

            if (!Directory.Exists(updatedAssetBundlePath))
            {
                Directory.CreateDirectory(updatedAssetBundlePath);
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                string srcFile = "jar:file://" + Application.dataPath + "!/assets/" + srcFileName;
                WWW www = new WWW(srcFile);
                // Waits for the request to complete before writing its bytes.
                yield return www;
                if (www.isDone)
                {
                    File.WriteAllBytes(destFile, www.bytes);
                }
                yield return 0;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                string srcFile = Application.dataPath + "/Raw/" + srcFileName;
                File.Copy(srcFile, destFile, true);
                yield return 0;
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                string srcFile = Application.streamingAssetsPath + "/" + srcFileName;
                File.Copy(srcFile, destFile, true);
                yield return 0;
            }
            else
            {
                LoggerHelper.Error("更新模块中未定义的平台类型:" + Application.platform, true);
            }
        }

        //////////////////////////////////////////////////////////////////////////
        //下载远程md5
        void DoDownloadRemoteMd5()
        {
            // The remote md5.txt sits beside the resource files under CfgXml.Resource. Success
            // stores the text and so ends OnUpdate's wait; failure offers a retry or quits.
            WebDownloader.DownloadText(CfgXml.Resource + @"md5.txt", true,
                (ok, text) =>
                {
                    if (ok)
                    {
                        remoteMd5Text = text;
                    }
                    else
                    {
                        BaseUI<TipBoxUI>.Instance.ShowConfirmBox("访问远程md5文件失败", "重试", "退出", (isRetry) =>
                           {
                               if (isRetry)
                               {
                                   DoDownloadRemoteMd5();
                               }
                               else
                               {
                                   Application.Quit();
                               }
                           });
                    }
                },
                null);
        }

        //////////////////////////////////////////////////////////////////////////
        void SetupEngineParameters()
        {
            //设置运行帧率
            Application.targetFrameRate = 30;

            //设置应用程序是否在运行在后台
            Application.runInBackground = true;

            //设置屏幕休眠时间,即不允许锁屏
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        string GetSystemInfoText()
        {
            // The leading newline puts the logged block on its own lines.
            string systemInfoText = "\n";
            systemInfoText += "DeviceModel:" + SystemInfo.deviceModel + "\n";
            systemInfoText += "DeviceType:" + SystemInfo.deviceType + "\n";
            systemInfoText += "DeviceUniqueIdentifier:" + SystemInfo.deviceUniqueIdentifier + "\n";
            systemInfoText += "OperatingSystem:" + SystemInfo.operatingSystem + "\n";
            systemInfoText += "ProcessorType:" + SystemInfo.processorType + "\n";
            systemInfoText += "ProcessorFrequency:" + SystemInfo.processorFrequency + "\n";
            systemInfoText += "ProcessorCount:" + SystemInfo.processorCount + "\n";
            systemInfoText += "SystemMemorySize:" + SystemInfo.systemMemorySize + "\n";
            systemInfoText += "GraphicsDeviceName:" + SystemInfo.graphicsDeviceName + "\n";
            systemInfoText += "GraphicsDeviceVersion:" + SystemInfo.graphicsDeviceVersion + "\n";
            systemInfoText += "GraphicsMemorySize:" + SystemInfo.graphicsMemorySize;
            return systemInfoText;
        }

        //仅在编辑器中加载
        void LoadLaunchSystemFromAppDomain()
        {
            // Used for non-publish builds: it takes the Assembly-CSharp already loaded in the
            // domain instead of reading a file, then attaches GameLogic.LaunchSystem the same way
            // InitAfterUpdate does. If either lookup fails, the method only logs.
            Assembly assembly = null;
            Assembly[] assemblyArray = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblyArray)
            {
                if (a.GetName().Name == "Assembly-CSharp")
                {
                    assembly = a;//Assembly-CSharp
                    break;
                }
            }

            if (assembly != null)
            {
                Type launchSystemType = assembly.GetType("GameLogic.LaunchSystem");
                if (launchSystemType != null)
                {
                    //作为脚本对象加到本GameObject里面去并自动调用Start方法
                    gameObject.AddComponent(launchSystemType);
                }
                else
                {
                    LoggerHelper.Error("在Assembly-CSharp.dll中未找到GameLogic.LaunchSystem类", false);
                }
            }
            else
            {
                LoggerHelper.Error("应用程序域中未找到Assembly-CSharp.dll", false);
            }
        }

        void InitAfterUpdate()
        {
            // Publish builds load Assembly-CSharp.dll from the hot-update folder as raw bytes, so
            // the game logic runs from the copied or downloaded file rather than the one built
            // into the app.
            if (SystemDefine.isPublishProject)
            {
                string assemblyCSharpFile = string.Empty;
                assemblyCSharpFile = updatedAssetBundlePath + "Assembly-CSharp.dll";

                if (File.Exists(assemblyCSharpFile))
                {
                    byte[] bytes = File.ReadAllBytes(assemblyCSharpFile);
                    var assembly = Assembly.Load(bytes);
                    var launchSystemType = assembly.GetType("GameLogic.LaunchSystem");
                    if (launchSystemType != null)
                    {
                        //作为脚本对象加到本GameObject里面去并自动调用Start方法
                        gameObject.AddComponent(launchSystemType);
                    }
                    else
                    {
                        LoggerHelper.Error("在Assembly-CSharp.dll中未找到GameLogic.LaunchSystem类", false);
                    }
                }
                else
                {
                    LoggerHelper.Error("热更目录未找到Assembly-CSharp.dll", false);
                }
            }
            else
            {
                LoadLaunchSystemFromAppDomain();
            }
            // Runs whether or not LaunchSystem was attached, and isUpdateFinished is set in every
            // case.
            LoggerHelper.Release();

            isUpdateFinished = true;
        }

        void Update()
        {
            // 当更新完成时是LaunchSystem控制exit
            if (!isUpdateFinished)
            {
                // Escape also covers the Android back key, so the back key quits the app during
                // the update phase.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }
            }
        }
    }
}
