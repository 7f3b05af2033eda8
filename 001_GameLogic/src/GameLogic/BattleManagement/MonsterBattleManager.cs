namespace GameLogic.BattleManagement
{
    /// <summary>
    /// A monster's battle manager: its skills come from the server and replay through the base.
    /// </summary>
    public class MonsterBattleManager : BattleManagerBase
    {
        public MonsterBattleManager(EntityBase owner)
            : base(owner)
        {
        }
    }
}
