// Stand-in for the Unity engine (not Unity's code): the members the project calls, written from its callers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field as saved with the object and shown in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
