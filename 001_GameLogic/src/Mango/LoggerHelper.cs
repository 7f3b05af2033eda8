using System;
using System.IO;

namespace Mango
{
    /// <summary>
    /// Log levels, combined as flags in LoggerHelper.CurrentLogLevels.
    /// </summary>
    [Flags]
    public enum LogLevel
    {
        NONE = 0,
        DEBUG = 1,
        INFO = 2,
        WARNING = 4,
        ERROR = 8,
        CRITICAL = 16,
        EXCEPT = 32,
        ALL = DEBUG | INFO | WARNING | ERROR | CRITICAL | EXCEPT,
    }

    /// <summary>
    /// Logging: the levels in CurrentLogLevels go to the console and, after Init, to a log file under persistent data.
    /// </summary>
    public class LoggerHelper
    {
        /// <summary>
        /// The levels that are written; the others are dropped.
        /// </summary>
        public static LogLevel CurrentLogLevels = LogLevel.ALL;

        static StreamWriter logWriter;
        static readonly object writeLock = new object();

        /// <summary>
        /// Opens the game's log file, Log/Mango.log under persistent data.
        /// </summary>
        public static void Init()
        {
            Release();
            string logPath = Utils.GetPersistentDataPath() + "/Log";
            Directory.CreateDirectory(logPath);
            lock (writeLock)
            {
                logWriter = new StreamWriter(logPath + "/Mango.log", true);
                logWriter.AutoFlush = true;
            }
        }

        /// <summary>
        /// Closes the log file.
        /// </summary>
        public static void Release()
        {
            lock (writeLock)
            {
                if (logWriter != null)
                {
                    logWriter.Close();
                    logWriter = null;
                }
            }
        }

        /// <summary>
        /// Debug; isFirstLog is kept for the callers, every message is logged alike.
        /// </summary>
        public static void Debug(object message, bool isFirstLog = false)
        {
            Log(LogLevel.DEBUG, message);
        }

        /// <summary>
        /// Info
        /// </summary>
        public static void Info(object message, bool isFirstLog = false)
        {
            Log(LogLevel.INFO, message);
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void Warning(object message, bool isFirstLog = false)
        {
            Log(LogLevel.WARNING, message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void Error(object message, bool isFirstLog = false)
        {
            Log(LogLevel.ERROR, message);
        }

        /// <summary>
        /// Critical
        /// </summary>
        public static void Critical(object message, bool isFirstLog = false)
        {
            Log(LogLevel.CRITICAL, message);
        }

        /// <summary>
        /// An exception, with the message before it.
        /// </summary>
        public static void Except(Exception e, object message = null)
        {
            Log(LogLevel.EXCEPT, message == null ? e.ToString() : message + "\n" + e);
        }

        static void Log(LogLevel level, object message)
        {
            if ((CurrentLogLevels & level) == 0)
            {
                return;
            }
            string text = message == null ? "null" : message.ToString();
            if (level >= LogLevel.ERROR)
            {
                UnityEngine.Debug.LogError(text);
            }
            else if (level == LogLevel.WARNING)
            {
                UnityEngine.Debug.LogWarning(text);
            }
            else
            {
                UnityEngine.Debug.Log(text);
            }
            lock (writeLock)
            {
                if (logWriter != null)
                {
                    logWriter.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, text));
                }
            }
        }
    }
}
