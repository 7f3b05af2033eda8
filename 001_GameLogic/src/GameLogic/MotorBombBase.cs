/*
 * Base for bomb motion components: holds the EntityBomb and offers an overridable StopMove that
 * does nothing here.
 */
using UnityEngine;

namespace GameLogic
{
    public class MotorBombBase : MonoBehaviour
    {
        protected EntityBomb bomb;

        public virtual void SetOwner(EntityBomb bomb)
        {
            this.bomb = bomb;
        }

        public virtual void StopMove()
        {
        }
    }
}
