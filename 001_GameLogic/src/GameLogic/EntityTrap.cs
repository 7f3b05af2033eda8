/*
 * Implements a trap. Entering the world starts loading its single dress model and gives it a
 * BattleManagerBase. The load callback records modelData and, only if the pre-check accepts the
 * object, sets up the transform, adds components, places it, checks the battle manager, shows it
 * and applies a dead state. Leaving the world releases its billboard first.
 */
using GameLogic.BattleManagement;
using Mango;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// A trap: a model that does not move, takes and deals hits.
    /// </summary>
    public class EntityTrap : EntityFightable
    {
        private const string TRAP_NAME = "Trap";

        public EntityTrap()
        {
            entityType = EntityType.Trap;
            entityDefType = TRAP_NAME;
        }

        public override void CreateModel()
        {
            EntitySingleModel.Load(this, CreateModelCallback);
        }

        private void CreateModelCallback(GameObject go)
        {
            modelData = EntitySingleModel.GetModelData(this);
            if (CheckBeforeCreateModelCallback(go))
            {
                SetupTransform(go);
                SetupComponents();
                UpdatePosition();
                UpdateAfterModelLoaded();
                CheckBattleManager();
                ShowModel();
                CheckDeadWhenCreateModel();
            }
        }

        protected override void SetupTransform(GameObject go)
        {
            base.SetupTransform(go);
            // The tag replaces whatever the base set, marking the object as a trap.
            Transform.tag = TRAP_NAME;
        }

        /// <summary>
        /// A trap has an actor and effects but no motor.
        /// </summary>
        protected override void SetupComponents()
        {
            ActorBase<EntityTrap> act = GameObject.AddComponent<ActorBase<EntityTrap>>();
            act.theEntity = this;
            actor = act;
            // No motor is added, so motor stays as the base leaves it.
            sfxHandler = GameObject.AddComponent<SfxHandler>();
        }

        public override void OnEnterWorld()
        {
            base.OnEnterWorld();
            CreateModel();
            battleManager = new BattleManagerBase(this);
        }

        public override void OnLeaveWorld()
        {
            Singleton<BillBoardSystem>.Instance.ReleaseBillboard(eid);
            base.OnLeaveWorld();
        }
    }
}
