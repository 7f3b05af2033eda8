/*
 * Builds a drop entity from the drop config, then the model config, then the prefab they name.
 * Once the model loads, its state decides visibility: an already picked drop is hidden, and a drop
 * with a host created within the last second is hidden and plays the born flight. Any other drop
 * becomes pickable at once. Each Update of a pickable drop checks the XZ distance to the local
 * player and, within 2 units, sends one pick request to the room and waits. Pickup marks the drop
 * owned and flies it to the given entity.
 */
using Mango;
using Mango.GameData;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic
{
	public class EntityDrop : EntityBase
	{
		public EntityDrop()
			: base()
		{
			entityType = EntityType.Drop;
			entityDefType = "Drop";
		}

		#region 数据成员

		/// <summary>
		/// 掉落物数据
		/// </summary>
		public DropData dropData { get; protected set; }

        public uint hostEID
        {
            get;
            set;
        }

        public uint initTime
        {
            get;
            set;
        }

        /// <summary>
        /// Update sends requests only in init. In pickup it waits for an answer, and in hasOwner it
        /// sends none.
        /// </summary>
        public enum DropState
        {
            born = 0,
            init,
            pickup,
            hasOwner
        }

        private DropState curState;
		
        private float pickUpTime;

		public byte picked { get; set; }

		#endregion 数据成员

		#region 方法

        public override void OnEnterWorld()
		{
			base.OnEnterWorld();
            CreateModel();
		}
        public override void OnLeaveWorld()
       {
            if (actor)
			{
				//清理大量存在的代理
				actor.ActChangeHandle = null;
			}
			base.OnLeaveWorld();
			
		}

        public override void CreateModel()
		{
			dropData = GameData<DropData>.GetData(configId);
			if (dropData == null)
			{
				LoggerHelper.Error("dropData not exist, id=" + configId);
				return;
			}

			modelData = GameData<ModelData>.GetData(dropData.model);
			if (modelData == null)
			{
				LoggerHelper.Error("drop modelData not exist, id=" + configId);
				return;
			}

			if (string.IsNullOrEmpty(modelData.prefabName))
			{
				LoggerHelper.Error("prefabName of modelData is empty, id=" + modelData.id);
				return;
			}

			if (GameObject)
			{
				LoggerHelper.Error("already exists, eid=" + eid);
				return;
			}
			SubAssetLoader.GetAvatarInstance(modelData.prefabName, CreateModelCallback, SubAssetLoader.MeshQualityFlag.MID | SubAssetLoader.MeshQualityFlag.LOW);
		}

		private void CreateModelCallback(GameObject go)
		{
			if (CheckBeforeCreateModelCallback(go))
			{
				SetupTransform(go);

				SetupComponents();
				UpdatePosition();
				UpdateAfterModelLoaded();
			}
		}

		protected override void SetupTransform(GameObject go)
		{
			base.SetupTransform(go);

			GameObject.layer = 19; //掉落物层
			Transform.tag = "Drop";
		}

		protected override void SetupAnimator()
		{
			base.SetupAnimator();
			SetActionImmediate("Base Layer.ready");
		}

		protected override void SetupComponents()
		{
			ActorDrop actor = GameObject.AddComponent<ActorDrop>();
			actor.theEntity = this;
			this.actor = actor;
		
			if (this.picked == 1)
			{
				SetModelActive(false);
			}
			else if (this.hostEID != 0)
			{
				// initTime is compared in whole seconds with the clock. A drop at most one second
				// old, for example init 100 at clock 101, plays the born flight; older ones are
				// pickable at once.
				if (Mathf.Abs(MangoTime.Instance.GetSecond() - this.initTime) <= 1)
				{
					SetModelActive(false);
					actor.BornFly();
				}
				else
				{
					SetStateInit();
				}
			}
			else
			{
				SetStateInit();
			}
		}

		protected override void UpdateAfterModelLoaded()
		{
			HandleBornFx();
		}

		public override void Update()
		{
            base.Update();

            if (this.picked == 1) { return; } // w阶段已经销掉了

            // If a request gets no answer for more than 2 seconds, the drop falls back to init so
            // the next Update can send it again.
            if (this.curState == DropState.pickup && UnityEngine.Time.time - this.pickUpTime > 2)
            {
                this.SetStateInit();
            }

            if (this.curState != DropState.init) { return; }

            // 没有小球飘向与源角色时  发送拾取请求到服务端
            EntityAvatar player = GameWorld.Instance.thePlayer;
            if (player.IsDead) { return; }//死亡时不做拾取发送
            float sqrMag = Utils.XZSqrMagnitude(this.Transform, GameWorld.Instance.theTransform);
            // Squared distance is compared with 2 squared, which is 4, so the drop is picked
            // within 2 units on the XZ plane.
            if (sqrMag < Utils.Square(2))
            {
                this.curState = DropState.pickup;
                this.pickUpTime = UnityEngine.Time.time;
                LuaTable dropLuaTable = new LuaTable();
                Dictionary<string, uint> wrapDropInfo = new Dictionary<string, uint>();
                wrapDropInfo.Add("dropEID", this.eid);
                Utils.PackLuaTable(wrapDropInfo, out dropLuaTable);
                LoggerHelper.Debug("经验球请求[阿杰]--eid: " + this.eid + ", owner: " + player.eid);
                // The request carries only the drop eid, packed as a Lua table under dropEID.
                player.RpcCall("RoomReq", (int)PVERoom.FunctionID.RoomReq_PlayerPickDrop, dropLuaTable);
            }
        }
        #region 控制小球动画

		public void SetStateInit()
		{
			this.curState = DropState.init;
        }

        public void Pickup(EntityBase player)
        {
            // Moving to hasOwner ends the pick requests from Update.
            this.curState = DropState.hasOwner;
            if (this.actor)
            {
                (this.actor as ActorDrop).FlyTo(player);
            }
        }

        #endregion


		#endregion 方法
	}
}
