using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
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
    /// serving a copy of the launcher's remote folder.
    /// </summary>
    public static class TestEngine
    {
        public static readonly string root = Path.Combine(Path.GetTempPath(), "ralvatix-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string remote = Path.Combine(root, "remote");
        public static readonly string baseUrl;
        public static readonly GameObject launcher;

        static TestEngine()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";

            string repo = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "RalvaTix.slnx")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            }
            CopyFolder(Path.Combine(repo, "002_RalvaTix/Remote"), remote);
            CopyFolder(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), Path.Combine(root, "StreamingAssets"));
            foreach (string file in new[] { Path.Combine(remote, "cfg.xml"), Path.Combine(root, "StreamingAssets/settings.xml") })
            {
                File.WriteAllText(file, File.ReadAllText(file).Replace("http://127.0.0.1:8000/", baseUrl));
            }
            Application.streamingAssetsPath = Path.Combine(root, "StreamingAssets");
            Application.persistentDataPath = Path.Combine(root, "persistent");
            Directory.CreateDirectory(Application.persistentDataPath);
            Serve(port);
            launcher = Player.Program.BuildStartScene();
            EngineHost.RunFrame();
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

        static void Serve(int port)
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
