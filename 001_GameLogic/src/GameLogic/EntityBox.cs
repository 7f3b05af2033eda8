/*
 * Entity for a box placed in the world. Entering the world starts the model load and creates a
 * BoxBattleManager. CreateModel follows the chain from configId to BoxData, to ModelData, to a
 * prefab name, and stops with a logged error at the first missing link. The load callback builds
 * the GameObject, attaches components, places the box and turns it horizontally toward the world
 * transform. It then hides root motion, shows a billboard and plays the birth effect. Leaving the
 * world detaches the actor handler and releases the billboard before the base teardown.
 */
using Mango;
using Mango.GameData;
using UnityEngine;
using GameLogic.BattleManagement;

namespace GameLogic
{
    public class EntityBox : EntityFightable
    {
        /// <summary>
        /// Filled by CreateModel; null before that call or when the config row is missing.
        /// </summary>
        public BoxData boxData
        {
            protected set;
            get;
        }

        public EntityBox()
            : base()
        {
            entityType = EntityType.Box;
            entityDefType = "Box";
        }

        /// <summary>
        /// The battle manager is created right after the load request, so it can exist before the
        /// model callback has run.
        /// </summary>
        public override void OnEnterWorld()
        {
            base.OnEnterWorld();

            CreateModel();

            battleManager = new BoxBattleManager(this);
        }

        /// <summary>
        /// The actor handler is cleared and the billboard is released by eid before the base class
        /// tears the entity down.
        /// </summary>
        public override void OnLeaveWorld()
        {
            if (actor != null)
            {
                actor.ActChangeHandle = null;
            }
            BillBoardSystem billBoardSystem = Singleton<BillBoardSystem>.Instance;
            billBoardSystem.ReleaseBillboard(eid);
            base.OnLeaveWorld();
        }

        /// <summary>
        /// Each failed lookup logs an error and returns, so no load is started and the entity stays
        /// without a GameObject.
        /// </summary>
        public override void CreateModel()
        {
            boxData = BoxData.GetData(configId);
            if (boxData == null)
            {
                LoggerHelper.Error("BoxData not exist, id=" + configId, true);
                return;
            }

            modelData = ModelData.GetData(boxData.model);
            if (modelData == null)
            {
                LoggerHelper.Error("box modelData not exist, id=" + configId, true);
                return;
            }

            if (string.IsNullOrEmpty(modelData.prefabName))
            {
                LoggerHelper.Error("prefabName of modelData is empty, id=" + modelData.id, true);
                return;
            }

            // A second call after the model exists logs an error instead of loading a duplicate.
            if (GameObject != null)
            {
                LoggerHelper.Error("already exists, eid=" + eid, true);
                return;
            }

            SubAssetLoader.GetAvatarInstance(modelData.prefabName, CreateModelCallback, SubAssetLoader.MeshQualityFlag.MID);
        }

        void CreateModelCallback(GameObject go)
        {
            // Only a model that passes the base check is set up; otherwise nothing below runs.
            if (CheckBeforeCreateModelCallback(go))
            {
                SetupTransform(go);
                SetupComponents();

                UpdatePosition();

                // The target keeps its x and z but takes the box's own y. For example, with the
                // box at y 0 and the target at (10, 5, 3), it looks at (10, 0, 3), so it turns
                // only around the vertical axis.
                if (GameWorld.Instance.theTransform)
                {
                    Vector3 target = GameWorld.Instance.theTransform.position;
                    Transform.LookAt(new Vector3(target.x, Transform.position.y, target.z));
                }

                UpdateAfterModelLoaded();
            }
        }

        protected override void SetupTransform(GameObject go)
        {
            base.SetupTransform(go);
            // Sets layer 18 and the "Box" tag on the new model.
            GameObject.layer = 18;
            Transform.tag = "Box";
        }

        protected override void SetupAnimator()
        {
            base.SetupAnimator();
            // The animator starts in the idle state right after base setup.
            SetActionImmediate("Base Layer.idle");
        }

        protected override void SetupComponents()
        {
            // Links the actor to this entity and this entity to the actor in both directions.
            var actorBox = GameObject.AddComponent<ActorBox>();
            actorBox.theEntity = this;
            this.actor = actorBox;
            sfxHandler = GameObject.AddComponent<SfxHandler>();
            motor = GameObject.AddComponent<MotorServer>();
        }

        protected override void UpdateAfterModelLoaded()
        {
            // Root motion is turned off so animation does not move the box.
            if (animator) animator.applyRootMotion = false;
            BillBoardSystem billBoardSystem = Singleton<BillBoardSystem>.Instance;
            billBoardSystem.ShowBillboard(this);
            HandleBornFx();
        }
    }
}
