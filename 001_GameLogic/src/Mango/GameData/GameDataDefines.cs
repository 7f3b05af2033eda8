/*
 * Numeric and enum constants for game data: action ids, attack speed values, and small enums for
 * effects, equipment, hurt types, skills, targets and weapons, several declared on byte, uint or
 * ulong.
 */
namespace Mango.GameData
{
    public static class ActionConstants
    {
        public const int CITY_IDLE = -1;
        public const int IDLE = 0;
        /// <summary>
        /// ATTACK_START and ATTACK_END bound the band 1 to 10. The normal attack steps 1 to 5 fall
        /// inside it, and HIT at 11 is the first id past its end.
        /// </summary>
        public const int ATTACK_START = 1;
        public const int ATTACK_END = 10;
        public const int NORMAL_ATTACK_1 = 1;
        public const int NORMAL_ATTACK_2 = 2;
        public const int NORMAL_ATTACK_2_POWERCHARGE = 3;
        public const int NORMAL_ATTACK_2_POWERCHARGE_LOOP = 4;
        public const int NORMAL_ATTACK_2_END = 5;
        public const int HIT = 11;
        public const int HIT_AIR = 12;
        public const int HIT_GROUND = 13;
        public const int KNOCK_DOWN = 14;
        public const int PUSH = 15;
        public const int STUN = 16;
        public const int DIE = 17;
        public const int RELIVE = 19;
        public const int DIE_KNOCK_DOWN = 37;
        public const int DIE_AIR = 38;
        public const float ATKSPEED_INVALID = -1f;
        public const float ATKSPEED_NORMAL = 1f;
        /// <summary>
        /// WEAPON_ATTACK is 10, the same as ATTACK_END, so the two compare equal despite their
        /// names.
        /// </summary>
        public const int WEAPON_ATTACK = 10;
        public const int WEAPON_NORMAL = 0;
    }

    public enum BornFxMode
    {
        ATTACH = 0,
        ALONE = 1,
    }

    public enum DieFxMode
    {
        ATTACH = 0,
        ALONE = 1,
    }

    public enum EffectType : uint
    {
        NONE = 0,
        PUNCTRURE = 1,
        /// <summary>
        /// MAX_TYPE aliases the last member, so it is 1 here, and a loop bounded with &lt;=
        /// MAX_TYPE reaches PUNCTRURE.
        /// </summary>
        MAX_TYPE = PUNCTRURE,
    }

    public enum EquipSlot
    {
        /// <summary>
        /// EquipSlot.Weapon and EquipType.Weapon are both 10, so a cast between the two enums keeps
        /// the weapon value.
        /// </summary>
        Weapon = 10,
    }

    public enum EquipType
    {
        Weapon = 10,
    }

    public enum FXConflict : byte
    {
        NotConflict = 0,
        Conflict = 1,
    }

    public enum FXLocationType : byte
    {
        World = 0,
        SelfLocal = 1,
        SelfSlot = 2,
        SelfWorld = 3,
        SlotWorld = 4,
        BillboardLocal = 5,
        BillboardWorld = 6,
    }

    public enum FXStatic : byte
    {
        NotStatic = 0,
        Static = 1,
    }

    public enum FxEffectType : byte
    {
        Normal = 0,
        Flying = 1,
    }

    public enum FxReplaceType
    {
        REPLACE = 0,
        EXTEND = 1,
    }

    public enum FxScaleType
    {
        NOMAL_SFX = 0,
        FLAME_GUN = 1,
    }

    public enum Gender : byte
    {
        Female = 0,
        Male = 1,
        Homosexual = 2,
    }

    public enum HurtType : uint
    {
        NONE = 0,
        NORMAL = 1,
        SHIELD = 2,
        /// <summary>
        /// MAX_TYPE aliases SHIELD, so it is 2 and follows SHIELD if SHIELD is renumbered.
        /// </summary>
        MAX_TYPE = SHIELD,
    }

    public enum MakeUpBulletState
    {
        CanNotMove = 1,
    }

    public enum SkillActionType
    {
        UNKNOWN = 0,
        SHOOT = 1,
        DIRECT_HARM = 2,
        SERVER_BUFF = 3,
        CLIENT_SHOW = 4,
    }

    public enum StateFlag : ulong
    {
        DEAD = 0,
        MAKE_UP_BULLET = 1,
    }

    public enum TargetType
    {
        Enemy = 0,
        Myself = 1,
        TeamMember = 2,
        Ally = 3,
    }

    public enum Weapon : byte
    {
        Invalid = 0,
        Shotgun = 1,
        Rocketgun = 2,
        Flamegun = 3,
        Powerhammer = 4,
        Gatling = 5,
    }
}
