// Stand-in for the Unity engine (not Unity's code): Resources reads the files the project ships in the Resources
// folder beside the player (Application.dataPath + "/Resources"). A path names a file without its extension:
// a ".prefab" file loads as a GameObject (see Prefab.cs), any other file as a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A text file loaded as an asset.
    /// </summary>
    public class TextAsset : Object
    {
        public TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        /// <summary>
        /// The file's text.
        /// </summary>
        public string text { get; private set; }
    }

    /// <summary>
    /// An operation a coroutine can wait for; the stand-in's loads finish before the next frame.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }

    /// <summary>
    /// The result of Resources.LoadAsync.
    /// </summary>
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>
    /// The assets shipped in the Resources folder.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// The folder the assets are read from.
        /// </summary>
        public static string rootPath
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        /// <summary>
        /// The asset of type T at the path (no extension), or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(rootPath, Path.GetDirectoryName(path) ?? string.Empty);
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name)
                .Select(LoadFile).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Loads the asset; the request is done at once.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { asset = Load<T>(path) };
        }

        /// <summary>
        /// All assets of type T in the folder (not its subfolders).
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(rootPath, path);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(LoadFile).OfType<T>().ToArray();
        }

        /// <summary>
        /// Forgets the loaded assets, so the next load reads the files again.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            cache.Clear();
            return new AsyncOperation();
        }

        internal static Object LoadFile(string file)
        {
            Object asset;
            if (!cache.TryGetValue(file, out asset) || asset == null)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                string text = File.ReadAllText(file);
                asset = file.EndsWith(".prefab") ? Prefab.Parse(name, text) : new TextAsset(name, text);
                cache[file] = asset;
            }
            return asset;
        }
    }
}
