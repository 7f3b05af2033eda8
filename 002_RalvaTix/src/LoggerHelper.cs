using System;
using System.IO;
using UnityEngine;

namespace RalvaTix
{
    /// <summary>
    /// Logging: console and a log file under persistent data.
    /// Internal, so that the game's files that import both namespaces see Mango's LoggerHelper.
    /// </summary>
    internal static class LoggerHelper
    {
        static StreamWriter logWriter;

        /// <summary>
        /// Opens the launcher's log file.
        /// </summary>
        public static void Init()
        {
            Release();
            string logPath = Utils.GetPersistentDataPath() + "/Log";
            Directory.CreateDirectory(logPath);
            logWriter = new StreamWriter(logPath + "/RalvaTix.log", true);
            logWriter.AutoFlush = true;
        }

        /// <summary>
        /// Info
        /// </summary>
        public static void Info(string message, bool isFirstLog)
        {
            Debug.Log(message);
            Write("INFO", message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void Error(string message, bool isFirstLog)
        {
            Debug.LogError(message);
            Write("ERROR", message);
        }

        /// <summary>
        /// Closes the log file so that the game can open its own.
        /// </summary>
        public static void Release()
        {
            if (logWriter != null)
            {
                logWriter.Close();
                logWriter = null;
            }
        }

        static void Write(string level, string message)
        {
            if (logWriter != null)
            {
                logWriter.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message));
            }
        }
    }
}
