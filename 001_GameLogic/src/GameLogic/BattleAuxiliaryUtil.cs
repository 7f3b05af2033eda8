/*
 * Draws and tints the attack indicators shown around an owner entity: a range effect, an arrow and
 * an effective-range marker. Each indicator is loaded asynchronously by prefab name through
 * SubAssetLoader and parented to the owner. Its wanted visibility is kept in a flag, so a Hide
 * that comes before loading finishes is still honoured when the callback runs. Tint calls save
 * each particle system's or material's colour before turning it red and put it back later. Any
 * Show call with a new name or size destroys the old instance and its saved colours first.
 */
using UnityEngine;
using Mango;
using System.Collections.Generic;
using System;
using Mango.DataStructure;

namespace GameLogic
{
	/// <summary>
	/// 战斗辅助工具
	/// </summary>
	public class BattleAuxiliaryUtil
	{
		/// <summary>
		/// 每次按键会转多少的角度
		/// </summary>
		const float rotateAngle = 2.3561945f;
		
		/// <summary>
		/// Entity whose Transform is the parent and origin of every indicator; set once in the
		/// constructor.
		/// </summary>
		EntityFightable owner;
		
		#region 扇形部分的变量
		/// <summary>
		/// 范围指示特效
		/// </summary>
		private GameObject rangeFx;
		/// <summary>
		/// 范围特效中用到的所有粒子系统
		/// </summary>
		private ParticleSystem[] particleSystems;
		/// <summary>
		/// 范围指示特效的名字
		/// </summary>
		private string rangeFxName;
		/// <summary>
		/// Distance from the last ShowRangeFx call; it sets the range effect's FxScale and also
		/// scales the offsets in SetEffectiveFxPos(float, float).
		/// </summary>
		private int rangeScale;

		/// <summary>
		/// 每个粒子系统之前的颜色
		/// </summary>
		private Dictionary<ParticleSystem, Color> rangeFxColorMap = new Dictionary<ParticleSystem, Color>();
		/// <summary>
		/// 范围指示特效是否已经激活的
		/// </summary>
		private bool isRangeFxShow = false;

		/// <summary>
		/// 当前是否是显示成染红的颜色
		/// </summary>
		private bool rangeFxHasSetRed = false;
		#endregion
		
		/// <summary>
		/// 箭头
		/// </summary>
		private GameObject arrowFx;

		/// <summary>
		/// 箭头中的每个MeshRenderer
		/// </summary>
		private MeshRenderer[] mrList;
		
		/// <summary>
		/// 箭头名称
		/// </summary>
		private string arrowFxName;
		/// <summary>
		/// 箭头是否已经激活的
		/// </summary>
		private bool isArrowFxShow = false;

		/// <summary>
		/// 当前是否是显示成染红的颜色
		/// </summary>
		private bool arrowFxHasSetRed = false;
		/// <summary>
		/// One saved tint for the arrow; when turning red it is overwritten by each renderer's
		/// current tint before that renderer is changed.
		/// </summary>
		private Color arrowFxColor;


		#region 生效范围指示特效
		/// <summary>
		/// 生效范围指示特效
		/// </summary>
		private GameObject effectiveRangeFx;
		/// <summary>
		/// 生效范围特效中用到的所有粒子系统
		/// </summary>
		private ParticleSystem[] effectiveParticleSystems;
		/// <summary>
		/// 生效范围指示特效的名字
		/// </summary>
		private string effectiveRangeFxName;
		/// <summary>
		/// Compared with exact float equality, so any change in radius forces the marker to be
		/// destroyed and reloaded.
		/// </summary>
		private float effectiveRangeScale;

		/// <summary>
		/// 每个粒子系统之前的颜色
		/// </summary>
		private Dictionary<ParticleSystem, Color> effectiveFxColorMap = new Dictionary<ParticleSystem, Color>();
		/// <summary>
		/// 生效范围指示特效是否已经激活的
		/// </summary>
		private bool isEffectiveRangeFxShow = false;

		/// <summary>
		/// 当前是否是显示成染红的颜色
		/// </summary>
		private bool effectiveFxHasSetRed = false;
		/// <summary>
		/// Assigned nowhere in this class; saved effective-marker colours live in
		/// effectiveFxColorMap.
		/// </summary>
		private Color effectiveFxStartColor;
		#endregion

		public BattleAuxiliaryUtil(EntityFightable ent)
		{
			owner = ent;
		}



		#region 扇形
		/// <summary>
		/// 显示范围指示特效
		/// </summary>
		/// <param name="fx">特效名</param>
		/// <param name="distance">范围大小</param>
		public void ShowRangeFx(string fx, int distance)
		{
			if (string.IsNullOrEmpty(fx))
				return;

			// A new name or size makes the cached instance unusable, so it is destroyed and the
			// saved colours and red flag are reset; otherwise the loaded instance is reused.
			if (rangeFxName != fx || rangeScale != distance)
			{
				rangeFxColorMap.Clear();
				rangeFxHasSetRed = false;
				GameObject.Destroy(rangeFx);
				rangeFx = null;
				particleSystems = null;
			}
			
			isRangeFxShow = true; // 无论从服务器获取到了资源没有，都先设定为显示状态
			rangeFxName = fx;
			rangeScale = distance;
			
			if (rangeFx)
			{
				rangeFx.SetActive(true);
			}
			else
			{
				var fileName = fx + ".prefab";
				
				// The callback may run later; it captures this call's name and distance, so a result
				// that is stale or already superseded by another load is discarded.
				SubAssetLoader.GetFx(fileName, delegate(GameObject go)
				                     {
					if (rangeFx || rangeFxName != fx || rangeScale != distance)
					{
						GameObject.Destroy(go);
						return;
					}
					rangeFx = go;
					particleSystems = rangeFx.GetComponentsInChildren<ParticleSystem>(true);
					// The object is kept inactive while it is parented, zeroed and given FxScale;
					// it is then switched to isRangeFxShow, which may have been cleared by
					// HideRangeFx while loading.
					go.SetActive(false);
					
					go.transform.SetParent(owner.Transform);
					go.transform.localPosition = Vector3.zero;
					go.transform.localEulerAngles = Vector3.zero;

					var particleScale = go.AddComponent<FxScale>();
					particleScale.scaleSize = distance;
					go.SetActive(isRangeFxShow);
				});
			}
		}

		/// <summary>
		/// 战车范围特效结束
		/// </summary>
		public void HideRangeFx()
		{
			// Clearing the flag also covers a load still in flight, since the callback activates
			// the object only if this is true.
			isRangeFxShow = false;

			if (rangeFx)
			{
				rangeFx.SetActive(false);
			}
		}
		
		public void SetRangeFxRed(bool setRed)
		{
			if (!rangeFx)
				return;
			// Repeat calls with the same value are ignored, so colours are saved only on the
			// switch from normal to red and a second red call cannot save red as the original.
			if (rangeFxHasSetRed == setRed)
				return;
			if (particleSystems.IsNullOrEmpty())
				return;

			foreach (var particleSystem in particleSystems)
			{
				// Original colours are captured only while not red. Example: a start colour of
				// (0.2, 0.8, 1, 0.5) turns red as (1, 0.1, 0.1, 0.5), keeping alpha, and is
				// restored exactly from the map.
				if (!rangeFxHasSetRed)
					rangeFxColorMap[particleSystem] = particleSystem.startColor;

				if (setRed)
				{
					particleSystem.startColor = new Color(1, 0.1f, 0.1f, rangeFxColorMap[particleSystem].a);
				}
				else
				{
					particleSystem.startColor = rangeFxColorMap[particleSystem];
				}
			}
			rangeFxHasSetRed = setRed;
		}
		#endregion


		#region 箭头
		/// <summary>
		/// 箭头
		/// </summary>
		public void ShowArrowFx(String fx)
		{
			if (string.IsNullOrEmpty(fx))
				return;

			// Only the name decides reuse here; the arrow has no size and gets no FxScale.
			if (arrowFxName != fx)
			{
				arrowFxHasSetRed = false;
				GameObject.Destroy(arrowFx);
				arrowFx = null;
				mrList = null;
			}

			isArrowFxShow = true; // 无论从服务器获取到了资源没有，都先设定为显示状态
			arrowFxName = fx;

			if (arrowFx)
			{
				arrowFx.SetActive(true);
			}
			else
			{
				var fileName = fx + ".prefab";
				SubAssetLoader.GetFx(fileName , delegate(GameObject go)
				                     {
					if (arrowFx || arrowFxName != fx)
					{
						GameObject.Destroy(go);
						return;
					}
					arrowFx = go;
					mrList = arrowFx.GetComponentsInChildren<MeshRenderer>(true);
					go.SetActive(false);

					go.transform.SetParent(owner.Transform);
					go.transform.localPosition = Vector3.zero;
					go.transform.localEulerAngles = Vector3.zero;

					go.SetActive(isArrowFxShow);
				});
			}
		}
		
		/// <summary>
		/// 箭头结束
		/// </summary>
		public void HideArrowFx()
		{
			isArrowFxShow = false;

			if (arrowFx)
			{
				arrowFx.SetActive(false);
			}
		}

		public void SetArrowFxRed(bool setRed)
		{
			if (!arrowFx)
				return;
			if (arrowFxHasSetRed == setRed)
				return;
			if (mrList.IsNullOrEmpty())
				return;

			for (int i = 0; i < mrList.Length; i++)
			{
				MeshRenderer tempMR = mrList[i];

				// Renderers without a material or without a _TintColor property are skipped and
				// keep their colour.
				if (tempMR && tempMR.material && tempMR.material.HasProperty("_TintColor"))
				{
					if (!arrowFxHasSetRed)
						arrowFxColor = tempMR.material.GetColor("_TintColor");
					if (setRed)
					{
						tempMR.material.SetColor("_TintColor", new Color(1, 0.1f, 0.1f, arrowFxColor.a));
					}
					else
					{
						// Restoring writes the single saved tint to every renderer that has the
						// property.
						tempMR.material.SetColor("_TintColor", arrowFxColor);
					}
				}
			}
			arrowFxHasSetRed = setRed;
		}
		#endregion


		#region 生效范围
		/// <summary>
		/// 生效范围
		/// </summary>
		public void ShowEffectiveRangeFx(string fx, float distance)
		{
			if (string.IsNullOrEmpty(fx))
				return;

			if (effectiveRangeFxName != fx || effectiveRangeScale != distance)
			{
				effectiveFxColorMap.Clear();
				effectiveFxHasSetRed = false;
				GameObject.Destroy (effectiveRangeFx);
				effectiveRangeFx = null;
				effectiveParticleSystems = null;
			}

			isEffectiveRangeFxShow = true; // 无论从服务器获取到了资源没有，都先设定为显示状态
			effectiveRangeFxName = fx;
			effectiveRangeScale = distance;

			if (effectiveRangeFx)
			{
				effectiveRangeFx.SetActive(true);
			}
			else
			{
				var fileName = fx + ".prefab";
				
				SubAssetLoader.GetFx(fileName, delegate(GameObject go)
				                     {
					// Same stale-result check as the range effect, keyed on name and radius.
					if (effectiveRangeFx || effectiveRangeFxName != fx || effectiveRangeScale != distance)
					{
						GameObject.Destroy(go);
						return;
					}
					effectiveRangeFx = go;
					effectiveParticleSystems = effectiveRangeFx.GetComponentsInChildren<ParticleSystem>(true);
					go.SetActive(false);

					go.transform.SetParent(owner.Transform);
					go.transform.localPosition = Vector3.zero;
					go.transform.localEulerAngles = Vector3.zero;

					var particleScale = go.AddComponent<FxScale>();
					particleScale.scaleSize = distance;
					go.SetActive(isEffectiveRangeFxShow);

					// After being zeroed under the owner, the marker is detached, so it stays at
					// the owner's position at load time and later moves only through
					// SetEffectiveFxPos.
					go.transform.SetParent(null);
				});
			}
		}

		public void HideEffectiveRangeFx()
		{
			isEffectiveRangeFxShow = false;
			if (effectiveRangeFx)
			{
				effectiveRangeFx.SetActive(false);
			}
		}

		/// <summary>
		/// 鼠标放开之前，设置生效范围特效的位置
		/// </summary>
		/// <param name="oriX"></param>
		/// <param name="oriY"></param>
		public void SetEffectiveFxPos(float oriX, float oriY)
		{
			if (!effectiveRangeFx)
				return;

			Vector3 tarPos = new Vector3(oriX, 0, oriY);
			tarPos = owner.Transform.position + new Vector3(tarPos.x * rangeScale, 0, tarPos.z * rangeScale);
			effectiveRangeFx.transform.position = tarPos;
		}
		/// <summary>
		/// 鼠标放开之前，设置生效范围特效的位置
		/// </summary>
		public bool SetEffectiveFxPos(Vector3 pos)
		{
			if (!effectiveRangeFx)
				return false;

			// The offset is used as given in world units, with no scaling; the return value tells
			// whether a marker was loaded to move.
			effectiveRangeFx.transform.position = owner.Transform.position + pos;
			return true;
		}
		
		public float3 GetEffectivePos()
		{
			// Until the marker has loaded, the owner's own position is returned as the target.
			return new float3(effectiveRangeFx ? effectiveRangeFx.transform.position : owner.Transform.position);
		}

		public void SetEffectiveFxRed(bool setRed)
		{
			if (!effectiveRangeFx)
				return;
			if (effectiveFxHasSetRed == setRed)
				return;
			if (effectiveParticleSystems.IsNullOrEmpty())
				return;
			
			foreach (var particleSystem in effectiveParticleSystems)
			{
				if (!effectiveFxHasSetRed)
					effectiveFxColorMap[particleSystem] = particleSystem.startColor;
				
				if (setRed)
				{
					// Uses pure red (1, 0, 0) with the original alpha, unlike the 0.1 green and
					// blue of the other two indicators.
					particleSystem.startColor = new Color(1, 0, 0, effectiveFxColorMap[particleSystem].a);
				}
				else
				{
					particleSystem.startColor = effectiveFxColorMap[particleSystem];
				}
			}
			effectiveFxHasSetRed = setRed;
		}
		
		public bool isEffectiveFxPrepare()
		{
			// True once the marker object exists, whether or not it is currently shown.
			return effectiveRangeFx ? true : false;
		}
		#endregion
	}
}
