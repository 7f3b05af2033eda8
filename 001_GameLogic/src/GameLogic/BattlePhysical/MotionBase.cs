/*
 * Shared endpoints and end-effect handling for the projectile motions. When the object is
 * destroyed and endFxId names an FX with a resource path, that effect plays where the object was
 * and removes itself after its duration.
 */
using UnityEngine;
using Mango;
using Mango.GameData;

namespace GameLogic.BattlePhysical
{
    public class MotionBase : MonoBehaviour
    {
        public Transform cachedTransform;
        public Vector3 fromPos;
        public Vector3 toPos;
        public int endFxId; // 为0 表示不需要释放特效

        protected virtual void OnDestroy()
        {
            if (endFxId == 0) return;
            FXData fx = GameData<FXData>.GetData(endFxId);
            if (fx == null) return;

            string prefab = fx.resourcePath;
            if (string.IsNullOrEmpty(prefab)) return;

            float duration = fx.duration;
            // The position is captured now because the load callback may run after this object is
            // gone.
            Vector3 curPos = cachedTransform.position;
            
            SubAssetLoader.GetFx(
               prefab,
               delegate(GameObject go)
               {
                   go.SetActive(false);
                   go.transform.position = curPos;

                   GameWorld.Instance.GetTimerManager().AddTimer((uint)(duration * 1000), delegate()
                   {
                       GameObject.Destroy(go);
                   });

                   go.SetActive(true);
               });
            cachedTransform = null;
        } 
    }
}
