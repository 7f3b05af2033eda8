namespace GameLogic
{
    /// <summary>
    /// The actor of a monster's model.
    /// </summary>
    public class ActorMonster : ActorBase<EntityMonster>
    {
    }
}
