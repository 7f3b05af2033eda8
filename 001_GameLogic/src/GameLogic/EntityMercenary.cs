using blqw;
using UnityEngine;
using Mango.Framework;
using GameLogic.Skill;
using Mango.GameData;

namespace GameLogic
{
    /// <summary>
    /// Adds no members of its own; all fighting behaviour comes from EntityFightable.
    /// </summary>
    public class EntityMercenary : EntityFightable
    {
    }
}
