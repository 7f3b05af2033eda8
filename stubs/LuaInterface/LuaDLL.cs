// Stand-in for uLua (not uLua's code): the LuaDLL calls, the LuaTypes enum and the error type that the
// project's wraps use, written from its callers and done on KeraLua (Lua 5.4).
using System;

namespace LuaInterface
{
    /// <summary>
    /// Lua value types; the values are those of Lua 5.1 and 5.4 alike.
    /// </summary>
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    /// <summary>
    /// A Lua error seen from C#: thrown by luaL_error inside a wrap (the dispatcher turns it into a Lua
    /// error once the managed frames have returned), and by calls into Lua that fail.
    /// </summary>
    public class LuaScriptException : Exception
    {
        /// <summary>
        /// Makes the error with the message Lua will see.
        /// </summary>
        public LuaScriptException(string message)
            : base(message)
        {
        }

        internal LuaScriptException(string message, bool fromLua)
            : base(message)
        {
            this.fromLua = fromLua;
        }

        /// <summary>
        /// Whether Lua raised it (a failed call into Lua), rather than C# code.
        /// </summary>
        internal readonly bool fromLua;
    }

    /// <summary>
    /// The few C API calls the wraps make, on KeraLua's Lua.
    /// </summary>
    public static class LuaDLL
    {
        /// <summary>
        /// Raises a Lua error with the message. It does not return: it throws, and the function
        /// dispatcher raises the error in Lua after the wrap's frame is gone (no native jump through
        /// managed code).
        /// </summary>
        public static int luaL_error(IntPtr luaState, string message)
        {
            throw new LuaScriptException(message);
        }

        /// <summary>
        /// Type of the value at the index.
        /// </summary>
        public static LuaTypes lua_type(IntPtr luaState, int index)
        {
            return (LuaTypes)KeraLua.Lua.FromIntPtr(luaState).Type(index);
        }

        /// <summary>
        /// Index of the top of the stack, that is the number of arguments in a call.
        /// </summary>
        public static int lua_gettop(IntPtr luaState)
        {
            return KeraLua.Lua.FromIntPtr(luaState).GetTop();
        }

        /// <summary>
        /// The number at the index (0 when it is not a number or a numeric string).
        /// </summary>
        public static double lua_tonumber(IntPtr luaState, int index)
        {
            return KeraLua.Lua.FromIntPtr(luaState).ToNumber(index);
        }
    }
}
