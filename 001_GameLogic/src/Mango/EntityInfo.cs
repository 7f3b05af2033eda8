/*
 * An editor-only Inspector panel that copies a fighting entity's stats into serialized string
 * fields so they can be watched while the game runs. Awake removes the component outside the
 * editor. When Owner is not set, Awake starts Init, which waits for the actor's entity, caches the
 * entity and its animator, records its type and subscribes to the scene-unload event. FixedUpdate
 * refreshes the changing fields on every physics step while Owner is set, adds a history entry
 * when the state flag changes and rebuilds the effect lists. The scene-unload event clears the
 * history and the lists, and OnDestroy unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using GameLogic;
namespace Mango
{
    /// <summary>
    /// The values are stored as ready-made strings in private serialized fields so the Inspector
    /// can show them. The code writes these fields and never reads them back.
    /// </summary>
    [Serializable]
    public class EntityInfo : MonoBehaviour
    {
        // constants
		private const string NULL_STRING = "null";
        /// <summary>
        /// Joins a dictionary key and its value into one list entry. For example, key 12 with value
        /// 3 gives "12_3", and key 12 with true gives "12_True".
        /// </summary>
        private const string JOINT_STRING = "_";
        private const string DEF_UNKNOWN = "unknown";

        public EntityFightable Owner;
        private ActorBase actor;
        private Animator animator;
        /// <summary>
        /// Holds the last state flag that was recorded. It starts at 0, so a first flag of 0 is not
        /// logged and any other first value is.
        /// </summary>
        private UInt64 _lastStateFlag;

        [SerializeField]
        private string CurrentWeaponId;
        
        [SerializeField]
        private bool MakeupBullet;
        
        [SerializeField]
        private string CurHp;
        
        [SerializeField]
        private string FullHp;
        
        [SerializeField]
        private string Level;
        
        [SerializeField]
        private string Exp;
        
        [SerializeField]
        private string Face;
        
        [SerializeField]
        private string StateFlag;
        
        [SerializeField]
        private string FactionID;
        
        [SerializeField]
        private string Shield;
        
        [SerializeField]
        private string MaxShield;
        
        [SerializeField]
        private string Grass;
        
        [SerializeField]
        private string EntitySpeed;
        
        [SerializeField]
        private string MoveSpeed;
        
        [SerializeField]
        private string BlendTreeSpeed;
        
        [SerializeField]
        private string EntityTypeEnum;
        
        [SerializeField]
        private string EntityDefType;

        /// <summary>
        /// Gets one entry per state-flag change and is emptied only when the scene-unload event
        /// fires.
        /// </summary>
        [SerializeField]
        private List<string> StateFlagArray = new List<string>();

        [SerializeField]
        private List<string> RemainFxArray = new List<string>();

        [SerializeField]
        private List<string> NeedAddFxArray = new List<string>();

        [SerializeField]
        private List<string> NeedRemoveFxArray = new List<string>();

        void Awake()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && 
				Application.platform != RuntimePlatform.OSXEditor)
            {
                LoggerHelper.Error("shouldnt run entityinfo script in release mode!", true);
                UnityEngine.Object.Destroy(this);
                return;
            }

			// If Owner is already assigned, Init is skipped: animator stays null, so the speed
			// fields are never filled, and the scene-unload listener is not added. If there is no
			// ActorBase, the component stays idle because FixedUpdate returns while Owner is null.
			if (Owner == null)
			{
				actor = gameObject.GetComponent<ActorBase>();
				if (!actor)
				{
                    return;
				}

                StartCoroutine(Init());
			}
        }

		void OnDestroy()
		{
			RemoveListener();
		}

		void AddListener()
		{
			EventDispatcher.AddEventListener<uint, uint>("LogicEvent.SceneEvent.OldSceneUnloded", ClearObsoleteStateFlag);
		}

		void RemoveListener()
		{
			EventDispatcher.RemoveEventListener<uint, uint>("LogicEvent.SceneEvent.OldSceneUnloded", ClearObsoleteStateFlag);
		}

		void FixedUpdate()
		{
			if (Owner == null)
			{
				return;
			}

			UpdateMutableInfo();
		}

		System.Collections.IEnumerator Init()
		{
			// The entity can appear later than the actor, so this checks once per frame until it
			// exists.
			while (actor.GetEntity() == null)
			{
				yield return null;
			}

			Owner = actor.GetEntity<EntityFightable>();
			animator = Owner.animator;

			UpdateImmutableInfo();
			AddListener();
		}

		// immutable
		void UpdateImmutableInfo()
		{
			EntityTypeEnum = Owner.entityType.ToString();
			if (Owner.entity != null)
			{
				EntityDefType = Owner.entity.Name;
			}
			else
			{
				EntityDefType = DEF_UNKNOWN;
			}
		}

		void UpdateStateFxArraies()
		{
			// All three lists are rebuilt from nothing on every update, so they show the current
			// effects only and do not build up over time.
			RemainFxArray.Clear();
			NeedAddFxArray.Clear();
			NeedRemoveFxArray.Clear();

			Dictionary<int, int> remainFxDic = Owner.GetRemainFxDic();
			Dictionary<int, bool> needAddFxList = Owner.GetNeedAddFxList();
			Dictionary<int, bool> needRemoveFxList = Owner.GetNeedRemoveFxList();

			foreach (KeyValuePair<int, int> pair in remainFxDic)
			{
				RemainFxArray.Add(pair.Key + JOINT_STRING + pair.Value);
			}

			foreach (KeyValuePair<int, bool> pair in needAddFxList)
			{
				NeedAddFxArray.Add(pair.Key + JOINT_STRING + pair.Value);
			}

			foreach (KeyValuePair<int, bool> pair in needRemoveFxList)
			{
				NeedRemoveFxArray.Add(pair.Key + JOINT_STRING + pair.Value);
			}
		}

		// mutable
		void UpdateMutableInfo()
		{
			FullHp = Owner.maxHp.ToString();
			CurHp = Owner.hp.ToString();
			Grass = Owner.Grass;
			Level = Owner.level.ToString();
			// Invariant culture makes decimals always print with '.', whatever the machine's
			// locale.
			Exp = Owner.exp.ToString(CultureInfo.InvariantCulture);
			Face = Owner.Transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture);
			MakeupBullet = Owner.state_makeupBullet;
			Shield = Owner.shield.ToString();
			MaxShield = Owner.maxShield.ToString();
			FactionID = Owner.factionID.ToString();
			StateFlag = Owner.stateFlag.ToString();

			EntitySpeed = Owner.speed.ToString(CultureInfo.InvariantCulture);
			// Traps, and entities without an animator controller, skip this block, so MoveSpeed
			// and BlendTreeSpeed keep whatever they last held.
			if (!(Owner is EntityTrap) && animator &&
				animator.runtimeAnimatorController)
            {
                MoveSpeed = Owner.motor.normalMoveSpeed.ToString(CultureInfo.InvariantCulture);
			    BlendTreeSpeed = animator.GetFloat("Speed").ToString(CultureInfo.InvariantCulture);
            }

            // Beasts and traps carry no weapon, so CurrentWeaponId is not updated for them.
            if (!(Owner is EntityBeast) && !(Owner is EntityTrap))
			{
				CurrentWeaponId = Owner.curWeaponID.ToString(CultureInfo.InvariantCulture);
			}

			// Compares the raw flag rather than its string. A change to 5 at frame 120 and time
			// 2.4 adds "5, frameCount=120, time=2.4".
			if (Owner.stateFlag != _lastStateFlag)
			{
				StateFlagArray.Add(StateFlag + ", frameCount=" + Time.frameCount +
				", time=" + Time.time);
				_lastStateFlag = Owner.stateFlag;
			}

			UpdateStateFxArraies();
		}

		/// <summary>
		/// The scene ids are not used: every scene change clears the history and the effect lists.
		/// </summary>
		void ClearObsoleteStateFlag(uint oldId, uint newId)
		{
			StateFlagArray.Clear();
			RemainFxArray.Clear();
			NeedAddFxArray.Clear();
			NeedRemoveFxArray.Clear();
		}
    }
}
