// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    /// <summary>
    /// The running player. Paths are set by the host: streamingAssetsPath is StreamingAssets beside the player,
    /// persistentDataPath is the folder the player is given.
    /// </summary>
    public static class Application
    {
        static string dataFolder = AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>
        /// The desktop player that the launcher supports.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsPlayer; }
        }

        /// <summary>
        /// The player's folder (host setting).
        /// </summary>
        public static string dataPath
        {
            get { return dataFolder; }
            set { dataFolder = value; }
        }

        /// <summary>
        /// StreamingAssets beside the player unless the host sets another folder.
        /// </summary>
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// The folder the player is given for its saved data (host setting).
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");

        public static int targetFrameRate { get; set; } = 30;

        /// <summary>
        /// A desktop player on a local network.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static bool runInBackground { get; set; }

        /// <summary>
        /// Ends the frame loop.
        /// </summary>
        public static void Quit()
        {
            EngineHost.isQuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop,
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Stand-in player"; }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        public static string deviceUniqueIdentifier
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        public static string processorType
        {
            get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        public static int processorFrequency
        {
            get { return 0; }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static string graphicsDeviceName
        {
            get { return "none"; }
        }

        public static string graphicsDeviceVersion
        {
            get { return "none"; }
        }

        public static int graphicsMemorySize
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// Frame time, advanced by the frame loop.
    /// </summary>
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float lastFrameStart;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        internal static void BeginFrame()
        {
            float now = realtimeSinceStartup;
            unscaledDeltaTime = frameCount == 0 ? 0f : Math.Min(now - lastFrameStart, 0.3333f);
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            lastFrameStart = now;
            frameCount++;
        }
    }

    /// <summary>
    /// Log output: the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[Error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("[Exception] " + exception);
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        X = 120,
        Z = 122,
        F1 = 282,
    }

    /// <summary>
    /// Keys: the host presses a key for one frame (a typed key name in the player).
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>
        /// True in the frame that the key was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return downThisFrame.Contains(key);
        }

        /// <summary>
        /// The host's input: the key is down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            downThisFrame.Clear();
            downThisFrame.UnionWith(pressed);
            pressed.Clear();
        }
    }
}
