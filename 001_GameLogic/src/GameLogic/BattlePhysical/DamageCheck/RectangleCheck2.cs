/*
 * Returns the enemies inside a rectangle in front of an entity, or of the player when none is
 * given, by passing straight to BattleManagerHelper.GetEnemyListInRect.
 */
using System.Collections.Generic;
using UnityEngine;
using Mango.GameData;
using Mango;
using GameLogic.BattleManagement;

namespace GameLogic.BattlePhysical.DamageCheck
{

    // 坦克 矩形 伤害 检测
    public static class RectangleCheck2
    {
        private const float FIX_FACTOR = 1;
        
        public static List<EntityBase> GetLegitEnemyList(float rectWidth, float rectLength)
        {
            EntityAvatar baseEnt = GameWorld.Instance.thePlayer;
            return GetLegitEnemyList(baseEnt, rectWidth, rectLength);
        }

        /// <summary>
        /// Unlike RectangleCheck, the entity comes first in the argument list.
        /// </summary>
        public static List<EntityBase> GetLegitEnemyList(EntityBase baseEnt, float rectWidth, float rectLength)
        {
            return BattleManagerHelper.GetEnemyListInRect(baseEnt, rectWidth, rectLength);
        }
    }
}
