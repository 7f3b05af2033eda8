namespace Mango.Constants
{
    /// <summary>
    /// Which targets a cast may not take; ITT_ALL is passed where a cast has no facing of its own.
    /// </summary>
    public enum InvalidTargetType
    {
        ITT_ALL = 0,
    }
}
