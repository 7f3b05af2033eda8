using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The actor of a drop's model: it flies out of the entity that dropped it, then to the entity
    /// that picked it up.
    /// </summary>
    public class ActorDrop : ActorBase<EntityDrop>
    {
        private const float BORN_FLY_TIME = 0.5f;
        private const float BORN_FLY_HEIGHT = 1.5f;
        private const float FLY_TO_SPEED = 12f;
        private const float ARRIVE_DISTANCE = 0.3f;

        private bool isBornFlying;
        private float bornFlyElapsed;
        private Vector3 bornFrom;
        private Vector3 bornTo;
        private EntityBase bornHost;
        private bool bornPlaced;
        private EntityBase flyTarget;

        /// <summary>
        /// Flies in an arc from the entity that dropped it to where it lies (where the model stands when the flight
        /// starts, at the next frame), then it can be picked up.
        /// </summary>
        public void BornFly()
        {
            bornHost = theEntity ? GameWorld.Instance.GetEntity(theEntity.hostEID) : null;
            bornFlyElapsed = 0f;
            bornPlaced = false;
            isBornFlying = true;
            if (theEntity)
            {
                theEntity.SetModelActive(true);
            }
        }

        /// <summary>
        /// Flies to the entity that picked it up and hides on arrival.
        /// </summary>
        public void FlyTo(EntityBase target)
        {
            isBornFlying = false;
            flyTarget = target;
        }

        protected override void Update()
        {
            base.Update();
            if (isBornFlying)
            {
                if (!bornPlaced)
                {
                    bornPlaced = true;
                    bornTo = transform.position;
                    bornFrom = bornHost && bornHost.Transform ? bornHost.Transform.position : bornTo;
                }
                bornFlyElapsed += Time.deltaTime;
                float t = Mathf.Clamp01(bornFlyElapsed / BORN_FLY_TIME);
                Vector3 pos = Vector3.Lerp(bornFrom, bornTo, t);
                pos.y += Mathf.Sin(t * Mathf.PI) * BORN_FLY_HEIGHT;
                transform.position = pos;
                if (t >= 1f)
                {
                    isBornFlying = false;
                    if (theEntity)
                    {
                        theEntity.SetStateInit();
                    }
                }
                return;
            }
            if (flyTarget == null)
            {
                return;
            }
            if (!flyTarget || !flyTarget.Transform)
            {
                flyTarget = null;
                return;
            }
            Vector3 aim = flyTarget.Transform.position;
            Vector3 offset = aim - transform.position;
            float step = FLY_TO_SPEED * Time.deltaTime;
            if (offset.magnitude <= Mathf.Max(step, ARRIVE_DISTANCE))
            {
                transform.position = aim;
                flyTarget = null;
                if (theEntity)
                {
                    theEntity.SetModelActive(false);
                }
                return;
            }
            transform.position = transform.position + offset.normalized * step;
        }

        public override void Release()
        {
            flyTarget = null;
            isBornFlying = false;
            base.Release();
        }
    }
}
