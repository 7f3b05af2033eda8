using System.Collections.Generic;
using Mango;
using Mango.DataStructure;
using Mango.GameData;
using UnityEngine;
using LayerMask = Mango.Utils.LayerMask;

namespace GameLogic.BattleManagement
{
    /// <summary>
    /// Targeting and area tests on the XZ plane: who is an enemy, who stands in a fan or a box in
    /// front of a unit, and which target to aim at.
    /// </summary>
    public static class BattleManagerHelper
    {
        /// <summary>
        /// Whether b is an enemy of a: both alive, not the same, and not in the same faction
        /// (faction 0 is no faction, the enemy of everyone).
        /// </summary>
        public static bool IsEnemy(EntityBase a, EntityBase b)
        {
            if (!a || !b || a == b || !(b is EntityFightable) || b.IsDead)
            {
                return false;
            }
            return a.factionID == 0 || b.factionID == 0 || a.factionID != b.factionID;
        }

        /// <summary>
        /// Whether a circle (centre p, radius r) meets a box with centre c, half-extents size (x
        /// across, y along the box's forward) turned by angle degrees (counter-clockwise seen from
        /// above, so a unit's box is turned by minus its yaw).
        /// </summary>
        public static bool OBB_BoxCircleIntersect(Vector2 c, Vector2 size, Vector2 p, float r, float angle)
        {
            float rad = angle * Mathf.Deg2Rad;
            float cos = Mathf.Cos(rad);
            float sin = Mathf.Sin(rad);
            float dx = p.x - c.x;
            float dy = p.y - c.y;
            // The circle's centre in the box's own axes.
            float localX = dx * cos + dy * sin;
            float localY = -dx * sin + dy * cos;
            float nearX = Mathf.Clamp(localX, -size.x, size.x);
            float nearY = Mathf.Clamp(localY, -size.y, size.y);
            float ox = localX - nearX;
            float oy = localY - nearY;
            return ox * ox + oy * oy <= r * r;
        }

        /// <summary>
        /// The enemies of a unit whose circles meet the box in front of it: rectWidth deep and
        /// rectLength to each side, as RectangleCheck measures it.
        /// </summary>
        public static List<EntityBase> GetEnemyListInRect(EntityBase baseEnt, float rectWidth, float rectLength)
        {
            List<EntityBase> result = new List<EntityBase>();
            if (!baseEnt || !baseEnt.Transform)
            {
                return result;
            }
            Transform self = baseEnt.Transform;
            Vector3 center = self.position + self.forward.normalized * rectWidth * 0.5f;
            Vector2 centerPos = new Vector2(center.x, center.z);
            Vector2 boxSize = new Vector2(rectLength, rectWidth * 0.5f);
            float rotationAngle = -self.eulerAngles.y;
            foreach (EntityFightable one in GameWorld.Instance.GetEntitiesButSelf<EntityFightable>())
            {
                if (!IsEnemy(baseEnt, one) || !one.Transform || !one.GameObject.activeSelf)
                {
                    continue;
                }
                Vector2 pos = new Vector2(one.Transform.position.x, one.Transform.position.z);
                if (OBB_BoxCircleIntersect(centerPos, boxSize, pos, one.GetAvatarModelWide(), rotationAngle))
                {
                    result.Add(one);
                }
            }
            return result;
        }

        /// <summary>
        /// Whether a target is still aimable: alive, on one of the layers, within distance and within
        /// the fan of angle degrees (in total) around the unit's forward.
        /// </summary>
        public static bool CheckTargetIsInLimit(Transform self, EntityBase target, float angle, int distance, LayerMask layers)
        {
            if (!self || !target || target.IsDead || !target.Transform || !target.GameObject)
            {
                return false;
            }
            if (((1 << target.GameObject.layer) & (int)layers) == 0)
            {
                return false;
            }
            Vector3 offset = target.Transform.position - self.position;
            offset.y = 0f;
            if (offset.sqrMagnitude > (float)distance * distance)
            {
                return false;
            }
            if (offset == Vector3.zero || angle >= 360f)
            {
                return true;
            }
            Vector3 forward = self.forward;
            forward.y = 0f;
            return Vector3.Angle(forward, offset) <= angle * 0.5f;
        }

        /// <summary>
        /// Turns the unit to the nearest enemy within the limit on the first layers, or else on the
        /// second, and returns it (null when there is none).
        /// </summary>
        public static EntityBase LookAtBestTarget(Transform self, float angle, int distance, LayerMask layers, LayerMask secondLayers)
        {
            EntityBase target = FindBestTarget(self, angle, distance, layers);
            if (!target)
            {
                target = FindBestTarget(self, angle, distance, secondLayers);
            }
            if (target)
            {
                Utils.RotateToTarget(self, target.Transform.position);
            }
            return target;
        }

        private static EntityBase FindBestTarget(Transform self, float angle, int distance, LayerMask layers)
        {
            if (!self || layers == 0)
            {
                return null;
            }
            EntityBase owner = FindOwner(self);
            EntityBase best = null;
            float bestSqr = float.MaxValue;
            foreach (EntityBase one in GameWorld.Entities.Values)
            {
                if (one == owner || (owner && !IsEnemy(owner, one)) || !CheckTargetIsInLimit(self, one, angle, distance, layers))
                {
                    continue;
                }
                float sqr = Utils.XZSqrMagnitude(self.position, one.Transform.position);
                if (sqr < bestSqr)
                {
                    bestSqr = sqr;
                    best = one;
                }
            }
            return best;
        }

        private static EntityBase FindOwner(Transform self)
        {
            EntityAvatar player = GameWorld.Instance.thePlayer;
            if (player && player.Transform == self)
            {
                return player;
            }
            foreach (EntityBase one in GameWorld.Entities.Values)
            {
                if (one && one.Transform == self)
                {
                    return one;
                }
            }
            return null;
        }

        /// <summary>
        /// Where the player's fireball should land: on the nearest enemy within the skill's
        /// distance, or else that distance straight ahead.
        /// </summary>
        public static float3 GetFireBallBestTargetPos(int skillId)
        {
            EntityAvatar player = GameWorld.Instance.thePlayer;
            if (!player || !player.Transform)
            {
                return null;
            }
            Transform self = player.Transform;
            SkillData skill = GameData<SkillData>.GetData(skillId);
            int distance = skill != null ? skill.distance : 0;
            EntityBase target = FindBestTarget(self, 360f, distance, LayerMask.Hero | LayerMask.Monster | LayerMask.Beast);
            if (target)
            {
                return new float3(target.Transform.position);
            }
            return new float3(self.position + self.forward * distance);
        }
    }
}
