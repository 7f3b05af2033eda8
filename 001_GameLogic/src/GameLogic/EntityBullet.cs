/*
 * Builds a bullet entity whose bullet config, looked up by configId, names the trajectory prefab
 * to load. The load callback sets layer and tag, hides the object, adds ActorBullet, SfxHandler
 * and MotorBullet, positions the bullet on the terrain and then shows it. When the config has a
 * ready distance, the root effect is held back until ShowBulletFxModel is called. Positions sent
 * by the server are refused. A nonzero disappearType stops and hides the bullet at once, and
 * leaving the world plays the die effect plus, when a disappear type was set, a disappear effect
 * keyed by that type.
 */
using Mango;
using Mango.GameData;
using UnityEngine;
namespace GameLogic
{
	/// <summary>
	/// 只用于子弹类，包括，普通的wish子弹
	/// </summary>
	public class EntityBullet : EntityBase
	{
		public MotorBullet bulletMotor;

		public EntityBullet()
			: base()
		{
            entityType = EntityType.NormalBullet;
			entityDefType = "Bullet";
		}

		#region 数据
		public BulletData bulletData { get; protected set; }
		
		#endregion 数据

		#region 属性

		#region masterEID
		public uint masterEID { get; set; }
		#endregion
		
		#region createTime
		private float _createTime;
		/// <summary>
		/// Game time when the bullet entered the world, set in OnEnterWorld.
		/// </summary>
		public float CureateTime
		{
			get { return _createTime; }
		}
		#endregion
		
		#endregion 属性
		
		#region 方法
		
		public override void CreateModel()
		{
			bulletData = GameData<BulletData>.GetData(configId);
			if (bulletData == null)
			{
				LoggerHelper.Error("bulletData not exist, id=" + configId);
				return;
			}

			if (GameObject)
			{
				LoggerHelper.Error("already exists, eid=" + eid);
				return;
			}

			SubAssetLoader.GetAvatarInstance(bulletData.trajectory + ".prefab", CreateModelCallback, SubAssetLoader.MeshQualityFlag.MID | SubAssetLoader.MeshQualityFlag.LOW);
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
			GameObject = go;
			Transform = GameObject.transform;

			GameObject.layer = 17; //子弹层
			Transform.tag = "Bullet";
			Singleton<SettingSystem>.Instance.SetGameObjectQuality(GameObject, true);

			// Only the special rocket shot turns on the "3rd" child.
			if(isRocketSpecial)
			{
				go.transform.FindChild("3rd").gameObject.SetActive(true);
			}

			GameObject.SetActive(false);
		}

		protected override void SetupComponents()
		{
			ActorBullet actor = GameObject.AddMissingComponent<ActorBullet>();
			actor.theEntity = this;
			this.actor = actor;

			this.sfxHandler = GameObject.AddMissingComponent<SfxHandler>();

			MotorBullet bulletMotor = GameObject.AddMissingComponent<MotorBullet>();
			bulletMotor.SetOwner(this);
			this.bulletMotor = bulletMotor;
		}

		protected override void UpdateAfterModelLoaded()
		{
			Transform.localScale = Vector3.one;

			fxRoot = GameObject.transform.FindChild("root");
			if(fxRoot)
			{
				// With a positive readyDistance, the root effect starts hidden and the birth
				// effect waits for ShowBulletFxModel. Without a root child, the birth effect plays
				// at once.
				if(this.bulletData != null && this.bulletData.readyDistance > 0)
				{
					fxRoot.gameObject.SetActive(false);
				}
				else
				{
					HandleBornFx();
				}
			}
			else
			{
				HandleBornFx();
			}
            _modelLoaded = true;
            GameObject.SetActive(true);
		}

		Transform fxRoot;

		public void ShowBulletFxModel()
		{
			// The body runs only while the root is still inactive, so repeated calls play the
			// birth effect once. Nothing happens after leaving the world or before the model
			// exists.
			if(this.isLeavingWorld == false && 
			   GameObject &&
			   fxRoot &&
			   fxRoot.gameObject.activeSelf == false)
			{
				HandleBornFx();
				fxRoot.gameObject.SetActive(true);
			}
		}

		public override void UpdatePosition()
		{
			if (GameWorld.isLoadingScene) { return; }
			if (Transform)
			{
				// 要根据地形取得高度，否则子弹容易消失
				Vector3 pos;
				if (Mango.Utils.GetPointInTerrain(position.x, position.z, out pos))
				{
					Transform.position = pos;
				}
				else
				{
					Transform.position = new Vector3(position.x, Transform.position.y, position.z);
				}

				RefreshFace();
			}
		}

		public override void MoveTo_FromServer(float x, float z, bool fromSkillReq = false)
		{
                // The server position is discarded; only an error is logged.
                LoggerHelper.Error("后端异常:子弹不要同步位置", false);
		}

		#region 生命周期

		public override void OnEnterWorld()
		{
			base.OnEnterWorld();
			_createTime = UnityEngine.Time.time;
            CreateModel();
		}
		
		public override void OnLeaveWorld()
		{
			RemoveRpcListeners();
			TimerManager.Destroy(timerManager);
			HandleDieFx();
			// Disappear type 0 means no disappear event, so only the die effect plays.
			if(disappearType != 0)
			{
				OnBeforeDisappear();
			}

			if (actor)
			{
                 actor.Release();
			
			}

			if (battleManager != null) { battleManager.Release(); }

			if (GameObject)
			{

				GameObject.Destroy(GameObject);
			}
			
			GameObject = null;
			Transform = null;
			animator = null;
			cloakAnimator = null;
			motor = null;
			sfxHandler = null;
			battleManager = null;
		}

        const int DISAPPEAR_TYPE_NONE = 0;
        const int DISAPPEAR_TYPE_ON_WALL = 1;
        const int DISAPPEAR_TYPE_ON_ENEMY = 2;
        const int DISAPPEAR_TYPE_TIME_OUT = 3;
        const int DISAPPEAR_SPECIAL = 4;

		private byte _disappearType;

		public byte disappearType
		{
			get { return _disappearType; }
			set
			{
				// FakeMoveFinished runs only when the value changes to something nonzero: setting
				// 2 twice stops the bullet once, and setting 0 never does.
				bool valueChanged = !(_disappearType == value);
				_disappearType = value;
                if (_disappearType != DISAPPEAR_TYPE_NONE && valueChanged)
				{
					FakeMoveFinished();
				}
			}
		}

		private uint _number;
		public uint number
		{
			get { return _number; }
			set { _number = value; }
		}
		private uint _range;
		public uint range
		{
			get { return _range; }
			set { _range = value; }
		}

		public bool isRocketSpecial
		{
			get
			{
				// True for a rocket gun shot whose number is one less than rocket_attack_max_i;
				// with that parameter at 3, shot number 2 is the special one.
				return (Weapon)(byte)curWeaponID == Weapon.Rocketgun && number == GlobalParamsData.GetInt("rocket_attack_max_i") - 1;
			}
		}

		// 消失之前的特效，会播完，播完然后销毁模型
		protected void OnBeforeDisappear()
		{
			// 【低】性能模式关闭他人子弹消失特效
			if( Singleton<SettingSystem>.Instance.CurQualityEffect == GameQualityEffect.Low &&
			    masterEID != GameWorld.Instance.thePlayer.eid)
			{
				return;
			}

			if (bulletData == null) { return; }

            // The special rocket shot looks up its effect under key 4 instead of its real
            // disappear type.
            byte disappearEventType = disappearType;
			if (isRocketSpecial)
			{
				disappearEventType = DISAPPEAR_SPECIAL;
			}

            if (this.bulletData.disappearFx.IsNullOrEmpty() || !this.bulletData.disappearFx.ContainsKey(disappearEventType)) { return; }

            int fxID = this.bulletData.disappearFx[disappearEventType];
            int duration = this.bulletData.disappearFxDuration[disappearEventType];

			// Only bullets fired by the local player play the bullet sound; all others pass 0.
			int bulletSound = 0;
			if(masterEID == GameWorld.Instance.thePlayer.eid)
			{
				bulletSound = this.bulletData.bulletSound;
			}

			this.PlayFxAlone(fxID, duration, bulletSound);
		}

		#region FakeMoveFinished
		// 假装移动结束
		public void FakeMoveFinished()
		{
			//停止移动
            if (bulletMotor) { bulletMotor.StopMove(); }

			//设置为不可见
            if (GameObject) { GameObject.SetActive(false); }
		}
		#endregion

		#endregion 生命周期

		#endregion 方法
	}
}
