using UnityEngine;
using Mango.GameData;

namespace GameLogic
{
    /// <summary>
    /// Adds no members of its own; all fighting behaviour comes from EntityFightable.
    /// </summary>
    public class EntityMercenary : EntityFightable
    {
        /// <summary>
        /// A mercenary's model carries an actor, effects and a server-driven motor.
        /// </summary>
        protected override void SetupComponents()
        {
            ActorBase<EntityMercenary> act = GameObject.AddComponent<ActorBase<EntityMercenary>>();
            act.theEntity = this;
            actor = act;
            sfxHandler = GameObject.AddComponent<SfxHandler>();
            motor = GameObject.AddComponent<MotorServer>();
        }
    }
}
