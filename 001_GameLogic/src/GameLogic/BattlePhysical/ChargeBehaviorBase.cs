/*
 * Supplies do-nothing charge hooks that each weapon's charge behaviour overrides, and tracks the
 * owning entity.
 */
using UnityEngine;
using Mango.GameData;
using Mango.DataStructure;

namespace GameLogic.BattlePhysical
{
    public class ChargeBehaviorBase : IChargeBehavior {

        protected EntityPlayer owner;

        protected SkillChargeData chargeData;

        public ChargeBehaviorBase() {
        }

        public virtual void Init(EntityPlayer entity) {
            // Re-initialising releases the previous owner first, so a subclass frees its effects
            // before taking a new owner.
            if (owner != null) {
                Release();
            }
            owner = entity;
        }

        public virtual void StartCharge() { 
        }

        public virtual void StartCharge(float3 initDropPos) { 
        }

        public virtual void Charging() {
        }

		public virtual void EndCharge() {   
        }

        public virtual Vector3 GetDropPosition() {
            return Vector3.zero;
        }

        protected virtual void Release() {
            owner = null;
        }
    }
}
