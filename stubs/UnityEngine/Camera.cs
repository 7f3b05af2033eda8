// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
namespace UnityEngine
{
    /// <summary>
    /// A camera; nothing is rendered (the screen is the console).
    /// </summary>
    public class Camera : Behaviour
    {
    }
}
