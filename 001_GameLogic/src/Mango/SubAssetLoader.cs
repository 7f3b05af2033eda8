using System;
using UnityEngine;

namespace Mango
{
    /// <summary>
    /// Loads a prefab through AssetLoader and hands back a new instance of it. Effects are pooled by
    /// the callers (SfxPool), which come here for a fresh copy.
    /// </summary>
    public static class SubAssetLoader
    {
        /// <summary>
        /// Mesh qualities a model may be loaded in, combined as bits. The stand-in's placeholder
        /// prefabs have one quality, so the flags only pass through.
        /// </summary>
        public static class MeshQualityFlag
        {
            public const int HIGH = 1;
            public const int MID = 2;
            public const int LOW = 4;
        }

        /// <summary>
        /// A new instance of an effect prefab; null when the prefab can not be loaded.
        /// </summary>
        public static void GetFx(string path, Action<GameObject> callback)
        {
            LoadInstance<GameObject>(path, callback);
        }

        /// <summary>
        /// A new instance of a model prefab in one of the given qualities.
        /// </summary>
        public static void GetAvatarInstance(string path, Action<GameObject> callback, int qualityFlags)
        {
            LoadInstance<GameObject>(path, callback);
        }

        /// <summary>
        /// A new instance of a UI prefab.
        /// </summary>
        public static void GetUIPrefab(string path, Action<GameObject> callback)
        {
            LoadInstance<GameObject>(path, callback);
        }

        /// <summary>
        /// Loads the asset and passes a copy of it (the asset itself is kept as the template);
        /// null when it can not be loaded.
        /// </summary>
        public static void LoadInstance<T>(string path, Action<T> callback)
            where T : UnityEngine.Object
        {
            AssetLoader.Load<T>(path, (T asset) =>
            {
                T instance = asset != null ? UnityEngine.Object.Instantiate(asset) : null;
                if (callback != null)
                {
                    callback(instance);
                }
            });
        }
    }
}
