/*
 * Drives the warrior's charge run: Init reads the run-start skill's charge data, StartCharge
 * stamps the time and moves the owner forward under client control, Charging ramps an extra speed,
 * EndCharge clears it all.
 */
using UnityEngine;
using GameLogic.BattlePhysical;

namespace GameLogic
{
    public class WarriorChargeBehavior : ChargeBehaviorBase
    {
        private float ChargeTimeStamp;
        private float max;
        private float min;
        private float time;

        public override void Init(EntityPlayer entity)
        {
            base.Init(entity);
            var chargeId = Mango.GameData.GameData<Mango.GameData.SkillData>.GetData(WarriorBUI.SKILLID_RUN_START).timingID;
            chargeData = Mango.GameData.GameData<Mango.GameData.SkillChargeData>.GetData(chargeId);
            // Range values are scaled by 0.01, so 150 becomes 1.5.
            max = chargeData.rangeMax * 0.01f;
            min = chargeData.rangeMin * 0.01f;
            // Ramp duration is chargeData.min scaled by 0.001, so 1500 becomes 1.5.
            time = (float) chargeData.min * 0.001f;
        }

        public override void StartCharge()
        {
            ChargeTimeStamp = Time.time;
            owner.motor.moveByClientOther = true;
            owner.motor.SetMoveDirection(owner.Transform.forward, Space.World);
        }

        public override void Charging()
        {
            // Zero means no active charge; EndCharge resets it.
            if (ChargeTimeStamp != 0)
            {
                // Mathf.Lerp clamps the fraction: min 0.5, max 2, time 1 gives 1.25 after 0.5
                // seconds, then 2 from one second on.
                float d = Mathf.Lerp(min, max, (Time.time - ChargeTimeStamp) / time);
                if (d > 0)
                {
                    owner.motor.SetExtraSpeed(d);
                }
            }
        }

        public override void EndCharge()
        {
            ChargeTimeStamp = 0f;
            owner.motor.moveByClientOther = false;
            owner.motor.SetExtraSpeed(0);
        }

        protected override void Release()
        {
            base.Release();
        }
    }
}
