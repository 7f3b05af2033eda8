// Stand-in for the engine's player, the host's part and no more: it loads the game assembly as the editor does,
// makes the start scene's objects that the launcher looks up by name, adds UpdateModule and runs frames until
// Application.Quit(). The screen is the console: visible UI texts are printed when they change, and a typed line
// clicks the button at that path or presses the key of that name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RalvaTix;
using RalvaTix.UI;

namespace Player
{
    public static class Program
    {
        static readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
        static int launchSeenFrame;

        /// <summary>
        /// Usage: Player [--persistent DIR] [--lua FILE]; the Lua file runs once the game has launched.
        /// </summary>
        public static int Main(string[] args)
        {
            int persistentArg = Array.IndexOf(args, "--persistent");
            if (persistentArg >= 0 && persistentArg + 1 < args.Length)
            {
                Application.persistentDataPath = Path.GetFullPath(args[persistentArg + 1]);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            int luaArg = Array.IndexOf(args, "--lua");
            string luaFile = luaArg >= 0 && luaArg + 1 < args.Length ? Path.GetFullPath(args[luaArg + 1]) : null;

            // The editor has the game's assembly loaded; a published player gets it from the launcher's cache.
            SystemDefine.Init();
            if (!SystemDefine.isPublishProject)
            {
                Assembly.Load(new AssemblyName("Assembly-CSharp"));
            }

            GameObject launcher = BuildStartScene();
            launcher.AddComponent<UpdateModule>();

            ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    typed.Enqueue(line.Trim());
                }
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch frameClock = new Stopwatch();
            while (!EngineHost.isQuitRequested)
            {
                frameClock.Restart();
                string line;
                while (typed.TryDequeue(out line))
                {
                    HandleLine(line);
                }
                EngineHost.RunFrame();
                if (luaFile != null && RunLuaFile(launcher, luaFile))
                {
                    luaFile = null;
                }
                PrintTexts(Console.Out);
                int frameMs = 1000 / Math.Max(1, Application.targetFrameRate);
                int rest = frameMs - (int)frameClock.ElapsedMilliseconds;
                if (rest > 0)
                {
                    Thread.Sleep(rest);
                }
            }
            EngineHost.Shutdown();
            return 0;
        }

        /// <summary>
        /// Once the game's LaunchSystem has started, runs the file through the game's own Lua state, standing in
        /// for the game's Lua UI. The game may have been loaded from the launcher's cache, so its types are reached
        /// through the component's assembly.
        /// </summary>
        static bool RunLuaFile(GameObject launcher, string luaFile)
        {
            Component launchSystem = launcher.GetComponents<Component>().FirstOrDefault(c => c.GetType().FullName == "GameLogic.LaunchSystem");
            if (launchSystem == null || launchSeenFrame == 0)
            {
                launchSeenFrame = launchSystem == null ? 0 : Time.frameCount;
                return false;
            }
            Type luaSystem = launchSystem.GetType().Assembly.GetType("GameLogic.LuaSystem");
            object instance = luaSystem.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            try
            {
                luaSystem.GetMethod("CallMethod").Invoke(instance, new object[] { "_G", "dofile", new object[] { luaFile } });
            }
            catch (TargetInvocationException e)
            {
                UnityEngine.Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>
        /// The start scene: the launcher's object, LaunchUI and TipBoxUI with the children they look up (boxes hidden),
        /// and the game's UI root.
        /// Returns the object that holds UpdateModule.
        /// </summary>
        public static GameObject BuildStartScene()
        {
            GameObject eventSystem = new GameObject("EventSystem");
            EventSystem.current = eventSystem.AddComponent<EventSystem>();

            GameObject launchUI = new GameObject("LaunchUI", typeof(RectTransform));
            AddText(launchUI, "VersionInfo", string.Empty);
            GameObject progressBar = AddChild(launchUI, "ProgressBar");
            AddChild(progressBar, "Fg");
            AddText(progressBar, "Status", string.Empty);
            launchUI.AddComponent<LaunchUI>();

            GameObject tipBoxUI = new GameObject("TipBoxUI", typeof(RectTransform));
            GameObject singleBox = AddChild(tipBoxUI, "SingleBox");
            AddText(singleBox, "Content", string.Empty);
            AddText(AddChild(singleBox, "OkBtn"), "Text", "确定");
            GameObject confirmBox = AddChild(tipBoxUI, "ConfirmBox");
            AddText(confirmBox, "Content", string.Empty);
            AddText(AddChild(confirmBox, "ConfirmBtn"), "Text", string.Empty);
            AddText(AddChild(confirmBox, "CancelBtn"), "Text", string.Empty);
            singleBox.SetActive(false);
            confirmBox.SetActive(false);
            tipBoxUI.AddComponent<TipBoxUI>();

            // The game's UI root, which the game finds by name (billboards and effects go on its stages).
            GameObject uiFrame = new GameObject("UIFrame", typeof(RectTransform));
            ((RectTransform)uiFrame.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            AddChild(uiFrame, "BottommostStage");

            return new GameObject("UpdateModule");
        }

        static GameObject AddChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent.transform);
            return child;
        }

        static void AddText(GameObject parent, string name, string text)
        {
            AddChild(parent, name).AddComponent<Text>().text = text;
        }

        /// <summary>
        /// A typed line: the path of a visible button is a click on it, a key name (Escape) a key press.
        /// </summary>
        public static void HandleLine(string line)
        {
            KeyCode key;
            GameObject target = line.Length > 0 ? GameObject.Find(line) : null;
            if (target != null && ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler))
            {
                return;
            }
            if (Enum.TryParse(line, true, out key))
            {
                Input.PressKey(key);
                return;
            }
            Console.WriteLine("(no visible button or key named '" + line + "')");
        }

        /// <summary>
        /// Prints each visible, non-empty UI text that is new or has changed since the last print.
        /// </summary>
        public static void PrintTexts(TextWriter output)
        {
            HashSet<Text> visible = new HashSet<Text>();
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                if (!text.gameObject.activeInHierarchy || string.IsNullOrEmpty(text.text))
                {
                    continue;
                }
                visible.Add(text);
                string shown;
                if (!shownTexts.TryGetValue(text, out shown) || shown != text.text)
                {
                    shownTexts[text] = text.text;
                    output.WriteLine("[" + text.transform.GetPath() + "] " + text.text);
                }
            }
            foreach (Text text in new List<Text>(shownTexts.Keys))
            {
                if (!visible.Contains(text))
                {
                    shownTexts.Remove(text);
                }
            }
        }
    }
}
