// Stand-in for the Unity engine (not Unity's code): asset bundles over the Resources folder. A bundle file name maps
// to a Resources folder the way the game names its bundles ("assets$resources$data$xml.uab" -> Resources/data/xml/);
// its assets are that folder's files. The file named "AssetBundles" (the build's manifest bundle) holds the
// AssetBundleManifest; bundles have no dependencies.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A bundle: the files of one Resources folder.
    /// </summary>
    public class AssetBundle : Object
    {
        readonly string folder;

        AssetBundle(string name, string folder)
        {
            this.name = name;
            this.folder = folder;
        }

        /// <summary>
        /// The bundle named by the file's name, or null when its folder is not shipped.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            string name = Path.GetFileName(path);
            if (name == "AssetBundles")
            {
                return new AssetBundle(name, null);
            }
            string folder = name.Replace("$", "/").Replace(".uab", string.Empty);
            if (folder.StartsWith("assets/resources/"))
            {
                folder = folder.Substring("assets/resources/".Length);
            }
            if (!Directory.Exists(Path.Combine(Resources.rootPath, folder)))
            {
                Debug.LogError("no asset bundle " + path);
                return null;
            }
            return new AssetBundle(name, folder);
        }

        /// <summary>
        /// Opens the bundle; the request is done at once.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
        }

        /// <summary>
        /// The named asset (with or without its extension), or null.
        /// </summary>
        public T LoadAsset<T>(string assetName) where T : Object
        {
            if (folder == null)
            {
                return typeof(T).IsAssignableFrom(typeof(AssetBundleManifest)) ? (T)(Object)new AssetBundleManifest() : null;
            }
            return Resources.Load<T>(folder + "/" + Path.GetFileNameWithoutExtension(assetName));
        }

        /// <summary>
        /// Loads the named asset; the request is done at once.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync<T>(string assetName) where T : Object
        {
            T asset = LoadAsset<T>(assetName);
            return new AssetBundleRequest { allAssets = asset != null ? new Object[] { asset } : new Object[0] };
        }

        /// <summary>
        /// All assets of type T in the bundle.
        /// </summary>
        public T[] LoadAllAssets<T>() where T : Object
        {
            return folder == null ? new T[0] : Resources.LoadAll<T>(folder);
        }

        /// <summary>
        /// Loads all assets of type T; the request is done at once.
        /// </summary>
        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
        {
            return new AssetBundleRequest { allAssets = LoadAllAssets<T>().Cast<Object>().ToArray() };
        }
    }

    /// <summary>
    /// The result of AssetBundle.LoadFromFileAsync.
    /// </summary>
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    /// <summary>
    /// The result of an asset load from a bundle.
    /// </summary>
    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; internal set; }

        public Object asset
        {
            get { return allAssets.Length > 0 ? allAssets[0] : null; }
        }
    }

    /// <summary>
    /// The bundles' dependencies; the stand-in's bundles have none.
    /// </summary>
    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName)
        {
            return new string[0];
        }
    }
}
