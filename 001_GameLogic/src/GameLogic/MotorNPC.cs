/*
 * NPC motor; uses MotorBase as is and adds no CharacterController, so its moves set the transform
 * directly.
 */
namespace GameLogic
{
    public class MotorNPC : MotorBase
    {
    }
}
