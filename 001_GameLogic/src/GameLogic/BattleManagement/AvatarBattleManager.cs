using Mango.DataStructure;
using UnityEngine;
using LuaTable = Mango.LuaTable;

namespace GameLogic.BattleManagement
{
    /// <summary>
    /// The local player's battle manager: a cast of its own is sent to the server (UseSkillReq,
    /// UseMinorWeaponReq) as it plays; the server's replies replay it for the others.
    /// </summary>
    public class AvatarBattleManager : BattleManagerBase
    {
        public AvatarBattleManager(EntityBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Sends UseSkillReq(skillID, face, x, z, {eid...}) for a cast of the player's own, the
        /// position in hundredths and the targets the client chose (empty when none), then plays
        /// the cast.
        /// </summary>
        public override void CastSkill(int skillID, CastSkillArg arg)
        {
            if (theOwner && arg != null && !arg.fromRpc)
            {
                Vector3 pos = theOwner.Transform ? theOwner.Transform.position : theOwner.position;
                LuaTable targets = new LuaTable();
                if (arg.targets != null)
                {
                    int i = 1;
                    foreach (EntityBase t in arg.targets)
                    {
                        if (t)
                        {
                            targets.Add(i++, t.eid);
                        }
                    }
                }
                theOwner.RpcCall("UseSkillReq", (uint)skillID, theOwner.face, (int)(pos.x * 100), (int)(pos.z * 100), targets);
            }
            base.CastSkill(skillID, arg);
        }

        /// <summary>
        /// Sends UseMinorWeaponReq({id, face, ownerPos, startPos, endPos}) for a cast of the
        /// player's own, positions as {x, z} in hundredths, then plays the cast.
        /// </summary>
        public override void CastMinorWeaponSkill(int skillID, CastMinorWeaponSkillArg arg)
        {
            if (theOwner && arg != null && !arg.fromRpc)
            {
                LuaTable lt = new LuaTable();
                lt.Add("id", skillID);
                lt.Add("face", arg.castFace != 65535 ? arg.castFace : theOwner.face);
                AddPos(lt, "ownerPos", arg.ownerPos);
                AddPos(lt, "startPos", arg.startPos);
                AddPos(lt, "endPos", arg.endPos);
                theOwner.RpcCall("UseMinorWeaponReq", lt);
            }
            base.CastMinorWeaponSkill(skillID, arg);
        }

        private static void AddPos(LuaTable lt, string key, float3 pos)
        {
            if (pos != null)
            {
                Vector3 v = pos.GetVec3();
                lt.Add(key, ToList((int)(v.x * 100), (int)(v.z * 100)));
            }
        }

        private static LuaTable ToList(params int[] values)
        {
            LuaTable list = new LuaTable();
            for (int i = 0; i < values.Length; i++)
            {
                list.Add(i + 1, values[i]);
            }
            return list;
        }
    }
}
