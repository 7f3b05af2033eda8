/*
 * Builds a thrown bomb entity from two configs: skill data looked up by skillID, and bullet data
 * looked up by configId, whose trajectory names the prefab. After the asynchronous load, the
 * callback sets layer and tag, hides the object, positions it and picks a motor from the bullet
 * motion type. It then requests the range and arrow effects and activates the object. Start and
 * end coordinates are integers scaled by 0.01 in the scene, and effects from a faction other than
 * the player's are tinted red. Leaving the world stops the motor, starts the disappear effect and
 * destroys the model and both effects.
 */
using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
	/// <summary>
	/// 投掷炸弹
	/// </summary>
	public class EntityBomb : EntityBase
	{
        public SkillData bombData;
        public BulletData bulletData;
		public GameObject dropFx;	//掉落攻击范围
		private GameObject arrowFx;

        public MotorBombBase bombMotor;
		
        public EntityBomb() : base()
		{
			entityType = EntityType.Bomb;
			entityDefType = "Bomb";
		}

        public uint masterEID { get; set; }

        public uint skillID { get; set; }

		#region 方法

		public override void CreateModel()
		{
			bombData = GameData<SkillData>.GetData(skillID);
			bulletData = GameData<BulletData>.GetData(configId);
			// Both configs are needed, so a missing one stops the load before the prefab name is
			// built.
			if (bombData == null || bulletData == null)
			{
				LoggerHelper.Error("MinorWeaponSkillData not exist, id=" + configId);
				return;
			}

            // Both bombData and bulletData are checked above before bulletData is used here.
            string tragectory = bulletData.trajectory + ".prefab";
            // A second call after the model exists logs and returns, so one entity does not load
            // two prefabs.
            if (GameObject)
			{
				LoggerHelper.Error("already exists, eid=" + eid);
				return;
			}

            SubAssetLoader.GetAvatarInstance(tragectory, CreateModelCallback, SubAssetLoader.MeshQualityFlag.MID | SubAssetLoader.MeshQualityFlag.LOW);
			
		}

		private void CreateModelCallback(GameObject go)
		{
			if (CheckBeforeCreateModelCallback(go))
			{
				SetupTransform(go);

				UpdatePosition();	//设置位置
                SetupComponents();
				UpdateAfterModelLoaded();
			}
		}

		protected override void SetupTransform(GameObject go)
		{
			GameObject = go;
			Transform = GameObject.transform;

			GameObject.layer = 17;	//类似子弹机制，所以做成'子弹'层
			Transform.tag = "Bullet";
			Singleton<SettingSystem>.Instance.SetGameObjectQuality(GameObject, true);

			// The object stays hidden until UpdateAfterModelLoaded activates it, after position
			// and motor are set.
			GameObject.SetActive(false);
		}

		protected override void SetupComponents()
		{
            MotorBombBase bombMotor;

            // The motor class follows the bullet motion type: curve, line, or the base motor for
            // any other value. Each is attached with AddMissingComponent and registered with
            // SetOwner.
            if (bulletData.motionType == (int)MotorBullet.MotionType.MOVE_BY_CURVE) //先处理好抛物线
			{
                //抛物线
                bombMotor = GameObject.AddMissingComponent<MotorBombCurve>();
                bombMotor.SetOwner(this);
                this.bombMotor = bombMotor;
			}
            else if (bulletData.motionType == (int)MotorBullet.MotionType.MOVE_BY_LINE)
			{
				bombMotor = GameObject.AddMissingComponent<MotorBombLine>();
                bombMotor.SetOwner(this);
                this.bombMotor = bombMotor;
			}
			else
			{
				bombMotor = GameObject.AddMissingComponent<MotorBombBase>();
                bombMotor.SetOwner(this);
                this.bombMotor = bombMotor;
			}
		}

		#region startx
		public int startx { get; set; }
		#endregion
		
		#region starty
		public int starty { get; set; }
		#endregion
		
		#region endx
		public int endx { get; set; }
		#endregion
		
		#region endy
		public int endy { get; set; }
		#endregion

		public override void UpdatePosition()
		{
			// Positioning is skipped while a scene loads. When the terrain lookup succeeds, its
			// point sets the height; otherwise x and z are applied and the current height is kept.
			if (GameWorld.isLoadingScene) { return; }
			if (Transform)
			{
				Vector3 pos;
				//安全点求取
				if (Mango.Utils.GetPointInTerrain(position.x, position.z, out pos))
				{
					Transform.position = pos;
				}
				else
				{
					Transform.position = new Vector3(position.x, Transform.position.y, position.z);
				}
                // Bombs that move by center keep their current facing; every other motion type
                // refreshes it.
                if (bulletData.motionType != (int)MotorBullet.MotionType.MOVE_BY_CENTER)
                {
                    RefreshFace();
                }
			}
		}

		protected override void UpdateAfterModelLoaded()
		{
			//创建攻击范围特效
            string name = bombData.effectiveRangeFx;
			if (!string.IsNullOrEmpty(name))
			{
				// The effect arrives in a callback, so it checks isLeavingWorld and destroys an
				// effect that loads after the bomb has left.
				SubAssetLoader.GetFx(name + ".prefab", (GameObject go) =>
				{
					if (isLeavingWorld)
					{
                        GameObject.Destroy(go);
						return;
                    }
                    this.dropFx = go;
                    go.SetActive(false);
                    FxScale fxScale = go.AddComponent<FxScale>();
                    // FxScale is given the skill's effective radius, and the effect is placed at
                    // the end point; for example, endx 1250 and endy -300 give x 12.5 and z -3.
                    fxScale.scaleSize = bombData.effectiveRadius;
                    go.transform.position = new Vector3(this.endx * 0.01f, Transform.position.y, this.endy * 0.01f);
                    go.transform.eulerAngles = Vector3.zero;
                    go.SetActive(true);

                    //与自身敌对 不是自己发的炸弹 把攻击范围设定为 红色
                    if (factionID != GameWorld.Instance.thePlayer.factionID)
                    {
                        ParticleSystem[] particleSystems = this.dropFx.GetComponentsInChildren<ParticleSystem>(true);
                        if (particleSystems.IsNullOrEmpty()) { return; }
                        foreach (ParticleSystem ps in particleSystems)
                        {
                            Color startColor = ps.startColor;
                            ps.startColor = new Color(1f, 0.1f, 0.1f, startColor.a);
                        }
                    }
				});
			}
            name = bombData.arrowFx;
            if (!string.IsNullOrEmpty(name))
            {
                SubAssetLoader.GetFx(name + ".prefab", (GameObject go) =>
                {
                    if (isLeavingWorld)
                    {
                        GameObject.Destroy(go);
                        return;
                    }
                    arrowFx = go;
                    go.SetActive(false);

                    // The arrow sits at the start point, scaled by 0.01 like the range effect, and
                    // is rotated about y to the bomb's face value.
                    arrowFx.transform.position = new Vector3(this.startx * 0.01f, Transform.position.y, this.starty * 0.01f);
                    arrowFx.transform.eulerAngles = new Vector3(0, this.face, 0);

                    go.SetActive(true);
                    //与自身敌对 不是自己发的炸弹 把攻击范围设定为 红色
                    if (factionID != GameWorld.Instance.thePlayer.factionID)
                    {
                        MeshRenderer[] renderers = this.arrowFx.GetComponentsInChildren<MeshRenderer>(true);
                        if (renderers.IsNullOrEmpty()) { return; }
                        for (int i = 0; i < renderers.Length; i++)
                        {
                            MeshRenderer renderer = renderers[i];
                            // Renderers without a material or a _TintColor property are skipped,
                            // and each tint keeps its original alpha.
                            if (renderer && renderer.material && renderer.material.HasProperty("_TintColor"))
                            {
                                Color startColor = renderer.material.GetColor("_TintColor");
                                renderer.material.SetColor("_TintColor", new Color(1f, 0.1f, 0.1f, startColor.a));
                            }
                        }
                    }
                });
            }
            // The model is marked loaded and activated right after the effect requests are issued,
            // not inside their callbacks.
            this._modelLoaded = true;
            GameObject.SetActive(true);
        }

		#region 生命周期

		public override void OnEnterWorld()
		{
			base.OnEnterWorld();
            CreateModel();
		}

		public override void OnLeaveWorld()
		{
			RemoveRpcListeners();
			// Listeners and timers are removed first, so their callbacks no longer reach the bomb
			// during teardown.
			TimerManager.Destroy(timerManager);

			if (bombMotor) { bombMotor.StopMove(); }
			
			// The disappear effect is started before the model is destroyed, through PlayFxAlone
			// with the bullet sound.
			OnBeforeDisappear();
			if (actor) { actor.Release(); }

			if (dropFx) { GameObject.Destroy(dropFx); }
            if (arrowFx) { GameObject.Destroy(arrowFx); }

            if (GameObject)
			{
				GameObject.Destroy(GameObject);
			}
			GameObject = null;
            dropFx = null;
            arrowFx = null;
            Transform = null;
            this.motor = null;
		}

		// 消失之前的特效，会播完，播完然后销毁模型
		protected void OnBeforeDisappear()
		{
			// Bombs use only key 1 of the disappear effect table. A missing key or an effect id of
			// 0 plays nothing, and the duration passed is 0.
			if (!this.bulletData.disappearFx.IsNullOrEmpty() && this.bulletData.disappearFx.ContainsKey(1))
			{
                int fxID = this.bulletData.disappearFx[1];
                if (fxID == 0) { return; }

                this.PlayFxAlone(fxID, 0, this.bulletData.bulletSound);
			}
		}

        #endregion 生命周期
		
		#endregion 方法
	}
}
