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

        public override void OnTriggerEnter(Collider other)
        {
            base.OnTriggerEnter(other);
        }

        public override void OnTriggerExit(Collider other)
        {
            base.OnTriggerExit(other);
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateUpdate(animator, stateInfo, layerIndex);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
        }
    }
}
