using System;

namespace Mango.Attribute
{
    /// <summary>
    /// Marks a serialized string field as shown read-only in the editor's inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyStringAttribute : System.Attribute
    {
    }
}
