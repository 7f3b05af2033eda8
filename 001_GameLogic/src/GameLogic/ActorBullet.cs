namespace GameLogic
{
    /// <summary>
    /// The actor of a bullet's model.
    /// </summary>
    public class ActorBullet : ActorBase<EntityBullet>
    {
    }
}
