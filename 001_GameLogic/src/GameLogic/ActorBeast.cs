namespace GameLogic
{
    /// <summary>
    /// The actor of a beast's model.
    /// </summary>
    public class ActorBeast : ActorBase<EntityBeast>
    {
    }
}
