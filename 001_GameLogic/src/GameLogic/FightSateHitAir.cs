/*
 * Runs a knock-up on a fightable entity as a per-frame coroutine: rise toward a fixed height,
 * hover briefly, fall back to the terrain point under the entity, then re-enable its motor. The
 * rise and fall speeds are computed once at the start from the current and ground heights, and a
 * timer drives the UP, STAY, DOWN and END steps. The loop ends early if the entity is destroyed or
 * its isHitedInTheAir flag is cleared.
 */
using System.Collections;
using UnityEngine;
namespace GameLogic
{
	/// <summary>
	/// 角色击飞处理器
	/// </summary>
	public class FightSateHitAir
	{
		/// <summary>
		/// Steps of the knock-up, in the order Update moves through them.
		/// </summary>
		public enum Step
		{
			UP = 1,
			STAY,
			DOWN,
			END,
		}
		/// <summary>
		/// 飞行最高点
		/// </summary>
		private static float MAX_HEIGHT = 2f;
		/// <summary>
		/// 上升时间
		/// </summary>
		private static float UP_TIME = 0.2f;
		/// <summary>
		/// 下落时间
		/// </summary>
		private static float DOWN_TIME = 0.2f;
		/// <summary>
		/// 滞空时间
		/// </summary>
		private static float STAY_TIME = 0.1f;

		/// <summary>
		/// 开始
		/// </summary>
		public static void Start (EntityFightable ent)
		{
			if (!ent || !ent.actor)
				return;
		}

		/// <summary>
		/// 结束
		/// </summary>
		private static void End (EntityFightable ent)
		{
			// The motor is only turned back on when both the entity and its motor still exist.
			if (!ent || !ent.motor)
				return;
			ent.motor.enabled = true;
		}

		/// <summary>
		/// 更新
		/// </summary>
		private static IEnumerator Update (EntityFightable ent)
		{
			float time = 0f;
			Vector3 curPos = ent.Transform.position;
			Vector3 groundPos = curPos;
			Mango.Utils.GetPointInTerrain (groundPos.x, groundPos.z, out groundPos);
			// MAX_HEIGHT is an absolute y value, so the speed aims to reach it in UP_TIME. For
			// example, starting at y 0.5 gives (2 - 0.5) / 0.2 = 7.5 units per second.
			float ySpeedWhenUp = (MAX_HEIGHT - curPos.y) / UP_TIME;
			// With ground at y 0, this is (2 - 0) / 0.2 = 10 units per second, measured from the
			// peak height rather than the actual height reached.
			float ySpeedWhenDown = (MAX_HEIGHT - groundPos.y) / DOWN_TIME;
			Step curStep = Step.UP;
			while (true) {
				if (!ent || !ent.isHitedInTheAir || curStep == Step.END) {
					End (ent);
					yield break;
				}

				time += Time.deltaTime;
				if (curStep == Step.UP) {
					// The frame on which the time runs out moves nothing; it only switches to STAY
					// and resets the timer.
					if (time < UP_TIME) {
						float yStep = ySpeedWhenUp * Time.deltaTime;
						ent.Transform.position = ent.Transform.position + new Vector3 (0f, yStep, 0f);
					} else {
						curStep = Step.STAY;
						time = 0;
					}
				} else if (curStep == Step.STAY) {
					if (time >= STAY_TIME) {
						curStep = Step.DOWN;
						time = 0;
					}
				} else if (curStep == Step.DOWN) {
					if (time < DOWN_TIME) {
						float yStep = 0 - ySpeedWhenDown * Time.deltaTime;
						var pos = ent.Transform.position + new Vector3 (0f, yStep, 0f);
						// The fall is clamped at the terrain height sampled at the start, so a
						// long frame cannot push the entity below it.
						if (pos.y < groundPos.y) {
							pos.y = groundPos.y;
						}
						ent.Transform.position = pos;
					} else {
						curStep = Step.END;
						time = 0;
					}
				}
				yield return null;
			}
		}
	}
}
