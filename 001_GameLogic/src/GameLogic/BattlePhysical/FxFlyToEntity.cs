/*
 * Flies an effect object from StartPos to AimEntity in a short hop, then hides it and plays a
 * second effect attached to the target. Flight starts one second after the first enable and lasts
 * half a second. Each frame it tracks the target's current position.
 */
using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic.BattlePhysical
{
    public class FxFlyToEntity : MonoBehaviour
    {
        public Vector3 StartPos = new Vector3(0, 0, 0);
        public EntityBase AimEntity;
        private readonly float vV = 2.0f;
        private readonly float g = 3.0f;
        private readonly float time = 0.5f;
        private readonly float flyDelay = 1.0f;

        private bool isFlying;
        private float startTime;
        private bool isInitialized;

        
        void OnEnable()
        {
            // isInitialized keeps later re-enables from scheduling the flight again.
            if (!isInitialized)
                Init();
        }

        void Init()
        {
            isInitialized = true;
            // flyDelay is 1, so the timer path runs and startFly comes 1000 ms later. Until then
            // the object stays where it was placed.
            if (flyDelay == 0)
                startFly();
            else
                GameWorld.Instance.GetTimerManager().AddTimer((uint)(flyDelay * 1000), this.startFly);
        }

        void Update()
        {
            if (!isFlying) return;
            if (!AimEntity) return;
            if (!AimEntity.Transform) return;
            
            float localTime = Time.time - startTime;
            float per = localTime / time;

            // Lerp clamps per to 1, so the base position ends on the target even if a frame
            // overshoots.
            Vector3 pos = Vector3.Lerp(StartPos, AimEntity.Transform.position, per);
            // Vertical hop added on top. At 0.25 s it is 2·0.25 − 1.5·0.0625 ≈ 0.41; at 0.5 s it
            // is 0.625.
            float y = vV * localTime - 0.5f * g * localTime * localTime;
            pos.y += y;
            this.transform.position = pos;
            if (per > 1)
            {
                isFlying = false;
                // Deactivating stops Update. In GenerateExpFlyTo, a separate timer destroys the
                // object later.
                this.gameObject.SetActive(false);
                playFlyEndFx();
            }

        }

        private void startFly()
        {
            isFlying = true;
            this.startTime = Time.time;
        }

        private void playFlyEndFx()
        {
            FXData fx = GameData<FXData>.GetData(9002);
            if (fx == null) return;
            string prefab = fx.resourcePath;

            SubAssetLoader.GetFx(
               prefab,
               delegate(GameObject go)
               {
                   go.SetActive(false);
                   go.transform.SetParent(AimEntity.Transform);
                   // The effect rides 1.2 units above the target's origin and is destroyed after
                   // its FX duration in seconds.
                   go.transform.localPosition = new Vector3(0f, 1.2f, 0.0f);

                   GameWorld.Instance.GetTimerManager().AddTimer((uint)(fx.duration * 1000), delegate() { GameObject.Destroy(go); });
                   
                   go.SetActive(true);
               });
        }
    }
}
