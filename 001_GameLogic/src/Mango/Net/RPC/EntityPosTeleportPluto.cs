/*
 * Decodes a teleport as entity id, x, y and a one-byte facing, packed into a CellAttachedInfo.
 * Handling looks the entity up in GameWorld and applies the new cell info. For a dead entity it
 * then inspects the current clip on animator layer 0. It logs an error with the entity's state
 * unless a clip whose name contains "_die" is playing.
 */
using System;

namespace Mango.Net.RPC
{
    class EntityPosTeleportPluto : Pluto
    {
        public EntityPosTeleportPluto()
        {
        }

        protected override void DoDecode(byte[] data, ref int unLen)
        {
            var eid = (UInt32)VUInt32.Instance.Decode(data, ref unLen);
            var x = (int)VInt32.Instance.Decode(data, ref unLen);
            var y = (int)VInt32.Instance.Decode(data, ref unLen);
            // Facing is one byte here, unlike the 16-bit facing in the cell attach reply; it
            // widens into the same field.
            var face = (byte)VUInt8.Instance.Decode(data, ref unLen);
            var cellInfo = new CellAttachedInfo();
            cellInfo.eid = eid;
            cellInfo.x = x;
            cellInfo.y = y;
            cellInfo.face = face;
            this.Arguments = new object[] { cellInfo };
        }

        public override void HandleData()
        {
            var cellInfo = Arguments[0] as CellAttachedInfo;
            var entity = GameLogic.GameWorld.Instance.GetEntity(cellInfo.eid);
            // An entity not found in the world ends handling with nothing applied.
            if (!entity) return;
            // The new position is applied before the death check, so a dead entity is moved too.
            entity.SetEntityCellInfo(cellInfo);
            if (entity.IsDead)
            {
                var animator = entity.animator;
                if (animator != null)
                {
                    var stateInfo = animator.GetCurrentAnimatorClipInfo(0);
                    if (stateInfo != null && stateInfo.Length > 0)
                    {
                        if (stateInfo[0].clip)
                        {
                            string animName = stateInfo[0].clip.name;
                            // A playing dying animation counts as expected for a dead entity and
                            // produces no log.
                            if (animName.Contains("_die"))
                            {
                                return;
                            }

                          
                            var fightable = entity as GameLogic.EntityFightable;
                            string flag = fightable == null ? "null" : fightable.stateFlag.ToString();
                            float dieTime = entity.lastDeadTime;
                            float time = UnityEngine.Time.time;
                            // The log records eid, entity type, current clip, state flag (or
                            // "null" for non-fightable entities), death time and current time. The
                            // false argument is passed straight to LoggerHelper.Error.
                            LoggerHelper.Error("传送!, eid=" + entity.eid + ", entityType=" + entity.entityType + ", 当前动作=" + animName + ", 当前stateFlag=" + flag + ", 死亡时间=" + dieTime + ", 当前时间=" + time, false);
                        }
                    }
                }
            }
        }
        internal static Pluto Create()
        {
            return new EntityPosTeleportPluto();
        }
    }
}
