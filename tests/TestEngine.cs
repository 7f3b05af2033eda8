using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GameLogic;
using Mango.GameData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One engine for the whole run, as the player makes it: the start scene (built once, since the launcher's UIs
    /// are singletons), temporary persistent and StreamingAssets folders, and a static file server on loopback
    /// serving a copy of the launcher's remote folder. The settings point the cfg at that server and serverIpAndPort
    /// at a free loopback port, and both SystemDefines have read them before any test runs.
    /// </summary>
    public static class TestEngine
    {
        public static readonly string root = Path.Combine(Path.GetTempPath(), "ralvatix-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string remote = Path.Combine(root, "remote");
        public static readonly string repo = FindRepo();
        public static readonly string baseUrl = "http://127.0.0.1:" + FreePort() + "/";
        public static readonly GameObject launcher;

        static TestEngine()
        {
            CopyFolder(Path.Combine(repo, "002_RalvaTix/Remote"), remote);
            CopyFolder(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), Path.Combine(root, "StreamingAssets"));
            Application.streamingAssetsPath = Path.Combine(root, "StreamingAssets");
            Application.persistentDataPath = Path.Combine(root, "persistent");
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(remote, "cfg.xml"), File.ReadAllText(Path.Combine(remote, "cfg.xml")).Replace("http://127.0.0.1:8000/", baseUrl));
            WriteSettings(Application.streamingAssetsPath, FreePort());
            Serve();
            launcher = Player.Program.BuildStartScene();
            EngineHost.RunFrame();
        }

        /// <summary>
        /// Sets the engine up before any test runs, so that no test reads the paths or settings first.
        /// </summary>
        [ModuleInitializer]
        internal static void SetUp()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TestEngine).TypeHandle);
        }

        static string FindRepo()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "RalvaTix.slnx")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <summary>
        /// A loopback port that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Writes settings.xml into the folder with the cfg URL of the test server and serverIpAndPort on the port,
        /// then has the launcher's and the game's SystemDefine read it as they do on start.
        /// </summary>
        public static void WriteSettings(string folder, int serverPort)
        {
            string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StreamingAssets/settings.xml")).Replace("http://127.0.0.1:8000/", baseUrl);
            File.WriteAllText(Path.Combine(folder, "settings.xml"), Regex.Replace(text, "<serverIpAndPort>.*</serverIpAndPort>", "<serverIpAndPort>127.0.0.1:" + serverPort + "</serverIpAndPort>"));
            RalvaTix.SystemDefine.Init();
            Mango.SystemDefine.Init();
        }

        /// <summary>
        /// Puts the table in as GlobalParamsData (null: none) and returns the one it replaces; GlobalParamsData forgets
        /// what it cached from the old one.
        /// </summary>
        public static LuaGameData SwapGlobalParams(LuaGameData table)
        {
            LuaGameDataControler.Instance.dataMap.Remove("GlobalParamsData", out LuaGameData old);
            if (table != null)
            {
                LuaGameDataControler.Instance.dataMap["GlobalParamsData"] = table;
            }
            foreach (string cache in new[] { "_dataMap", "_cachedRawData" })
            {
                typeof(GlobalParamsData).GetField(cache, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            return old;
        }

        /// <summary>
        /// Takes off the listeners that a test's avatar added when made (its own and the server's calls), as its
        /// OnLeaveWorld does, without the rest of its leaving (that calls into a Lua side that the test has not).
        /// </summary>
        public static void Forget(EntityAvatar avatar)
        {
            foreach (string method in new[] { "removeListener", "RemoveRpcListeners" })
            {
                typeof(EntityAvatar).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(avatar, null);
            }
        }

        /// <summary>
        /// A GlobalParamsData table of the keys and values given in turn.
        /// </summary>
        public static LuaGameData GlobalParams(params string[] keysAndValues)
        {
            Dictionary<int, Dictionary<string, string>> rows = new Dictionary<int, Dictionary<string, string>>();
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                rows[i / 2 + 1] = new Dictionary<string, string> { { "key", keysAndValues[i] }, { "value", keysAndValues[i + 1] } };
            }
            return new LuaGameData("GlobalParamsData", new Dictionary<string, string> { { "key", "string" }, { "value", "string" } }, rows);
        }

        static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string dest = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(file, dest, true);
            }
        }

        static void Serve()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    string file = Path.Combine(remote, context.Request.Url.AbsolutePath.TrimStart('/'));
                    context.Response.StatusCode = File.Exists(file) ? 200 : 404;
                    if (File.Exists(file))
                    {
                        byte[] body = File.ReadAllBytes(file);
                        await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    }
                    context.Response.Close();
                }
            });
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after ten seconds.
        /// </summary>
        public static void RunUntil(Func<bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
                EngineHost.RunFrame();
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// The text of a visible label at the path, or null.
        /// </summary>
        public static string Shown(string path)
        {
            GameObject go = GameObject.Find(path);
            return go != null ? go.GetComponent<Text>().text : null;
        }

        /// <summary>
        /// Waits for the button to show, then clicks it as the player does for a typed path.
        /// </summary>
        public static void Click(string path)
        {
            RunUntil(() => GameObject.Find(path) != null);
            Assert.True(ExecuteEvents.Execute(GameObject.Find(path), new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler));
        }
    }
}
