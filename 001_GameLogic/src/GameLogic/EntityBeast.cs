/*
 * Builds a monster entity. It looks up the monster config by configId, then the model config that
 * config names, and asks the asset loader for the prefab asynchronously. When the prefab arrives,
 * the callback runs the setup chain in a fixed order: transform and layer, then the ActorBeast,
 * SfxHandler and MotorBeast components, then position, audio, birth effect, billboard and shadow,
 * and finally ShowModel. Entering the world starts this load and attaches a BeastBattleManager.
 * Leaving releases the billboard by eid.
 */
using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
	public class EntityBeast : EntityFightable
	{
		private const string BEAST_NAME = "Beast";	// 怪物默认名字

		public EntityBeast()
			: base()
		{
			entityType = EntityType.Beast;
			entityDefType = BEAST_NAME;
		}

		#region 属性

		/// <summary>
		/// 怪物数据
		/// </summary>
		public BeastData beastData { get; protected set; }

        public override string nickName
        {
            get
            {
				// A null or empty name from the base falls back to the constant, so a monster with
				// no name still shows "Beast".
				if (string.IsNullOrEmpty(base.nickName))
				{
					return BEAST_NAME;
				}
                return base.nickName;
            }
            set
            {
                base.nickName = value;
            }
        }

		#endregion 属性

		#region 方法

		public override void CreateModel()
		{
			beastData = GameData<BeastData>.GetData(configId);
			// A missing monster or model config logs and returns before any load is requested, so
			// no model is created for this entity.
			if (beastData == null)
			{
				LoggerHelper.Error("怪物配置不正常, configId=" + configId + ", eid=" + eid);
				return;
			}
			
			modelData = GameData<ModelData>.GetData(beastData.model);
			if (modelData == null)
			{
				LoggerHelper.Error("模型配置不正常, 模型ID=" + beastData.model + ", 怪物ID=" + configId);
				return;
			}
			SubAssetLoader.GetAvatarInstance(modelData.prefabName, CreateModelCallback, SubAssetLoader.MeshQualityFlag.MID | SubAssetLoader.MeshQualityFlag.LOW);
		}

		private void CreateModelCallback(GameObject go)
		{
			if (CheckBeforeCreateModelCallback(go))
			{
				// The components below are added to GameObject, so the transform setup has to run
				// first.
				SetupTransform(go);

				this.SetupComponents();	//组件设置

				UpdatePosition();	// 位置
				UpdateAfterModelLoaded();

                ShowModel();
            }
		}

		protected override void UpdateAfterModelLoaded()
		{
			SetupAudio();
			HandleBornFx();

			BillBoardSystem.Instance.ShowBillboard(this);

			AddShadow();
		}

		protected override void SetupTransform(GameObject go)
		{
			base.SetupTransform(go);

			GameObject.layer = 27; //怪物层
			Transform.tag = BEAST_NAME;
		}

		protected override void SetupAnimator()
		{
			base.SetupAnimator();
			SetActionImmediate("Base Layer.ready");
		}

		protected override void SetupComponents()
		{
			ActorBeast actor = GameObject.AddComponent<ActorBeast>();
			actor.theEntity = this;
			this.actor = actor;

			this.sfxHandler = GameObject.AddComponent<SfxHandler>();
			this.motor = GameObject.AddComponent<MotorBeast>();
		}

		public override void OnEnterWorld()
		{
			base.OnEnterWorld();
            CreateModel();
			battleManager = new GameLogic.BattleManagement.BeastBattleManager(this);
		}

		public override void OnLeaveWorld()
		{
            BillBoardSystem.Instance.ReleaseBillboard(eid);
			if (actor)
			{
				//清理大量存在的代理
				actor.ActChangeHandle = null;
			}
			base.OnLeaveWorld();
			
		}

		#endregion 方法

	}
}
