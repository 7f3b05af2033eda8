/*
 * Tests for the launcher: the version check and patch download, the md5.txt diff against the
 * resource server, the retry after a failed download and the server and notice lists. They lean on
 * TestEngine's statics (remote, baseUrl, root, launcher, RunUntil, Shown and Click). Shown reads a
 * UI element's text and Click presses a button. Publish writes a file under its content address
 * and returns its md5.txt line. RunDiff points the downloader at that folder and starts Md5Diff's
 * download coroutine, which the test then steps by confirming the box it shows.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RalvaTix;
using UnityEngine;
using Xunit;
using static Tests.TestEngine;

namespace Tests
{
    public class LauncherTests
    {
        /// <summary>
        /// The UI path of the confirm box; its Content and ConfirmBtn children are read and clicked
        /// below.
        /// </summary>
        const string ConfirmBox = "TipBoxUI/ConfirmBox";

        /// <summary>
        /// An empty component, so that a coroutine can run on a GameObject the test owns and
        /// destroys.
        /// </summary>
        class Runner : MonoBehaviour
        {
        }

        /// <summary>
        /// Lower-case hex of the MD5, two characters per byte, in the form the md5.txt lines use.
        /// </summary>
        static string Md5(byte[] data)
        {
            return string.Concat(MD5.HashData(data).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Puts a file on the resource server under its content address and returns its md5.txt line.
        /// </summary>
        static string Publish(string key, string content, bool upload = true)
        {
            byte[] data = Encoding.UTF8.GetBytes(content);
            if (upload)
            {
                // The file goes to res/<key>_<md5> on the remote folder, so each version of a key
                // has its own path.
                string file = Path.Combine(remote, "res", key + "_" + Md5(data));
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, data);
            }
            // A line such as "change|<md5>|10": key, hash and byte length, joined by '|'.
            return key + "|" + Md5(data) + "|" + data.Length;
        }

        /// <summary>
        /// Starts the md5 diff's download on an object of its own, which the test destroys.
        /// </summary>
        static GameObject RunDiff(string cache, string localMd5, string remoteMd5)
        {
            // Downloads resolve against the res folder of the test server.
            CfgXml.Resource = baseUrl + "res/";
            WebDownloader.Init();
            Singleton<Md5Diff>.Instance.Init(localMd5, remoteMd5, cache);
            GameObject runner = new GameObject("diff");
            // The diff's download runs as a coroutine on the runner.
            runner.AddComponent<Runner>().StartCoroutine(Singleton<Md5Diff>.Instance.OnDownloadAndCache());
            return runner;
        }

        [Fact]
        public void PublishUpdateDownloadsThePatchesAndSavesMd5AndVersion()
        {
            launcher.AddComponent<UpdateModule>();
            // The update module checks the versions and raises a confirm box whose text names the
            // file count; the test waits for it and then confirms.
            RunUntil(() => (Shown(ConfirmBox + "/Content") ?? "").Contains("2个文件"));
            Click(ConfirmBox + "/ConfirmBtn");

            string cache = Application.persistentDataPath + "/AssetBundles/";
            // version.txt is waited on as the sign that the whole update has finished.
            RunUntil(() => File.Exists(cache + "version.txt") && File.ReadAllText(cache + "version.txt").Trim() == "1.0.0.1");
            Assert.Equal("Patch one of version 1.0.0.1.\n", File.ReadAllText(cache + "patch1.txt"));
            Assert.True(File.Exists(cache + "patch2.txt"));
            // The cached md5.txt must match the server's line by line.
            Assert.Equal(File.ReadAllLines(remote + "/res/md5.txt"), File.ReadAllLines(cache + "md5.txt"));
            Assert.Equal("当前版本:1.0.0.1(已是最新版本)", Shown("LaunchUI/VersionInfo"));
            Assert.True(File.Exists(cache + "Lua.zip") && File.Exists(cache + "Assembly-CSharp.dll"));

            // The hand-off: LaunchSystem from the cached assembly, taken off again before its first frame.
            Component game = launcher.GetComponents<Component>().Single(c => c.GetType().FullName == "GameLogic.LaunchSystem");
            Assert.NotSame(typeof(GameLogic.LaunchSystem).Assembly, game.GetType().Assembly);
            Object.DestroyImmediate(game);
            Object.DestroyImmediate(launcher.GetComponent<UpdateModule>());
        }

        [Fact]
        public void VersionCodeComparesPartByPart()
        {
            // Parts compare as numbers: 10 is greater than 9 in the third part, though "10" sorts
            // before "9" as text.
            Assert.True(new VersionCode("1.0.10.0").Compare(new VersionCode("1.0.9.9")) > 0);
            Assert.True(new VersionCode("1.2").Compare(new VersionCode("1.2.0.1")) < 0);
            Assert.Equal(0, new VersionCode("").Compare(new VersionCode("0.0.0.0")));
            // Surrounding whitespace and the line break are trimmed away.
            Assert.Equal("2.0.1.3", new VersionCode(" 2.0.1.3\r\n").ToString());
        }

        [Fact]
        public void Md5DiffInsertsUpdatesDeletesAndSkipsBadOrOutsideKeys()
        {
            string cache = Path.Combine(root, "diff") + "/";
            Directory.CreateDirectory(cache);
            File.WriteAllText(cache + "change", "old");
            File.WriteAllText(cache + "gone", "old");
            // keep matches the server, change has a new hash, gone is not on the server and broken
            // has only two fields.
            string local = "keep|aaa|1\nchange|old|3\ngone|ccc|3\nbroken|x\n";
            // The server lists keep unchanged plus three uploaded files. Of these only change and
            // sub/new are in the cache folder, which makes the 2 files the box counts.
            string remoteMd5 = "keep|aaa|1\n" + Publish("change", "new change") + "\n" + Publish("sub/new", "new file") + "\n" + Publish("../outside", "escape") + "\n";

            GameObject runner = RunDiff(cache, local, remoteMd5);
            Assert.Contains("2个文件", Shown(ConfirmBox + "/Content"));
            Click(ConfirmBox + "/ConfirmBtn");
            // The deletion of gone is waited on as the end of the diff.
            RunUntil(() => !File.Exists(cache + "gone"));

            Assert.Equal("new change", File.ReadAllText(cache + "change"));
            Assert.Equal("new file", File.ReadAllText(cache + "sub/new"));
            // The key that climbs out of the cache folder is not written there.
            Assert.False(File.Exists(root + "/outside"));
            // The saved md5.txt holds the server's first three lines in any order, without the
            // ../outside line.
            Assert.Equal(remoteMd5.Split('\n').Take(3).OrderBy(l => l), File.ReadAllLines(cache + "md5.txt").OrderBy(l => l));
            Object.Destroy(runner);
        }

        [Fact]
        public void FailedDownloadOffersRetryThatTriesAgain()
        {
            string cache = Path.Combine(root, "retry") + "/";
            Directory.CreateDirectory(cache);
            // With no retries, the first failed download goes straight to the error box.
            SystemDefine.maxDownloadRetryCount = 0;
            // The line is listed but the file is not uploaded, so its download fails.
            GameObject runner = RunDiff(cache, "", Publish("late", "arrives later", false) + "\n");
            try
            {
                Click(ConfirmBox + "/ConfirmBtn");

                RunUntil(() => Shown(ConfirmBox + "/Content") == "下载远程资源文件失败\nlate");
                Assert.Equal("重试", Shown(ConfirmBox + "/ConfirmBtn/Text"));
                // The file is uploaded before retry is pressed, so the second attempt finds it.
                Publish("late", "arrives later");
                Click(ConfirmBox + "/ConfirmBtn");
                RunUntil(() => File.Exists(cache + "late"));
                Assert.Equal("arrives later", File.ReadAllText(cache + "late"));
            }
            finally
            {
                // Init restores the retry count for the other tests.
                SystemDefine.Init();
                Object.Destroy(runner);
            }
        }

        [Fact]
        public void ServerListIsSortedByZoneAndNoticeIsTheLastRow()
        {
            CfgXml.Server = baseUrl + "server.xml";
            CfgXml.Notice = baseUrl + "notice.xml";
            WebDownloader.Init();
            bool loaded = false;
            // The notice list loads first, and its callback then loads the server list.
            NoticeXml.Init(() => ServerXml.Init(() => loaded = true));
            RunUntil(() => loaded);

            // Zones come back in ascending order, as the test name says of the sort.
            Assert.Equal(new[] { 1, 2 }, ServerXml.serverList.Select(s => s.zone).ToArray());
            Assert.Equal("127.0.0.1", ServerXml.serverList[0].ip);
            Assert.Equal("Version 1.0.0.1: two patch files.", NoticeXml.GetNotice());
        }
    }
}
