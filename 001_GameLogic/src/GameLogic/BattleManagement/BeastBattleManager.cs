namespace GameLogic.BattleManagement
{
    /// <summary>
    /// A beast's battle manager: its skills come from the server and replay through the base.
    /// </summary>
    public class BeastBattleManager : BattleManagerBase
    {
        public BeastBattleManager(EntityBase owner)
            : base(owner)
        {
        }
    }
}
