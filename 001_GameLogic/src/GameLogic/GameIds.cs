namespace GameLogic
{
    /// <summary>
    /// Ids of the states (buffs) the client handles itself; each is its bit in the state flag (Mango.GameData.StateFlag).
    /// </summary>
    public enum StateID
    {
        MakeUpBullet = 1,
    }

    /// <summary>
    /// Class names of the Lua data tables.
    /// </summary>
    public static class GameDataDefine
    {
        public const string WeaponData = "WeaponData";
    }

    /// <summary>
    /// The PVE room's RoomReq functions.
    /// </summary>
    public static class PVERoom
    {
        public enum FunctionID
        {
            RoomReq_PlayerPickDrop = 1,
        }
    }
}
