using System.IO;
using UnityEngine;
using RalvaTix;
using RalvaTix.UI;

namespace RalvaTix
{
    /// <summary>
    /// 版本管理器
    /// </summary>
    public class VersionManager : Singleton<VersionManager>
    {
        //本地/远程版本号
        public VersionCode localVersionCode = new VersionCode("0.0.0.0");
        public VersionCode remoteVersionCode = new VersionCode("0.0.0.0");

        string updatedAssetBundlePath = string.Empty;

        public VersionManager()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(string localVersionText, string remoteVersionText, string _updatedAssetBundlePath)
        {
            localVersionCode = new VersionCode(localVersionText);
            remoteVersionCode = new VersionCode(remoteVersionText);
            updatedAssetBundlePath = _updatedAssetBundlePath;
        }

        /// <summary>
        /// 是否需要更新
        /// 本地版本号 小于 远程
        /// </summary>
        public bool IsNeedUpdate()
        {
            // An update is needed only when local is strictly older; an equal or newer local, such
            // as local 1.2 against remote 1.1, means no update.
            if (localVersionCode.Compare(remoteVersionCode) >= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 保存localVersionCode到本地cache
        /// 必须要在所有资源下载完成后调用
        /// </summary>
        public void SaveVersionCode()
        {
            // Local becomes the remote code, parsed again from its string form.
            localVersionCode = new VersionCode(remoteVersionCode.ToString());

            string localVersionFilePath = updatedAssetBundlePath + @"version.txt";
            // FileMode.Create truncates, so the file holds just this one line, written from the
            // code's ToString.
            FileStream fileStream = new FileStream(localVersionFilePath, FileMode.Create);
            StreamWriter streamWriter = new StreamWriter(fileStream);
            streamWriter.WriteLine(localVersionCode);
            streamWriter.Flush();
            streamWriter.Close();
            fileStream.Close();
        }
    }
}
