/*
 * Implements a non-player character. Entering the world starts loading its single dress model.
 * When the model arrives, the callback records modelData and, only if the pre-check accepts the
 * object, sets up the transform, adds an actor, effect handler and NPC motor, places it, finishes
 * post-load setup and shows it. Its name falls back to the NPCData row. Leaving the world frees
 * its billboard before the base cleanup.
 */
using Mango;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// A non-player character: its NPCData row, its model and a billboard with its name.
    /// </summary>
    public class EntityNPC : EntityFightable
    {
        private const string NPC_NAME = "NPC";

        public EntityNPC()
        {
            entityType = EntityType.NPC;
            entityDefType = NPC_NAME;
        }

        /// <summary>
        /// The NPCData row of the NPC's configId, or null.
        /// </summary>
        public LuaGameDataItem npcData
        {
            get { return LuaGameDataControler.Instance.GetDataItem("NPCData", (int)configId); }
        }

        /// <summary>
        /// The name set by the server, else the NPCData name.
        /// </summary>
        public override string nickName
        {
            get
            {
                string name = base.nickName;
                // An empty name or the placeholder "unset" counts as no name. Each read of npcData
                // looks the row up again, so a missing row keeps the server's value.
                if ((string.IsNullOrEmpty(name) || name == "unset") && npcData != null)
                {
                    return npcData.GetValue<string>("name");
                }
                return name;
            }
            set { base.nickName = value; }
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
                ShowModel();
            }
        }

        protected override void SetupComponents()
        {
            ActorBase<EntityNPC> act = GameObject.AddComponent<ActorBase<EntityNPC>>();
            act.theEntity = this;
            actor = act;
            sfxHandler = GameObject.AddComponent<SfxHandler>();
            motor = GameObject.AddComponent<MotorNPC>();
        }

        public override void OnEnterWorld()
        {
            base.OnEnterWorld();
            CreateModel();
        }

        public override void OnLeaveWorld()
        {
            // The billboard is keyed by eid, so it is released while the base has not yet torn the
            // entity down.
            Singleton<BillBoardSystem>.Instance.ReleaseBillboard(eid);
            base.OnLeaveWorld();
        }
    }
}
