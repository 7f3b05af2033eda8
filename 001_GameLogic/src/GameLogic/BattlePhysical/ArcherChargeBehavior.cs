/*
 * Shows and sizes the archer's charge arrow effect while a charge is held. Init loads the effect
 * from the pool, attaches it to the owner and reads the length and width limits from data.
 * StartCharge records the start time and shows the arrow, Charging grows it each frame, and
 * EndCharge hides it and clears the timestamp. Release returns the effect to the pool.
 */
using UnityEngine;
using Mango.GameData;
using Mango;

namespace GameLogic.BattlePhysical {
    public class ArcherChargeBehavior : ChargeBehaviorBase {
        private GameObject chargeFxGo = null;
        private CustomQuadMeshTool chargeFxTool = null;

        /// <summary>
        /// Zero means no charge is running, and Charging relies on this to do nothing between
        /// charges.
        /// </summary>
        float ChargeTimeStamp;

        float maxLength;
        float minLength;
        float maxWidth;
        float minWidth;

        float time;


        public ArcherChargeBehavior() {
        }

        public override void Init(EntityPlayer entity) {
            base.Init(entity);

            int cid = GameData<SkillData>.GetData(ArcherBUI.SKILLID_RELEASE_SUCC).chargeID;
            chargeData = GameData<SkillChargeData>.GetData(cid);

            // Until this callback supplies the effect, chargeFxGo stays null, and StartCharge and
            // DoShowChargeFx return early.
            PoolBase<SfxPool>.Instance.GetFx("ChargeArrow.prefab", (go) => {
                if (go) {
                    go.transform.SetParent(owner.Transform);
                    go.transform.forward = owner.Transform.forward;
                    go.transform.localPosition = Vector3.zero;

                    chargeFxGo = go;
                    chargeFxGo.SetActive(false);

                    chargeFxGo.transform.localEulerAngles = new Vector3(90f, 270f, 0);
                    chargeFxTool = chargeFxGo.AddComponent<CustomQuadMeshTool>();
                    chargeFxTool.Init();
                }
            });

            // Ranges are divided by 100 and the full time is converted from milliseconds to
            // seconds; for example rangeMax 500 gives 5 and max 1000 gives 1 s.
            maxLength = chargeData.rangeMax / 100f;
            minLength = chargeData.rangeMin / 100f;
            time = chargeData.max * 0.001f;

            ModelData maxModelData = GameData<ModelData>.GetData(10002);
            ModelData minModelData = GameData<ModelData>.GetData(10004);
            maxWidth = maxModelData.wide / 0.1f;
            minWidth = minModelData.wide / 0.1f;
        }
		
		public override void StartCharge() {
            if (!chargeFxGo) {
                return;
            }

            ChargeTimeStamp = Time.time;
            DoShowChargeFx(true);
		}

        public override void Charging() {
            if (ChargeTimeStamp != 0) {
                // Mathf.Lerp clamps its factor to the range 0 to 1, so the arrow grows from min to
                // max over time and then stays at max. With min 1, max 5 and time 2 s, one second
                // of charge gives length 3.
                float forwardLength = Mathf.Lerp(minLength, maxLength, (Time.time - ChargeTimeStamp) / time);
                float width = Mathf.Lerp(minWidth, maxWidth, (Time.time - ChargeTimeStamp) / time);

                chargeFxTool.SetSize(forwardLength, width);
            }
        }

		public override void EndCharge() {
            ChargeTimeStamp = 0f;

            DoShowChargeFx(false);
		}

        protected override void Release() {
            base.Release();

            if (chargeFxGo) {
                PoolBase<SfxPool>.Instance.RecycleFx("ChargeArrow.prefab", chargeFxGo);
            }

            chargeFxGo = null;
            chargeFxTool = null;
        }

        private void DoShowChargeFx(bool isShow) {
            if (!chargeFxGo) {
                return;
            }

            chargeFxGo.SetActive(isShow);

            // The avatar's shadow is hidden while the arrow shows and restored when it hides.
            if (owner is EntityAvatar) {
                (owner as EntityAvatar).ShowShadow(!isShow);
            }
        }
    }
}
