/*
 * Serves as the base for client-side game entities: it stores server-synced attributes, routes
 * server RPCs to same-named methods found by reflection, and drives the entity's Unity model,
 * animation, sound, effects and movement. Server data arrives through SetEntityInfo,
 * SetEntityCellInfo and SynEntityAttrs, which pass each property to SetAttr. SetAttr writes it
 * into a real C# property of the runtime type or into one of four typed dictionaries. OnEnterWorld
 * registers the RPC listeners and creates the per-entity timer that Update ticks, and OnLeaveWorld
 * undoes both and tears down the model. A loaded model is bound through SetupTransform and
 * UpdateAfterModelLoaded, and ShowModel sets the _modelLoaded flag that position sync and level
 * scaling read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Mango;
using Mango.FSM;
using Mango.GameData;
using Mango.Net;
using Mango.Net.RPC;
using UnityEngine;
using GameLogic.BattleManagement;

namespace GameLogic
{
    public abstract class EntityBase
    {
        #region attributes

        #region 属性数组容器
        /// <summary>
        /// Fallback stores filled by SetAttr for synced properties that have no matching C#
        /// property on the runtime type. Each value goes to one of the four stores, chosen by the
        /// declared value type in the entity definition.
        /// </summary>
        private Dictionary<string, object>      objectAttrs;
        private Dictionary<string, int>         intAttrs;
        private Dictionary<string, double>      doubleAttrs;
        private Dictionary<string, string>      stringAttrs;
        #endregion

        #region 以类型名称作为属性缓存的key
        /// <summary>
        /// Type codes that SetAttr converts with Convert.ToInt32; every member fits in a 32-bit
        /// signed int, so conversion of an in-range value cannot overflow.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<TypeCode> m_intSet    = new HashSet<TypeCode>() { TypeCode.Byte, TypeCode.Int16, TypeCode.Int32, TypeCode.SByte, TypeCode.UInt16 };
        /// <summary>
        /// Type codes stored as double. UInt32, Int64 and UInt64 are here because they may exceed
        /// Int32; 64-bit values above 2^53 lose precision once converted to double.
        /// </summary>
        private static readonly HashSet<TypeCode> m_doubleSet = new HashSet<TypeCode>() { TypeCode.UInt32, TypeCode.Double, TypeCode.Int64, TypeCode.Single, TypeCode.UInt64 };
        #endregion

        /// <summary>
        /// The setters replace the whole store, and SetAttr then writes into whatever dictionary
        /// was last assigned here.
        /// </summary>
        public Dictionary<string, object> ObjectAttrs
        {
            get
            {
                return this.objectAttrs;
            }
            set
            {
                this.objectAttrs = value;
            }
        }

        public Dictionary<string, int> IntAttrs
        {
            get
            {
                return this.intAttrs;
            }
            set
            {
                this.intAttrs = value;
            }
        }

        public Dictionary<string, double> DoubleAttrs
        {
            get
            {
                return this.doubleAttrs;
            }
            set
            {
                this.doubleAttrs = value;
            }
        }

        public Dictionary<string, string> StringAttrs
        {
            get
            {
                return this.stringAttrs;
            }
            set
            {
                this.stringAttrs = value;
            }
        }
        #endregion

        #region RPC method calls

        /// <summary>
        /// Forwards the call unchanged to the shared ServerProxy, so no entity id is added here.
        /// </summary>
        public void RpcCall(string func, params object[] args)
        {
            ServerProxy.Instance.RpcCall(func, args);
        }

        #endregion

        /// <summary>
        /// Creates the motion state machine and every attribute store up front, so SetAttr and
        /// ChangeMotionState can run before the entity enters the world.
        /// </summary>
        protected EntityBase()
        {
            this.fsmMotion=new FSMMotion();

            this.objectAttrs = new Dictionary<string, object>();
            this.intAttrs=new Dictionary<string, int>();
            this.doubleAttrs = new Dictionary<string, double>();
            this.stringAttrs = new Dictionary<string, string>();
            this.respMethods = new List<KeyValuePair<string, Action<object[]>>>();
        }

        #region resp methods

        /// <summary>
        /// Keeps each registered event name together with the exact delegate instance, because
        /// RemoveRpcListeners must pass the same delegate back to the dispatcher to unregister it.
        /// </summary>
        private readonly List<KeyValuePair<string, Action<object[]>>> respMethods;

        /// <summary>
        /// For each client method name in the entity definition, looks up a method of the same name
        /// on the runtime type and subscribes a wrapper to the event "RPC_" plus that name. Names
        /// with no matching method are skipped silently. Calling this twice without
        /// RemoveRpcListeners in between registers every handler twice.
        /// </summary>
        protected void AddRpcListeners()
        {
            // The definition is looked up by entityDefType, so that field must be set before
            // OnEnterWorld; if no definition is found, nothing is registered.
            EntityDef entityDef = DefParser.Instance.GetEntityByName(this.entityDefType);
            if (entityDef == null) { return; }
            if (entityDef.ClientMethodsByName == null) { return; }
            foreach (var kv in entityDef.ClientMethodsByName)
            {
                // 服务器发来的方法名，与客户端实现的方法名一致，例如：服务器方法名 removeImpactEffect， 客户端也实现 removeImpactEffect(int id) 方法
                string methodName = kv.Key;

                // ~BindingFlags.Default turns on every binding flag, so public, private, instance
                // and static methods all match. If the type declares several overloads with this
                // name, GetMethod throws AmbiguousMatchException.
                MethodInfo methodInfo = GetType().GetMethod(methodName, ~BindingFlags.Default);

                if (methodInfo != null)
                {
                    // The lambda captures methodInfo and methodName for this iteration, so each
                    // event invokes its own method with the raw argument array sent by the server.
                    var respMethod = new KeyValuePair<string, Action<object[]>>("RPC_" + methodName, args =>
                    {
                        try
                        {
                            // The arguments must match the method's parameter count and types
                            // exactly; a mismatch throws and lands in the catch below, which logs
                            // instead of letting the exception escape.
                            methodInfo.Invoke(this, args);
                        }
                        catch (Exception ex)
                        {
                            // Builds a diagnostic line that lists the declared parameter types
                            // next to the runtime types of the received arguments, which is the
                            // usual cause of an Invoke failure.
                            StringBuilder sb = new StringBuilder();
                            sb.Append("method paras are: ");
                            var parameters = methodInfo.GetParameters();
                            foreach (var parInfo in parameters)
                            {
                                sb.Append(parInfo.ParameterType + " ");
                            }
                            sb.Append(", rpc resp paras are: ");
                            foreach (var obj in args)
                            {
                                sb.Append(obj.GetType() + " ");
                            }
                            // MethodInfo.Invoke wraps exceptions thrown inside the target in
                            // TargetInvocationException, so the loop walks down to the innermost
                            // exception to report the real message and stack.
                            Exception exception = ex;
                            while (exception.InnerException != null)
                            {
                                exception = exception.InnerException;
                            }
                            LoggerHelper.Error(string.Format("RPC resp error: method name: {0}, message: {1} {2} {3}",
                                methodName, sb.ToString(), exception.Message, exception.StackTrace), true);
                        }
                    });
                    EventDispatcher.AddEventListener_Objects(respMethod.Key, respMethod.Value);
                    respMethods.Add(respMethod);

                }
            }
        }

        /// <summary>
        /// Unregisters every wrapper added by AddRpcListeners and empties the list, so a later
        /// AddRpcListeners starts without duplicates.
        /// </summary>
        protected void RemoveRpcListeners()
        {
            foreach (var respMethod in respMethods)
            {
                EventDispatcher.RemoveEventListener_Objects(respMethod.Key, respMethod.Value);
            }
            respMethods.Clear();
        }
        #endregion

        public override string ToString()
        {
            return "entity: eid=" + this.eid + ", entityType=" + this.entityType + ", configID=" + this.configId;
        }

        #region 实体协议属性
        public ulong dbid { get; set; }

        public uint eid { get; set; }

        public ushort etype { get;  set; }
        #endregion

        #region Entity Info

        /// <summary>
        /// Sets the identity fields and the definition before syncing properties, so property
        /// setters that react to changes already see the correct eid and dbid.
        /// </summary>
        public void SetEntityInfo(BaseAttachedInfo info)
        {
            this.eid = info.eid;
            this.dbid = info.dbid;
            this.entity = info.entity;
            this.SynEntityAttrs(info);
        }

        /// <summary>
        /// Stores the cell position first, then applies properties, and snaps the transform only
        /// when a model transform exists; otherwise the position waits in the field for a later
        /// UpdatePosition.
        /// </summary>
        public void SetEntityCellInfo(CellAttachedInfo info)
        {
            this.position = info.position;
            this.SynEntityAttrs(info);
            if (Transform)
            {
                UpdatePosition();
            }
        }

        /// <summary>
        /// 同步实体属性
        /// </summary>
        /// <param name="info"></param>
        public virtual void SynEntityAttrs(AttachedInfo info)
        {
            // A null props collection is treated as nothing to sync.
            if (info.props == null)
            {
                return;
            }
            // The runtime type, not EntityBase, is passed so SetAttr can find properties declared
            // on subclasses.
            Type type = this.GetType();
            foreach (var prop in info.props)
            {
                this.SetAttr(prop.Property, prop.Value, type);
            }
        }

        /// <summary>
        /// Applies the properties of an area-of-interest update and then decides how to apply any
        /// position it carries. Before the model is loaded the position is written directly. After
        /// loading, a large gap snaps the transform and a small one moves through the state
        /// machine.
        /// </summary>
        public virtual void SynEntityAttrs(AOIUpdateInfo info)
        {
            if (info == null)
            {
                return;
            }
            Type typeT = this.GetType();
            foreach (var prop in info.props)
            {
                this.SetAttr(prop.Property, prop.Value, typeT);
            }
            
            // serverSentPos seeds the ref argument, so if TryGetPosition does not overwrite it,
            // the last known server position is kept.
            Vector3 curPos = serverSentPos;
            if (info.TryGetPosition(ref curPos))
            {
                serverSentPos = curPos;
                // Without a loaded model there is nothing to animate, so the position is stored
                // and applied directly.
                if (!_modelLoaded)
                {
                    this.position = curPos;
                    UpdatePosition();
                }
                else if (Transform)
                {
                    float distSqr = Transform.position.XZSqrMagnitude(curPos);

                    // Normal bullets always go through MoveTo_FromServer. Other entities snap to
                    // the server position when XZSqrMagnitude returns 200 or more, and move
                    // smoothly below that.
                    if (entityType != EntityType.NormalBullet && distSqr >= 200f)
                    {
                        this.position = curPos;
                        UpdatePosition();
                    }
                    else
                    {
                        this.MoveTo_FromServer(curPos.x, curPos.z);
                    }
                }
            }
        }

        /// <summary>
        /// entity属性同步
        /// </summary>
        /// <remarks>
        /// 由于动态反射带来性能问题，所以先把类型缓存起来。
        /// 属性值通过存储到扩展属性中。
        /// 
        /// 这里为了便于把属性存储到扩展属性中， PropertyInfo 的 GetProperty 方法类型不能写死成 EntityBase 类型，应该使用子类的类型类型。否则会出错
        /// 但是为了把方法与 Type 绑定在一起，保证缓存中 Type 类型不会错误，所以把 Type 还是作为 Key 放在缓存中。
        /// </remarks>
        protected void SetAttr(EntityDefProperty propInfo, object value, Type type)
        {
            // Reflection is done on the type passed in, so a property declared on a subclass is
            // found and receives the value directly, taking priority over the dictionary stores.
            PropertyInfo property = type.GetProperty(propInfo.Name);
            try
            {
                if (property != null)
                {
                    // SetValue requires the boxed value to match the property type exactly; a
                    // mismatch throws and is logged by the catch below rather than stored in a
                    // dictionary.
                    property.SetValue(this, value, null);
                }
                else
                {
                    // With no C# property, the store is chosen from the type code of the declared
                    // value type. For example a UInt16 value goes to intAttrs, a UInt32 to
                    // doubleAttrs, a string to stringAttrs and anything else to objectAttrs.
                    TypeCode typeCode = Type.GetTypeCode(propInfo.VType.VValueType);
                    if (m_intSet.Contains(typeCode))
                    {
                        intAttrs[propInfo.Name] = Convert.ToInt32(value);
                    }
                    else if (m_doubleSet.Contains(typeCode))
                    {
                        doubleAttrs[propInfo.Name] = Convert.ToDouble(value);
                    }
                    else if (propInfo.VType.VValueType == typeof(string))
                    {
                        // The as cast yields null for a value that is not a string, so the key is
                        // still written but holds null.
                        stringAttrs[propInfo.Name] = value as string;
                    }
                    else
                    {
                        objectAttrs[propInfo.Name] = value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Conversion or reflection failures are logged with the property name and value,
                // and the remaining properties in the caller's loop are still applied.
                LoggerHelper.Except(ex, "SetAttr error: " + propInfo.Name + "=" + value);
            }
        }
        #endregion

        /// <summary>
        /// Pairs with OnLeaveWorld: the listeners and the timer manager created here are released
        /// there, and Update does nothing until this has run.
        /// </summary>
        public virtual void OnEnterWorld()
        {
            this.AddRpcListeners();

            this.timerManager = TimerManager.Create();
        }

        /// <summary>
        /// 离开场景时，重置一些全局的状态
        /// </summary>
        public virtual void OnLeaveWorld()
        {
            // The teardown order matters: die effects are played before the GameObject is
            // destroyed, because PlayFxAlone returns early when GameObject is gone. References are
            // nulled last so later null checks skip the destroyed objects.
            this.RemoveRpcListeners();

            TimerManager.Destroy(this.timerManager);
            this.HandleDieFx();

            if (this.actor)
            {
                this.actor.Release();
            }
            if (this.battleManager != null)
            {
                this.battleManager.Release();
            }
            if (GameObject)
            {
                UnityEngine.Object.Destroy(GameObject);
            }
            GameObject = null;
            Transform = null;
            animator = null;
            cloakAnimator = null;
            motor = null;
            sfxHandler = null;
            battleManager = null;
        }

        //作为entity的ticker，所有entity的tick将由统一的entityManager管理
        //在entityManager做了时间平衡处理后，调用各entity的tick方法，更新逻辑
        public virtual void Update()
        {
            // timerManager is null until OnEnterWorld, so an entity updated earlier just skips the
            // tick.
            if (this.timerManager != null)
            {
                this.timerManager.Tick();
            }
        }

        /// <summary>
        /// Depth-first search for a descendant named boneName. Each level first checks direct
        /// children by name, then recurses into each child in order, and the first match found is
        /// returned.
        /// </summary>
        protected Transform GetBone(Transform transform, string boneName)
        {
            if (!transform)
            {
                return null;
            }
            Transform bone = transform.FindChild(boneName);
            if (bone == null)
            {
                foreach (Transform child in transform)
                {
                    bone = this.GetBone(child, boneName);
                    if (bone != null)
                    {
                        return bone;
                    }
                }
            }
            return bone;
        }

        #region SetAction
        /// <summary>
        /// Plays an animation action by setting the integer Action parameter. It refuses any action
        /// other than RELIVE or IDLE after a death action, and defers non-idle actions while the
        /// base layer is in a transition.
        /// </summary>
        public void SetAction(int act, float actSpeedRatio = 1f)
        {
            if (!this.animator || !this.GameObject)
            {
                return;
            }

            // lastSetAction holds the last action actually applied, so after DIE, DIE_AIR or
            // DIE_KNOCK_DOWN only RELIVE or IDLE can clear the dead state.
            if (this.IsLastActDead()  &&  act != ActionConstants.RELIVE && act != ActionConstants.IDLE)
            {
                LoggerHelper.Error("[客户端] 死亡后, 不应该做除了复活/清理之外其他的动作: act=" + act + " eid=" + this.eid + " entityDef:" + this.entityDefType, true);
                return;
            }


            // A deferred action is stored on the actor and lastSetAction is not updated, so the
            // death guard above still reflects the last action that really played.
            if (this.IsInTransition() && ActionConstants.IDLE != act)   //当在动作过渡时，强制动作播放可能导致动作错误，所以记录后，放在过渡完成之后进行播放
            {
                if (this.actor)
                {
                    this.actor.lastAction = act;
                    this.actor.lastActionSpeed = actSpeedRatio;
                }
                return;
            }
            this.DoSetAction(act, actSpeedRatio);

            // Recorded only after DoSetAction succeeds, which is what IsLastActDead checks on the
            // next call.
            this.lastSetAction = act;
        }

        /// <summary>
        /// 设置Weapon动作
        /// </summary>
        /// <param name="act"></param>
        public void SetWeaponAction(int act)
        {
            this.actor.ChangeWeaponAction(act);
        }

        public int lastSetAction;
        /// <summary>
        /// An actSpeedRatio of -1 leaves the animator speed unchanged. SetAction always passes its
        /// own value, default 1, so each SetAction call resets the speed to 1 unless another ratio
        /// is given.
        /// </summary>
        private void DoSetAction(int act, float actSpeedRatio=-1)
        {
            if (this.actor)
            {
                // Sets the actor's timer to 2 seconds; the existing comment says that once it
                // expires, any unfinished action transitions back to standing.
                this.actor.lastSetActionTime = 2f;    //过了站立时间后，如果身上还有没播放完成的动作，则播放过渡->还原站立动作
            }

            if (this.cloakAnimator)
            {
                if (actSpeedRatio != -1f)
                {
                    this.cloakAnimator.speed = actSpeedRatio;
                }
                this.cloakAnimator.SetInteger("Action", act);
            }
            // The main animator is skipped when it has no controller, since setting parameters on
            // an Animator with no controller would have no effect.
            if (this.animator && this.animator.runtimeAnimatorController)
            {
                if (actSpeedRatio != -1f)
                {
                    this.animator.speed = actSpeedRatio;
                }
                this.animator.SetInteger("Action", act);
            }
        }
        /// <summary>
        /// 判断上次的动作是否是死亡相关动作
        /// </summary>
        /// <returns></returns>
        private bool IsLastActDead()
        {
            return (lastSetAction == ActionConstants.DIE || lastSetAction == ActionConstants.DIE_AIR || lastSetAction == ActionConstants.DIE_KNOCK_DOWN);
        }
        /// <summary>
        /// 判断上次的动作是否是复活
        /// </summary>
        /// <returns></returns>
        private bool IsLastActRelive()
        {
            return (lastSetAction == ActionConstants.RELIVE);
        }
        #endregion

        public virtual void SetCharge(int chargeType)
        {}

#region 状态机

        /// <summary>
        /// Names the current motion state. Idle, MoveTo and Move compare it with "idle",
        /// "charging", "dead", "attacking" and "walking", so renaming a state breaks those checks.
        /// </summary>
        public string CurrentMotionState
        {
            get
            {
                return this.currentMotionState;
            }
            set
            {
                this.currentMotionState = value;
            }
        }

        protected FSMMotion fsmMotion;
        protected string currentMotionState = "idle";

        /// <summary>
        /// Delegates to the state machine created in the constructor, passing this entity and any
        /// extra arguments.
        /// </summary>
        public virtual void ChangeMotionState(string newState, params object[] args)
        {
            this.fsmMotion.ChangeStatus(this, newState, args);
        }

        /// <summary>
        /// 最近的战斗时间，在X秒内当前entity受到了攻击，或使用技能，则认为处于战斗状态中
        /// </summary>
        public float lastInBattleTime
        {
            get
            {
                // Takes the later of the two times. For example, with a skill used at 12.0 and a
                // hit at 15.5, the result is 15.5.
                return (this.lastUseSkillTime > lastHurtTime) ? lastUseSkillTime : lastHurtTime;
            }
        }

        /// <summary>
        /// 实体最近一次使用技能的时间（客户端时间）
        /// </summary>
        public float lastUseSkillTime { get; set; }
        /// <summary>
        /// 实体最近一次受伤的时间，受伤包括收到的伤害、加血、复活等技能
        /// </summary>
        public float lastHurtTime { get; set; }
        /// <summary>
        /// 最近一次攻击来源（谁攻击了自己, keyAttacker因为有时会为空无法定位谁攻击了自己）
        /// </summary>
        public uint lastAttacker { get; set; }


        /// <summary>
        /// 最近一次死亡时间（用于产生尸体记录的对比）
        /// </summary>
        public float lastDeadTime { get; set; }

        public bool isLeavingWorld;

        #region 位置相关

        /// <summary>
        /// OnReady调用后才能使用，显示entity的模型在scene中的transform，posistion与rotation都是只读属性
        /// </summary>
        public Transform Transform;

        /// <summary>
        /// OnReady调用后才能使用，显示entity模型的GO实体对象
        /// </summary>
        public GameObject GameObject;
        /// <summary>
        /// OnReady调用后才能使用，显示entity的blend tree 动画控制器
        /// </summary>
        public Animator animator;
        /// <summary>
        /// OnReady调用后才能使用，显示entity的披风动画控制器
        /// </summary>
        public Animator cloakAnimator;
        // 武器
        public List<Animator> weaponAnimators;

        /// <summary>
        /// 当前entity的所有member(component) / monobehaviour必须使用该timermanager
        /// </summary>
        public TimerManager timerManager;

        protected string goName;
        public Transform FxRoot;
        #endregion


        //audio
        protected GameObject soundGo;
        protected GameObject hitAudioGo;
        protected AudioSource audioSource;
        protected AudioSource hitAudioSource;


        public enum SoundType
        {
            none = 0,
            skill = 1,
            makeupBullet = 2
        }
        /// <summary>
        /// Remembers which kind of sound last started on audioSource, so StopSound stops it only
        /// when the caller names the same kind.
        /// </summary>
        SoundType curSoundType = SoundType.none;

        /// <summary>
        /// Creates two child audio objects under the model transform, one for general sounds and
        /// one for hit sounds. Both use 3D blending, a custom rolloff and a maximum distance of 90.
        /// Any previous objects are destroyed first, so calling this again after a model reload
        /// does not stack sources. Transform must already be set.
        /// </summary>
        protected virtual void SetupAudio()
        {
            if (soundGo)
            {
                UnityEngine.Object.Destroy(soundGo);
            }
            soundGo = new GameObject();
            soundGo.transform.SetParent(Transform);
            soundGo.transform.localPosition = Vector3.zero;
            soundGo.name = "AudioSource";
            audioSource = Utils.AddMissingComponent<AudioSource>(soundGo);
            audioSource.spatialBlend = 1f;
            audioSource.rolloffMode = UnityEngine.AudioRolloffMode.Custom;
            audioSource.maxDistance = 90f;

            if (hitAudioGo)
            {
                UnityEngine.Object.Destroy(hitAudioGo);
            }
            hitAudioGo = new GameObject("HitAudioSource");
            hitAudioGo.transform.SetParent(Transform);
            hitAudioGo.transform.localPosition = Vector3.zero;
            hitAudioSource = Utils.AddMissingComponent<AudioSource>(hitAudioGo);
            hitAudioSource.spatialBlend = 1f;
            hitAudioSource.rolloffMode = UnityEngine.AudioRolloffMode.Custom;
            hitAudioSource.maxDistance = 90f;
        }

        public void PlaySound(int id, SoundType type = SoundType.skill, bool isLoop = false)
        {
            // An id of 0 means no sound and leaves curSoundType unchanged.
            if (id == 0) { return; }
            curSoundType = type;
            Singleton<SoundSystem>.Instance.Play(id, audioSource, isLoop);
        }

        public void StopSound(SoundType type)
        {
            // For example, after PlaySound with SoundType.skill, StopSound(SoundType.makeupBullet)
            // does nothing, while StopSound(SoundType.skill) stops playback and resets the kind to
            // none.
            if (audioSource && type == curSoundType)
            {
                audioSource.Stop();
                curSoundType = SoundType.none;
            }
        }

        /// <summary>
        /// Uses the separate hit source, so hit sounds do not cut off a skill sound playing on
        /// audioSource.
        /// </summary>
        public void PlayHitSound(int id, bool isLoop = false)
        {
            Singleton<SoundSystem>.Instance.Play(id, hitAudioSource, isLoop);
        }

        //a poor navigation info
        public NavInfo navInfo;
        //fx handler
        public SfxHandler sfxHandler;
        //actor
        public ActorBase actor;
        //motor
        public MotorBase motor;
        //全局battlemanager
        public BattleManagerBase battleManager;

        /// <summary>
        /// 实体创建的帧数
        /// </summary>
        public int createdFrame;

        /// <summary>
        /// 实体收到创建协议的帧数（模型创建完成后，entity创建到达，此时entity对应的MB可能还没有Awake，此时调用transform或setaction会造成空）,
        /// </summary>
        public int receivedFrame;

        /// <summary>
        /// 当前entity进入视野的帧数
        /// </summary>
        public ulong AOIFrameId;
        #region 模型加载相关
        protected ModelData modelData;
        private PlayerUpgradeData _upgradeData;

        protected bool _modelLoaded;//模型是否已经加载完成

        private Renderer[] modelRenders; //模型的所有render

        protected abstract void SetupComponents();

        // 加载一整个模型
        public virtual void CreateModel() { }

        /// <summary>
        /// Gate for model-load callbacks. Returns false and cleans up when the entity has started
        /// leaving the world or the loaded object is missing. Otherwise it releases the old actor
        /// and destroys the old model so the caller can install the new one.
        /// </summary>
        protected virtual bool CheckBeforeCreateModelCallback(GameObject go)
        {
            // When leaving, the freshly loaded object is destroyed as well, so no orphaned model
            // stays in the scene.
            if (this.isLeavingWorld)
            {
                if (this.actor)
                {
                    this.actor.Release();
                }
                if (GameObject)
                {
                    UnityEngine.Object.Destroy(GameObject);
                }
                if (go)
                {
                    UnityEngine.Object.Destroy(go);
                }
                return false;
            }
            if (!go)
            {
                return false;
            }
            if (this.actor)
            {
                this.actor.Release();
            }
            if (GameObject)
            {
                UnityEngine.Object.Destroy(GameObject);
            }
            return true;
        }

        private enum SHADOW_FLAG
        {
            Unload,
            Loading,
            Loaded
        }
        #endregion

        /// <summary>
        /// Conditional("UNITY_EDITOR") removes calls to this method unless that symbol is defined,
        /// so the renaming and MotionInfo component only appear in editor builds.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public virtual void RefreshGameObjectName()
        {
            if (GameObject)
            {
                // The first model name is cached in goName, so repeated calls rebuild the name
                // from the same base instead of prefixing it again.
                if (string.IsNullOrEmpty(goName))
                {
                    goName = GameObject.name;
                }
                GameObject.name = entityType + "_" + eid + "_" + nickName + "_" + goName;
                Utils.AddMissingComponent<MotionInfo>(GameObject);
            }
        }

        protected virtual void DoDestroyGameObject()
        {
            if (GameObject)
            {
                UnityEngine.Object.Destroy(GameObject);
            }
        }

        /// <summary>
        /// Toggles renderers instead of the GameObject, so scripts and animators keep running while
        /// the model is hidden.
        /// </summary>
        public virtual void SetModelActive(bool isActive)
        {
            if (!Transform)
            {
                return;
            }
            // The renderer list is captured once, on the first call; renderers added to the model
            // later are not toggled.
            if (modelRenders == null)
            {
                modelRenders = Transform.GetComponentsInChildren<Renderer>();
            }
            //使用Renderer的显示，隐藏以节省DrawCall
            foreach (Renderer render in modelRenders)
            {//这句render是null的话,说明有地方在destroy之后又被用了
                if (render)
                {
                    render.enabled = isActive;
                }
            }
        }
        /// <summary>
        /// Only sets the flag; SynEntityAttrs and RefreshModelWhenLevelChanged read it to choose
        /// between storing a position or scale and applying it to the transform.
        /// </summary>
        protected void ShowModel() //设置显示模型是调用，加载了模型并且actor都换好装才能显示
        {
            this._modelLoaded = true;
        }
        /// <summary>
        /// Runs the post-load steps in order: audio sources under the transform, equipment through
        /// the actor, born effects, billboard and shadow. SetupAudio and AddShadow need Transform,
        /// and AddShadow also needs FxRoot from SetupTransform.
        /// </summary>
        protected virtual void UpdateAfterModelLoaded() // 所有关于模型的，加载完模型后马上做的东西在这
        {
            this.SetupAudio();
            this.CheckAndEquip();

            this.HandleBornFx();

            Singleton<BillBoardSystem>.Instance.ShowBillboard(this);

            AddShadow();
        }

        protected void CheckAndEquip()
        {
            this.actor.Equip();
        }
        #region 动作相关

        /// <summary>
        /// Binds the loaded object as this entity's model. Scale from model data applies only when
        /// it is positive, and a child FxRoot is created for attached effects such as the shadow.
        /// modelData must be set before this is called.
        /// </summary>
        protected virtual void SetupTransform(GameObject go)
        {
            this.GameObject = go;
            this.Transform = this.GameObject.transform;
            if (this.modelData.scale > 0f)
            {
                Transform.localScale = new Vector3(1f, 1f, 1f) * this.modelData.scale;
            }
            this.FxRoot = new GameObject("FxRoot").transform;
            this.FxRoot.parent = this.Transform;
            SetupAnimator();
        }
        protected virtual void SetupAnimator()
        {
            animator = GameObject.GetComponent<Animator>();
            if(animator)
            {
                // Root motion is turned off so only code, through the motor and UpdatePosition,
                // moves the transform.
                animator.applyRootMotion = false;
            }
            this.cloakAnimator = null;
        }

        /// <summary>
        /// Disabling and re-enabling each animator in the same call restarts it.
        /// </summary>
        public virtual void ResetAnimator()
        {
            if (animator)
            {
                animator.enabled = false;
                animator.enabled = true;
            }
            if (cloakAnimator)
            {
                cloakAnimator.enabled = false;
                cloakAnimator.enabled = true;
            }
        }
        public virtual void SetBlendTreeSpeed(float speed)
        {
            if (this.animator)
            {
                this.animator.SetFloat("Speed", speed);
            }
            if (this.cloakAnimator)
            {
                this.cloakAnimator.SetFloat("Speed", speed);
            }
        }
        /// <summary>
        /// Checks layer 0 only; with no animator or no controller this reports false, so SetAction
        /// applies actions immediately.
        /// </summary>
        public virtual bool IsInTransition()
        {
            if (this.animator && this.animator.runtimeAnimatorController)
            {
                return this.animator.IsInTransition(0);
            }
            return false;
        }
        public void SetActionImmediate(string actionName)
        {
            if (this.animator && this.animator.runtimeAnimatorController)
            {
                this.animator.Play(actionName);
            }
            if (this.cloakAnimator)
            {
                this.cloakAnimator.Play(actionName);
            }
        }
        #endregion

        #region 模型数据相关
        /// <summary>
        /// 定制avatarmodel化
        /// </summary>
        public virtual ModelData GetAvatarModelData()
        {
            return this.modelData;
        }
        /// <summary>
        /// The upgrade table stores the scale in thousandths, for example 1200 gives 1.2; without
        /// upgrade data the scale is 1.
        /// </summary>
        public virtual float GetAvatarModelScale()
        {
            if (GetPlayerUpgradeData() != null)
            {
                return GetPlayerUpgradeData().modelScaleRatio * 0.001f;
            }
            return 1.0f;
        }

        /// <summary>
        /// Multiplies the level scale by the model width. For example, a ratio of 1200 and a width
        /// of 0.8 give 0.96, while with neither source available the result is 1 times 0.5.
        /// AddShadow uses this value to scale the shadow.
        /// </summary>
        public virtual float GetAvatarModelWide()
        {
            float modelScaleRatio = 1.0f;
            float wide = 0.5f;
            if (GetPlayerUpgradeData() != null)
                modelScaleRatio = GetPlayerUpgradeData().modelScaleRatio * 0.001f;
            if (GetAvatarModelData() != null)
                wide = GetAvatarModelData().wide;
            return modelScaleRatio * wide;
        }

        /// <summary>
        /// Lazily caches the row for the current level; HandleLevelChanged reloads it whenever
        /// level changes.
        /// </summary>
        public virtual PlayerUpgradeData GetPlayerUpgradeData()
        {
            if (this._upgradeData == null)
            {
                this._upgradeData = PlayerUpgradeData.GetPlayerUpgradeData(this.level);
            }
            return this._upgradeData;
        }

        /// <summary>
        /// 处理升级修改。
        /// 如果entity放在场景中的话，需要保证才创建entity，如果此时没有xml没有解析出来，则会使用保存的默认值。
        /// entity的属性同步在读取xml后同步到toolkit。所以需要注意判断时机。
        /// </summary>
        protected virtual void HandleLevelChanged()
        {
            // The cache is refreshed before the model and effect scales are recomputed, since
            // RefreshModelWhenLevelChanged reads _upgradeData directly.
            this._upgradeData = PlayerUpgradeData.GetPlayerUpgradeData(this.level);
            this.RefreshModelWhenLevelChanged();
            this.RefreshSfxShenLevelChanged();
        }

        /// <summary>
        /// 刷新缩放
        /// </summary>
        protected virtual void RefreshModelWhenLevelChanged()
        {
            // Before the model is loaded nothing is scaled; the new level scale is not applied
            // later by this method.
            if (this._modelLoaded)
            {
                float scale = this._upgradeData.modelScaleRatio * 0.001f;
                this.Transform.localScale = new Vector3(1.0f, 1.0f, 1.0f) * scale;
            }
        }

        protected virtual void RefreshSfxShenLevelChanged()
        {
            if(sfxHandler)
            {
                sfxHandler.UpdateSfxScale();
            }
        }

        #endregion

        #region 模型特效相关

        /// <summary>
        /// Plays the model's born effects. In ATTACH mode each effect goes through sfxHandler with
        /// its millisecond value converted to seconds, for example 1500 becomes 1.5. In ALONE mode
        /// each becomes a detached object destroyed after that many milliseconds. Both modes
        /// require sfxHandler to exist.
        /// </summary>
        protected void HandleBornFx()
        {
            if (modelData != null)
            {
                if (!modelData.bornFx.IsNullOrEmpty() && sfxHandler)
                {
                    if (modelData.bornFxMode == BornFxMode.ATTACH)
                    {
                        foreach (var item in modelData.bornFx)
                        {
                            var fxId = item.Key;
                            FxPlayArg playArg = new FxPlayArg();
                            playArg.durationInSec = (float)item.Value * 0.001f;
                            PlayFx(fxId, playArg);
                        }
                    }
                    else if (modelData.bornFxMode == BornFxMode.ALONE)
                    {
                        foreach (var item in modelData.bornFx)
                        {
                            var fxId = item.Key;
                            var delayToDestroy = item.Value;
                            PlayFxAlone(fxId, delayToDestroy);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors HandleBornFx for death effects. OnLeaveWorld calls it before destroying the
        /// model, so ALONE effects still see a live GameObject and position.
        /// </summary>
        protected void HandleDieFx()
        {
            if (modelData != null)
            {
                if (!modelData.dieFx.IsNullOrEmpty() && sfxHandler)
                {
                    if (modelData.dieFxMode == DieFxMode.ATTACH)
                    {
                        foreach (var item in modelData.dieFx)
                        {
                            var fxId = item.Key;
                            FxPlayArg playArg = new FxPlayArg();
                            playArg.durationInSec = (float)item.Value * 0.001f;
                            PlayFx(fxId, playArg);
                        }
                    }
                    else if(modelData.dieFxMode == DieFxMode.ALONE)
                    {
                        foreach (var item in modelData.dieFx)
                        {
                            var fxId = item.Key;
                            var delayToDestroy = item.Value;
                            PlayFxAlone(fxId, delayToDestroy);
                        }
                    }
                }
            }
        }
				//delay unit : ms
        protected void PlayFxAlone(int fxId, int delayToDestroy, int extraAudio = 0)
        {
            // A missing FXData row means the effect is skipped without error.
            FXData fxData = GameData<FXData>.GetData(fxId);
            if (fxData == null) return;
            PlayFxAlone(fxData, (uint)delayToDestroy, extraAudio);
        }
        private void PlayFxAlone(int fxId, uint delayToDestroy)
        {
            FXData fxData = GameData<FXData>.GetData(fxId);
            if (fxData == null) return;
            PlayFxAlone(fxData, delayToDestroy);
        }

        /// <summary>
        /// Spawns an effect that is not parented to the entity. The position is captured before the
        /// asynchronous load, so the effect appears where the entity stood when it was requested. A
        /// delay of 0 falls back to the data duration in seconds times 1000, for example 2.5
        /// seconds gives 2500 ms.
        /// </summary>
        protected void PlayFxAlone(FXData fxData, uint delayToDestroy, int extraAudio = 0)
        {
            // The primary resource path is preferred, and resourcePath_L is used only when it is
            // null or empty.
            string assetPath = !string.IsNullOrEmpty(fxData.resourcePath) ? fxData.resourcePath : fxData.resourcePath_L;
            uint duration = delayToDestroy == 0 ? (uint)(fxData.duration * 1000f) : delayToDestroy;
            if (GameObject && !string.IsNullOrEmpty(assetPath))
            {
                Vector3 pos = Transform ? Transform.position : position;
                // The spawned object is kept inactive until its destroy timer is scheduled, so it
                // never shows without a matching cleanup.
                SubAssetLoader.GetFx(assetPath, o =>
                {
                    o.SetActive(false);
                    o.transform.position = pos;
                    if (Transform)
                    {
                        o.transform.forward = Transform.forward;
                    }
                    // Uses the world timer rather than this entity's timerManager, which
                    // OnLeaveWorld destroys, so effects spawned while leaving are still cleaned
                    // up.
                    var fxTimer = GameWorld.Instance.GetTimerManager();
                    if (fxTimer != null)
                    {
                        fxTimer.AddTimer(duration, () =>
                        {
                            UnityEngine.Object.Destroy(o);
                        });
                        o.SetActive(true);

                        // An optional extra sound plays from the effect object itself, with a 3D
                        // range of 70.
                        if (extraAudio != 0)
                        {
                            AudioSource audio = o.AddMissingComponent<AudioSource>();
                            audio.spatialBlend = 1f;
                            audio.rolloffMode = UnityEngine.AudioRolloffMode.Custom;
                            audio.maxDistance = 70;
                            Singleton<SoundSystem>.Instance.Play(extraAudio, audio, false);
                        }
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(o);
                    }
                    Singleton<SettingSystem>.Instance.SetGameObjectQuality(o, true);
                });
            }
        }
        #endregion

        public Vector3 position;
        public Vector3 rotation;
        /// <summary>
        /// 直接位移，通过坐标直接更新entity的transform，
        /// 更新过程中不影响上层状态机状态, 避免状态机的压栈弹出 
        /// 当前用来处理子弹Entity，因为场景越大目前Entity在服务器的逻辑战场移动速度很快，导致子弹的Idle Move 状态不停的切换
        /// </summary>
        public bool state_directTranslate;
        /// <summary>
        /// 角色是否反向移动，目前用在牧师逃跑时需要反向做动作
        /// </summary>
        public bool state_inverseDirection;
        /// <summary>
        /// 角色免疫过场动画，目前用在boss出场时玩家角色不被改变起始位置
        /// </summary>
        public bool state_immuneShift;

        public bool state_canAttack = true;
        public float state_moveSpeedRate = 1f;

        public virtual string nickName
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
                // Fires the change event on every assignment, even when the name is unchanged.
                EventDispatcher.TriggerEvent("LogicEvent.PropertyEvent.NickNameChanged");
            }
        }

        public int avatar
        {
            get
            {
                return this.avatar_;
            }
            set
            {
                this.avatar_ = value;
                EventDispatcher.TriggerEvent("LogicEvent.PropertyEvent.AvatarIconChanged");
            }
        }

        public byte level
        {
            get
            {
                return this._level;
            }
            set
            {
                // Assigning the same level does nothing, so HandleLevelChanged runs only on a real
                // change.
                if (this._level == value) { return; }
                this._level = value;
                this.HandleLevelChanged();
            }
        }

        public ulong exp
        {
            get
            {
                return this._exp;
            }
            set
            {
                if (this._exp != value)
                {
                    this._exp = value;
                    this.HandleExpChanged();
                }
            }
        }

        public virtual ulong diamond
        {
            get;
            set;
        }

        public virtual ulong gold
        {
            get
            {
                return this._gold;
            }
            set
            {
                this._gold = value;
            }
        }

        public ulong preScore;//用于判断是否分数有上涨

        public virtual ulong score
        {
            get
            {
                return this._score;
            }
            // Keeps the previous value so callers can compare them; for example, going from 100 to
            // 150 leaves preScore at 100 and score at 150.
            set
            {
                preScore = this._score;
                this._score = value;
            }
        }

        /// <summary>
        /// face方向目前是逻辑面向，客户端的方向会对其与动作无关，可能会造成部分动作前方向不对，到达指定地点后会矫正
        /// </summary>
        public ushort face
        {
            // When a model exists, the getter reads the facing back from the transform and caches
            // it, so the returned value follows the model rather than the last value assigned.
            get
            {
                if (Transform)
                {
                    _face = Utils.GetFace(Transform);
                }
                return this._face;
            }
            set
            {
                this._face = value;
                // The new value is applied as the transform's Y rotation through RefreshFace,
                // which does nothing when there is no model.
                RefreshFace();
                if (this.navInfo)
                {
                    navInfo.DrawMoveDirection(Transform.forward);
                }
            }
        }

        public virtual ushort speed
        {
            get
            {
                return this._speed;
            }
            set
            {
                if (this._speed == value) { return; }
                this._speed = value;
            }
        }

        /// <summary>
        /// 当配置id大于0时，表示当前entity的基础属性已加载至了 intAttrs 和 floatAttrs 中
        /// 属性包括但不限于如下属性
        /// baseSpeed
        /// baseAtkSpeed
        /// atkRange
        /// base_AttackMax
        /// base_AttackMin
        /// </summary>
        public uint configId { get; set; }

        /// <summary>
        /// 角色当前所处的服务器逻辑线, 用来判定同屏玩家
        /// </summary>
        public uint line { get; set; }

        /// <summary>
        /// 角色当前hp
        /// </summary>
        public uint hp { get; set; }

        /// <summary>
        /// 角色最大血量
        /// </summary>
        public uint maxHp { get; set; }

        /// <summary>
        /// 判断entity活着
        /// </summary>
        public virtual bool IsDead
        {
            // hp is unsigned, so this is true only when hp is exactly 0.
            get { return hp <= 0; }
        }

        /// <summary>
        /// 敌我识别
        /// </summary>
        public ulong factionID { get; set; }


        public virtual float atkSpeedRatio
        {
            get { return 1; }
        }

        public virtual float atkSpeedReciprocal
        {
            get { return 1; }
        }

        /// <summary>
        /// 登录时使用的账号
        /// </summary>
        public string account { get; set; }

        public virtual uint sceneID { get; set; }

        public ulong firstRoomID
        {
            get
            {
                return this._firstRoomID;
            }
            set
            {
                // The guide flag and the SDK role-creation log fire only on a change from 0 to a
                // nonzero value. The field starts at ulong.MaxValue, so this branch runs only
                // after a 0 has been stored first.
                if (this._firstRoomID == 0 && value != 0)
                {
                    this.showJoystickGuide = true;
                    SdkSystem.Instance.LogCreateRole(this.dbid.ToString(), this.nickName);
                }
                this._firstRoomID = value;
            }
        }

        public class ChangedProp
        {
            public string propName;
            public float oldValue;
            public float newValue;
        }

        private Dictionary<string, float> _previousPropsDic = new Dictionary<string, float>();

        private Dictionary<string, float> _propsDic = new Dictionary<string, float>();
        /// <summary>
        /// Assigning a new dictionary diffs it against the previous one and passes the changes to
        /// HandlePropsChanged. For example, old {atk:10} and new {atk:12, def:5} report atk 10 to
        /// 12 and def with oldValue 0 and newValue 5. Keys absent from the new dictionary are not
        /// reported, and the assigned dictionary is kept by reference, not copied.
        /// </summary>
        public Dictionary<string, float> propsDic
        {
            get
            {
                return this._propsDic;
            }
            set
            {
                // The previous snapshot dictionary is emptied, then replaced by the outgoing
                // current dictionary, which becomes the baseline for the comparison.
                _previousPropsDic.Clear();
                _previousPropsDic = this._propsDic;

                Dictionary<string, ChangedProp> list = new Dictionary<string, ChangedProp>();

                foreach (var kv in value)
                {
                    var key = kv.Key;
                    var val = kv.Value;
                    if (_previousPropsDic.ContainsKey(key))
                    {
                        var oldVal = _previousPropsDic[key];
                        if (oldVal == val)
                        {
                            continue;
                        }
                        list.Add(key, new ChangedProp() { propName = key, oldValue = oldVal, newValue = val });
                    }
                    else
                    {
                        list.Add(key, new ChangedProp() { propName = key, newValue = val });
                    }
                }
                this._propsDic = value;

                HandlePropsChanged(list);
            }
        }

        /// <summary>
        /// 对当前角色属性变化的处理，具体的角色必须实现该方法（如属性的汇总，部份属性变化可能会导致模型变化）
        /// </summary>
        /// <param name="list"></param>
        protected virtual void HandlePropsChanged(Dictionary<string, ChangedProp> list)
        {

        }


        /// <summary>
        /// 发型对象数据
        /// </summary>
        protected uint _hair;

        public virtual uint hair
        {
            get
            {
                return this._hair;
            }
            set
            {
                this._hair = value;
            }
        }

        public int hairModel
        {
            get
            {
                // Looks up the item row for the equipped hair id and returns its "lowModel" column
                // as a model id; LoadAndCombineSkin passes that id to GameData<ModelData>.
                LuaGameDataItem lDataItem = LuaGameDataControler.Instance.GetDataItem("ItemData", (int)this.hair);
                return lDataItem.GetValue<int>("lowModel");
            }
        }

        protected uint _head;

        public virtual uint head
        {
            get
            {
                return this._head;
            }
            set
            {
                this._head = value;
            }
        }

        public int headModel
        {
            get
            {
                LuaGameDataItem lDataItem = LuaGameDataControler.Instance.GetDataItem("ItemData", (int)this.head);
                return lDataItem.GetValue<int>("lowModel");
            }
        }

        protected uint _dress;

        public virtual uint dress
        {
            get
            {
                return this._dress;
            }
            set
            {
                this._dress = value;
            }
        }

        public int dressModel
        {
            get
            {
                LuaGameDataItem lDataItem = LuaGameDataControler.Instance.GetDataItem("ItemData", (int)this.dress);
                return lDataItem.GetValue<int>("lowModel");
            }
        }

        protected uint _weapon;

        public virtual uint weapon
        {
            get
            {
                return this._weapon;
            }
            set
            {
                this._weapon = value;
            }
        }

        /// <summary>
        /// Unlike the model getters, this returns 0 when the weapon item row is missing.
        /// </summary>
        public int curWeaponID
        {
            get
            {
                LuaGameDataItem lDataItem = LuaGameDataControler.Instance.GetDataItem("ItemData", (int)weapon);
                if (lDataItem != null)
                    return lDataItem.GetValue<int>("weapon");
                return 0;
            }
        }

        private uint _star = 0;
        public uint star
        {
            get { return _star; }
            set
            {
                // Flags the star-up effect only when the value rises and ends above 1. For
                // example, 2 to 3 sets it, 0 to 1 clears it, and any assignment that does not rise
                // also clears it.
                if (_star < value && value > 1)
                {
                    needShowStarChangeEffect = true;
                }
                else
                {
                    needShowStarChangeEffect = false;
                }
                this._star = value;
            }
        }
        public bool needShowStarChangeEffect;

        public bool isGettingUpFromDeath;

        protected string shadowPrefabName = "ShadowPrefab.prefab";
        private GameObject shadowGo;
        private SHADOW_FLAG shadowFlag = SHADOW_FLAG.Unload;

        /// <summary>
        /// Loads the shadow prefab at most once per entity; the flag blocks new requests while
        /// loading and after loading. It is set to Loaded even when the load fails, so a failed
        /// shadow is not retried.
        /// </summary>
        protected void AddShadow()
        {
            if (shadowFlag != SHADOW_FLAG.Unload || string.IsNullOrEmpty(shadowPrefabName)) { return; }
            shadowFlag = SHADOW_FLAG.Loading;
            SubAssetLoader.LoadInstance<GameObject>(shadowPrefabName, go =>
            {
                shadowFlag = SHADOW_FLAG.Loaded;
                if (go)
                {
                    // The entity may have lost its model while loading, in which case the shadow
                    // instance is destroyed instead of being left in the scene.
                    if (Transform && FxRoot)
                    {
                        shadowGo = go;
                        go.transform.SetParent(FxRoot);
                        go.transform.forward = Transform.forward;
                        go.transform.localPosition = Vector3.zero;
                        var scale = GetAvatarModelWide();
                        go.transform.localScale = new Vector3(scale, scale, scale);
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(go);
                    }
                }
            });
        }

        public void ShowShadow(bool isShow)
        {
            if (shadowGo)
            {
                shadowGo.SetActive(isShow);
            }
        }

        /// <summary>
        /// Loads the head, hair and dress models in parallel and assembles them once all three have
        /// arrived. The stored objects are cleared first so a previous load cannot count toward
        /// this one. All three ids must be nonzero; otherwise it logs and never calls loaded.
        /// </summary>
        public void LoadAndCombineSkin(System.Action<GameObject> loaded)
        {
            headGo = null;
            hairGo = null;
            dressGo = null;

            if (head > 0 && hair > 0 && dress > 0)
            {
                var headModelPrefab = GameData<ModelData>.GetData(this.headModel).prefabName;
                var hairModelPrefab = GameData<ModelData>.GetData(this.hairModel).prefabName;
                var dressModelPrefab = GameData<ModelData>.GetData(this.dressModel).prefabName;
                SubAssetLoader.GetAvatarInstance(headModelPrefab, (GameObject go) =>
                {
                    headGo = go;
                    // The local player's parts are kept across scene loads.
                    if (entityType == EntityType.Avatar)
                    {
                        UnityEngine.Object.DontDestroyOnLoad(go);
                    }
                    tryCombineModel(loaded);
                }, SubAssetLoader.MeshQualityFlag.MID);
                SubAssetLoader.GetAvatarInstance(hairModelPrefab, (GameObject go) =>
                {
                    hairGo = go;
                    if (entityType == EntityType.Avatar)
                    {
                        UnityEngine.Object.DontDestroyOnLoad(go);
                    }
                    tryCombineModel(loaded);
                }, SubAssetLoader.MeshQualityFlag.MID);
                SubAssetLoader.GetAvatarInstance(dressModelPrefab, (GameObject go) =>
                {
                    dressGo = go;
                    if (entityType == EntityType.Avatar)
                    {
                        UnityEngine.Object.DontDestroyOnLoad(go);
                    }
                    tryCombineModel(loaded);
                }, SubAssetLoader.MeshQualityFlag.MID);
            }
            else
            {
                LoggerHelper.Error(string.Format("skin信息不完整：head: {0}, hair: {1}, dress: {2}", head, hair, dress), true);
            }
        }

        /// <summary>
        /// Each of the three load callbacks calls this, and only the call that finds all three
        /// parts present does the assembly. Head and hair are attached to the head bone inside the
        /// dress model with their local transforms reset. The combined ids are recorded and the
        /// dress object is handed to loaded as the root.
        /// </summary>
        private void tryCombineModel(System.Action<GameObject> loaded)
        {
            if (headGo && hairGo && dressGo)
            {
                var headP = dressGo.transform.FindChild("bip_master/Bip_locomotion/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head");
                headGo.transform.SetParent(headP);
                headGo.transform.localPosition = Vector3.zero;
                headGo.transform.localEulerAngles = Vector3.zero;
                headGo.transform.localScale = Vector3.one;

                hairGo.transform.SetParent(headP);
                hairGo.transform.localPosition = Vector3.zero;
                hairGo.transform.localEulerAngles = Vector3.zero;
                hairGo.transform.localScale = Vector3.one;

                loadedHead = this.head;
                loadedHair = this.hair;
                loadedDress = this.dress;

                loaded(dressGo);
            }
        }

        protected uint loadedHead;
        protected uint loadedHair;
        protected uint loadedDress;
        GameObject headGo;
        GameObject hairGo;
        GameObject dressGo;

        /// <summary>
        /// Applies the stored facing as the Y Euler angle while keeping the model's X and Z
        /// rotation.
        /// </summary>
        public void RefreshFace()
        {
            if (Transform)
            {
                ushort face = _face;
                UnityEngine.Vector3 euler = new UnityEngine.Vector3(Transform.eulerAngles.x, face, Transform.eulerAngles.z);
                this.Transform.eulerAngles = euler;
            }
        }
        #region state machine
        /// <summary>
        /// While charging, the motor's speed and blend speed are set to zero and the state is left
        /// unchanged; otherwise the state machine switches to idle.
        /// </summary>
        public virtual void Idle()
        {
            if (CurrentMotionState == "charging")
            {
                if (motor)
                {
                    motor.SetNormalMoveSpeed(0.0f);
                    motor.SetBlendTreeSpeed(0);
                }
            }
            else
            {
                ChangeMotionState("idle");
            }
        }

        /// <summary>
        /// 原始服务器位置
        /// </summary>
        private Vector3 serverSentPos;

        /// <summary>
        /// The debug marker is drawn even when the move is ignored. The server sends only X and Z,
        /// so Y is passed as 0.
        /// </summary>
        public virtual void MoveTo_FromServer(float x, float z, bool fromSkillReq = false)
        {
            if (navInfo)
            {
                navInfo.DrawServerSentPos(x, z);
            }

            if (!Transform || CurrentMotionState == "dead")
            {
                return;
            }
            this.MoveTo(x, 0, z);
        }

        /// <summary>
        /// Moves toward the target through the motor. The move is ignored when the entity is dead,
        /// getting up from death, or already within 0.1 of the target on both X and Z.
        /// </summary>
        protected virtual void MoveTo(float x, float y, float z)
        {
            if (!motor || Transform == null || CurrentMotionState == "dead")
            {
                return;
            }
            if (isGettingUpFromDeath)
            {
                LoggerHelper.Error("正在死亡复活过程中, 后端发来了位移, eid=" + this.eid + ", entityDef=" + this.entityType, false);
                return;
            }

            if (Mathf.Abs(x - Transform.position.x) <= 0.1f && Mathf.Abs(z - Transform.position.z) <= 0.1f)
            {
                return;
            }
            // With state_directTranslate set, the motion state is left as it is and only the motor
            // moves, which keeps fast entities from cycling between states.
            if (!state_directTranslate)
            {
                this.Move();
            }
            Vector3 pos = new Vector3(x, y, z);
            motor.MoveTo(pos);
        }

        /// <summary>
        /// 默认表现角色的移动
        /// </summary>
        public virtual void Move()
        {
            // Moving while attacking or charging becomes charging, and any other state becomes
            // walking.
            if (CurrentMotionState == "attacking" ||
                CurrentMotionState == "charging")
            { this.ChangeMotionState("charging"); }
            else
            {
                this.ChangeMotionState("walking");
            }
        }

        #endregion

        #region Fx Management
        /// <summary>
        /// Both fx calls do nothing when no sfxHandler is attached.
        /// </summary>
        public void PlayFx(int fxID, FxPlayArg arg = null)
        {
            if (!sfxHandler) { return; }
            sfxHandler.PlayFx(fxID, arg);
        }

        public void RemoveFx(int fxID)
        {
            if (sfxHandler)
                sfxHandler.RemoveFXs(fxID);
        }
        #endregion

        #region dialog

        /// <summary>
        /// Starts at ulong.MaxValue rather than 0; see the firstRoomID setter for how that affects
        /// the first-role branch.
        /// </summary>
        private ulong _firstRoomID = ulong.MaxValue;

        protected virtual void HandleExpChanged()
        {

        }
        #endregion

        //设置实体位置
        public virtual void UpdatePosition()
        {
            // Positions are not applied while a scene is loading, since the terrain lookup depends
            // on the scene.
            if (GameWorld.isLoadingScene)
            {
                return;
            }
            if (Transform)
            {
                Vector3 modelPos;
                // Snaps to the terrain point under position. A nonzero rotation contributes only
                // its yaw, and the facing is reapplied at the end.
                if (Utils.GetPointInTerrain(position.x, position.z, out modelPos))
                {
                    this.Transform.position = new Vector3(modelPos.x, modelPos.y, modelPos.z);
                    if (this.rotation != Vector3.zero)
                    {
                        this.Transform.eulerAngles = new Vector3(0, this.rotation.y, 0);
                    }
                }
                else
                {
                    // When the terrain lookup fails, an avatar is placed at the current map's
                    // entry point. That point is stored in hundredths, for example 12345 becomes
                    // 123.45, and it is lifted 0.2 when that lookup succeeds. Other entities use
                    // modelPos lifted 0.2.
                    EntityAvatar avatar = this as EntityAvatar;
                    LuaGameDataItem currentMapData = GameWorld.Instance.curMapData;
                    if (avatar != null && currentMapData != null)
                    {
                        Vector3 terrainPos;
                        if (Utils.GetPointInTerrain((float)(currentMapData.GetValue<int>("enterX")*0.01), (float)(currentMapData.GetValue<int>("enterY")*0.01), out terrainPos))
                        {
                            this.Transform.position = new Vector3(terrainPos.x, terrainPos.y + 0.2f, terrainPos.z);
                        }
                        else
                        {
                            this.Transform.position = new Vector3(terrainPos.x, terrainPos.y, terrainPos.z);
                        }
                    }
                    else
                    {
                        this.Transform.position = new Vector3(modelPos.x, modelPos.y + 0.2f, modelPos.z);
                    }
                }
                this.RefreshFace();
            }
        }

        public virtual bool enableStick
        {
            get
            {
                return this._enableStick;
            }
            set
            {
                this._enableStick = value;
            }
        }

        protected bool _enableStick = true;

        public virtual void SyncPos()
        { }

        public virtual void SpeedTest(bool enable)
        { }

        public EntityType entityType;
        public string entityDefType = string.Empty;
        public EntityDef entity;

        private string _name = "unset";
        private int avatar_;//icon图片的id
        private byte _level;
        private ulong _exp;
        private ulong _gold;
        private ulong _score;

        private ushort _face = 0;
        private ushort _speed = 500;

        public bool showJoystickGuide; // 是否在进入场景时播对应的摇杆引导

        /// <summary>
        /// Lets code test an entity with if (entity); the result is false for null and also for an
        /// entity whose isLeavingWorld flag is set.
        /// </summary>
        public static implicit operator bool(EntityBase exists)
        {
            return exists != null && !exists.isLeavingWorld;
        }
        #endregion
    }
}
