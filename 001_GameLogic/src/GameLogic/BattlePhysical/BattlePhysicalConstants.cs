/*
 * Holds the flight parameters shared by the projectile motions and spawns the effects that use
 * them. Effects load asynchronously through SubAssetLoader.GetFx, so positioning and component
 * setup happen inside the load callback. Timed cleanup goes through the game world's timer
 * manager.
 */
using UnityEngine;
using Mango;
using Mango.GameData;

namespace GameLogic.BattlePhysical
{
    public class BattlePhysicalConstants
    {
        /// <summary>
        /// Peak height of the CurvilinearMotion arc above the start point.
        /// </summary>
        public const float MAX_RELATIVE_HEIGHT = 4.0f;
        /// <summary>
        /// Read from global params on every access and scaled by 0.01. For example, fireball_speed
        /// 800 gives 8 units per second.
        /// </summary>
        public static float HORIZONTAL_SPEED { get { return (float)GlobalParamsData.GetInt("fireball_speed") * 0.01f; } } // 这个作为一个可配置常量
    }

    public class BattlePhysicalUtils
    {
        public static void PlayFireball(Vector3 startPos, Vector3 endPos, int fxId, int endFxId = 0)
        {
            FXData fx = GameData<FXData>.GetData(fxId);
            // Unknown FX ids play nothing.
            if (fx == null) return;
            PlayFireball(startPos, endPos, fx.resourcePath, endFxId);
        }

        public static void PlayFireball(Vector3 startPos, Vector3 endPos, string prefab, int endFx)
        {
            SubAssetLoader.GetFx(
               prefab,
               delegate(GameObject go)
               {
                   go.SetActive(false);

                   go.transform.position = startPos;
                   // CurvilinearMotion2 reads fromPos and toPos in Start and endFxId when
                   // destroyed. They are therefore assigned here, inside the callback, before the
                   // object is shown again.
                   CurvilinearMotion2 curverlinearFab = Utils.AddMissingComponent<CurvilinearMotion2>(go);
                   curverlinearFab.fromPos = startPos;
                   curverlinearFab.toPos = endPos;
                   curverlinearFab.endFxId = endFx;

                   go.SetActive(true); //便于光效的动作顺利加载
               });
        }

        public static void Play911Fx(Vector3 startPos, Vector3 endPos)
        {
            string prefabName = "fx_zhanshi_fanwei_01.prefab";

            SubAssetLoader.GetFx(
               prefabName,
               delegate(GameObject go)
               {
                   go.transform.position = endPos;

                   // The effect lasts as long as a fireball takes to cover the same ground:
                   // horizontal distance divided by HORIZONTAL_SPEED. For example, 12 / 8 gives
                   // 1.5 s.
                   float H = Utils.XZMagnitude(Vector3.zero, endPos - startPos);
                   float vV = BattlePhysicalConstants.HORIZONTAL_SPEED;
                   float moveTime = H / vV;
                   DelayDestroy(prefabName, go, moveTime);
               });
        }

        private static void DelayDestroy(string prefab, GameObject go, float delay)
        {
            // Converts seconds to whole milliseconds for the timer, so 1.5 becomes 1500.
            uint time = (uint)(delay * 1000);
            GameWorld.Instance.GetTimerManager().AddTimer(time, delegate()
            {
                UnityEngine.Object.Destroy(go);
            });
        }

        public static void GenerateExpFlyTo(Vector3 startPos, EntityBase aimEntity)
        {
            FXData fxData = GameData<FXData>.GetData(9006);
            if (fxData == null) return;

            SubAssetLoader.GetFx(
               fxData.resourcePath,
               delegate(GameObject go)
               {
                   go.SetActive(false);

                   go.transform.position = startPos;
                   FxFlyToEntity fxFlyToEntity = Utils.AddMissingComponent<FxFlyToEntity>(go);
                   fxFlyToEntity.StartPos = startPos;
                   fxFlyToEntity.AimEntity = aimEntity;
                   go.SetActive(true);

                   // FxFlyToEntity deactivates the object on arrival. This timer destroys it after
                   // the FX duration, given in seconds.
                   DelayDestroy(fxData.resourcePath, go, fxData.duration);
               }
            );
        }
    }
}
