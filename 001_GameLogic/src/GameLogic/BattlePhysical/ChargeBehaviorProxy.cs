/*
 * Picks a charge behaviour from the entity's weapon and forwards the start, per-frame update and
 * end calls to it. isCharging is set between StartCharge and EndCharge and gates Update, so
 * Charging runs only during a charge.
 */
using UnityEngine;
using Mango.GameData;
using GameLogic;
using Mango.DataStructure;

namespace GameLogic.BattlePhysical
{
    public class ChargeBehaviorProxy {
        private ChargeBehaviorBase currentBehavior;

        private bool isCharging;

        public ChargeBehaviorProxy() {
        }

        public void InitCharge(EntityPlayer entity) {
            // A weapon id that matches no case leaves currentBehavior as it was, which is null on
            // first use, and later start, end and update calls then return early.
            switch ((Vocation)entity.currentWeaponID) {
                case Vocation.Archer:
                    currentBehavior = new ArcherChargeBehavior();
                    break;
                case Vocation.Warrior:
                    currentBehavior = new WarriorChargeBehavior();
                    break;
                case Vocation.Mage:
                    currentBehavior = new MageChargeBehavior();
                    break;
            }

            if (currentBehavior != null) {
                currentBehavior.Init(entity);
            }
        }

        public void StartCharge(float3 initDropPos = null) {
            if (currentBehavior == null) {
                return;
            }

            // Only the mage behaviour gets the drop-position overload; the others get the
            // parameterless start.
            if (currentBehavior is MageChargeBehavior) {
                currentBehavior.StartCharge(initDropPos);
            }
            else {
                currentBehavior.StartCharge();
            }
            
            isCharging = true;
        }

        public void EndCharge() {
            if (currentBehavior == null) {
                return;
            }

            isCharging = false;
            currentBehavior.EndCharge();
        }

        public void Update() {
            if (!isCharging) {
                return;
            }

            if (currentBehavior != null) {
                currentBehavior.Charging();
            }
        }

        public Vector3 GetDropPosition() {
            return currentBehavior.GetDropPosition();
        }
    }
}
