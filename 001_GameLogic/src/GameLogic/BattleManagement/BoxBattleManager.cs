/*
 * Battle manager for box entities that only passes the owning box to BattleManagerBase.
 */
using Mango;
using UnityEngine;
using GameLogic.BattlePhysical;
using GameLogic.BattlePhysical.DamageCheck;

namespace GameLogic.BattleManagement
{
    public class BoxBattleManager : BattleManagerBase
    {
        public BoxBattleManager(EntityBox owner)
            : base(owner)
        {
        }
    }
}
