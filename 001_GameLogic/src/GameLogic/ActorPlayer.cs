using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The actor of a player's model: grass volumes it enters and leaves change the player's grass.
    /// </summary>
    public class ActorPlayer<T> : ActorBase<T> where T : EntityPlayer
    {
        /// <summary>
        /// The tag of the grass volumes.
        /// </summary>
        public const string GRASS_TAG = "Grass";

        public override void OnTriggerEnter(Collider other)
        {
            if (theEntity && other && other.gameObject.tag == GRASS_TAG)
            {
                theEntity.EnterGrass(other.gameObject.name);
            }
        }

        public override void OnTriggerExit(Collider other)
        {
            if (theEntity && other && other.gameObject.tag == GRASS_TAG)
            {
                theEntity.ExitGrass(other.gameObject.name);
            }
        }
    }
}
