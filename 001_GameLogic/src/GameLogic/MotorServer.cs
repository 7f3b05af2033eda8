/*
 * Adds a CharacterController on Awake after MotorBase has cached the entity references;
 * MotorMonster and MotorBeast inherit this unchanged.
 */
namespace GameLogic
{
    public class MotorServer : MotorBase
    {
        protected override void Awake()
        {
            base.Awake();
            SetupCharacterController();
        }
    }
}
