/*
 * Drives the locally controlled player entity. It applies server attribute and position syncs,
 * builds the model and its components, and sends attack and minor-weapon button input to the
 * interaction state machine and the weapon controller. It also handles server replies for hits,
 * skills, time sync, duplicate logins, room events, props and payments. The constructor registers
 * listeners and RPC handlers and creates the timer manager, and OnLeaveWorld removes the listeners
 * and deletes the timers. The first OnEnterWorld creates the model and later entries only re-skin;
 * both paths end in UpdateAfterModelLoaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Mango;
using Mango.Net;
using Mango.Net.RPC;
using Mango.GameData;
using GameLogic.BattleManagement;
using Mango.DataStructure;
using GameLogic.SceneManagement;
using GameLogic.BattlePhysical;
using LuaInterface;
using LuaTable = Mango.LuaTable;



namespace GameLogic
{
	public partial class EntityAvatar : EntityPlayer
	{
		/// <summary>
		/// OnMultiLogin casts a raw server byte to this enum; a byte other than 0 or 1 matches no
		/// case there and nothing happens.
		/// </summary>
		[LuaInterface.NoToLuaAttribute]
		private enum MultiLoginType:byte
		{
			LOGIN_OTHERWHERE=0,
			RELOGIN_AFTER_DISCONNECT=1,
		}
		/// <summary>
		/// Instance of the aim-line effect, replaced whenever a prefab with a different name
		/// finishes loading.
		/// </summary>
		private GameObject auxiliaryLineGo;
		/// <summary>
		/// Requested visibility; the load callback applies it, so a hide issued while the prefab is
		/// still loading still takes effect.
		/// </summary>
		private bool auxiliaryLineShow;
		/// <summary>
		/// Name of the last requested prefab, set before loading finishes so repeated requests for
		/// the same name do not start a second load.
		/// </summary>
		private string auxiliaryLineName = string.Empty;
		public BUIFSM battleUserInteraction = new BUIFSM();
		public MinorWeaponController mwController;
		public bool isAttacking;
		public bool isAttackWithDrag = true;
		/// <summary>
		/// Timer id from SetupComponents; OnLeaveWorld deletes it.
		/// </summary>
		private uint failOverCheckTimer;
		/// <summary>
		/// Separates the first world entry, which creates the model, from later entries; the
		/// sceneID setter also reads it to decide whether to buffer the value.
		/// </summary>
		private bool hasEverEnterWorld;
		/// <summary>
		/// Last position and facing sent by SyncPos, used to skip sends when the avatar has barely
		/// moved.
		/// </summary>
		private Vector3 prePos = Vector3.zero;
		private ushort preFace;

		public HashSet<int> propHasInitSet = new HashSet<int>();

		/// <summary>
		/// Scene id buffered by the sceneID setter before the first world entry; OnEnterWorld moves
		/// it into sceneID and resets it to 0.
		/// </summary>
		public uint nextSceneID;
		#region Add New Properties Here!
		protected uint minorWeapon01;
		protected uint minorWeapon02;
		protected uint superWeapon;
		protected byte _defaultListID;
		#endregion Add New Properties Here!

		
		/// <summary>
		/// Tick-sync slots: [0] send time in ms, [1] receive time, [2] send time of the best
		/// sample, [3] midpoint of the best round trip, [4] shortest round trip so far (starts
		/// large so the first reply always wins), [5] server tick of the best sample.
		/// </summary>
		public uint[] syncInfo = new uint[] { 0, 0, 0, 0, 99999999, 0 };
		private float RATE = 1.5f;
		/// <summary>
		/// Timer that asks for the server tick again; it is re-armed after each tick reply.
		/// </summary>
		private uint getServerTickTimer;
		private int clientPreTime;
		private int serverPreTime;
		private int toolCnt;
		private int kickCnt;
		
		/// <summary>
		/// The timer manager must exist before SetupComponents or a tick reply adds timers, so it
		/// is created here rather than when the model loads.
		/// </summary>
		public EntityAvatar()
		{
			entityType = EntityType.Avatar;
			entityDefType = "Player";
			addListener();

			/* RPC注册 */
			AddRpcListeners();

			timerManager = TimerManager.Create();

			shadowPrefabName = "AvatarShadowPrefab.prefab";
		}
		
		/// <summary>
		/// Applies each property by reflection on the runtime type, then places the avatar. If the
		/// model is not loaded yet, or the XZ distance is at least 10 units, or the avatar is dead,
		/// it snaps; otherwise it moves smoothly. Example: from (0,0,0) to (6,0,8) the squared
		/// distance is 100, so it snaps; to (3,0,4) it is 25, so MoveTo_FromServer runs.
		/// </summary>
		public override void SynEntityAttrs(AttachedInfo info)
		{
			if (null == info.props)
				return;
			Type t = GetType();
			foreach (EntityPropertyValue epv in info.props)
			{
				SetAttr(epv.Property,epv.Value,t);
			}
			// The current position is passed by ref into TryGetPosition as the starting value.
			Vector3 pos = Transform ? Transform.position : position;
			bool ret = info.TryGetPosition(ref pos);
			if (ret)
			{
				if (!_modelLoaded)
				{
					position = pos;
					UpdatePosition();
				}
				else if (Transform)
				{
					float sqrDistance = Utils.XZSqrMagnitude(Transform.position, pos);

					if (sqrDistance >= 10 * 10 || IsDead) //马上切场景了，直接过去吧
					{
						position = pos;
						UpdatePosition();
					}
					else
					{
						this.MoveTo_FromServer(pos.x, pos.z,false);
					}
				}
			}
		}


		/// <summary>
		/// This overload is empty, so area-of-interest updates do not change the avatar.
		/// </summary>
		public override void SynEntityAttrs(AOIUpdateInfo info)
		{
		}

		/// <summary>
		/// The setter acts only when the value changes.
		/// </summary>
		public override uint weapon
		{
			get
			{
				return _weapon;
			}
			set
			{
				uint old = _weapon;
				if (this._weapon != value)
				{
					_weapon = value;
						
					//选角界面也会这样, 需要排除, 等以后规范结合时一起梳理
					if (old != 0 && GameWorld.Instance.curMapType != MapType.Login)
					{
						UpdateAfterModelLoaded();
					}

					EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.WeaponChanged);//触发事件, 刷新飞机头像
				}
			}
		}

		/// <summary>
		/// Listeners and all three timers are removed before the base teardown, so no callback
		/// reaches this entity after it leaves.
		/// </summary>
		public override void OnLeaveWorld()
		{
			removeListener();
			if (null != timerManager)
			{
				timerManager.DelTimer(atkTimer);
				timerManager.DelTimer(failOverCheckTimer);
				timerManager.DelTimer(getServerTickTimer);
			}
            

			base.OnLeaveWorld();
		}

		#region listeners
		/// <summary>
		/// Each registration here has a matching removal in removeListener with the same event and
		/// handler, and removal relies on that match.
		/// </summary>
		private void addListener()
		{
			EventDispatcher.AddEventListener<AttachedInfo>(PlutoEvents.AvatarAttriSync, SynEntityAttrs);
			EventDispatcher.AddEventListener<LuaGameDataItem>(LogicEvent.SceneEvent.AfterSceneLoaded, UpdateWhenSceneLoaded);
			EventDispatcher.AddEventListener(FrameworkEvent.TimeEvent.GetServerTimeStamp, GetServerTimeStampReq);
			EventDispatcher.AddEventListener(FrameworkEvent.TimeEvent.GetServerTimeEscapeReq, GetServerTimeEscapeReq);
			EventDispatcher.AddEventListener(FrameworkEvent.TimeEvent.GetServerTimeZone, GetServerTimeZoneReq);
			EventDispatcher.AddEventListener(FrameworkEvent.TimeEvent.GetServerOpenTime, GetServerOpenTimeReq);
		}

		private void removeListener()
		{
			EventDispatcher.RemoveEventListener<AttachedInfo>		  (PlutoEvents.AvatarAttriSync, SynEntityAttrs);
			EventDispatcher.RemoveEventListener<LuaGameDataItem>(LogicEvent.SceneEvent.AfterSceneLoaded, UpdateWhenSceneLoaded);
			EventDispatcher.RemoveEventListener  (FrameworkEvent.TimeEvent.GetServerTimeStamp,        GetServerTimeStampReq);
			EventDispatcher.RemoveEventListener  (FrameworkEvent.TimeEvent.GetServerTimeEscapeReq,     GetServerTimeEscapeReq);
			EventDispatcher.RemoveEventListener  (FrameworkEvent.TimeEvent.GetServerTimeZone,          GetServerTimeZoneReq);
			EventDispatcher.RemoveEventListener  (FrameworkEvent.TimeEvent.GetServerOpenTime, GetServerOpenTimeReq);
		}
		#endregion

		/// <summary>
		/// A loaded model is not rebuilt here; the skin-change path handles it. Otherwise loading
		/// is asynchronous and CreateModelCallback finishes the setup.
		/// </summary>
		public override void CreateModel()
		{
			if (_modelLoaded)
			{
				LoggerHelper.Error("模型已经Loaded, 不能重复创建, 应该走换装流程!");
				return;
			}
			_modelLoaded = false;
			LoadAndCombineSkin(CreateModelCallback);
		}
		
		/// <summary>
		/// The order matters: the transform is set up before components are added to its
		/// GameObject, and position is applied before the shared post-load refresh.
		/// </summary>
		private void CreateModelCallback(GameObject go)
		{

			modelData = GameData<ModelData>.GetData(dressModel);
			if (CheckBeforeCreateModelCallback(go))
			{
				this.SetupTransform(go);
				this.SetupComponents();
				this.UpdatePosition();
				this.UpdateAfterModelLoaded();
				this.ShowModel();
				EventDispatcher.TriggerEvent(LogicEvent.LoginEvent.ENTITY_FINISH);
				// This runs after UpdatePosition and the ENTITY_FINISH event, so the model stays
				// at x = -10 until the next position update.
				GameObject.transform.position = new Vector3(-10, 0, 0);
			}
		}
		
		protected override void SetupTransform(GameObject go)
		{
			base.SetupTransform(go);
			// Moves the model to layer 31 and tags it "Avatar".
			GameObject.layer = 31;
			Transform.tag = "Avatar";
		}
		
		protected override void SetupComponents()
		{
			ActorAvatar act = GameObject.AddComponent<ActorAvatar>();
			act.theEntity = this;
			this.actor = act;
			this.actor.ActChangeHandle = ActionChange;
			// Starts the stuck-skill check with both timer arguments set to 5000 ms.
			failOverCheckTimer = timerManager.AddTimer(5000, 5000, this.SkillFailoverTolerance);
			motor = GameObject.AddComponent<MotorAvatar>();
			sfxHandler = GameObject.AddComponent<SfxHandler>();
			battleManager = new AvatarBattleManager(this);
			// The weapon controller is kept when components are set up again, so its state
			// survives.
			if (null == mwController)
			{
				mwController = new MinorWeaponController(this);
			}
		}

		protected override void SetupAudio()
		{
			base.SetupAudio();
		}
		
		private void SetupMainCameraWithAvatar()
		{
			// The camera follows the "slot_camera" child only when this avatar is the world's
			// current player.
			if (MainCamera.Instance != null && GameWorld.Instance.thePlayer == this)
			{
				Transform cameraAnchorTarget = Utils.GetChild(GameObject.transform, "slot_camera");
				MainCamera.Instance.target = cameraAnchorTarget;
			}
		}

		/// <summary>
		/// Loads the effect asynchronously. The callback destroys any previous instance before it
		/// keeps the new one under FxRoot at a fixed local offset.
		/// </summary>
		private void AddAuxiliaryLine(string prefabName)
		{
			auxiliaryLineName = prefabName;
			SubAssetLoader.GetFx(prefabName + ".prefab", delegate (GameObject go)
			{
				if (auxiliaryLineGo)
				{
					UnityEngine.Object.Destroy(auxiliaryLineGo);
				}

				if (go)
				{
				
					go.transform.SetParent(FxRoot, false);
					go.name = prefabName;
					auxiliaryLineGo = go;

					auxiliaryLineGo.transform.localPosition = new Vector3(0.07f, 1.12f, 0.87f);
					auxiliaryLineGo.SetActive(auxiliaryLineShow);
				}
				
			});
				
		}
		

		/// <summary>
		/// Rebuilds only when showing a prefab whose name differs from the last request; otherwise
		/// it just toggles the existing instance. Hiding keeps the instance and name, so showing
		/// the same name again reuses it without reloading.
		/// </summary>
		public void ShowAuxiliaryLine(bool isShow, string prefabName = "")
		{
			auxiliaryLineShow = isShow;
			//instance、name对不上的时候重建，为了效果，复用的同名的特效不重建
			if (isShow && prefabName != auxiliaryLineName)
			{
				AddAuxiliaryLine(prefabName);
			}
			else
			{
				if (auxiliaryLineGo && auxiliaryLineGo.activeSelf != isShow)
				{
					auxiliaryLineGo.SetActive(isShow);
				}
			}
		}

		public void GotoPreparePosition()
		{
			if (GameObject && Transform)
			{
				// Drops the model 10000 units on Y and keeps its XZ position.
				Transform.position = Transform.position - new Vector3(0, 10000, 0);
			}
		}

		public override void SpeedTest(bool enable)
		{
			// The flag is sent to the server as the byte 1 or 0.
			RpcCall("SpeedTest", enable ? ((byte)1) : ((byte)0));
		}

		protected override void HandleLevelChanged()
		{
			base.HandleLevelChanged();
			SceneBase.RefreshMainCamera();
			FxPlayArg fxPlayArg = null;
			// modelScaleRatio is in thousandths; for example 1200 gives a scale of 1.2 for the
			// level-up effect.
			if (GetPlayerUpgradeData() != null)
			{
				fxPlayArg = new FxPlayArg() { scaleRatio = (float) GetPlayerUpgradeData().modelScaleRatio * 0.001f };
			}
			// The effect and sound play only above level 1, so reaching level 1 gives no feedback;
			// the SDK is told about every level change.
			if (this.level > 1)
			{
				PlayFx(9008, fxPlayArg);
				Singleton<SoundSystem>.Instance.Play((int)SoundID.COMMON_0012, false);
			}
			SdkSystem.Instance.LogRoleLevel(this.level);
		}

		protected override void HandlePropsChanged(Dictionary<string, EntityBase.ChangedProp> list)
		{
			// Only a change to mainCameraSize is acted on here.
			if (list.ContainsKey("mainCameraSize"))
			{
				SceneBase.RefreshMainCamera();
			}
		}
	 
		/// <summary>
		/// 因为战斗关卡与出生地采用的是本地加载的地图，所以需要控制 avatar的显示与隐藏
		/// </summary>
		/// <param name="isEnter"></param>
		public void EnterOrExitBattleScene(bool isEnter)
		{
			// The avatar leaves any grass before being shown or hidden.
			if (GameObject)
			{
				ExitGrass(Grass, true);
				GameObject.SetActive(isEnter);
			}
		}

		private void UpdateWhenSceneLoaded(LuaGameDataItem mapData)
		{
			// The billboard is released first, so showing it again does not duplicate it; on the
			// Login map it stays hidden.
			Singleton<BillBoardSystem>.Instance.ReleaseBillboard(this.eid);

			if (GameWorld.Instance.curMapType != MapType.Login)
			{
				Singleton<BillBoardSystem>.Instance.ShowBillboard(this);
			}
		}
		
		public void OnAttackButtonDown()
		{
			// isAttacking is set before TryShowAuxiliaryLine because that method reads it.
			isAttacking = true;
			TryShowAuxiliaryLine();
			battleUserInteraction.TryCall(BUICallbackType.BtnDown);
		}

		public void OnAttackButtonUp()
		{
			isAttacking = false;
			// Releasing the button also drops the auto-aim target before the aim line is
			// re-evaluated.
			ClearAutoAimTarget();
			TryShowAuxiliaryLine();
			battleUserInteraction.TryCall(BUICallbackType.BtnUp);
		}

		/// <summary>
		/// Drag and press differ only in isAttackWithDrag. Both send BtnPress, and only while the
		/// motor is enabled.
		/// </summary>
		public void OnAttackButtonDrag()
		{
			isAttackWithDrag = true;
			if ((this.motor as MotorAvatar).enableMotor)
			{
				battleUserInteraction.TryCall(BUICallbackType.BtnPress);
			}
		}

		public void OnAttackButtonPress()
		{
			isAttackWithDrag = false;
			if ((this.motor as MotorAvatar).enableMotor)
			{
				battleUserInteraction.TryCall(BUICallbackType.BtnPress);
			}
		}

	
		/// <summary>
		/// The four minor-stick handlers map the button to a weapon id and pass it to the weapon
		/// controller.
		/// </summary>
		public void OnMinorStickDown(MotorAvatar.BtnID btn)
		{
			mwController.BtnDownHandler(getWeaponByBtn(btn));
		}

		public void OnMinorStickUp(MotorAvatar.BtnID btn,bool isCancelSkill)
		{
			mwController.BtnUpHandler(getWeaponByBtn(btn),isCancelSkill);
		}

		public void OnMinorStickDrag(MotorAvatar.BtnID btn, bool isCancelSkill)
		{
			mwController.BtnDragHandler(getWeaponByBtn(btn),isCancelSkill);
		}
		public void OnMinorStickPress(MotorAvatar.BtnID btn, bool isCancelSkill)
		{
			mwController.BtnPressHandler(getWeaponByBtn(btn),isCancelSkill);
		}
		/// <summary>
		/// Buttons not in the switch fall back to the first minor weapon.
		/// </summary>
		private int getWeaponByBtn(MotorAvatar.BtnID btn)
		{
			switch (btn)
			{ 
				case MotorAvatar.BtnID.MinorWeapon1:
					return (int)MinorWeapon01;
				case MotorAvatar.BtnID.MinorWeapon2:
					return (int)MinorWeapon02;
				case MotorAvatar.BtnID.SuperWeapon:
					return (int)SuperWeapon;
			}
			return (int)MinorWeapon01;
		}


		#region 技能清理机制，定时器

		/// <summary>
		/// Runs on the 5 s timer and clears a skill that seems stuck. It skips the city map, no
		/// current skill, a dead flag and the listed motion states. Example: a skill used at
		/// Time.time 100 is kept at 104 and cleared at 106 if the avatar is still in a state such
		/// as idle.
		/// </summary>
		private void SkillFailoverTolerance()
		{
			if (GameWorld.Instance.curMapType == MapType.City || curSkillID == 0||deathFlag==1)
			{
				return;
			}
			if (currentMotionState == "walking" || currentMotionState == "hit" || currentMotionState == "dead" ||currentMotionState=="charging")
			{
				return;
			}

			if (Time.time - lastUseSkillTime < 5f)
			{
				return;
			}
			ClearSkill();
		}

		#endregion

		#region 状态
		public override void OnDead(int actionId)
		{
			base.OnDead(actionId);
			// Dying hides the aim line whatever weapon is equipped.
			ShowAuxiliaryLine(false, string.Empty);
			Singleton<SoundSystem>.Instance.Play((int)SoundID.COMMON_0015, false);
		}

		protected override void PostStateProc(BuffData s, bool add)
		{//技能状态的VFX特效在服务器列表中, 在这里我们只用来设置状态.
			// The base handles the state first; this override only tracks the MakeUpBullet flag.
			base.PostStateProc(s, add); 
			switch ((StateID)s.id)
			{ 
				case StateID.MakeUpBullet:
					state_makeupBullet = add;
					LuaGameDataItem weaponItem = LuaGameDataControler.Instance.GetDataItem(GameDataDefine.WeaponData, curWeaponID);
					if (weaponItem.GetValue<int>("MakeUpBulletState") == (int)MakeUpBulletState.CanNotMove)
					{
						// For weapons marked CanNotMove, movement is blocked only while the state
						// is added and curBullet is 0; removing the state always restores
						// movement.
						motor.canMove = !(add && curBullet == 0);
					}
					//添加卡壳音效
					PlayMakeupSound(add);
					//是否需要显示类狙击型的能力条
					TryShowAuxiliaryLine();
					// The aim line is re-evaluated because TryShowAuxiliaryLine hides it while
					// state_makeupBullet is set.
					break;
			}
		}

		private void PlayMakeupSound(bool isPlay)
		{
			// The sound plays only when the state is added; removing it plays nothing.
			if (isPlay)
			{
				int soundId = LuaGameDataControler.Instance.GetDataItem(GameDataDefine.WeaponData, curWeaponID).GetValue<int>("makeUpSound");
				PlaySound(soundId, SoundType.makeupBullet, false);
			}
		}

		private void TryShowAuxiliaryLine()
		{
			// Shows the weapon's arrowFx prefab only while attacking, outside the MakeUpBullet
			// state, with the weapon row found and arrowFx not empty; in every other case it hides
			// the line.
			LuaGameDataItem weaponItem = LuaGameDataControler.Instance.GetDataItem(GameDataDefine.WeaponData, curWeaponID);
			if (isAttacking && state_makeupBullet == false && weaponItem != null && !string.IsNullOrEmpty(weaponItem.GetValue<string>("arrowFx")))
			{
				ShowAuxiliaryLine(true, weaponItem.GetValue<string>("arrowFx"));
			}
			else
			{
				ShowAuxiliaryLine(false, string.Empty);
			}
		}
		#endregion
		
		public override void OnEnterWorld()
		{
			// First entry: moves in the scene id buffered by the sceneID setter and starts the
			// asynchronous model build.
			if (!hasEverEnterWorld)
			{
				hasEverEnterWorld = true;
				sceneID = nextSceneID;
				nextSceneID = 0;
				CreateModel();

				return;
			}
			 
			// Later entries keep the existing model, move it to the same parking spot used after
			// creation, and re-skin.
			if (GameObject) GameObject.transform.position = new Vector3(-10, 0, 0);
			HandleSkinChanged();
		}
		
		protected override void HandleSkinChanged()
		{
			if (GameObject && hasEverEnterWorld)
			{
				// If head, hair or dress differs from what was loaded, the skin reloads and then
				// runs the refresh as its callback; otherwise the refresh runs at once.
				if (head != loadedHead || hair != loadedHair || dress != loadedDress)
				{
					this.ChangeSkin(UpdateAfterModelLoaded);
				}
				else 
				{
					UpdateAfterModelLoaded(); 
				}
			}
		}
		
		/// <summary>
		/// Shared refresh run after the first model load, after re-skinning, and after a weapon
		/// change; it rebuilds animator, equipment, audio, camera, input state, battle manager,
		/// shadow and effects for the current weapon.
		/// </summary>
		protected override void UpdateAfterModelLoaded()
		{
			this.SetupAnimator();
			this.CheckAndEquip();
			this.SetupAudio();
			this.SetupMainCameraWithAvatar();
			this.InitBattleUserInterface();
			this.CheckBattleManager();
			this.AddShadow();
			HandleBornFx();
			CheckShield();
			ResetMinorWeaponCD();
		}

		private void InitBattleUserInterface()
		{ 
			// Switches the button state machine to the behaviour for the current weapon.
			battleUserInteraction.SwitchTo((Weapon)(byte)curWeaponID, this);
		}

		public override void Move()
		{
			// Moving while attacking or charging becomes charging, so an attack can continue
			// during movement.
			if(CurrentMotionState == "attacking"||CurrentMotionState=="charging")
				ChangeMotionState("charging");
			else
			ChangeMotionState("walking");
		}

		public override void Idle()
		{
			// Stopping during a charge keeps the charging state and only zeroes move and
			// blend-tree speeds.
			if (CurrentMotionState == "charging")
			{
				if (motor)
				{
					motor.SetNormalMoveSpeed(0);
					motor.SetBlendTreeSpeed(0);
				}
			}
			else
			{ 
				ChangeMotionState("idle");
			}
		}
		public override void SyncPos()
		{
			//头可能为空
			if (GameWorld.isLoadingScene || Transform == null) return;
			ushort curFace = Utils.GetFace(Transform);
			Vector3 curPos = Transform.position;
			// While the server drives movement, only the baseline is updated, so no send happens
			// when control returns unless the avatar moves again.
			if (this.fightState_moveByServer)
			{
				preFace = curFace; 
				prePos = curPos;
				return;
			}
			// Sends only after moving more than 0.1 units in XZ (squared 0.01) or turning by at
			// least 3 facing units.
			if ((Utils.XZSqrMagnitude(curPos, prePos) <= 0.01f) && Mathf.Abs(curFace - preFace) < 3)// 0.1*0.1
			{
				return;
			}
			
			// Coordinates go out as truncated hundredths; x = 12.345 becomes 1234.
			int x = (int)(curPos.x * 100);
			int z = (int)(curPos.z * 100);
				
			prePos = Transform.position;
			preFace = face;

			ServerProxy.Instance.Move(this.face, x, z);
		}

		public override ulong score
		{
			get
			{
				return base.score;
			}
			set
			{
				// The currency setters raise their event on every assignment, even when the value
				// is unchanged.
				base.score = value;
				EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.ScoreChanged);//触发进度在相应的组件进行统一注册
			}
		}
		public override ulong diamond
		{
			get
			{
				return base.diamond;
			}
			set
			{
				base.diamond = value;
				EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.DiamChanged);//触发进度在相应的组件进行统一注册
			}
		}
		public override ulong gold
		{ 
			get { return base.gold; }
			set
			{
				base.gold = value;
				EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.GoldChanged);//触发进度在相应的组件进行统一注册
			}
		}

		[LuaInterface.NoToLuaAttribute]
		public override uint sceneID
		{
			get
			{
				return base.sceneID;
			}
			set
			{
				// The same value is ignored. Before the first world entry the value is only
				// buffered in nextSceneID; after it, the scene changes, SceneIdChanged fires and
				// the avatar goes idle.
				LoggerHelper.Debug("*********************************preSceneID: " + base.sceneID + "; newSceneID: " + value);
				if (base.sceneID == value)
				{
					return;
				}
                //不知道为什么不走SynAttr流程无法改变sceneID
                if (hasEverEnterWorld)
                {
                    base.sceneID = value;
                    EventDispatcher.TriggerEvent<uint>(LogicEvent.SceneEvent.SceneIdChanged, value);
                    ChangeMotionState("idle");
                }
                else
                {
                    nextSceneID = value;
                }
            }
		}
		
		[LuaInterface.NoToLuaAttribute]
		public virtual uint MinorWeapon01
		{
			get
			{
				return minorWeapon01;
			}
			set
			{
				minorWeapon01 = value;
				// All three weapon-slot setters raise the same MinorWeaponChange event on every
				// assignment.
				EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.MinorWeaponChange);//触发副武器消息
			}
		}

		[LuaInterface.NoToLuaAttribute]
		public virtual uint MinorWeapon02
		{
			get
			{
				return minorWeapon02;
			}
			set
			{
				minorWeapon02 = value;
				EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.MinorWeaponChange);//触发副武器消息
			}
		}

		[LuaInterface.NoToLuaAttribute]
		public virtual uint SuperWeapon
		{
			get
			{
				return superWeapon;
			}
			set
			{
				superWeapon = value;
				EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.MinorWeaponChange);//触发副武器消息
			}
		}
		
		[LuaInterface.NoToLuaAttribute]
		public virtual byte defaultListID
		{
			get
			{
				return _defaultListID;
			}
			set
			{
				_defaultListID = value;
				EventDispatcher.TriggerEvent(LogicEvent.PropertyEvent.DefaultListIDChanged);//触发技能组改变消息
			}
		}

		#region Bullet相关

        public ulong curBullet { get; set; }

        public ulong maxBullet { get; set; }
		#endregion


		#region 血包相关
		public ulong curEnergy { get; set; }
		public ulong maxEnergy { get; set; }
		#endregion

		#region RPC Methods, For Reference

		#region 伤害相关
		private void HarmResp(uint atkerId,uint skillId, Mango.LuaTable harms,Mango.LuaTable effects)
		{
			// Parses harms into a map from target eid to damage values; if parsing fails, the
			// whole message is logged and dropped.
			bool flag = true;
			//解析怪物
			Dictionary<int, List<float>>  map;
			flag &= Utils.ParseLuaTable<Dictionary<int, List<float>>>(harms, out map);
			if (false == flag) {
				LoggerHelper.Error("parse error: atkId=" + atkerId + ", harms=" + Utils.ToReadableString(harms));
				return;
			}
			
			
			foreach (KeyValuePair<int, List<float>> kv in map)
			{
				int targetEid = kv.Key;
				List<float> harmValues = kv.Value;
					HitArg hitArg = BattleManagerBase.GetHitArg(HitArgType.Weapon, atkerId, (uint)targetEid, skillId, harmValues);
			
					// Hits where this avatar is the attacker or the target apply at once; all
					// others go into GameWorld.cachedHitQueue.
					if (atkerId == eid ||targetEid == eid)
					{
						BattleManagerBase.OnEntityHit(hitArg);

					}
					else
					{
							GameWorld.cachedHitQueue.Enqueue(hitArg);
					}
			}
		}
		#endregion
		#region 使用技能


		private void UseSkillResp(uint atkerId,  uint skillID, ushort face, int castPosX, int castPosZ, LuaTable lt)
		{
			// Casts by the local player are logged and ignored, because the client already plays
			// those itself.
			if (atkerId == GameWorld.Instance.thePlayer.eid)
			{
				LoggerHelper.Error("不应该收到自己使用技能的协议, eid=" + atkerId);
				return;
			}

			EntityFightable ef = GameWorld.Instance.GetEntity<EntityFightable>(atkerId);
			
			if (null != ef)
			{
				// Cast position arrives in hundredths; (250, -100) becomes (2.5, 0, -1.0).
				float3 castPos = new float3(castPosX * 0.01f, 0, castPosZ * 0.01f);
				float3 targetCenter =  ParseCastCenter(lt);
				var targetList = ParseTargetList(lt);
				//属性
				var concernedPropDic = ParsePropDic(lt);
				ef.face = face;
				ef.position = castPos.GetVec3();
				// The caster first snaps to the cast point and is then given a server move there
				// before the skill plays with its facing, target centre, targets and props. Any of
				// the last three may be null.
				ef.MoveTo_FromServer(ef.position.x, ef.position.z,true);
				ef.CastSkill((int)skillID,true, face, targetCenter, targetList, concernedPropDic);
				
			}
		}

		public void StopSkillActionReq()
		{
			if (!(this is EntityAvatar)) return;
			// A stop is sent only for a skill found in SkillData and still inside its
			// actionDuration, which is in ms. Example: 800 ms used at 10.0 s can be stopped until
			// 10.8 s.
			if (!GameData<SkillData>.dataMap.ContainsKey(curSkillID))
			{
				return;
			}
			var skillDataItem = GameData<SkillData>.dataMap[curSkillID];
			var skillDur = (float)skillDataItem.actionDuration;
			if (lastUseSkillTime + skillDur / 1000.0f < Time.time)
			{
				return;
			}
			
			// With no transform, position 0,0 is sent; otherwise it is sent in truncated
			// hundredths, as in SyncPos.
			int x = 0; int z = 0;
			if (Transform)
			{
				x =(int)(Transform.position.x * 100);
				z = (int)(Transform.position.z * 100);
			}
			RpcCall("StopSkillActionReq", 
			        curSkillID, (motor as MotorAvatar).GetFace(), 
			        x, z, new LuaTable());
			// Effects are removed locally right after the request, without waiting for a reply.
			RemoveSfx(curSkillID);
		}

		/// <summary>
		/// 停止技能协议回复
		/// </summary>
		/// <param name="atkerId"></param>
		/// <param name="skillID"></param>
		/// <param name="face"></param>
		/// <param name="x"></param>
		/// <param name="z"></param>
		/// <param name="lt"></param>
		protected void StopSkillActionResp(uint atkerId, uint skillID, ushort face, int x, int z, LuaTable lt)
		{
			// Looks up the attacker; if its current skill is in SkillData and still inside the
			// window worked out from actionDuration, only that skill's effects are removed.
			EntityFightable ef = GameWorld.Instance.GetEntity<EntityFightable>(atkerId);
			if (null == ef)
				return;
			if (!GameData<SkillData>.dataMap.ContainsKey(ef.curSkillID))
			{
				return;
			}
			var skillDataItem = GameData<SkillData>.dataMap[ef.curSkillID];
			var skillDur = (float)skillDataItem.actionDuration;
			if (ef.lastUseSkillTime +skillDur/ 100.0f < Time.time)
			{
				return;
			}

			ef.RemoveSfx(ef.curSkillID);
		}

		private static Dictionary<string, float> ParsePropDic(Mango.LuaTable lt)
		{
			// Returns null when the key is missing or the table does not parse.
			if (lt.ContainsKey("concernedProp"))
			{
				LuaTable propTable = (lt["concernedProp"] as LuaTable);
				Dictionary<string, float> concernedPropDic = null;
				if (Utils.ParseLuaTable<Dictionary<string, float>>(propTable, out concernedPropDic))
				{
					return concernedPropDic;
				}
			}
			return null;
		}

		private static List<EntityBase> ParseTargetList(Mango.LuaTable lt)
		{
			List<uint> idList = null;
			List<EntityBase> entityList = null;
			// Returns null when "targets" is missing or does not parse. Ids with no entity in the
			// world are skipped, so the list can be empty.
			if (lt.ContainsKey("targets"))
			{
				if (Utils.ParseLuaTable<List<uint>>(lt["targets"] as LuaTable, out idList))
				{
					entityList = new List<EntityBase>();
					foreach (uint id in idList)
					{
						var entity = GameWorld.Instance.GetEntity(id);
						if (entity)
						{
							entityList.Add(entity);
						}
					}
				}
			}
			return entityList;
		}

		private static float3 ParseCastCenter(Mango.LuaTable lt)
		{
			float3 castCenter = null;
			List<int> castCenterList; 
			// Uses the first two ints as x and z in hundredths, with y = 0; returns null when the
			// key is missing or the table does not parse.
			if (lt.ContainsKey("targetCenter"))
			{
				if (Utils.ParseLuaTable<List<int>>(lt["targetCenter"] as LuaTable, out castCenterList))
				{
					castCenter = new float3(castCenterList[0]*0.01f,0,castCenterList[1]*0.01f);
				}
			}
			return castCenter;
		}

		//NOTICE 技能使用好了之后, 表现默认离开idle状态, 进入attacking状态.
		void UseSkillActionResp(uint atkerId, uint skillID, ushort face, int x, int z, LuaTable lt)
		{
			// Skill-action replies take the same path as skill-use replies.
			UseSkillResp(atkerId, skillID, face, x, z, lt);
		}
		
		void UseMinorWeaponResp(uint atkerId,  LuaTable lt)
		{
			// Like UseSkillResp, the local player's own casts are ignored.
			if (atkerId == GameWorld.Instance.thePlayer.eid)
			{
				LoggerHelper.Error("不应该收到自己使用副武器技能的协议");
				return;
			}

			EntityFightable ef = GameWorld.Instance.GetEntity<EntityFightable>(atkerId);
			if (null != ef)
			{
				// Skill id and facing are read from the table as strings and parsed.
				int skillId = int.Parse(lt["id"].ToString());
				ushort face=ushort.Parse(lt["face"].ToString());
				ef.CastMinorWeaponSkill(skillId,true, face ,null,null,null);
			}
		}
		#endregion


		#region 服务器对时
		public void GetServerTimeStampReq()
		{
			// Timestamp requests go through GameWorld; the other three requests send their id
			// directly, and every reply arrives in GetServerTimeResp.
			GameWorld.Instance.RequestServerTimestamp();
		}


		public void GetServerTimeEscapeReq()
		{
			RpcCall("GetServerTimeReq",(ushort)MangoTimeMsgID.MT_ESCAPE);
		}

		public void GetServerOpenTimeReq()
		{
			RpcCall("GetServerTimeReq",(ushort)MangoTimeMsgID.MT_OPENTIME);
		}

		public void GetServerTimeZoneReq()
		{
			RpcCall("GetServerTimeReq",(ushort)MangoTimeMsgID.MT_TIMEZONE);
		}

		public void GetServerTickReq()
		{
			// Send time in ms since startup; the GET_SERVER_TICK reply measures the round trip
			// against it.
			syncInfo[0] = (uint)(Time.realtimeSinceStartup * 1000.0f);
		

			RpcCall("GetServerTimeReq",(ushort)MangoTimeMsgID.GET_SERVER_TICK);
		}

		private void GetServerTimeResp(byte handleCode, uint arg)
		{
			// Dispatches on the message id in handleCode; arg carries the value for that id.
			switch ((MangoTimeMsgID)handleCode)
			{
				case MangoTimeMsgID.SEND_TIME_STAMP:
				{
					// Client time is stored in whole seconds next to the server value.
					int time = (int)Time.realtimeSinceStartup;
					clientPreTime = time;
					serverPreTime = (int)arg;
					MangoTime.Instance.SetTimeFromServer((int)arg);
					break;
				}
				case MangoTimeMsgID.MT_ESCAPE:
				{
					MangoTime.Instance.SetEscapeTimeFromServer((int)arg);
					break;
				}
				case MangoTimeMsgID.MT_OPENTIME:
				{
					MangoTime.Instance.SetServerOpenTime((int)arg);
					break;
				}
				case  MangoTimeMsgID.MT_TIMEZONE:
				{
					MangoTime.Instance.SetTimeZone((int)arg);
					break;
				}
				case MangoTimeMsgID.GET_SERVER_TICK:
				{
					syncInfo[1] = (uint)(Time.realtimeSinceStartup * 1000.0f);
					// Keeps only the sample with the shortest round trip. Example: sent at 1000 ms
					// and received at 1080 ms gives a round trip of 80; if that beats the best,
					// slot 3 becomes 1040 and slot 5 the server tick.
					uint roundTime = syncInfo[1] - syncInfo[0];
					if( roundTime < syncInfo[4])
					{
						syncInfo[2] = syncInfo[0];
						syncInfo[3] = (syncInfo[1] - roundTime/2);
						syncInfo[4] = roundTime;
						syncInfo[5] = arg;
					}
					CheckTime(arg);
					timerManager.DelTimer(getServerTickTimer);
					// Each reply schedules the next request after 3000 ms, so requests never
					// overlap.
					getServerTickTimer = timerManager.AddTimer(3000, 0, GetServerTickReq);
					break;
				}
			}
		}


		void CheckTime(uint svrTime){
		}


		#endregion


		private void UsedTool()
		{
		}
		
		private void OnMultiLogin(byte type)
		{
			switch((MultiLoginType)type)
			{
				case MultiLoginType.LOGIN_OTHERWHERE:
				{
					LoggerHelper.Info("[账户顶号]");
					
					// The dialog's confirm callback quits the application.
					Singleton<LuaSystem>.Instance.ShowSingleTipBox(LanguageData.GetContent(104), LanguageData.GetContent(103), LanguageData.GetContent(102), () => {
						LoggerHelper.Info("被顶号退出游戏");
						UnityEngine.Application.Quit();
					});
				}
					break;
				case MultiLoginType.RELOGIN_AFTER_DISCONNECT:
				{
					// A reconnect to the same account only refreshes the cell; no dialog is shown.
					ServerProxy.Instance.CheckAndUpdateCellWhenRelogin();
				}
					break;
			}
		}

		private void StartFightResp()
		{
            // Starting a fight goes through the normal world-entry path, which re-skins when the
            // model already exists.
            OnEnterWorld();
		}

		/// <summary>
		/// 全服广播
		/// </summary>
		void broadCastResp(byte id,string msg)
		{
			// Id 1 shows a dialog and id 2 a scrolling text; other ids are ignored.
			if(id==1)
			{
				Singleton<LuaSystem>.Instance.ShowSingleTipBox(
					msg,
					LanguageData.GetContent(106), LanguageData.GetContent(109), null);
			}
			else if(id==2)
			{
				Singleton<LuaSystem>.Instance.ShowWaveText(msg);
			}
		}

		/// <summary>
		/// 被踢下线
		/// </summary>
		void kickOutResp(string msg)
		{
			// Only shows the message; nothing here disconnects or quits.
			LoggerHelper.Info("[被踢]");
			Singleton<LuaSystem>.Instance.ShowSingleTipBox(
				msg,
				LanguageData.GetContent(106), LanguageData.GetContent(102), null);
		}


		private void RoomResp(ushort msgID, LuaTable lt)
		{
			// Message ids not handled below are ignored.
			switch (msgID)
			{
			// 拾取掉落
			case 1:
					// Pickup happens only when both the drop and the picker exist locally.
					uint dropEid = uint.Parse(lt["dropEID"].ToString());
					uint pickEid = uint.Parse(lt["pickEID"].ToString());
					EntityDrop dropEntity = GameWorld.Instance.GetEntity<EntityDrop>(dropEid);
					EntityBase pickEntity = GameWorld.Instance.GetEntity<EntityBase>(pickEid);
					if (dropEntity != null && pickEntity != null)
					{
						dropEntity.Pickup(pickEntity);
					}
					break;
			// Ids 5 and 113 both make experience fly from the dead entity's position to the
			// attacker.
			case 5:
                case 113:
                    //是不是玩家有差异暂时处理成一样
                    uint deatherEid = uint.Parse(lt["deatherEID"].ToString());
				    uint attackerEid = uint.Parse(lt["attackerEID"].ToString());
				    EntityBase deather = GameWorld.Instance.GetEntity<EntityBase>(deatherEid);
				    EntityBase attacker = GameWorld.Instance.GetEntity<EntityBase>(attackerEid);
				    if (deather != null && attacker != null)
				    {
					    BattlePhysicalUtils.GenerateExpFlyTo(deather.Transform.position, attacker);
				    }
					break;
			}
		}
		
		private void PropsResp(LuaTable mlt)
		{	
			Dictionary<string , float> allProp;//属性字典记录全部需求属性
			
			// Merges into propsDic and overwrites matching keys; keys missing from the message
			// keep their old values.
			if ( Utils.ParseLuaTable<Dictionary<string,float>>(mlt, out allProp) )//转换lua传来的全部属性
			{
				foreach (KeyValuePair<string, float> kv in allProp)
				{
					propsDic[kv.Key] = kv.Value ;
				}
			}
			else  LoggerHelper.Error("属性解析错误, lt=" + mlt);
		}

		/// <summary>获取属性</summary>
		/// <param name="propName">属性id</param>
		/// <returns>属性值</returns>
		public float GetProp(string propName)
		{
			float propValue = -1;
			propsDic.TryGetValue(propName , out propValue);
			return propValue;
		}
		
		private void ChargeResp(byte err, uint amount,uint diamond)
		{
			string msg = "rpc_from_server: amount:" + amount
				+ ", diamond:" + diamond;
			
			// err 0 means success; both outcomes pass the amount and diamond text to the SDK.
			if (err == 0)
			{
				SdkSystem.Instance.OnFnSdkPaySuccess(msg);
			}
			else
			{
				SdkSystem.Instance.OnFnSdkPayFailed(msg);
			}
		}


		private void GetItemResp(uint itemId, uint count, uint reason, LuaTable lt)
		{
			// Only the two mail reasons below trigger the floating display; other reasons are
			// ignored.
			if (reason == REASON_MAIL_PLAT || reason == REASON_MAIL_COMPENSATE)
			{
				CheckGetSomething(itemId, count);
			}
		}

		private const uint REASON_MAIL_PLAT = 6000;
		private const uint REASON_MAIL_COMPENSATE = 6001;

		private void CheckGetSomething(uint itemId, uint count)
		{
			// Shows the count in the floating item queue under a fixed label.
			Singleton<LuaSystem>.Instance.ShowFloatItemQueue(null, "金币", count);
		}

		#endregion

		private void PingResp(uint time)
		{
			// Sends the echoed time to the ping system.
			Singleton<PingSystem>.Instance.PingResp(time);
		}
	}
}
