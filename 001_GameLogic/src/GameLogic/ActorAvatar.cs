using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The actor of the local player's model: it knows its motor and whether the model is moving.
    /// </summary>
    public class ActorAvatar : ActorPlayer<EntityAvatar>
    {
        /// <summary>
        /// Whether the model moved this frame.
        /// </summary>
        public bool isMoving;

        /// <summary>
        /// The avatar's motor.
        /// </summary>
        public MotorBase motor;

        private Vector3 lastPosition;

        protected override void Start()
        {
            base.Start();
            lastPosition = transform.position;
        }

        protected override void Update()
        {
            base.Update();
            if (!motor && theEntity)
            {
                motor = theEntity.motor;
            }
            Vector3 pos = transform.position;
            isMoving = (pos - lastPosition).sqrMagnitude > 1e-6f;
            lastPosition = pos;
        }
    }
}
