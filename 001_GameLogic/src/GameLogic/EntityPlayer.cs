using System;
using GameLogic.BattleManagement;
using GameLogic.BattlePhysical;
using Mango;
using Mango.DataStructure;
using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Another player in view: a combined skin (head, hair, dress), the weapon model, a server
    /// motor, and the charge behaviour of its weapon.
    /// </summary>
    public class EntityPlayer : EntityFightable
    {
        /// <summary>
        /// The layer of the players' models (LayerMask.Hero).
        /// </summary>
        public const int PLAYER_LAYER = 30;

        private readonly ChargeBehaviorProxy chargeProxy = new ChargeBehaviorProxy();
        private int chargeWeaponID = -1;

        public EntityPlayer()
        {
            entityType = EntityType.OtherPlayer;
            entityDefType = "Player";
        }

        /// <summary>
        /// The weapon item; a change re-equips the model's weapon.
        /// </summary>
        public override uint weapon
        {
            get
            {
                return _weapon;
            }
            set
            {
                if (_weapon == value)
                {
                    return;
                }
                _weapon = value;
                if (_modelLoaded && actor)
                {
                    actor.Equip();
                }
            }
        }

        /// <summary>
        /// The weapon (WeaponData id) of the weapon item.
        /// </summary>
        public int currentWeaponID
        {
            get { return curWeaponID; }
        }

        /// <summary>
        /// The weapon kind of the weapon item.
        /// </summary>
        public Weapon GetWeapon()
        {
            return (Weapon)(byte)curWeaponID;
        }

        public override void OnEnterWorld()
        {
            base.OnEnterWorld();
            CreateModel();
            battleManager = new BattleManagerBase(this);
        }

        public override void OnLeaveWorld()
        {
            EndCharge();
            Singleton<BillBoardSystem>.Instance.ReleaseBillboard(eid);
            if (actor)
            {
                actor.ActChangeHandle = null;
            }
            base.OnLeaveWorld();
        }

        public override void CreateModel()
        {
            if (_modelLoaded)
            {
                return;
            }
            LoadAndCombineSkin(CreateModelCallback);
        }

        private void CreateModelCallback(GameObject go)
        {
            modelData = GameData<ModelData>.GetData(dressModel);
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
            GameObject.layer = PLAYER_LAYER;
            Transform.tag = "Player";
        }

        protected override void SetupComponents()
        {
            ActorPlayer<EntityPlayer> act = GameObject.AddComponent<ActorPlayer<EntityPlayer>>();
            act.theEntity = this;
            actor = act;
            actor.ActChangeHandle = ActionChange;
            sfxHandler = GameObject.AddComponent<SfxHandler>();
            motor = GameObject.AddComponent<MotorServer>();
        }

        /// <summary>
        /// Called when the skin may have changed: a model whose parts differ from the loaded ones
        /// is rebuilt.
        /// </summary>
        protected virtual void HandleSkinChanged()
        {
            if (!GameObject)
            {
                return;
            }
            if (head != loadedHead || hair != loadedHair || dress != loadedDress)
            {
                ChangeSkin(UpdateAfterModelLoaded);
            }
        }

        /// <summary>
        /// Loads the current skin into a new model that replaces the old one at its place, then calls
        /// done.
        /// </summary>
        protected void ChangeSkin(Action done)
        {
            LoadAndCombineSkin(go =>
            {
                Vector3 pos = Transform ? Transform.position : position;
                Quaternion rot = Transform ? Transform.rotation : Quaternion.identity;
                modelData = GameData<ModelData>.GetData(dressModel);
                if (!CheckBeforeCreateModelCallback(go))
                {
                    return;
                }
                SetupTransform(go);
                SetupComponents();
                Transform.position = pos;
                Transform.rotation = rot;
                CheckBattleManager();
                if (done != null)
                {
                    done();
                }
            });
        }

        public override void Update()
        {
            base.Update();
            chargeProxy.Update();
        }

        #region charge

        /// <summary>
        /// Starts charging the weapon's charge skill.
        /// </summary>
        public void StartCharge()
        {
            StartCharge(null);
        }

        /// <summary>
        /// Starts charging, with the drop point a mage's charge starts from.
        /// </summary>
        public void StartCharge(float3 initDropPos)
        {
            // The behaviour follows the weapon: it is built again after a weapon change.
            if (chargeWeaponID != curWeaponID)
            {
                chargeWeaponID = curWeaponID;
                chargeProxy.InitCharge(this);
            }
            chargeProxy.StartCharge(initDropPos);
        }

        /// <summary>
        /// Ends the charge.
        /// </summary>
        public void EndCharge()
        {
            if (chargeWeaponID >= 0)
            {
                chargeProxy.EndCharge();
            }
        }

        /// <summary>
        /// Where the charged skill will land.
        /// </summary>
        public Vector3 GetChargeDropPos()
        {
            return chargeWeaponID >= 0 ? chargeProxy.GetDropPosition() : Vector3.zero;
        }

        #endregion
    }
}
