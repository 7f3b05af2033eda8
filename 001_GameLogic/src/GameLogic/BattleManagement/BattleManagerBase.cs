using System.Collections.Generic;
using Mango;
using Mango.GameData;
using UnityEngine;

namespace GameLogic.BattleManagement
{
    /// <summary>
    /// An entity's fighting: it runs the entity's skills through the motion FSM, and (statically)
    /// applies the hits the server reports: HP and shield lost, the hit reaction, the floating
    /// damage number and death at zero HP.
    /// </summary>
    public class BattleManagerBase
    {
        /// <summary>
        /// The GlobalParams keys of the grass and highlight effects (FX ids; 0 or missing plays none).
        /// </summary>
        public const string GRASS_FX_KEY = "grass_fx";
        public const string HIGHLIGHT_FX_KEY = "highlight_fx";

        protected EntityBase theOwner;
        private int grassFx;
        private int highlightFx;

        public BattleManagerBase(EntityBase owner)
        {
            theOwner = owner;
        }

        #region hits

        /// <summary>
        /// Builds the hit the server reported.
        /// </summary>
        public static HitArg GetHitArg(HitArgType type, uint atkerId, uint targetId, uint skillId, List<float> harms)
        {
            return new HitArg
            {
                hitType = type,
                atkerId = atkerId,
                targetId = targetId,
                configId = (int)skillId,
                harms = harms ?? new List<float>(),
            };
        }

        /// <summary>
        /// The HP a hit takes: every harm but the shield's.
        /// </summary>
        public static float GetHpHarm(HitArg hitArg)
        {
            float harm = 0f;
            for (int i = 0; i < hitArg.harms.Count; i++)
            {
                if (i != (int)HurtType.SHIELD)
                {
                    harm += hitArg.harms[i];
                }
            }
            return harm;
        }

        /// <summary>
        /// The shield a hit takes.
        /// </summary>
        public static float GetShieldHarm(HitArg hitArg)
        {
            int i = (int)HurtType.SHIELD;
            return hitArg.harms.Count > i ? hitArg.harms[i] : 0f;
        }

        /// <summary>
        /// Applies a hit to its target: HP and shield are lowered, a damage number floats up, and the
        /// target plays its hit reaction or, at zero HP, dies.
        /// </summary>
        public static void OnEntityHit(HitArg hitArg)
        {
            if (hitArg == null)
            {
                return;
            }
            EntityFightable target = GameWorld.Instance.GetEntity(hitArg.targetId) as EntityFightable;
            if (!target)
            {
                return;
            }
            // A dead target takes no more hits.
            if (target.IsDead)
            {
                return;
            }

            float hpHarm = GetHpHarm(hitArg);
            float shieldHarm = GetShieldHarm(hitArg);
            if (shieldHarm > 0f)
            {
                target.shield = (uint)Mathf.Max(0f, target.shield - shieldHarm);
            }
            uint harm = (uint)Mathf.Max(0f, hpHarm);
            target.hp = target.hp > harm ? target.hp - harm : 0u;
            target.lastAttacker = hitArg.atkerId;
            target.lastHurtTime = Time.time;
            target.SetInBattle();
            EntityFightable atker = GameWorld.Instance.GetEntity(hitArg.atkerId) as EntityFightable;
            if (atker)
            {
                atker.SetInBattle();
            }

            int shown = (int)(hpHarm + shieldHarm);
            if (shown > 0)
            {
                Singleton<BillBoardSystem>.Instance.ShowHarmText(target.eid, shown);
            }

            if (target.hp == 0)
            {
                target.killerActionId = hitArg.configId;
                target.deathFlag = 1;
                return;
            }
            // The hit reaction needs the hitting skill's victim action.
            if (GameData<SkillData>.dataMap != null && GameData<SkillData>.GetData(hitArg.configId) != null && target.Transform)
            {
                target.ChangeMotionState("hit", hitArg);
            }
        }

        #endregion

        #region skills

        /// <summary>
        /// Casts a main-weapon skill: the owner enters the attacking state, which plays the skill.
        /// </summary>
        public virtual void CastSkill(int skillID, CastSkillArg arg)
        {
            if (!theOwner)
            {
                return;
            }
            theOwner.ChangeMotionState("attacking", skillID, arg ?? new CastSkillArg());
        }

        /// <summary>
        /// Casts a minor-weapon skill: the owner enters the common-skill state, which plays it.
        /// </summary>
        public virtual void CastMinorWeaponSkill(int skillID, CastMinorWeaponSkillArg arg)
        {
            if (!theOwner)
            {
                return;
            }
            theOwner.ChangeMotionState("commonSkill", skillID, arg ?? new CastMinorWeaponSkillArg());
        }

        #endregion

        #region show

        /// <summary>
        /// Shows or hides the effect of standing in grass.
        /// </summary>
        public virtual void ShowGrassEffect(bool isShow)
        {
            grassFx = ToggleFx(GRASS_FX_KEY, grassFx, isShow);
        }

        /// <summary>
        /// Shows or hides the highlight of a targeted model.
        /// </summary>
        public virtual void ShowModelHighlight(bool isShow)
        {
            highlightFx = ToggleFx(HIGHLIGHT_FX_KEY, highlightFx, isShow);
        }

        private int ToggleFx(string key, int playing, bool isShow)
        {
            if (!theOwner)
            {
                return 0;
            }
            if (isShow)
            {
                if (playing == 0 && LuaGameDataControler.Instance.GetData("GlobalParamsData") != null)
                {
                    playing = GlobalParamsData.GetInt(key);
                    if (playing != 0)
                    {
                        theOwner.PlayFx(playing);
                    }
                }
                return playing;
            }
            if (playing != 0)
            {
                theOwner.RemoveFx(playing);
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Called after the owner's model changes; the manager keeps nothing of the model, so nothing is looked up
        /// again.
        /// </summary>
        public virtual void RefreshTransformNodes()
        {
        }

        /// <summary>
        /// Removes the effects this manager shows.
        /// </summary>
        public virtual void Release()
        {
            ShowGrassEffect(false);
            ShowModelHighlight(false);
        }
    }
}
