/*
 * Makes a monster entity: it loads and combines its skin, builds the model with monster actor,
 * effect and motor components, faces the player's transform and applies any death state already
 * received. Grass visibility hides or shows the effect, skeleton and body nodes along with the
 * billboard, and on leaving the world the billboard is released and the actor's action change
 * handler cleared.
 */
using GameLogic.BattleManagement;
using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
    public class EntityMonster : EntityFightable
    {
        private const string MONSTER_NAME = "Monster";

        protected Transform bipMaster;
        protected Transform bodyTransform;

        /// <summary>
        /// Sets the type and definition name that base logic uses to identify monsters.
        /// </summary>
        public EntityMonster()
        {
            entityType = EntityType.Monster;
            entityDefType = MONSTER_NAME;
        }

        public MonsterData monsterData { get; protected set; }

        public override string nickName
        {
            get { return string.IsNullOrEmpty(base.nickName) ? MONSTER_NAME : base.nickName; }
            set { base.nickName = value; }
        }

        /// <summary>
        /// 创建模型
        /// </summary>
        public override void CreateModel()
        {
            LoadAndCombineSkin(CreateModelCallback);
        }

        /// <summary>
        /// 创建模型回调
        /// </summary>
        private void CreateModelCallback(GameObject go)
        {
            // Model data is looked up from dressModel before the check, so later setup can use it.
            modelData = GameData<ModelData>.GetData(dressModel);
            // Setup is skipped when the pre-check rejects the loaded object.
            if (CheckBeforeCreateModelCallback(go))
            {
                SetupTransform(go);
                SetupComponents();

                //刷新坐标&朝向
                UpdatePosition();
                // Turns to face the player's position horizontally; the monster's own y keeps it
                // upright.
                if (GameWorld.Instance.theTransform)
                {
                    Vector3 position = GameWorld.Instance.theTransform.position;
                    Transform.LookAt(new Vector3(position.x, Transform.position.y, position.z));
                }

                // Position and facing are set before the model is shown.
                UpdateAfterModelLoaded();
                ShowModel();
                // Runs last, so a monster that died before its model loaded shows the dead motion
                // at once.
                CheckDeadWhenCreateModel();
            }
        }

        protected override void SetupTransform(GameObject go)
        {
            base.SetupTransform(go);
            // Either node may be missing; SetModelActive checks each one before using it.
            bipMaster = Transform.FindChild("bip_master");
            bodyTransform = Transform.FindChild("body");

            // Puts the monster on layer 26 and tags it, as other code may look it up by that layer
            // or tag.
            GameObject.layer = 26;
            Transform.tag = MONSTER_NAME;
        }

        protected override void SetupAnimator()
        {
            base.SetupAnimator();
            SetActionImmediate("Base Layer.ready");
        }

        protected override void SetupComponents()
        {
            // The actor is linked back to this entity before it is stored.
            var actorMonster = GameObject.AddComponent<ActorMonster>();
            actorMonster.theEntity = this;
            actor = actorMonster;

            sfxHandler = GameObject.AddComponent<SfxHandler>();
            motor = GameObject.AddComponent<MotorMonster>();
        }

        public override void SetModelActive(bool isActive)
        {
            // 特效节点
            if (FxRoot)
                FxRoot.gameObject.SetActive(isActive);

            // 模型节点
            if (bipMaster)
                bipMaster.gameObject.SetActive(isActive);
            if (bodyTransform)
                bodyTransform.gameObject.SetActive(isActive);
        }

        // 根据草地状态控制模型显示
        protected override void SetModelVisibleByGrass()
        {
            // Hides the nodes instead of the root GameObject, so the entity keeps working while it
            // is invisible.
            SetModelActive(VisibleInGrass);

            //名称和血条跟随草地改变
            Singleton<BillBoardSystem>.Instance.ShowOrHideBillBoardPanel(eid, VisibleInGrass);

            // 玩家自己的草丛特效
            if (factionID == GameWorld.Instance.thePlayer.factionID && battleManager != null)
            {
                // For the player's faction the battle manager's grass effect follows whether this
                // monster is in grass.
                this.battleManager.ShowGrassEffect(!Grass.IsNullOrEmpty());
            }
        }

        public override void OnEnterWorld()
        {
            base.OnEnterWorld();
            // The model loads asynchronously, so battleManager is created before the load callback
            // normally runs.
            CreateModel();
            battleManager = new MonsterBattleManager(this);
        }

        public override void OnLeaveWorld()
        {
            // The billboard is released before base cleanup removes the grass listener.
            Singleton<BillBoardSystem>.Instance.ReleaseBillboard(eid);

            if (actor)
                actor.ActChangeHandle = null;

            base.OnLeaveWorld();
        }
    }
}
