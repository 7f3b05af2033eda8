/*
 * Works out which hot-update files to add, replace or remove by comparing a local and a remote md5
 * list, then downloads and deletes files to match. Init must run first: it parses both texts into
 * localDic and remoteDic and fills insertDic, updateDic and deleteDic. OnDownloadAndCache then
 * uses those three maps as a coroutine. Each file written or removed goes into localDic and is
 * written back to md5.txt right away, so the saved list tracks the files already handled.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using RalvaTix;
using RalvaTix.UI;

namespace RalvaTix
{
    /// <summary>
    /// 对比本地与远程md5列表的差异
    /// </summary>
    public class Md5Diff : Singleton<Md5Diff>
    {
        //下载文件附属变量解决回调造成的闭包问题
        bool isDownloadFileFlag = false;
        /// <summary>
        /// Fraction of the current file received so far. DoDownloadFile's progress callback writes
        /// it, and OnDownloadAndCache reads it each frame to move the bar across that file's share
        /// of the total size.
        /// </summary>
        float downloadCurrentFileProgress = 0f;

        /// <summary>
        /// Prefix joined straight onto each list key and onto "md5.txt" with no separator added, so
        /// it needs its trailing slash; UpdateModule passes a path ending in "/AssetBundles/".
        /// </summary>
        string updatedAssetBundlePath = string.Empty;

        //本地/远程md5DiccMap
        Dictionary<string, FileMd5Info> localDic = new Dictionary<string, FileMd5Info>();
        /// <summary>
        /// Both maps are keyed by the relative file path from the first field of each md5 line;
        /// each value carries that line's md5 and size.
        /// </summary>
        Dictionary<string, FileMd5Info> remoteDic = new Dictionary<string, FileMd5Info>();

        //3种类型的资源差异映射表
        Dictionary<string, FileMd5Info> insertDic = new Dictionary<string, FileMd5Info>();
        /// <summary>
        /// Paths on both sides whose md5 differs; a size change with an unchanged md5 does not land
        /// here.
        /// </summary>
        Dictionary<string, FileMd5Info> updateDic = new Dictionary<string, FileMd5Info>();
        /// <summary>
        /// Paths only the local list has; these are deleted from disk and dropped from md5.txt.
        /// </summary>
        Dictionary<string, FileMd5Info> deleteDic = new Dictionary<string, FileMd5Info>();

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(string localMd5Text, string remoteMd5Text, string _updatedAssetBundlePath)
        {
            // Stored before parsing because IsUnderUpdatedAssetBundlePath reads it for every line.
            updatedAssetBundlePath = _updatedAssetBundlePath;

            //本地
            localDic.Clear();
            // Split on '\n' only. A line with no '|' (blank lines, or the empty piece after a
            // trailing newline) is skipped silently. A line that has '|' but fewer than three
            // fields is logged. Fields past the third are ignored.
            string[] lineArray = localMd5Text.Split('\n');
            foreach (string line in lineArray)
            {
                if (line.Contains("|"))
                {
                    string[] factorArray = line.Split('|');
                    if (factorArray.Length >= 3)
                    {
                        // Keys that resolve outside the hot-update folder, such as "../x", are
                        // logged and left out of the map.
                        if (IsUnderUpdatedAssetBundlePath(factorArray[0]))
                        {
                            // Indexer assignment, so a repeated path keeps the values from its
                            // last line; a non-numeric size makes long.Parse throw and stops Init.
                            localDic[factorArray[0]] = new FileMd5Info(factorArray[1], long.Parse(factorArray[2]));
                        }
                        else
                        {
                            LoggerHelper.Error("构造本地md5字典失败:" + line, true);
                        }
                    }
                    else
                    {
                        LoggerHelper.Error("构造本地md5字典失败:" + line, true);
                    }
                }
            }

            //远程
            remoteDic.Clear();
            // Same parsing rules as the local list.
            lineArray = remoteMd5Text.Split('\n');
            foreach (string line in lineArray)
            {
                if (line.Contains("|"))
                {
                    string[] factorArray = line.Split('|');
                    if (factorArray.Length >= 3)
                    {
                        if (IsUnderUpdatedAssetBundlePath(factorArray[0]))
                        {
                            remoteDic[factorArray[0]] = new FileMd5Info(factorArray[1], long.Parse(factorArray[2]));
                        }
                        else
                        {
                            LoggerHelper.Error("构造远程md5字典失败:" + line, true);
                        }
                    }
                    else
                    {
                        LoggerHelper.Error("构造远程md5字典失败:" + line, true);
                    }
                }
            }

            //对比
            insertDic.Clear();
            updateDic.Clear();
            deleteDic.Clear();

            //找出插入与更新的文件
            foreach (KeyValuePair<string, FileMd5Info> file in remoteDic)
            {
                // Path present only in the remote list: a new file.
                if (!localDic.ContainsKey(file.Key))
                {
                    insertDic.Add(file.Key, file.Value);
                }
                else
                {
                    string localMd5 = localDic[file.Key].md5;
                    // Only the md5 decides a change; sizes are not compared.
                    if (localMd5 != file.Value.md5)
                    {
                        updateDic.Add(file.Key, file.Value);
                    }
                }
            }

            //找出删除的文件
            foreach (KeyValuePair<string, FileMd5Info> file in localDic)
            {
                // Runs after both maps are complete. A path here can never also be in insertDic or
                // updateDic, since those hold only remote keys.
                if (!remoteDic.ContainsKey(file.Key))
                {
                    deleteDic.Add(file.Key, file.Value);
                }
            }

            //打印差异列表
            if (insertDic.Count == 0 && updateDic.Count == 0 && deleteDic.Count == 0)
            {
                LoggerHelper.Info("不需要更新任何文件", true);
            }
            else
            {
                LoggerHelper.Info(string.Format("文件更新:添加{0}个,修改{1}个,删除{2}个\n", insertDic.Count, updateDic.Count, deleteDic.Count), true);
            }
        }

        /// <summary>
        /// True only when the key, joined to the base folder and normalised by Path.GetFullPath,
        /// names something strictly below that folder. Example: base "/data/AssetBundles/" with
        /// "ui/a.ab" gives "/data/AssetBundles/ui/a.ab", which is true; "../a.ab" gives
        /// "/data/a.ab", which is false. An empty key yields the base itself, which the length
        /// check rejects. An empty base falls back to the current directory.
        /// </summary>
        bool IsUnderUpdatedAssetBundlePath(string fileName)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(updatedAssetBundlePath) ? "." : updatedAssetBundlePath);
            // The trailing separator stops a sibling such as "/data/AssetBundlesX/..." from
            // passing the prefix test.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(string.IsNullOrEmpty(updatedAssetBundlePath) ? fileName : updatedAssetBundlePath + fileName);
            // Ordinal comparison, so paths that differ only in letter case count as different.
            return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// 下载更新的文件
        /// </summary>
        public IEnumerator OnDownloadAndCache()
        {
            // Coroutine to run after Init. It asks the player to confirm, downloads every inserted
            // and then every updated file one at a time, then deletes removed files. totalSize
            // stays 0 when nothing needs downloading, but both download loops are then empty, so
            // the divisions below never run.
            long totalSize = 0;
            int downloadFileNum = insertDic.Count + updateDic.Count;
            if (downloadFileNum > 0)
            {
                //先计算累计大小,而不是动态累计大小
                foreach (KeyValuePair<string, FileMd5Info> file in insertDic)
                {
                    totalSize += file.Value.size;
                }
                foreach (KeyValuePair<string, FileMd5Info> file in updateDic)
                {
                    totalSize += file.Value.size;
                }

                // Bytes to MB rounded to two places, e.g. 3,670,016 bytes gives 3.5.
                float totalSizeMB = (float)Math.Round(totalSize / (1024.0 * 1024.0), 2);

                bool isAgreeDownloadFile = false;
                // Declining quits the app; confirming sets the local flag that the loop below
                // checks each frame.
                BaseUI<TipBoxUI>.Instance.ShowConfirmBox(string.Format("游戏需要更新下载{0}个文件\n总共大小{1}MB", downloadFileNum, totalSizeMB), "更新", "退出", (ok) =>
                {
                    if (ok)
                    {
                        isAgreeDownloadFile = true;
                    }
                    else
                    {
                        Application.Quit();
                    }
                }
                );
                // Polls once per frame, so the coroutine does not move on until the dialog is
                // answered.
                while (!isAgreeDownloadFile)
                {
                    yield return null;
                }
            }

            long finishDownloadSize = 0;

            BaseUI<LaunchUI>.Instance.ResetProgress();
            BaseUI<LaunchUI>.Instance.SetProgressStatusText(string.Format("更新下载中:{0}%", 0));

            // 下载插入文件
            foreach (KeyValuePair<string, FileMd5Info> file in insertDic)
            {
                // Reset before each file because every download's callback shares these two
                // fields.
                isDownloadFileFlag = false;
                downloadCurrentFileProgress = 0f;
                // Returns at once and the result arrives later through the callback. The callback
                // sets isDownloadFileFlag only after the file and md5.txt are written. A failed
                // attempt leaves the flag false, so this loop keeps waiting through any retries.
                DoDownloadFile(file);

                while (!isDownloadFileFlag)
                {
                    // Overall fraction = bytes of finished files plus this file's share. Example:
                    // totalSize 300, one finished 100-byte file, and a current 200-byte file at
                    // 0.5 give (100 + 100) / 300 ≈ 0.67, shown as 66%.
                    float progress = (finishDownloadSize + downloadCurrentFileProgress * file.Value.size) / (float)totalSize;
                    BaseUI<LaunchUI>.Instance.SetProgress(progress);
                    BaseUI<LaunchUI>.Instance.SetProgressStatusText(string.Format("更新下载中:{0}%", (int)(progress * 100f)));
                    yield return null;
                }

                finishDownloadSize += file.Value.size;
            }

            // 下载更新文件
            foreach (KeyValuePair<string, FileMd5Info> file in updateDic)
            {
                // Same flow as the insert loop; finishDownloadSize carries over from it, so the
                // bar keeps rising.
                isDownloadFileFlag = false;
                downloadCurrentFileProgress = 0f;
                DoDownloadFile(file);

                while (!isDownloadFileFlag)
                {
                    float progress = (finishDownloadSize + downloadCurrentFileProgress * file.Value.size) / (float)totalSize;
                    BaseUI<LaunchUI>.Instance.SetProgress(progress);
                    BaseUI<LaunchUI>.Instance.SetProgressStatusText(string.Format("更新下载中:{0}%", (int)(progress * 100f)));
                    yield return null;
                }

                finishDownloadSize += file.Value.size;
            }

            // 删除老文件
            foreach (KeyValuePair<string, FileMd5Info> file in deleteDic)
            {
                // The list is rewritten after each deletion so that md5.txt stays in step if the
                // app stops midway; a file that is already gone is only dropped from the list.
                string localUrl = updatedAssetBundlePath + file.Key;
                if (File.Exists(localUrl))
                {
                    File.Delete(localUrl);
                }

                localDic.Remove(file.Key);
                SaveLocalDic();
            }

            BaseUI<LaunchUI>.Instance.SetProgress(1f);
            BaseUI<LaunchUI>.Instance.SetProgressStatusText(string.Empty);
        }

        /// <summary>
        /// Starts one asynchronous download. The remote name is the key with "_" and its md5
        /// appended, while the local copy keeps the plain key. Example: key "ui/a.ab" with md5
        /// "abc" fetches Resource + "ui/a.ab_abc" into updatedAssetBundlePath + "ui/a.ab".
        /// </summary>
        void DoDownloadFile(KeyValuePair<string, FileMd5Info> file)
        {
            string fileUrl = CfgXml.Resource + file.Key + "_" + file.Value.md5;
            string localUrl = updatedAssetBundlePath + file.Key;
            WebDownloader.DownloadBytes(fileUrl, false,
            (ok, bytes) =>
            {
                if (ok)
                {
                    // Creates any subfolders the key implies before writing.
                    string localDir = Path.GetDirectoryName(localUrl);
                    if (!string.IsNullOrEmpty(localDir))
                    {
                        Directory.CreateDirectory(localDir);
                    }
                    File.WriteAllBytes(localUrl, bytes);
                    // The file is recorded as local only once its bytes are on disk. If the app
                    // stops before this, the version stays unsaved and the next diff fetches the
                    // file again.
                    localDic[file.Key] = file.Value;
                    SaveLocalDic();
                    isDownloadFileFlag = true;
                }
                else
                {
                    // A failure does not release the waiting loop. Retry calls this method again
                    // with the same entry; declining quits.
                    BaseUI<TipBoxUI>.Instance.ShowConfirmBox("下载远程资源文件失败\n" + file.Key, "重试", "退出", (isRetry) =>
                       {
                           if (isRetry)
                           {
                               DoDownloadFile(file);
                           }
                           else
                           {
                               Application.Quit();
                           }
                       });
                }
            },
            progress =>
            {
                // Only stores the value; OnDownloadAndCache reads it on its next frame.
                downloadCurrentFileProgress = progress;
            }
            );
        }

        /// <summary>
        /// 把当前localDi生成md5.txt保存到本地
        /// </summary>
        void SaveLocalDic()
        {
            // Rewrites md5.txt in full (FileMode.Create truncates) in the same key|md5|size format
            // Init parses, so the next run can read it back as the local list.
            string localMd5FilePath = updatedAssetBundlePath + "md5.txt";
            FileStream fileStream = new FileStream(localMd5FilePath, FileMode.Create);
            StreamWriter streamWriter = new StreamWriter(fileStream);
            foreach (KeyValuePair<string, FileMd5Info> file in localDic)
            {
                streamWriter.WriteLine(file.Key + "|" + file.Value.md5 + "|" + file.Value.size);
            }
            streamWriter.Flush();
            streamWriter.Close();
            fileStream.Close();
        }
    }
}
