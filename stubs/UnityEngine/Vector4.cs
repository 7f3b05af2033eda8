// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
namespace UnityEngine
{
    /// <summary>
    /// A vector of four floats.
    /// </summary>
    public struct Vector4
    {
    }
}
