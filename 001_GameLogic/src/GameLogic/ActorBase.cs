using System;
using System.Collections.Generic;
using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The script on an entity's model. It replays an action parked during an animator transition,
    /// returns the animator to idle 2 s after the last action, reports action changes, runs
    /// callbacks a few frames later and equips the weapon model.
    /// </summary>
    public class ActorBase : MonoBehaviour
    {
        private const string WEAPON_SLOT = "slot_weapon";
        private const string BILLBOARD_SLOT = "slot_billboard";

        /// <summary>
        /// The model's transform.
        /// </summary>
        public Transform cachedTransform;

        /// <summary>
        /// The node the name and HP board follows; the model's root when it has no billboard slot.
        /// </summary>
        public Transform billboardSlot;

        /// <summary>
        /// An action requested during a transition, played once the transition ends; 0 is none.
        /// </summary>
        public int lastAction;

        /// <summary>
        /// The speed of the parked action.
        /// </summary>
        public float lastActionSpeed = 1f;

        /// <summary>
        /// Seconds left before the animator's action goes back to idle (0).
        /// </summary>
        public float lastSetActionTime;

        /// <summary>
        /// Called with (previous, current) clip names when the playing clip changes.
        /// </summary>
        public Action<string, string> ActChangeHandle;

        /// <summary>
        /// Whether clip changes are reported through ActChangeHandle.
        /// </summary>
        public bool isOpenActChange = true;

        /// <summary>
        /// Whether the weapon model is shown in a UI view (no effects, no sound).
        /// </summary>
        public bool equipShowInUI;

        private string curActName = string.Empty;
        private GameObject weaponGo;
        private int equippedId;
        private readonly List<KeyValuePair<int, Action>> frameCallbacks = new List<KeyValuePair<int, Action>>();

        protected virtual void Awake()
        {
            RefreshTransformNodes();
        }

        protected virtual void Start()
        {
            RefreshTransformNodes();
        }

        /// <summary>
        /// The entity this model shows; null on the base actor.
        /// </summary>
        public virtual EntityBase GetEntity()
        {
            return null;
        }

        /// <summary>
        /// The entity, as T; null when it is not one.
        /// </summary>
        public T GetEntity<T>() where T : EntityBase
        {
            return GetEntity() as T;
        }

        /// <summary>
        /// Looks up the model's transform and its billboard slot again (after a model change).
        /// </summary>
        public virtual void RefreshTransformNodes()
        {
            cachedTransform = transform;
            Transform slot = Utils.GetChild(cachedTransform, BILLBOARD_SLOT);
            billboardSlot = slot ? slot : cachedTransform;
        }

        protected virtual void Update()
        {
            EntityBase entity = GetEntity();
            if (entity)
            {
                if (lastSetActionTime > 0f)
                {
                    lastSetActionTime -= Time.deltaTime;
                    if (lastSetActionTime <= 0f)
                    {
                        lastSetActionTime = 0f;
                        ResetActionToIdle(entity);
                    }
                }
                // The action parked by SetAction during a transition is played once it ends.
                if (lastAction != 0 && !entity.IsInTransition())
                {
                    int act = lastAction;
                    lastAction = 0;
                    entity.SetAction(act, lastActionSpeed);
                }
            }
            ActChange();
            RunFrameCallbacks();
        }

        /// <summary>
        /// Sets the animators' action back to 0 so they leave a finished action; the entity's
        /// lastSetAction is kept, so a death pose still refuses other actions.
        /// </summary>
        private static void ResetActionToIdle(EntityBase entity)
        {
            if (entity.animator && entity.animator.runtimeAnimatorController && entity.animator.GetInteger("Action") != ActionConstants.IDLE)
            {
                entity.animator.SetInteger("Action", ActionConstants.IDLE);
            }
            if (entity.cloakAnimator && entity.cloakAnimator.GetInteger("Action") != ActionConstants.IDLE)
            {
                entity.cloakAnimator.SetInteger("Action", ActionConstants.IDLE);
            }
        }

        /// <summary>
        /// Reports a change of the playing clip through ActChangeHandle.
        /// </summary>
        public void ActChange()
        {
            EntityBase entity = GetEntity();
            if (!entity || !entity.animator || !entity.animator.runtimeAnimatorController)
            {
                return;
            }
            AnimatorClipInfo[] clips = entity.animator.GetCurrentAnimatorClipInfo(0);
            if (clips.Length == 0 || !clips[0].clip)
            {
                return;
            }
            string actName = clips[0].clip.name;
            if (actName == curActName)
            {
                return;
            }
            string preActName = curActName;
            curActName = actName;
            if (isOpenActChange && ActChangeHandle != null)
            {
                ActChangeHandle(preActName, actName);
            }
        }

        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ActChange();
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ActChange();
        }

        public virtual void OnTriggerEnter(Collider other)
        {
        }

        public virtual void OnTriggerExit(Collider other)
        {
        }

        #region animator controllers

        /// <summary>
        /// Loads an animator controller and gives it to the body animator.
        /// </summary>
        public void LoadAndSetAnimatorController(string path)
        {
            SubAssetLoader.LoadInstance<RuntimeAnimatorController>(path, SetAnimatorController);
        }

        /// <summary>
        /// Gives the body animator a controller.
        /// </summary>
        public void SetAnimatorController(RuntimeAnimatorController controller)
        {
            EntityBase entity = GetEntity();
            Animator animator = entity ? entity.animator : GetComponent<Animator>();
            if (animator && controller)
            {
                animator.runtimeAnimatorController = controller;
            }
        }

        /// <summary>
        /// Loads an animator controller and gives it to the cloak animator.
        /// </summary>
        public void LoadAndSetCloakAnimatorController(string path)
        {
            SubAssetLoader.LoadInstance<RuntimeAnimatorController>(path, SetCloakAnimatorController);
        }

        /// <summary>
        /// Gives the cloak animator a controller.
        /// </summary>
        public void SetCloakAnimatorController(RuntimeAnimatorController controller)
        {
            EntityBase entity = GetEntity();
            if (entity && entity.cloakAnimator && controller)
            {
                entity.cloakAnimator.runtimeAnimatorController = controller;
            }
        }

        #endregion

        #region weapon

        /// <summary>
        /// Sets the weapon animators' action.
        /// </summary>
        public void ChangeWeaponAction(int act)
        {
            EntityBase entity = GetEntity();
            if (!entity || entity.weaponAnimators == null)
            {
                return;
            }
            foreach (Animator animator in entity.weaponAnimators)
            {
                if (animator && animator.runtimeAnimatorController)
                {
                    animator.SetInteger("Action", act);
                }
            }
        }

        /// <summary>
        /// Equips the model of the entity's current weapon.
        /// </summary>
        public void Equip()
        {
            EntityBase entity = GetEntity();
            if (!entity)
            {
                return;
            }
            WeaponData weaponData = GameData<WeaponData>.dataMap != null ? GameData<WeaponData>.GetData(entity.curWeaponID) : null;
            Equip(weaponData != null ? weaponData.equipID : 0);
        }

        /// <summary>
        /// Equips a weapon model (a ModelData id) on the weapon slot; 0 takes the weapon off.
        /// </summary>
        public void Equip(int equipId)
        {
            if (equipId == equippedId && (weaponGo || equipId == 0))
            {
                return;
            }
            RemoveWeapon();
            equippedId = equipId;
            ModelData model = equipId != 0 && GameData<ModelData>.dataMap != null ? GameData<ModelData>.GetData(equipId) : null;
            if (model == null || string.IsNullOrEmpty(model.prefabName))
            {
                return;
            }
            SubAssetLoader.GetAvatarInstance(model.prefabName, go =>
            {
                // A later Equip or a Release while loading wins over this load.
                if (!go)
                {
                    return;
                }
                if (!this || equippedId != equipId)
                {
                    UnityEngine.Object.Destroy(go);
                    return;
                }
                Transform slot = Utils.GetChild(transform, WEAPON_SLOT);
                go.transform.SetParent(slot ? slot : transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                weaponGo = go;
                EntityBase entity = GetEntity();
                if (entity)
                {
                    entity.weaponAnimators = new List<Animator>(go.GetComponentsInChildren<Animator>(true));
                }
            }, SubAssetLoader.MeshQualityFlag.MID);
        }

        /// <summary>
        /// Equips a weapon model for a UI view.
        /// </summary>
        public void EquipInUI(int equipId)
        {
            equipShowInUI = true;
            Equip(equipId);
        }

        private void RemoveWeapon()
        {
            if (weaponGo)
            {
                UnityEngine.Object.Destroy(weaponGo);
            }
            weaponGo = null;
            equippedId = 0;
            EntityBase entity = GetEntity();
            if (entity && entity.weaponAnimators != null)
            {
                entity.weaponAnimators.Clear();
            }
        }

        #endregion

        #region callbacks in frames

        /// <summary>
        /// Calls back after the given number of frames.
        /// </summary>
        public void AddCallbackInFrames(Action callback, int inFrames = 3)
        {
            if (callback != null)
            {
                frameCallbacks.Add(new KeyValuePair<int, Action>(Time.frameCount + Math.Max(inFrames, 1), callback));
            }
        }

        public void AddCallbackInFrames<U>(Action<U> callback, U arg1, int inFrames = 3)
        {
            AddCallbackInFrames(() => callback(arg1), inFrames);
        }

        public void AddCallbackInFrames<U, V>(Action<U, V> callback, U arg1, V arg2, int inFrames = 3)
        {
            AddCallbackInFrames(() => callback(arg1, arg2), inFrames);
        }

        public void AddCallbackInFrames<U, V, T>(Action<U, V, T> callback, U arg1, V arg2, T arg3, int inFrames = 3)
        {
            AddCallbackInFrames(() => callback(arg1, arg2, arg3), inFrames);
        }

        public void AddCallbackInFrames<U, V, T, W>(Action<U, V, T, W> callback, U arg1, V arg2, T arg3, W arg4, int inFrames = 3)
        {
            AddCallbackInFrames(() => callback(arg1, arg2, arg3, arg4), inFrames);
        }

        private void RunFrameCallbacks()
        {
            if (frameCallbacks.Count == 0)
            {
                return;
            }
            int now = Time.frameCount;
            List<KeyValuePair<int, Action>> due = frameCallbacks.FindAll(c => c.Key <= now);
            frameCallbacks.RemoveAll(c => c.Key <= now);
            foreach (KeyValuePair<int, Action> c in due)
            {
                try
                {
                    c.Value();
                }
                catch (Exception ex)
                {
                    LoggerHelper.Except(ex, "AddCallbackInFrames");
                }
            }
        }

        #endregion

        /// <summary>
        /// Drops the pending callbacks, the handler and the weapon model.
        /// </summary>
        public virtual void Release()
        {
            frameCallbacks.Clear();
            ActChangeHandle = null;
            lastAction = 0;
            lastSetActionTime = 0f;
            RemoveWeapon();
        }
    }

    /// <summary>
    /// An actor that knows its entity's type.
    /// </summary>
    public class ActorBase<T> : ActorBase where T : EntityBase
    {
        /// <summary>
        /// The entity this model shows.
        /// </summary>
        public T theEntity;

        public override EntityBase GetEntity()
        {
            return theEntity;
        }
    }
}
