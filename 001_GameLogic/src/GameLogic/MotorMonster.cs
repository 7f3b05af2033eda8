/*
 * Monster motor; inherits MotorServer unchanged, including its CharacterController.
 */
namespace GameLogic
{
    public class MotorMonster : MotorServer
    {
    }
}
