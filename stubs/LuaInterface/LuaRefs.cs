// Stand-in for uLua (not uLua's code): LuaFunction, LuaTable and the `lua` member of LuaScriptMgr, written
// from the project's callers and done on KeraLua (Lua 5.4).
using System;
using System.Collections;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// A Lua value held from C# through a registry reference, until Release.
    /// </summary>
    public abstract class LuaBase
    {
        internal readonly ObjectTranslator translator;
        int reference;

        internal LuaBase(ObjectTranslator translator, Lua state, int index)
        {
            this.translator = translator;
            state.PushCopy(index);
            reference = state.Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// Pushes the held value onto the stack of state.
        /// </summary>
        internal void Push(Lua state)
        {
            if (reference == 0)
            {
                throw new LuaScriptException("the Lua value was released");
            }
            state.RawGetInteger(LuaRegistry.Index, reference);
        }

        /// <summary>
        /// Lets Lua collect the value; the reference is unusable afterwards.
        /// </summary>
        public void Release()
        {
            if (reference != 0 && !translator.isDestroyed)
            {
                translator.lua.Unref(LuaRegistry.Index, reference);
            }
            reference = 0;
        }
    }

    /// <summary>
    /// A Lua function called from C#, in protected mode with a traceback on error.
    /// </summary>
    public class LuaFunction : LuaBase
    {
        internal LuaFunction(ObjectTranslator translator, Lua state, int index)
            : base(translator, state, index)
        {
        }

        /// <summary>
        /// Calls the function with the arguments (an array argument is one Lua value) and returns
        /// its results, numbers as double. A Lua error is thrown as LuaScriptException.
        /// </summary>
        public object[] Call(params object[] args)
        {
            Lua lua = translator.lua;
            int oldTop = BeginPCall();
            int count = args == null ? 0 : args.Length;
            for (int i = 0; i < count; i++)
            {
                translator.PushVar(lua, args[i]);
            }
            PCall(oldTop, count);
            object[] results = new object[lua.GetTop() - oldTop - 1];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = translator.GetVar(lua, oldTop + 2 + i);
            }
            EndPCall(oldTop);
            return results;
        }

        /// <summary>
        /// Pushes the message handler and the function; the caller pushes the arguments, then calls
        /// PCall and EndPCall with the returned top.
        /// </summary>
        public int BeginPCall()
        {
            Lua lua = translator.lua;
            int oldTop = lua.GetTop();
            translator.PushTraceback(lua);
            Push(lua);
            return oldTop;
        }

        /// <summary>
        /// Calls the function with the nArgs values pushed since BeginPCall; the results stay on the
        /// stack until EndPCall. A Lua error is thrown as LuaScriptException.
        /// </summary>
        public void PCall(int oldTop, int nArgs)
        {
            Lua lua = translator.lua;
            LuaStatus status = lua.PCall(nArgs, -1, oldTop + 1);
            if (status != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false) ?? status.ToString();
                lua.SetTop(oldTop);
                throw new LuaScriptException(message, true);
            }
        }

        /// <summary>
        /// Drops what the call left on the stack.
        /// </summary>
        public void EndPCall(int oldTop)
        {
            translator.lua.SetTop(oldTop);
        }
    }

    /// <summary>
    /// A Lua table read and written from C# (raw access, numbers as double).
    /// </summary>
    public class LuaTable : LuaBase
    {
        internal LuaTable(ObjectTranslator translator, Lua state, int index)
            : base(translator, state, index)
        {
        }

        /// <summary>
        /// The value under a string key; null for nil.
        /// </summary>
        public object this[string key]
        {
            get
            {
                Lua lua = translator.lua;
                Push(lua);
                lua.PushString(key);
                lua.RawGet(-2);
                object value = translator.GetVar(lua, -1);
                lua.Pop(2);
                return value;
            }
            set
            {
                Lua lua = translator.lua;
                Push(lua);
                lua.PushString(key);
                translator.PushVar(lua, value);
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        /// <summary>
        /// The value under an integer key; null for nil.
        /// </summary>
        public object this[int key]
        {
            get
            {
                Lua lua = translator.lua;
                Push(lua);
                lua.RawGetInteger(-1, key);
                object value = translator.GetVar(lua, -1);
                lua.Pop(2);
                return value;
            }
            set
            {
                Lua lua = translator.lua;
                Push(lua);
                translator.PushVar(lua, value);
                lua.RawSetInteger(-2, key);
                lua.Pop(1);
            }
        }

        /// <summary>
        /// The keys: strings, and numbers as double.
        /// </summary>
        public ICollection Keys
        {
            get
            {
                Lua lua = translator.lua;
                List<object> keys = new List<object>();
                Push(lua);
                lua.PushNil();
                while (lua.Next(-2))
                {
                    keys.Add(translator.GetVar(lua, -2));
                    lua.Pop(1);
                }
                lua.Pop(1);
                return keys;
            }
        }
    }

    /// <summary>
    /// The Lua state of a LuaScriptMgr as the game sees it: values by dotted path, and new tables.
    /// </summary>
    public class LuaState
    {
        readonly ObjectTranslator translator;

        internal LuaState(ObjectTranslator translator)
        {
            this.translator = translator;
        }

        /// <summary>
        /// The value at a dotted path from the globals ("Module.prop"); null when a part is missing.
        /// Setting needs every part but the last to be a table.
        /// </summary>
        public object this[string path]
        {
            get
            {
                Lua lua = translator.lua;
                int top = lua.GetTop();
                PushPath(lua, path.Split('.'), 0);
                object value = translator.GetVar(lua, -1);
                lua.SetTop(top);
                return value;
            }
            set
            {
                Lua lua = translator.lua;
                int top = lua.GetTop();
                string[] parts = path.Split('.');
                PushPath(lua, parts, 1);
                if (lua.Type(-1) != LuaType.Table)
                {
                    lua.SetTop(top);
                    throw new LuaScriptException("no table to hold " + path);
                }
                lua.PushString(parts[parts.Length - 1]);
                translator.PushVar(lua, value);
                lua.RawSet(-3);
                lua.SetTop(top);
            }
        }

        /// <summary>
        /// A new empty table.
        /// </summary>
        public LuaTable NewTable()
        {
            Lua lua = translator.lua;
            lua.NewTable();
            LuaTable table = new LuaTable(translator, lua, -1);
            lua.Pop(1);
            return table;
        }

        /// <summary>
        /// The function at a dotted path; null when there is none.
        /// </summary>
        internal LuaFunction GetFunction(string path)
        {
            Lua lua = translator.lua;
            int top = lua.GetTop();
            PushPath(lua, path.Split('.'), 0);
            LuaFunction function = lua.Type(-1) == LuaType.Function ? new LuaFunction(translator, lua, -1) : null;
            lua.SetTop(top);
            return function;
        }

        /// <summary>
        /// Pushes the value of the path's parts, leaving out the last `skip` of them (raw reads).
        /// </summary>
        static void PushPath(Lua lua, string[] parts, int skip)
        {
            lua.PushGlobalTable();
            for (int i = 0; i < parts.Length - skip; i++)
            {
                if (lua.Type(-1) != LuaType.Table)
                {
                    lua.Pop(1);
                    lua.PushNil();
                    return;
                }
                lua.PushString(parts[i]);
                lua.RawGet(-2);
                lua.Remove(-2);
            }
        }
    }
}
