/*
 * Gameplay enums, a button UI contract, a pool contract and LoginInfo, whose static fields hold
 * the chosen server and account values; the map type enum sits in a nested scene namespace.
 */
namespace GameLogic
{
    public enum BUICallbackType
    {
        BtnDown = 1,
        BtnUp = 2,
        BtnPress = 3,
        SkillBtnDown = 4,
        SkillBtnUp = 5,
        SkillBtnPress = 6,
    }

    public enum BillBoardType
    {
        HpBoard0 = 0,
        HpBoard1 = 1,
        ChatBoard = 4,
    }

    /// <summary>
    /// Values come in bands: small ids below 100, bullets and bombs at 100 and 101, monsters,
    /// traps, boxes and beasts from 1000, and players at 2000 and 2001.
    /// </summary>
    public enum EntityType
    {
        Unknown = 0,
        TeleportPoint = 1,
        Drop = 2,
        NPC = 3,
        NormalBullet = 100,
        Bomb = 101,
        Monster = 1000,
        Trap = 1003,
        Box = 1004,
        Beast = 1005,
        OtherPlayer = 2000,
        Avatar = 2001,
    }

    public enum GameQualityEffect
    {
        High = 2,
        Normal = 1,
        Low = 0,
    }

    public enum HitArgType
    {
        Weapon = 1,
    }

    public interface IBUI
    {
        void Enter(EntityAvatar ent);
        void Exit();
    }

    public interface IPool
    {
        void Initialize();
        void Destroy();
        void DestroyAll();
    }

    /// <summary>
    /// These are process-wide static fields, so the last value written is the one every reader
    /// sees.
    /// </summary>
    public static class LoginInfo
    {
        public static int serverId;
        public static string serverName;
        public static string baseIP;
        public static int basePort;
        public static string baseLoginKey;
        public static string uid;
        public static string username;
        public static string timestamp;
    }
}

namespace GameLogic.SceneManagement
{
    /// <summary>
    /// Members are not in value order: Wild is 5, Gang is 7, and no member has 4 or 6.
    /// </summary>
    public enum MapType : byte
    {
        Unknown = 0,
        Login = 1,
        City = 2,
        Chaos = 3,
        Gang = 7,
        Wild = 5,
    }
}
