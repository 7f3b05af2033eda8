/*
 * Collects the active enemies of an entity whose footprint circles intersect a rotated rectangle
 * in front of it, working on the XZ plane. The overload without an entity uses the player.
 */
using GameLogic.BattleManagement;
using Mango;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.BattlePhysical.DamageCheck
{

    public static class RectangleCheck
    {
        private const float FIX_FACTOR = 1;
        
        public static List<EntityBase> GetLegitEnemyList(float rectWidth, float rectLength)
        {
            EntityAvatar baseEnt = GameWorld.Instance.thePlayer;
            return GetLegitEnemyList(rectWidth, rectLength, baseEnt);
        }

        public static List<EntityBase> GetLegitEnemyList(float rectWidth, float rectLength, EntityBase baseEnt)
        {
            Transform entityTransform = baseEnt.Transform;
            // A new list is built on each call. It stays empty when no enemy overlaps.
            List<EntityBase> sMatchedEntityList = new List<EntityBase>();
            

            // The box centre sits half of rectWidth ahead of the entity, along its forward
            // direction.
            Vector3 center = entityTransform.position + entityTransform.forward.normalized * rectWidth * 0.5f;
            Vector2 centerPos = new Vector2(center.x, center.z);

            List<EntityFightable> entityList = GameWorld.Instance.GetEntitiesButSelf<EntityFightable>();
            foreach (EntityFightable oneEntity in entityList)
            {
                if (!oneEntity) continue;
               
                if (BattleManagerHelper.IsEnemy(baseEnt, oneEntity))
                {
                    Transform transform = oneEntity.Transform;
                    if (!transform || !oneEntity.GameObject.activeSelf)
                        continue;
                    
                    // The base entity's yaw, negated, is passed as the box rotation.
                    float rotationAngle = entityTransform.localEulerAngles.y * -1;
                    // FIX_FACTOR is 1, so the model width is used as the radius unchanged.
                    float entityRadius = oneEntity.GetAvatarModelWide() * FIX_FACTOR;
    
                    Vector2 oneEntityPos = new Vector2(transform.position.x, transform.position.z);
                    // The box size pairs the full rectLength with half of rectWidth.
                    Vector2 boxSize = new Vector2(rectLength, rectWidth * 0.5f);
                    if (BattleManagerHelper.OBB_BoxCircleIntersect(centerPos, boxSize, oneEntityPos, entityRadius, rotationAngle))
                    {
                        sMatchedEntityList.Add(oneEntity);
                    }
                }
            }

            return sMatchedEntityList;
        }
    }
}
