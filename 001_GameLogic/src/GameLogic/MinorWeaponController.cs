/*
 * Turns button events for an avatar's minor weapons into indicator display, auto-aim and skill
 * casts, with one weapon handled at a time. Button down locks the weapon id, finds its item,
 * weapon and skill records, and shows the indicators through a BattleAuxiliaryUtil. Press and drag
 * events refresh aiming and turn the indicators red when the cast is being cancelled. Button up
 * casts unless it was cancelled, starts cooldowns, clears the lock and hides and resets every
 * indicator.
 */
using System.Collections.Generic;
using Mango.GameData;
using UnityEngine;
using Mango;
using GameLogic.BattleManagement;
using Mango.DataStructure;
using LayerMask = Mango.Utils.LayerMask;

namespace GameLogic
{
	public class MinorWeaponController
	{
		private EntityAvatar owner;

		private BattleAuxiliaryUtil baUtil;
		
		/// <summary>
		/// 当前按下的副武器，0为没有按下或者已释放
		/// </summary>
		private int currentMinorWeapon = 0;
		private LuaGameDataItem itemData;
		private LuaGameDataItem baseData;
		private SkillData skillData;

		/// <summary>
		/// Makes btnType 3 aim only once per press; for btnType 2 it is set but the computed offset
		/// itself is what gets reused.
		/// </summary>
		private bool hasAutoAim = false;
		private float3 autoAimPos;

		public MinorWeaponController(EntityAvatar ent)
		{
			owner = ent;
			baUtil = new BattleAuxiliaryUtil(ent);
		}



		#region 事件
		public void BtnDownHandler(int minorWeapon)
		{
			if (currentMinorWeapon != 0)
				return;

			currentMinorWeapon = minorWeapon;

			hasAutoAim = false;
			// Cleared so a fresh auto-aim offset is worked out for this press.
			autoAimPos = null;

			// Lookup chain: ItemData row by weapon id, then its "weapon" field into WeaponData,
			// then its "skills" field into SkillData; the fields set here are read by all later
			// handlers.
			itemData = LuaGameDataControler.Instance.GetDataItem("ItemData", currentMinorWeapon);
			baseData = LuaGameDataControler.Instance.GetDataItem("WeaponData", itemData.GetValue<int>("weapon"));
			skillData = GameData<SkillData>.GetData(baseData.GetValue<int>("skills"));

			TryShowRange();
			TryShowEffectiveRange();
			TryShowArrow();
			AutoAimTarger();
		}

		public void BtnUpHandler(int minorWeapon, bool isCancelSkill)
		{
			if (minorWeapon != currentMinorWeapon)
				return;

			// A cancelled release or an owner that cannot attack skips the cast but still falls
			// through to the cleanup below.
			if (!isCancelSkill && owner.state_canAttack)
			{
				var res = owner.CastMinorWeaponSkill(skillData.id, false,
				                                 owner.face,
				                                 new float3(owner.Transform.position),
				                                 new float3(owner.Transform.position),
				                                 baUtil.GetEffectivePos()
				                                 );

				//尝试开cd
				if (res)
				{
					// cdClient is multiplied by 0.001, so 8000 gives an 8-second cooldown.
					Singleton<LuaSystem>.Instance.SetMinorWeaponCD(true,
					                                               minorWeapon,
					                                               skillData.cdClient * 0.001f);

					var ids = new List<int>()
					{
						(int)owner.MinorWeapon01,
						(int)owner.MinorWeapon02,
						(int)owner.SuperWeapon
					};

					foreach (var id in ids)
					{
						// The released weapon already has its own cooldown, and an id of 0 has no
						// data to look up.
						if (id == minorWeapon || id == 0)
							continue;

						var tempItemData = LuaGameDataControler.Instance.GetDataItem("ItemData", id);
						var tempBaseData = LuaGameDataControler.Instance.GetDataItem("WeaponData", tempItemData.GetValue<int>("weapon"));
						var tempSkillData = GameData<SkillData>.GetData(tempBaseData.GetValue<int>("skills"));

						// Each other weapon gets a shared cooldown worked out from its own
						// cooldown and this skill's common value, and it is applied only when
						// non-zero.
						var commonCD = owner.GetCommonCD(tempSkillData.id, tempSkillData.cdClient * 0.001f, skillData.common * 0.001f);

						if (commonCD != 0)
							Singleton<LuaSystem>.Instance.SetMinorWeaponCD(true,
							                                               id,
							                                               commonCD);
					}
				}
			}

			// Must be reset before the TryShow calls so that they take the hide branches.
			currentMinorWeapon = 0;

			TryShowRange();
			TryShowArrow();
			TryShowEffectiveRange();
			// Colours are restored so the next show starts untinted; each call returns early if
			// the indicator was not red.
			baUtil.SetRangeFxRed(false);
			baUtil.SetEffectiveFxRed(false);
			baUtil.SetArrowFxRed(false);
		}
		
		public void BtnPressHandler(int minorWeapon, bool isCancelSkill)
		{
			if (minorWeapon != currentMinorWeapon)
				return;

			// Re-run on every press event, so btnType 2 retries until the effective marker has
			// loaded after the button-down request.
			AutoAimTarger();

			baUtil.SetRangeFxRed(isCancelSkill);
			baUtil.SetEffectiveFxRed(isCancelSkill);
			baUtil.SetArrowFxRed(isCancelSkill);
		}
		
		public void BtnDragHandler(int minorWeapon, bool isCancelSkill)
		{
			if (minorWeapon != currentMinorWeapon)
				return;

			// Drag replaces the auto-aim position with the cast position reported by LuaSystem.
			RefreshEffectivePos();

			baUtil.SetRangeFxRed(isCancelSkill);
			baUtil.SetEffectiveFxRed(isCancelSkill);
			baUtil.SetArrowFxRed(isCancelSkill);
		}
		#endregion

		void TryShowRange()
		{
			if (currentMinorWeapon == 0)
			{
				baUtil.HideRangeFx();
				return;
			}

			baUtil.ShowRangeFx(baseData.GetValue<string>("rangeFx"), skillData.distance);
		}
		void TryShowArrow()
		{
			if (currentMinorWeapon == 0)
			{
				baUtil.HideArrowFx();
				return;
			}

			baUtil.ShowArrowFx(baseData.GetValue<string>("arrowFx"));
		}
		void TryShowEffectiveRange()
		{
			if (currentMinorWeapon == 0)
			{
				baUtil.HideEffectiveRangeFx();
				return;
			}

			baUtil.ShowEffectiveRangeFx(baseData.GetValue<string>("effectiveRangeFx"), skillData.effectiveRadius);
		}

		void AutoAimTarger()
		{
			// btnType 1 never aims; other values not listed set hasAutoAim and do nothing else.
			if (baseData.GetValue<int>("btnType") == 1)
				return;
			if (baseData.GetValue<int>("btnType") == 3)
			{
				if (hasAutoAim)
					return;
			}
			if (baseData.GetValue<int>("btnType") == 2)
			{
				if (!baUtil.isEffectiveFxPrepare())
					return;
			}


			hasAutoAim = true;

			if (baseData.GetValue<int>("btnType") == 2)
			{
				// The offset is computed once per press: towards the best target found within the
				// skill distance, or else straight ahead at full distance. Example: no target,
				// forward (0,0,1) and distance 10 give (0,0,10).
				if (autoAimPos == null)
				{
					var res = BattleManagerHelper.LookAtBestTarget(owner.Transform,
					                                               skillData.distance,
					                                               360,
					                                               LayerMask.Hero | LayerMask.Monster,
					                                               LayerMask.Beast);
				
					if (res && res.Transform)
						autoAimPos = new float3(res.Transform.position - owner.Transform.position);
					else
						autoAimPos = new float3(owner.Transform.forward * skillData.distance);
				}

				baUtil.SetEffectiveFxPos(autoAimPos.GetVec3());
			}
			else if (baseData.GetValue<int>("btnType") == 3)
			{
				// For btnType 3 only the LookAtBestTarget call is made, and its result is not
				// used.
				BattleManagerHelper.LookAtBestTarget(owner.Transform,
				                                     skillData.distance,
				                                     360,
				                                     LayerMask.Hero | LayerMask.Monster,
				                                     LayerMask.Beast);
			}
		}

		void RefreshEffectivePos()
		{
			float posX;
			float posZ;

			Singleton<LuaSystem>.Instance.GetCastSkillUnitPos(out posX, out posZ);

			baUtil.SetEffectiveFxPos(posX, posZ);
		}

		/// <summary>
		/// Same lookup chain as BtnDownHandler, returning the client cooldown in seconds.
		/// </summary>
		float getMinorCD(int minorWeapon)
		{
			var tempItemData = LuaGameDataControler.Instance.GetDataItem("ItemData", minorWeapon);
			var tempBaseData = LuaGameDataControler.Instance.GetDataItem("WeaponData", tempItemData.GetValue<int>("weapon"));
			var tempSkillData = GameData<SkillData>.GetData(tempBaseData.GetValue<int>("skills"));
			return tempSkillData.cdClient * 0.001f;
		}
	}
}
