/*
 * Keeps one pool per type name. Each time the old scene unloads, it calls Destroy on every pool,
 * and on Release it calls DestroyAll. Init must run before any pool is constructed, because
 * Register writes into the dictionary that Init creates.
 */
using Mango;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameLogic
{
    public class PoolManager : Singleton<PoolManager>
    {
        private Dictionary<string, IPool> container;
        public GameObject poolRoot;

        public void Init()
        {
            poolRoot = new GameObject("PoolRoot");
            Object.DontDestroyOnLoad(poolRoot);

            container = new Dictionary<string, IPool>();
            // Destroy ignores both uint arguments of the scene event.
            EventDispatcher.AddEventListener<uint, uint>("LogicEvent.SceneEvent.OldSceneUnloded", Destroy);
        }

        public void Release()
        {
            EventDispatcher.RemoveEventListener<uint, uint>("LogicEvent.SceneEvent.OldSceneUnloded", Destroy);
            DestroyAll();
        }

        public void Register(IPool pool)
        {
            var typeName = pool.GetType().Name;
            // For a duplicate type name, the error is logged, the new pool is dropped and the
            // first one stays registered.
            if (container.ContainsKey(typeName))
            {
                LoggerHelper.Error($"pool typeName={typeName} already exists!", true);
                return;
            }

            container.Add(typeName, pool);
        }

        public void UnRegister(IPool pool)
        {
            container.Remove(pool.GetType().Name);
        }

        private void Destroy(uint arg1, uint arg2)
        {
            if (container == null || container.Count == 0)
                return;

            // Copying to a list keeps the loop independent of any change a pool makes to the
            // dictionary.
            List<IPool> list = container.Values.ToList();
            for (var i = 0; i < list.Count; i++)
            {
                var pool = list[i];
                pool.Destroy();
            }
        }

        private void DestroyAll()
        {
            if (container == null || container.Count == 0)
                return;

            // The values are copied first because each pool's DestroyAll calls UnRegister, which
            // removes entries from the dictionary during this loop.
            List<IPool> list = container.Values.ToList();
            for (var i = 0; i < list.Count; i++)
            {
                var pool = list[i];
                pool.DestroyAll();
            }
        }
    }
}
