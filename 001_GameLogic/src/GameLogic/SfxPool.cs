/*
 * Pools effect GameObjects per prefab name. SfxPool maps each name to an SfxPoolObject, and GetFx
 * and RecycleFx pass requests through to it, or straight to the loader and Destroy when pooling is
 * off. An SfxPoolObject serves a request in this order: reuse a free instance, clone an instance
 * already in use, or start a single asset load and queue callers until it arrives. Returned
 * objects have their scripts reset, are deactivated and are parented under fxPoolRoot. For that
 * reason Initialize must run before loads finish or objects come back.
 */
using UnityEngine;
using Mango;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;
using System.Reflection;

namespace GameLogic
{
    
    public class SfxPool : PoolBase<SfxPool>
    {
        /// <summary>
        /// Holds all instances of one prefab; every id it tracks is a GameObject instance id.
        /// </summary>
        public class SfxPoolObject
        {
            public readonly string prefabName;
            /// <summary>
            /// Fixed when the entry is created; a whitelisted entry keeps its objects through
            /// Clean.
            /// </summary>
            public readonly bool isInWhitelist;
            public bool isLoading { get; private set; }

            /// <summary>
            /// Taken from the first loaded instance and reapplied to every object handed out,
            /// because objects are parented and unparented across the pool.
            /// </summary>
            private Vector3 originalLocalScale;
            /// <summary>
            /// Callers waiting while the prefab is still loading.
            /// </summary>
            private readonly Queue<Action<GameObject>> cachedCallback;
            private readonly Dictionary<int, GameObject> occupiedObjects;
            private readonly Dictionary<int, GameObject> freeObjects;
            /// <summary>
            /// Free ids are handed out last-in first-out.
            /// </summary>
            private readonly Stack<int> freeGuidStack;

            public SfxPoolObject(string fxResPath, bool whitelistVIP = false)
            {
                isInWhitelist = whitelistVIP;
                prefabName = fxResPath;
                freeObjects = new Dictionary<int, GameObject>();
                occupiedObjects = new Dictionary<int, GameObject>();
                freeGuidStack = new Stack<int>();
                cachedCallback = new Queue<Action<GameObject>>();
            }

            /// <summary>
            /// Hands an object to cb. If one is free or can be cloned, cb runs synchronously before
            /// HandleOne returns; otherwise cb runs later, when the load completes.
            /// </summary>
            public void HandleOne(Action<GameObject> cb)
            {
                if (cb == null)
                {
                    return;
                }
                // A popped id with no live object is dropped with a log message, and the search
                // falls through to cloning.
                if (freeGuidStack.Count > 0)
                {
                    var freeGuid = freeGuidStack.Pop();
                    GameObject go = null;
                    if (freeObjects.ContainsKey(freeGuid))
                    {
                        go = freeObjects[freeGuid];
                        freeObjects.Remove(freeGuid);

                        if (go)
                        {
                            occupiedObjects.Add(freeGuid, go);
                            ClearTransform(go);
                            go.SetActive(true);
                            cb(go);
                            return;
                        }
                        else
                        {
                            LoggerHelper.Warning("got invalid gameobject in freeObjects, prefab=" + prefabName, false);
                        }
                    }
                    else
                    {
                        LoggerHelper.Error("got invalid guid in freeGuidStack, prefab=" + prefabName, false);
                    }
                }

                // Clones whichever in-use instance the dictionary yields first. Instantiate copies
                // that object as it currently is, and ClearTransform resets only the transform. A
                // destroyed source is removed and the request falls through to loading.
                if (occupiedObjects.Count > 0)
                {
                    var instanceId = occupiedObjects.Keys.FirstOrDefault();
                    var storedGo = occupiedObjects[instanceId];
                    if (storedGo)
                    {
                        var newInstance = GameObject.Instantiate(storedGo);
                        var newId = newInstance.GetInstanceID();
                        occupiedObjects.Add(newId, newInstance);
                        ClearTransform(newInstance);
                        newInstance.SetActive(true);
                        cb(newInstance);
                        return;
                    }
                    else
                    {
                        LoggerHelper.Warning("got invalid gameobject in occupiedObjects, prefab=" + prefabName, false);
                        occupiedObjects.Remove(instanceId);
                    }
                }

                // Only one load per prefab is started; later requests wait in the queue.
                if (isLoading)
                {
                    cachedCallback.Enqueue(cb);
                    return;
                }
                else
                {
                    isLoading = true;
                    cachedCallback.Enqueue(cb);
                    SubAssetLoader.GetFx(prefabName, CreateOne);
                }
            }

            void ClearTransform(GameObject newObj)
            {
                // Detaches from any parent and restores scale, position and rotation before the
                // caller sees the object.
                newObj.transform.SetParent(null);
                newObj.transform.localScale = originalLocalScale;
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localEulerAngles = Vector3.zero;
            }

            /// <summary>
            /// Runs when the loader delivers the prefab instance. The instance becomes the first
            /// free object, and then the queued callers are replayed.
            /// </summary>
            void CreateOne(GameObject go)
            {
                if (!go)
                {
                    LoggerHelper.Error("error when get resource, prefab=" + prefabName, false);
                    return;
                }
                // A delivery with no load pending is destroyed rather than pooled.
                if (!isLoading)
                {
                    LoggerHelper.Error("create one when isLoading is false, prefab=" + prefabName, false);
                    GameObject.Destroy(go);
                    return;
                }

                isLoading = false;
                originalLocalScale = go.transform.localScale;
                var id = go.GetInstanceID();
                go.SetActive(false);
                go.transform.SetParent(Instance.fxPoolRoot.transform, false);
                freeObjects.Add(id, go);
                freeGuidStack.Push(id);

                // Example: three requests arrive before the load finishes. Replay gives the first
                // one the loaded object A. The second finds nothing free and clones A into B, and
                // the third clones an in-use object into C.
                if (!cachedCallback.IsNullOrEmpty())
                {
                    foreach (var item in cachedCallback)
                    {
                        HandleOne(item);
                    }

                    cachedCallback.Clear();
                }
            }

            /// <summary>
            /// Takes back an object after use. It does nothing if the object is destroyed or the
            /// pool root is gone.
            /// </summary>
            public void ReturnOne(GameObject go)
            {
                if (!go || !Instance.fxPoolRoot)
                {
                    return;
                }

                // Scripts are reset before any bookkeeping, so this happens even on a duplicate
                // return.
                ResetScript(go);
                var id = go.GetInstanceID();
                if (occupiedObjects.ContainsKey(id))
                {
                    occupiedObjects.Remove(id);
                }
                else
                {
                    // An object this pool never handed out is still accepted below and becomes
                    // free.
                    LoggerHelper.Warning("从未缓存过的东西, 何来return? go=" + go.name + ", guid=" + id, false);
                }

                // A second return of the same object is only reparked; it is not pushed onto the
                // free stack twice.
                if (freeObjects.ContainsKey(id))
                {
                    go.SetActive(false);
                    go.transform.SetParent(Instance.fxPoolRoot.transform, false);
                    LoggerHelper.Error("已经标记为free了!, go=" + go.name + ", guid=" + id, false);
                    return;
                }

                go.SetActive(false);
                go.transform.SetParent(Instance.fxPoolRoot.transform, false);
                freeObjects.Add(id, go);
                freeGuidStack.Push(id);
            }

            /// <summary>
            /// Every MonoBehaviour in the object's children, including inactive ones, from this
            /// game assembly must implement IPoolScriptable to be reset. Components from other
            /// assemblies are skipped, and a missing implementation only logs an error.
            /// </summary>
            void ResetScript(GameObject go)
            {
                var monoBehaviours = go.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (var mono in monoBehaviours)
                {
                    var type = mono.GetType();
                    if (type.Assembly != thisAssembly)
                    {
                        // filter system or external library scripts
                        continue;
                    }

                    var scriptable = mono as IPoolScriptable;
                    if (scriptable != null)
                    {
                        scriptable.Reset();
                    }
                    else
                    {
                        LoggerHelper.Error("go=" + go.name + "上挂的" + type.Name + "脚本需要实现IPoolScriptable!", false);
                    }
                }
            }

            /// <summary>
            /// Drops waiting callers and destroys both free and in-use objects. isLoading is left
            /// as it is, so a load already in flight still lands in the pool.
            /// </summary>
            public void DestroyAll()
            {
                cachedCallback.Clear();
                foreach (var free in freeObjects)
                {
                    UnityEngine.Object.Destroy(free.Value);
                }
                freeObjects.Clear();
                freeGuidStack.Clear();

                foreach (var occupied in occupiedObjects)
                {
                    var go = occupied.Value;
                    if (go)
                    {
                        UnityEngine.Object.Destroy(go);
                    }
                }
                occupiedObjects.Clear();
            }

            /// <summary>
            /// Whitelisted prefabs only lose their waiting callers; all others are destroyed
            /// completely.
            /// </summary>
            public void Clean()
            {
                cachedCallback.Clear();
                if (isInWhitelist)
                {
                    return;
                }
                DestroyAll();
            }
        }

        public GameObject fxPoolRoot;
        /// <summary>
        /// When false, GetFx loads directly and RecycleFx destroys, bypassing every pool entry.
        /// </summary>
        public static bool enablePool = true;
        /// <summary>
        /// Read only when an entry is first created, so a name must be added before its first
        /// request to take effect.
        /// </summary>
        public static HashSet<string> whiteList = new HashSet<string>();
        private readonly Dictionary<string, SfxPoolObject> cachedDictionary = new Dictionary<string, SfxPoolObject>();
        /// <summary>
        /// Set by the SfxPool constructor; ResetScript compares components against it.
        /// </summary>
        public static Assembly thisAssembly;

        public SfxPool()
            : base()
        {
            thisAssembly = this.GetType().Assembly;
        }

        /// <summary>
        /// The callback receives the object, possibly after an asynchronous load.
        /// </summary>
        public void GetFx(string prefabName, Action<GameObject> go)
        {
            if (enablePool)
            {
                GetFxFromPool(prefabName, go);
            }
            else
            {
                SubAssetLoader.GetFx(prefabName, go);
            }
        }

        /// <summary>
        /// The prefab name must match the one used in GetFx, or the object lands in a different
        /// entry.
        /// </summary>
        public void RecycleFx(string prefabName, GameObject go)
        {
            if (enablePool)
            {
                SfxPoolObject poolObj = GetPoolObject(prefabName);
                poolObj.ReturnOne(go);
            }
            else
            {
                GameObject.Destroy(go);
            }
        }



        public override void Initialize()
        {
            base.Initialize();
            // Created once per Initialize and nested under the PoolManager root when that exists.
            fxPoolRoot = new GameObject("SfxPoolRoot");
            if (Singleton<PoolManager>.Instance.poolRoot)
            {
                fxPoolRoot.transform.SetParent(Singleton<PoolManager>.Instance.poolRoot.transform);
            }
        }

        /// <summary>
        /// Entries stay in the dictionary, so whitelisted prefabs keep their free objects for
        /// reuse.
        /// </summary>
        public override void Destroy()
        {
            foreach (var item in cachedDictionary)
            {
                item.Value.Clean();
            }
        }

        /// <summary>
        /// Unlike Destroy, this also forgets every entry, so later requests start new ones and
        /// reload.
        /// </summary>
        public override void DestroyAll()
        {
            foreach (var item in cachedDictionary)
            {
                item.Value.DestroyAll();
            }
            cachedDictionary.Clear();
            base.DestroyAll();
        }

        void GetFxFromPool(string prefabName, Action<GameObject> cb)
        {
            SfxPoolObject poolObj = GetPoolObject(prefabName);
            poolObj.HandleOne(cb);
        }

        /// <summary>
        /// Creates an entry on first use of a name, reading the whitelist at that moment.
        /// </summary>
        SfxPoolObject GetPoolObject(string prefabName)
        {
            SfxPoolObject poolObj = null;
            if (!cachedDictionary.ContainsKey(prefabName))
            {
                poolObj = new SfxPoolObject(prefabName, whiteList.Contains(prefabName));
                cachedDictionary.Add(prefabName, poolObj);
            }
            else
            {
                poolObj = cachedDictionary[prefabName];
            }
            return poolObj;
        }
    }
}
