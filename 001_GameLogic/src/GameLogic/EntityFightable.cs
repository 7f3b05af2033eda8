/*
 * Gives every combat-capable entity its shared client-side combat behaviour: death and revival,
 * shield effects, battle state, grass visibility, skill casting with cooldowns, and buff-driven
 * state effects. A server-style 64-bit state mask is compared bit by bit, and each changed bit is
 * turned into buff table lookups that change movement, attack ability, animation and effects.
 * Death is derived from one bit of that mask and drives the OnDead or OnRelive flow. Effect
 * changes are queued in add and remove dictionaries, and Update applies them once per frame,
 * removals first, while a counting dictionary tracks what is currently shown. Subclasses provide
 * the model, motor and effect components and override the grass visibility hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogic.BattleManagement;
using Mango;
using Mango.DataStructure;
using Mango.GameData;
using UnityEngine;
using LayerMask = Mango.Utils.LayerMask;

namespace GameLogic
{
    /// <summary>
    /// Abstract base for fightable entities; subclasses must set up Transform, motor, sfxHandler,
    /// actor and battleManager, because most members here check or use them.
    /// </summary>
    public abstract class EntityFightable : EntityBase
    {
        /// <summary>
        /// 状态标记，用于状态管理
        /// </summary>
        protected ulong _stateFlag;
        /// <summary>
        /// 最后致死的动作id
        /// </summary>
        protected int _killerActionId;
        /// <summary>
        /// c#未实现bit类型，暂用byte代替，当前只区分死亡，活着两种状态
        /// </summary>
        private byte _deathFlag = (byte) 0;
        /// <summary>
        /// 重生计时器
        /// </summary>
        private uint reliveTimer = 0u;
        /// <summary>
        /// Cached length of the first animation clip whose name contains "getup"; 0 means not found
        /// yet, so the lookup is retried.
        /// </summary>
        private float _getUpMotionLength;
        /// <summary>
        /// Maps a shield percentage threshold to an effect id; loaded lazily from the global
        /// "shield_fx" parameter the first time shield is set.
        /// </summary>
        private Dictionary<int, int> shieldFxIds;
        /// <summary>
        /// Stored as float so that CheckShield's percentage division is done in floating point.
        /// </summary>
        private float _shield;

        private uint _maxShield;

        /// <summary>
        /// Effect id currently shown for the shield; 0 means none.
        /// </summary>
        private int curShieldFx;
        /// <summary>
        /// Stays false until CheckShield passes its component guard, so Update keeps retrying the
        /// check until the model exists.
        /// </summary>
        private bool firstShieldCheck;

        /// <summary>
        /// Seconds the in-battle flag lasts after the last cast; read once from the global
        /// parameter, which is in milliseconds.
        /// </summary>
        private float battleStateDuration;
        private float battleTimeStamp;
        private bool _state_in_battle;

        /// <summary>
        /// 草地相关KEY
        /// </summary>
        private int grassCounter = 0;

        # region 技能相关

        /// <summary>
        /// 技能CD映射表
        /// skillID为key
        /// </summary>
        private Dictionary<int, float> minorWeaponCDMap = new Dictionary<int, float>();

        /// <summary>
        /// Target kept by skill auto-rotation; reused while it stays inside the rotation limits and
        /// replaced otherwise.
        /// </summary>
        private EntityBase autoAimTarget;

        /// <summary>
        /// 上一次使用副武器技能时间
        /// 公共CD使用
        /// </summary>
        private float lastUseMinorWeaponTime = 0f;

        /// <summary>
        /// 上一次使用副武器技能ID
        /// 公共CD使用
        /// </summary>
        private int lastUseMinorSkill = 0;

        /// <summary>
        /// 技能攻击时间轴
        /// </summary>
        public List<uint> atkTimer = new List<uint>();

        # endregion

        #region 受击相关

        /// <summary>
        /// 当前的受击动作
        /// </summary>
        public int curHitActionID;
        /// <summary>
        /// 忽略碰撞计时器
        /// </summary>
        public uint ignoreCollisionTimer;
        /// <summary>
        /// 技能额外移动计时器
        /// </summary>
        public uint skillExtraMoveTimer;
        /// <summary>
        /// 受击恢复的时间
        /// </summary>
        public float hitRecoveryTime;

        #endregion

        #region 技能表现相关

        // 当前施法技能
        public int curSkillID;
        // 当前施法活跃的动作
        public ulong curActionSeq;
        // 施法活跃动作计数器
        public ulong actionSeqCnt;

        public string skillActName;

        #endregion

        /// <summary>
        /// Reference count per effect id of state effects that are actually playing.
        /// </summary>
        private readonly Dictionary<int, int> _currentFxList = new Dictionary<int, int>();
        /// <summary>
        /// Effect ids queued to play on the next DoCheckFx; a false value means the add was
        /// cancelled by a queued removal.
        /// </summary>
        private readonly Dictionary<int, bool> _needAddFxList = new Dictionary<int, bool>();
        /// <summary>
        /// Effect ids queued to be removed on the next DoCheckFx; the bool value is not read.
        /// </summary>
        private readonly Dictionary<int, bool> _needRemoveFxList = new Dictionary<int, bool>();

        /// <summary>
        /// Cleared only while ClearObsoleteStateFx runs, so that effects cannot be queued during
        /// the purge.
        /// </summary>
        private bool _allowFxOperation = true;

        /// <summary>
        /// 当前是否被怪群攻击
        /// </summary>
        private bool isZombied;
        /// <summary>
        /// Backing field for fightState_moveByServer.
        /// </summary>
        private bool moveByServer;
        /// <summary>
        /// 当前是否处在空中挨打状态
        /// </summary>
        public bool isHitedInTheAir;

        protected EntityFightable()
        {
        }

        # region 重写基类接口

        /// <summary>
        /// Registers for the avatar grass event so that every fightable recomputes its visibility
        /// when the player's grass changes.
        /// </summary>
        public override void OnEnterWorld()
        {
            base.OnEnterWorld();
            addListener();
        }

        public override void OnLeaveWorld()
        {
            // Removes the listener before the base class leaves the world, mirroring the order in
            // OnEnterWorld.
            removeListener();
            base.OnLeaveWorld();
        }

        private void addListener()
        {
            EventDispatcher.AddEventListener("LogicEvent.PropertyEvent.AvatarGrassChanged", SetModelVisibleByGrass);
        }

        private void removeListener()
        {
            EventDispatcher.RemoveEventListener("LogicEvent.PropertyEvent.AvatarGrassChanged", SetModelVisibleByGrass);
        }

        public override bool IsDead
        {
            // Any nonzero death flag counts as dead.
            get { return _deathFlag > 0; }
        }

        /// <summary>
        /// Assigning a new mask first dispatches per-bit changes and then updates the death flag
        /// from the DEAD bit.
        /// </summary>
        public virtual ulong stateFlag
        {
            get { return _stateFlag; }
            set
            {
                // An unchanged mask returns early, so no state callbacks fire again.
                if (_stateFlag == value) return;
                // Runs before _stateFlag and deathFlag are updated, so during state processing
                // IsDead still reports the previous death state.
                StateChange(_stateFlag, value);
                this._stateFlag = value;

                // BitTest gives 0 or 1, so deathFlag only ever receives those two values from
                // here.
                byte deathFlag = (byte) _stateFlag.BitTest((int)StateFlag.DEAD);
                if (deathFlag != this.deathFlag)
                    this.deathFlag = deathFlag;
            }
        }

        /// <summary>
        /// 最后致死的动作id（目前为技能id）
        /// </summary>
        public int killerActionId
        {
            get { return _killerActionId; }
            set
            {
                _killerActionId = value;
            }
        }

        /// <summary>
        /// Setting a different value runs the death or revival flow before the field is stored;
        /// setting the same value only stores it.
        /// </summary>
        public byte deathFlag
        {
            get { return _deathFlag; }
            set
            {
                if (_deathFlag != value)
                {
                    // 1 means death; any other changed value, in practice 0, triggers revival.
                    if (value == 1)
                    {
                        // Uses whatever killerActionId was set before the state change arrived.
                        OnDead(killerActionId);
                    }
                    else
                        OnRelive();
                }

                _deathFlag = value;
            }
        }

        /// <summary>
        /// Stops movement, cancels a pending revival timer and switches to the "dead" motion state
        /// with the killing action id.
        /// </summary>
        public virtual void OnDead(int actionId)
        {
            if (!Transform) return;
            // Death that arrives during a revival cancels the getting-up flag, so StandFinished
            // will not run because its timer is deleted below.
            if (isGettingUpFromDeath)
            {
                LoggerHelper.Error("复活过程中, 后端又告知要死掉, 不知如何是好ing...");
                isGettingUpFromDeath = false;
            }

            // Removing the revival timer keeps StandFinished from switching a dead entity back to
            // idle.
            if (timerManager != null)
                timerManager.DelTimer(reliveTimer);

            // Records when death happened, in Unity game time.
            lastDeadTime = Time.time;
            StopMoving();
            ResetAnimator();
            ChangeMotionState("dead", actionId);
        }

        /// <summary>
        /// 在MakeActor时候处理一遍Die状态(避免死之前转身,缓动未知动画)
        /// </summary>
        public virtual void CheckDeadWhenCreateModel()
        {
            if (deathFlag == 1)
                OnDead(killerActionId);
        }

        protected virtual void StopMoving()
        {
            if (motor) motor.StopMove();
        }

        /// <summary>
        /// Starts the get-up animation and schedules StandFinished for when it is nearly complete;
        /// a second call during the same get-up is ignored.
        /// </summary>
        public virtual void OnRelive()
        {
            // Guards against reviving twice while the get-up animation is already playing.
            if (isGettingUpFromDeath) return;

            // Cleared by StandFinished, or by OnDead if death arrives mid get-up.
            isGettingUpFromDeath = true;

            ClearSkill();
            if (motor)
                motor.SetNormalMoveSpeed(0);

            ResetAnimator();
            SetAction(ActionConstants.RELIVE);
            SetActionImmediate("Base Layer.getup");

            // Example: a 2.0 s getup clip yields 1.9 s, which becomes a 1900 ms timer below.
            float length = GetGetUpMotionLength();
            timerManager.DelTimer(reliveTimer);
            // Any previous revival timer is deleted first, so only one StandFinished is pending.
            reliveTimer = timerManager.AddTimer((uint) (length*1000), StandFinished);
        }

        /// <summary>
        /// Returns 95 percent of the getup clip length so that idle starts just before the clip
        /// ends; 0.5 s when there is no animator or controller.
        /// </summary>
        private float GetGetUpMotionLength()
        {
            if (!animator || !animator.runtimeAnimatorController)
                return 0.5f;

            // The search runs only while the cached length is 0, so it is repeated on each call if
            // no clip matches.
            if (_getUpMotionLength == 0)
            {
                var controller = animator.runtimeAnimatorController;
                foreach (AnimationClip clip in controller.animationClips)
                {
                    // Takes the first clip whose name contains "getup" in the controller's clip
                    // order.
                    if (clip && clip.name.Contains("getup"))
                    {
                        _getUpMotionLength = clip.length;
                        break;
                    }
                }
            }

            return _getUpMotionLength*0.95f;
        }

        /// <summary>
        /// Timer callback for the end of revival: returns to idle and gives input and movement
        /// control back.
        /// </summary>
        private void StandFinished()
        {
            ChangeMotionState("idle");
            // Re-enables the control stick that ClearSkill or state processing may have disabled.
            enableStick = true;

            isGettingUpFromDeath = false;
            if (motor)
                motor.canMove = true;
        }

        public bool state_makeupBullet { get; set; }

        /// <summary>
        /// The getter truncates the stored float to uint.
        /// </summary>
        public virtual uint shield
        {
            get { return (uint)this._shield; }
            set
            {
                // Storing the new value comes before the effect table load and the check, so
                // CheckShield uses the new amount.
                this._shield = (float)value;

                // The table is loaded once and reused on every later shield update.
                if (this.shieldFxIds == null)
                {
                    this.shieldFxIds = GlobalParamsData.GetDictionary("shield_fx");
                }

                this.CheckShield();
            }
        }

        public virtual uint maxShield
        {
            get { return this._maxShield; }
            set
            {
                this._maxShield = value;
            }
        }

        /// <summary>
        /// Picks the shield effect tier for the current shield percentage and swaps the playing
        /// effect only when the tier changes.
        /// </summary>
        protected void CheckShield()
        {
            // Without a model or effect handler nothing is done, and firstShieldCheck stays false
            // so that Update retries.
            if (!Transform || !sfxHandler || !sfxHandler.theOwner)
            {
                return;
            }

            this.firstShieldCheck = true;

            int targetShieldFx = 0;
            // A shield of 0 leaves the target at 0, which removes any current shield effect and
            // plays none.
            if (this._shield != 0)
            {
                int shieldPercent = 0;
                // Percentage of the maximum: 40 of 80 gives 50.
                float curPercent = this._shield / (float)this.maxShield * 100;

                // Chooses the largest threshold key strictly below the current percentage; with
                // keys 0, 30 and 70 and 50 percent it chooses 30.
                foreach (KeyValuePair<int, int> item in this.shieldFxIds)
                {
                    if (curPercent > item.Key && item.Key > shieldPercent)
                    {
                        shieldPercent = item.Key;
                    }
                }
                // When no key is below the percentage, shieldPercent stays 0 and the entry at key
                // 0 is used.
                targetShieldFx = this.shieldFxIds[shieldPercent];
            }

            // Equal tiers leave the playing effect alone, so repeated updates do not restart it.
            if (this.curShieldFx != targetShieldFx)
            {
                // 0 marks no effect, so there is nothing to remove the first time.
                if (this.curShieldFx != 0)
                {
                    this.RemoveFx(this.curShieldFx);
                }

                this.curShieldFx = targetShieldFx;
                this.PlayFx(this.curShieldFx);
            }
        }

        public virtual void CheckBattleManager()
        {
            if (battleManager != null)
            {
                battleManager.RefreshTransformNodes();
            }
        }

        public bool state_in_battle
        {
            get { return this._state_in_battle; }
        }

        /// <summary>
        /// Marks the entity as in battle for battleStateDuration seconds from now; Update clears
        /// the flag after that.
        /// </summary>
        public void SetInBattle()
        {
            this.battleTimeStamp = Time.time;
            this._state_in_battle = true;

            // 0 means not loaded yet; the global value is in milliseconds, so 5000 becomes 5
            // seconds.
            if (this.battleStateDuration == 0)
            {
                // If the parameter is 0 the load is repeated on every call, and Update clears the
                // flag on the next frame.
                this.battleStateDuration = GlobalParamsData.GetInt("battle_state_duration") * .001f;
            }

            SetModelVisibleByGrass();
        }

        public virtual string Grass { get; private set; }

        /// <summary>
        /// Counts overlapping grass triggers that share a name, so that leaving one of two
        /// overlapping patches keeps the entity hidden.
        /// </summary>
        public virtual void EnterGrass(string name)
        {
            // A second trigger of the same grass only raises the count, so visibility is not
            // recomputed.
            if (name == Grass)
            {
                grassCounter++;
            }
            else
            {
                // Entering grass with another name replaces the current grass and resets the count
                // to 1.
                Grass = name;
                grassCounter = 1;

                SetModelVisibleByGrass();

                // Only the player's avatar raises the event, because other entities' visibility
                // depends on the player's grass.
                if (entityType == EntityType.Avatar)
                {
                    EventDispatcher.TriggerEvent("LogicEvent.PropertyEvent.AvatarGrassChanged");
                }
            }
        }

        /// <summary>
        /// Names other than the current grass are ignored, so leaving an old patch after entering a
        /// new one changes nothing.
        /// </summary>
        public virtual void ExitGrass(string name, bool isForceExit = false)
        {
            if (name != Grass) return;

            // A forced exit drops all overlapping triggers at once, for example 3 to 0.
            if (isForceExit)
                grassCounter = 0;
            else
                grassCounter--;

            // Only the last exit clears the grass and refreshes visibility.
            if (grassCounter == 0)
            {
                Grass = string.Empty;
                SetModelVisibleByGrass();

                if (entityType == EntityType.Avatar)
                {
                    EventDispatcher.TriggerEvent("LogicEvent.PropertyEvent.AvatarGrassChanged");
                }
            }
        }

        //草地相关：设置模型是否可见
        protected bool VisibleInGrass
        {
            get {
                // Visible when outside grass, when in battle, when on the player's faction, or
                // when sharing the player's grass.
                return Grass.IsNullOrEmpty()
                || state_in_battle
                || factionID == GameWorld.Instance.thePlayer.factionID
                || Grass == GameWorld.Instance.thePlayer.Grass;
            }
        }

        protected virtual void SetModelVisibleByGrass()
        {
        }

        /// <summary>
        /// Each frame applies queued effects, retries the first shield check and ends the battle
        /// state once it has expired.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Pending effect adds and removals from state changes are applied here, once per
            // frame.
            DoCheckFx();

            // Covers shields set before the model and effect handler existed.
            if(!this.firstShieldCheck)
            {
                this.CheckShield();
            }

            // Example: cast at 10.0 s with a 5 s duration; from 15.0 s onward the flag clears and
            // visibility is recomputed.
            if(this._state_in_battle && Time.time - this.battleTimeStamp > this.battleStateDuration)
            {
                this._state_in_battle = false;
                this.SetModelVisibleByGrass();
            }
        }

        # endregion

        # region 技能相关

        public void ClearAutoAimTarget()
        {
            autoAimTarget = null;
        }

        /// <summary>
        /// 释放技能
        /// </summary>
        /// <param name="skillID"></param>
        /// <param name="fromRpc"></param>
        /// <param name="castCenter"></param>
        /// <param name="targets">
        /// 客户端指定的技能命中目标. 这可以统一与服务端执行统计校验.
        /// 不过, 目前仅用于填充特殊子弹对象.
        /// </param>
        /// <returns></returns>
        public virtual bool CastSkill(int skillID, bool fromRpc = false, ushort castFace = 65535, float3 castCenter = null,
            List<EntityBase> targets = null, Dictionary<string, float> propDic = null)
        {
            // Casting fails when there is no GameObject, when dead or when the skill has no data;
            // otherwise it always returns true, even without a battleManager.
            if (!GameObject || IsDead)
                return false;

            SkillData spelldata = GameData<SkillData>.GetData(skillID);
            if (spelldata == null)
                return false;

            // Recorded before dispatch so that ClearSkill can later remove this skill's effects.
            curSkillID = skillID;
            lastUseSkillTime = Time.time;
            // Casting puts the entity in battle, which makes it visible inside grass.
            SetInBattle();

            if (fromRpc)
            {
                face = castFace;
            }
            // Auto-rotation only applies to the avatar when its motor is not already rotating and
            // the skill lists at least an angle and a layer value.
            if (entityType == EntityType.Avatar && !(motor as MotorAvatar).isRotateEffect && !spelldata.autoRotate.IsNullOrEmpty() && spelldata.autoRotate.Count >= 2)//自动转向
            {
                // The table value is scaled by 0.01, so 4500 gives 45.
                float AutoCheckAngle = spelldata.autoRotate[0] * 0.01f;
                int AutoFindTargetLayerNumber = spelldata.autoRotate[1];
                // The current aim target is kept while it is still inside the limit; otherwise a
                // new best target is chosen.
                if (!BattleManagerHelper.CheckTargetIsInLimit(Transform, autoAimTarget, AutoCheckAngle, AutoFindTargetLayerNumber, LayerMask.Hero | LayerMask.Monster | LayerMask.Pet))
                    autoAimTarget = BattleManagerHelper.LookAtBestTarget(Transform, AutoCheckAngle, AutoFindTargetLayerNumber, LayerMask.Hero | LayerMask.Monster, LayerMask.Beast);
            }

            // Actual skill execution is left to the battle manager; without one only the state
            // above changes.
            if (battleManager != null)
            {
                var castSkillArg = new CastSkillArg {
                    fromRpc = fromRpc,
                    castCenter = castCenter,
                    targets = targets,
                    atkerPropDic = propDic,
                };
                battleManager.CastSkill(skillID, castSkillArg);
            }
            return true;
        }

        /// <summary>
        /// Stops hit handling and the current skill, optionally removing its effects and
        /// re-enabling the stick, and halts motor movement.
        /// </summary>
        public virtual void ClearSkill(bool removeSfx = false, bool resetStick = false)
        {
            // Runs while curSkillID is still set, so ClearHitAct's effect removal can use it.
            ClearHitAct(removeSfx);

            if (curSkillID != 0)
            {
                //技能表现的清理 移除技能的特效
                if (removeSfx)
                {
                    RemoveSfx(GameData<SkillData>.GetData(curSkillID));
                }
                curSkillID = 0;
            }
            // Only the list of timer ids is emptied here.
            atkTimer.Clear();
            if (motor && Transform)
            {
                if (resetStick)
                {
                    enableStick = true;
                }
                // Zero speed and a zero direction stop any movement that the skill drove.
                motor.SetNormalMoveSpeed(0);
                motor.SetMoveDirection(Vector3.zero, Space.World);
            }
        }

        public virtual bool LeaveSkill(int skillID)
        {
            return false;
        }

        /// <summary>
        /// 重置副武器CD
        /// </summary>
        public virtual void ResetMinorWeaponCD()
        {
            minorWeaponCDMap.Clear();
            lastUseMinorWeaponTime = 0;
            lastUseMinorSkill = 0;
        }

        /// <summary>
        /// 获取副武器技能冷却时间
        /// </summary>
        /// <param name="skillID">副武器技能ID</param>
        /// <returns></returns>
        public virtual float GetMinorWeaponUseTime(int minorSkill)
        {
            // Returns the Time.time value of the skill's last accepted cast, or 0 if it has never
            // been cast since the last reset.
            if (minorWeaponCDMap.ContainsKey(minorSkill))
            {
                return minorWeaponCDMap[minorSkill];
            }

            return 0;
        }

        /// <summary>
        /// 获取主武器与副武器的公共冷却时间
        /// 注意：该时间是剩余冷却时间，若小于公共CD值，会返回公共CD值
        /// </summary>
        /// <returns></returns>
        public float GetCommonCD(int minorSkill, float minorCD, float commonCD)
        {
            // 0 means no cast has been recorded for this skill.
            float minorTime = GetMinorWeaponUseTime(minorSkill);
            // Never cast: the full common CD applies.
            if (minorTime == 0)
            {
                return commonCD;
            }

            // Example: a minor CD of 5 s cast 1 s ago leaves 4 s.
            float remainCD = minorCD - (Time.time - minorTime);
            // With 4 s left and a 0.5 s common CD the result is 0; with 0.2 s left it is 0.5.
            if (remainCD > commonCD)
            {
                return 0;
            }

            return commonCD;
        }

        /// <summary>
        /// 放副武器技能
        /// </summary>
        /// <param name="skillID">副武器技能id</param>
        /// <param name="fromRpc"></param>
        /// <returns></returns>
        public virtual bool CastMinorWeaponSkill(int skillID, bool fromRpc = false, ushort castFace = 65535, float3 ownerPos = null, float3 startPos = null, float3 endPos = null)
        {
            // Local casts must pass both the shared common CD and the skill's own CD; casts from
            // RPC skip both checks.
            if (!GameObject || IsDead)
                return false;

            SkillData spelldata = GameData<SkillData>.GetData(skillID);
            if (spelldata == null)
            {
                LoggerHelper.Info("找不到副武器对应技能数据，副武器id： " + skillID);
                return false;
            }

            //释放技能
            var curTime = Time.time;
            // Both table values are in milliseconds: 500 becomes 0.5 s.
            var cd = spelldata.cdClient * 0.001f;
            var commonCD = spelldata.common * 0.001f;
            // Example: last minor cast at 10.0 s and now 10.3 s gives 0.3, which is within a 0.5 s
            // common CD and is rejected.
            var diffTime = curTime - lastUseMinorWeaponTime;

            //判断公共CD
            if (!fromRpc && diffTime <= commonCD)
            {
                LoggerHelper.Info("副武器技能公共CD没过，CD：" + commonCD + ", curTime: " + curTime + ", lastTime: " + lastUseMinorWeaponTime + ", fromRpc: " + fromRpc.ToString());
                return false;
            }

            //判断CD
            if (!fromRpc && minorWeaponCDMap.ContainsKey(skillID)
                && curTime - minorWeaponCDMap[skillID] <= cd)
            {
                LoggerHelper.Info("副武器技能CD没过，副武器id：" + skillID + ", CD: " + cd + ", curTime: " + curTime + ", lastTime: " + minorWeaponCDMap[skillID] + ", fromRpc: " + fromRpc.ToString());
                return false;
            }

            // Reached only after both checks, so rejected casts neither enter battle nor update
            // the timestamps.
            SetInBattle();

            //更新冷却时间
            lastUseMinorWeaponTime = curTime;
            // Recorded together with the shared time, for the common CD.
            lastUseMinorSkill = skillID;
            // The same timestamp serves as this skill's own CD start and as the shared common CD
            // start.
            minorWeaponCDMap[skillID] = lastUseMinorWeaponTime;

            // RPC casts take the facing sent by the server; local casts keep their current face.
            if (fromRpc)
            {
                face = castFace;
            }

            //释放技能
            if (battleManager != null)
            {
                var castSkillArg = new CastMinorWeaponSkillArg {
                    fromRpc = fromRpc,
                    castFace = castFace,
                    ownerPos = ownerPos,
                    startPos = startPos,
                    endPos = endPos,
                };
                battleManager.CastMinorWeaponSkill(skillID, castSkillArg);
            }

            return true;
        }

        # endregion

        # region 受击相关

        /// <summary>
        /// 清理受击逻辑
        /// </summary>
        public virtual void ClearHitAct(bool removeSfx = false)
        {
            //受击表现的清理 移除当前受击的特效
            if (curHitActionID != 0 && removeSfx)
            {
                // Uses curSkillID, so it removes the effects of the skill being cast, not of the
                // hit action.
                RemoveSfx(curSkillID);
            }

            curHitActionID = 0;
        }

        # endregion

        # region 技能表现相关

        /// <summary>
        /// Removes every effect listed as a key in the skill's sfx table from this entity's effect
        /// handler.
        /// </summary>
        public virtual void RemoveSfx(int skillID)
        {
            if (!sfxHandler)
                return;
            //移除施法特效
            SkillData castingSkillData = GameData<SkillData>.GetData(skillID);
            if (castingSkillData == null || castingSkillData.sfx.IsNullOrEmpty())
                return;

            // Only the keys matter here; the values are the play delays used in HandleAttackingFx.
            Dictionary<int, int>.KeyCollection sfxList = castingSkillData.sfx.Keys;
            foreach (var sfxKey in sfxList)
            {
                sfxHandler.RemoveFXs(sfxKey);
            }
        }

        public virtual void RemoveSfx(SkillData skilldata)
        {
            if (skilldata == null)
                return;
            this.RemoveSfx(skilldata.id);
        }

        /// <summary>
        /// Ends hit handling when the animation moves from a hit, getup or push state into ready or
        /// a run state.
        /// </summary>
        public virtual void ActionChange(string preActName, string currActName)
        {
            // Replaces a null skillActName with an empty string.
            if (null == this.skillActName)
            {
                this.skillActName = string.Empty;
            }

            // 切到ready，run，run_left，run_right，run_back时，若上一动作为受击、起身或击退，则清理受击逻辑
            if (currActName.EndsWith("ready") ||
                currActName.EndsWith("run") ||
                currActName.EndsWith("run_left") ||
                currActName.EndsWith("run_right") ||
                currActName.EndsWith("run_back"))
            {
                // Example: "Base Layer.hit" to "Base Layer.ready" clears the hit; "hit" to
                // "attack" does not.
                if (preActName.EndsWith("hit") || preActName.EndsWith("getup") || preActName.EndsWith("push"))
                {
                    ClearHitAct();
                }
            }
        }

        /// <summary>
        /// True once game time has passed hitRecoveryTime.
        /// </summary>
        public bool state_outOfRecoveryTime
        {
            get { return Time.time > hitRecoveryTime; }
        }

        /// <summary>
        /// 取得当前施法活跃的动作序号
        /// </summary>
        public ulong GetActionSeq()
        {
            // Returns the current counter and then increments it, so each call gives a new value:
            // 0, 1, 2 and so on.
            return actionSeqCnt++;
        }

        /// <summary>
        /// 执行技能表现层动作
        /// 每次FromRpc或者LocalEvent使用技能时候会调用
        /// </summary>
        public virtual void CastSkillAction(EntityFightable theOwner, SkillData skill, List<EntityBase> targets, Dictionary<string, float> propDic)
        {
            // Runs the presentation of a cast in order: movement, animation with its end timer,
            // delayed effects, then sound.
            HandleAttackingMove(theOwner, targets);
            HandleAttackingAction(theOwner, skill);
            HandleAttackingFx(theOwner, skill, propDic);
            HandleAttackingSound(theOwner, skill);
        }

        private static void HandleAttackingMove(EntityFightable theOwner, List<EntityBase> targets)
        {

        }


        // 特效展示
        private static void HandleAttackingFx(EntityFightable theOwner, SkillData skill, Dictionary<string, float> propDic)
        {
            // Fixed at 1, so each delay is used as it is stored in the table.
            float actionSpeed = 1f;

            Dictionary<int, int> sfx = skill.sfx;
            if (!sfx.IsNullOrEmpty())
            {
                // Each entry pairs an effect id with its delay.
                foreach (KeyValuePair<int, int> kvp in sfx)
                {
                    //依序读取
                    int sfxID = kvp.Key;
                    // Example: an entry 2001 to 300 queues effect 2001 with a delay value of 300.
                    float delay = kvp.Value * actionSpeed;
                    var fxPlayArg = new FxPlayArg { propDic = propDic };
                    // Effects play on the caster's handler and carry the attacker's property
                    // dictionary.
                    theOwner.sfxHandler.DelayPlaySfx((uint)delay, sfxID, fxPlayArg);//行为层表现,来源主人
                }
            }
        }

        private static void HandleAttackingSound(EntityFightable theOwner, SkillData skill)
        {
            if (null != skill.sound && skill.sound.Count > 0)
            {
                // The maximum of the integer Range is exclusive, so any entry of the list can be
                // picked.
                int soundId = skill.sound[UnityEngine.Random.Range(0, skill.sound.Count)];
                theOwner.PlaySound(soundId, EntityBase.SoundType.skill, false);
            }
        }

        private static void HandleAttackingAction(EntityFightable theOwner, SkillData skill)
        {
            // A new sequence number marks this cast as the latest; older end timers compare
            // against it and do nothing.
            ulong actionSeq = theOwner.GetActionSeq();
            theOwner.curActionSeq = actionSeq;

            // 施放技能使用动作
            if (skill.useAction > 0)
            {
                float actionSpeed = 1f;
                theOwner.SetAction(skill.useAction, actionSpeed);
            }
            // The weapon attack action is set even when the skill has no body action.
            theOwner.SetWeaponAction(ActionConstants.WEAPON_ATTACK);

            // 技能表现完成
            int actionDuration = skill.actionDuration; // 主模型占位时间
            // Skills without a duration schedule no end timer and so never return to idle by this
            // path.
            if (actionDuration > 0)
            {
                // Scaled by the attack speed reciprocal: 800 ms at 1.25 gives 1000 ms.
                uint actionTime = (uint)(actionDuration * theOwner.atkSpeedReciprocal);
                // 30 ms of padding past the action; the owner is passed in so that the callback
                // can check that it still exists.
                uint timerID = theOwner.timerManager.AddTimer<EntityFightable>(actionTime + 30, owner => OnCastSkillActionEnd(owner, actionSeq), theOwner);
                theOwner.atkTimer.Add(timerID);
            }
        }

        /// <summary>
        /// Ends a cast's animation only if no newer cast has started and the entity is not dead.
        /// </summary>
        private static void OnCastSkillActionEnd(EntityFightable theOwner, ulong actionSeq)
        {
            //theOwner是计时器因此需要判断是否有效
            if (!theOwner)
                return;
            //只有是当前延时未中断的情况，才可以发动
            if (theOwner.curActionSeq == actionSeq)
            {
                // Stops the skill sound even if the entity is dead; only the return to idle is
                // skipped then.
                theOwner.StopSound(EntityBase.SoundType.skill);
                // A dead entity keeps its death motion instead of being switched back to idle.
                if (theOwner.CurrentMotionState != "dead")
                {
                    //回复待机动作
                    theOwner.ChangeMotionState("idle");
                }
            }
        }

        # endregion
        #region 状态相关

        /// <summary>
        /// 是否被怪物攻击 攻击方 or 被攻击方 都为true m:true, z:false
        /// </summary>
        public bool fightState_Zombied
        {
            get { return isZombied; }
            protected set
            {
                // Freezes the animator at speed 0 while set and restores speed 1 when cleared.
                if (animator)
                    animator.speed = value ? 0 : 1;

                isZombied = value;
            }
        }
        /// <summary>
        /// 移动(被击飞) 完全有服务器驱动
        /// </summary>
        public bool fightState_moveByServer
        {
            get { return moveByServer; }
            protected set { moveByServer = value; }
        }
        /// <summary>
        /// 在天上被击中的的状态
        /// </summary>
        public bool fightState_HitAir
        {
            get { return isHitedInTheAir; }
            protected set
            {
                // Repeated assignments of the same value do nothing, so the air-hit handling
                // starts only once per transition to true.
                if (isHitedInTheAir == value)
                    return;

                isHitedInTheAir = value;
                // Only entering the state starts FightSateHitAir; leaving it only clears the flag.
                if (value)
                    FightSateHitAir.Start(this);
            }
        }
        #endregion

        #region 各种繁琐的战斗状态

        /// <summary>
        /// Compares all 64 bits and calls StateProc once per bit that changed, with add true for a
        /// bit that turned on.
        /// </summary>
        protected virtual void StateChange(ulong curVal, ulong nextVal)
        {
            // Example: 0b0010 to 0b0100 removes state 1 and then adds state 2, in ascending bit
            // order.
            for (int i = 0; i < 64; ++i)
            {
                int ancientValue = curVal.BitTest(i);
                int currentValue = nextVal.BitTest(i);
                if (ancientValue == currentValue)
                {
                    continue;
                }
                // Was on and is now off, so it is a removal.
                if (ancientValue == 1)
                {
                    StateProc(i, false, nextVal);
                }
                else
                {
                    StateProc(i, true, nextVal);
                }
            }
        }
        /// <summary>
        /// 修改战斗状态标记
        /// </summary>
        /// <param name="stateId">状态标记：参见GeneralState枚举</param>
        /// <param name="add">状态加和取消</param>
        private void StateProc(int stateId, bool add, ulong nextVal)
        {
            // The bit index is used as the BuffData id; bits with no buff entry are ignored
            // entirely.
            BuffData st;
            // Because of this early return, state 1 only clears the skill when buff 1 exists.
            if (!GameData<BuffData>.dataMap.TryGetValue(stateId, out st))
            {
                return;
            }

            switch (stateId)
            {
                // id == 1，死亡打断技能
                case 1:
                    // Runs for both adding and removing state 1, and removes the skill's effects
                    // as well.
                    ClearSkill(true);
                    break;
            }
            // Local Proc
            StateProc(st, add, nextVal);
        }

        /// <summary>
        /// Applies one buff's effects on movement, attack ability, animation and effects, keeping a
        /// restriction when another active buff also imposes it.
        /// </summary>
        private void StateProc(BuffData s, bool add, ulong nextVal)
        {
            // Each flag starts true and is turned off during removal when a still-active buff
            // shares that restriction.
            bool canMove = true;
            bool canAttack = true;
            bool attackFx = true;

            // 不添加状态，检查其他状态是否影响当前状态
            if (!add)
            {
                // Scans the states left in nextVal; the removed bit is already off there.
                for (int i = 0; i < 64; ++i)
                {
                    int val = nextVal.BitTest(i);
                    if (val == 0)
                    {
                        continue;
                    }

                    BuffData t;
                    if (!GameData<BuffData>.dataMap.TryGetValue(i, out t))
                    {
                        continue;
                    }

                    // Example: removing a root while a stun that also blocks movement stays on
                    // leaves movement blocked.
                    if (canMove && t.moveAble > 0 && s.moveAble > 0) // 该属性可以叠加多个状态
                        canMove = false;

                    if (canAttack && t.attackAble > 0 && s.attackAble > 0) // 该属性可以叠加多个状态
                        canAttack = false;

                    // Another active state showing the same effect keeps it playing.
                    if (attackFx && t.sfx == s.sfx) // 相同的特效只展示1个
                        attackFx = false;
                }
            }

            // add true blocks the stick and motor; add false frees them.
            if (canMove && s.moveAble >= 1)
            {
                if (motor)
                {
                    // 只说明能否使用主武器进行移动
                    enableStick = !add;
                    motor.canMove = !add;
                }
                if (entityType == EntityType.Avatar)
                {
                    SyncPos();
                }

                // A walking entity that becomes immobile is stopped at once and set to idle
                // without a transition.
                if (add && CurrentMotionState == "walking")
                {
                    motor.SetNormalMoveSpeed(0);
                    motor.ForceSetBlendTreeSpeed(0);
                    currentMotionState = "idle";
                }
            }
            // Attack ability follows the same pattern: blocked when added, restored when removed.
            if (canAttack && s.attackAble >= 1)
            {
                state_canAttack = !add;
            }

            // 动作修改，剔除死亡状态
            if (!IsDead && s.act > 0)
            {
                if (add)
                {
                    SetAction(s.act);
                }
                else
                {
                    SetAction(ActionConstants.IDLE);
                }
            }

            // 统一特效展示
            if (attackFx && s.sfx != 0)
            {
                // Effects go through the queue and are applied in the next DoCheckFx, not right
                // away.
                if (add)
                {
                    AddFXToPlay(s.sfx);
                }
                else
                {
                    AddFxToRemove(s.sfx);
                }
            }

            // 某些状态的不同拓展
            PostStateProc(s, add);
        }

        /// <summary>
        /// Extension point called after the general processing of each buff change.
        /// </summary>
        protected virtual void PostStateProc(BuffData s, bool add)
        {

        }

        #endregion


        #region 状态逻辑展示部分
        private IEnumerator CheckFX()
        {
            while (true)
            {
                if (!_allowFxOperation)
                {
                    yield return null;
                }

                if (_needAddFxList.Count == 0 && _needRemoveFxList.Count == 0)
                {
                    yield return null;
                }

                DoRemoveFx();
                DoAddFx();

                yield return WaitForFrames();
            }
        }
        /// <summary>
        /// Applies queued effect changes once per Update: removals first, so that a removal queued
        /// after an add in the same frame cancels that add.
        /// </summary>
        private void DoCheckFx()
        {
            // Nothing is applied until the actor exists; the queues keep their entries until then.
            if (!actor)
                return;

            // Applying is skipped while ClearObsoleteStateFx is running.
            if (!_allowFxOperation)
            {
                return;
            }

            if (_needAddFxList.Count == 0 && _needRemoveFxList.Count == 0)
            {
                return;
            }

            // Removal must come first because it sets matching pending adds to false, which
            // DoAddFx then skips.
            DoRemoveFx();
            DoAddFx();
        }
        /// <summary>
        /// 添加FX
        /// </summary>
        private void DoAddFx()
        {
            // Plays every add still marked true and then empties the queue.
            lock (_needAddFxList)
            {
                foreach (var kvp in _needAddFxList)
                {
                    // A false entry is an add cancelled by a removal in the same frame.
                    if (kvp.Value)
                    {
                        var fx = kvp.Key;
                        // The reference count rises even if the effect is already playing, so each
                        // add needs a matching removal.
                        _currentFxList.Increase(fx);
                        PlayFx(kvp.Key);
                    }
                }
                _needAddFxList.Clear();
            }
        }

        /// <summary>
        /// 移除FX
        /// </summary>
        private void DoRemoveFx()
        {
            // Removes queued effects that are playing, cancels matching pending adds and then
            // empties the queue.
            lock (_needRemoveFxList)
            {
                foreach (var kvp in _needRemoveFxList)
                {
                    var fx = kvp.Key;
                    // Marks a pending add as cancelled instead of deleting it, which keeps the
                    // dictionary unchanged while another loop may read it.
                    if (_needAddFxList.ContainsKey(fx))
                    {
                        _needAddFxList[fx] = false;
                    }

                    // Only effects with a positive count are removed; removing one that is not
                    // playing does nothing.
                    if (_currentFxList.ContainsKeyAndAboveZero(fx))
                    {
                        _currentFxList.DecreaseToZero(fx);
                        RemoveFx(fx);
                    }
                }
                _needRemoveFxList.Clear();
            }
        }

        private IEnumerator WaitForFrames(int waitFrames = 1)
        {
            var nowCount = waitFrames;
            while (nowCount > 0)
            {
                yield return null;
                nowCount--;
            }
        }

        private bool IsStillNeed2Show(int fx)
        {
            return _currentFxList.ContainsKeyAndAboveZero(fx);
        }

        private void AddFXtoPlay(IList<int> fxList)
        {
            for (int i = 0; i < fxList.Count; ++i)
            {
                AddFXToPlay(fxList[i]);
            }
        }

        /// <summary>
        /// Queues an effect to play; it is ignored during a purge or when the same effect is
        /// already queued for removal.
        /// </summary>
        private void AddFXToPlay(int fx)
        {
            if (!_allowFxOperation)
            {
                return;
            }
            // 正在要移除
            if (_needRemoveFxList.ContainsKey(fx))
            {
                // A removal queued before this add wins, so the effect is not shown.
                return;
            }
            // Queuing the same id twice before a flush counts only once.
            _needAddFxList[fx] = true;
        }

        private void AddFxToRemove(IList<int> fxList)
        {
            for (int i = 0; i < fxList.Count; ++i)
            {
                AddFxToRemove(fxList[i]);
            }
        }

        /// <summary>
        /// Removal requests are always accepted, even during a purge.
        /// </summary>
        private void AddFxToRemove(int fx)
        {
            _needRemoveFxList[fx] = true;
        }

        /// <summary>
        /// 从FX当前列表中清除并移除所有特效
        /// 一般是销毁前或者是怪物TP到服务器（玩家TP到服务器不会走OnDead流程）
        /// </summary>
        public virtual void ClearObsoleteStateFx()
        {
            // A purge already in progress returns here, so it does not nest.
            if (!_allowFxOperation)
            {
                return;
            }

            // Blocks AddFXToPlay for the duration, so RemoveFx side effects cannot requeue
            // effects.
            _allowFxOperation = false;
            // Each playing effect is removed once, whatever its count.
            foreach (var kvp in _currentFxList)
            {
                RemoveFx(kvp.Key);
            }

            // clear
            _needAddFxList.Clear();
            _needRemoveFxList.Clear();
            _currentFxList.Clear();

            // Queueing is allowed again only after all three dictionaries are empty.
            _allowFxOperation = true;
        }

        /// <summary>
        /// Both ids are ignored; any call purges all state effects.
        /// </summary>
        protected virtual void ClearStateFlagFx(uint fuckingOldId, uint damnNewId)
        {
            ClearObsoleteStateFx();
        }

        /// <summary>
        /// Returns the live dictionary itself, so changes by callers affect the queue state.
        /// </summary>
        public Dictionary<int, int> GetRemainFxDic()
        {
            return _currentFxList;
        }

        public Dictionary<int, bool> GetNeedAddFxList()
        {
            return _needAddFxList;
        }

        public Dictionary<int, bool> GetNeedRemoveFxList()
        {
            return _needRemoveFxList;
        }

        #endregion

        /// <summary>
        /// Forwards to the actor; without an actor the callback is dropped and never runs.
        /// </summary>
        public void AddCallbackInFrames(Action callback, int inFrames = 3)
        {
            if (actor)
            {
                actor.AddCallbackInFrames(callback, inFrames);
            }
        }

        public void AddCallbackInFrames<U>(Action<U> callback, U arg1, int inFrames = 3)
        {
            if (actor)
            {
                actor.AddCallbackInFrames(callback, arg1, inFrames);
            }
        }

        public void AddCallbackInFrames<U, V>(Action<U, V> callback, U arg1, V arg2, int inFrames = 3)
        {
            if (actor)
            {
                actor.AddCallbackInFrames(callback, arg1, arg2, inFrames);
            }
        }

        public void AddCallbackInFrames<U, V, T>(Action<U, V, T> callback, U arg1, V arg2, T arg3, int inFrames = 3)
        {
            if (actor)
            {
                // In the three- and four-argument overloads a frame count of 0 becomes the default
                // of 3.
                if (inFrames == 0)
                {
                    inFrames = 3;
                }
                actor.AddCallbackInFrames(callback, arg1, arg2, arg3, inFrames);
            }
        }

        public void AddCallbackInFrames<U, V, T, W>(Action<U, V, T, W> callback, U arg1, V arg2, T arg3, W arg4, int inFrames = 3)
        {
            if (actor)
            {
                if (inFrames == 0)
                {
                    inFrames = 3;
                }
                actor.AddCallbackInFrames(callback, arg1, arg2, arg3, arg4, inFrames);
            }
        }
    }
}
