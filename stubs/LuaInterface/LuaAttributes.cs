// Stand-in for uLua (not uLua's code): the attributes and small types that the project's sources name,
// written from its callers.
using System;

namespace LuaInterface
{
    /// <summary>
    /// Marks a method that native code calls through a function pointer (needed by ahead-of-time
    /// platforms); only a marker here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        /// <summary>
        /// Records the delegate type of the callback.
        /// </summary>
        public MonoPInvokeCallbackAttribute(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// The delegate type of the callback.
        /// </summary>
        public Type type;
    }

    /// <summary>
    /// Marks a member that the wrap generator should leave out; only a marker here.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute
    {
    }

    /// <summary>
    /// A byte buffer handed between Lua and C#; only named as a field type by the project.
    /// </summary>
    public class LuaStringBuffer
    {
    }
}
