namespace Mango
{
    /// <summary>
    /// A singleton, created on first use (the launcher's Singleton holds the instance).
    /// </summary>
    public class Singleton<T> : RalvaTix.Singleton<T> where T : class, new()
    {
    }
}
