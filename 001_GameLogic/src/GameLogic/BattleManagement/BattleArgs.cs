using System.Collections.Generic;
using Mango.DataStructure;

namespace GameLogic
{
    /// <summary>
    /// One hit: who hit whom, with which skill, and the harm by HurtType (harms[1] is HP, harms[2]
    /// is shield).
    /// </summary>
    public class HitArg
    {
        public HitArgType hitType;
        public uint atkerId;
        public uint targetId;
        /// <summary>
        /// The id of the skill that hit (a SkillData id).
        /// </summary>
        public int configId;
        public List<float> harms;
    }

    /// <summary>
    /// What a main-weapon cast carries besides the skill id.
    /// </summary>
    public class CastSkillArg
    {
        /// <summary>
        /// True when the cast is another entity's, replayed from the server.
        /// </summary>
        public bool fromRpc;
        public float3 castCenter;
        public List<EntityBase> targets;
        /// <summary>
        /// The attacker's props sent with a replayed cast.
        /// </summary>
        public Dictionary<string, float> atkerPropDic;
    }

    /// <summary>
    /// What a minor-weapon cast carries besides the skill id.
    /// </summary>
    public class CastMinorWeaponSkillArg
    {
        public bool fromRpc;
        public ushort castFace;
        public float3 ownerPos;
        public float3 startPos;
        public float3 endPos;
    }
}
