/*
 * Relays named game events from the C# EventDispatcher into Lua. InitFunctions caches the Lua
 * function LuaEventDispatcher.OnTriggerEvent. AddListener registers one closure per event name
 * that forwards the event name and its argument array to that function, and RemoveListener looks
 * up that same closure so the exact delegate can be unregistered. The static dictionary and
 * function handle are shared by every caller. Closures stay registered after ReleaseFunctions
 * clears the handle, but they do nothing until InitFunctions fetches it again.
 */
using Mango;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic
{
    public static class LuaEventDispatcherBridge
    {
        const string MODULE_NAME = "LuaEventDispatcher";

        /// <summary>
        /// One closure per event name; keeping the instance is what lets RemoveListener hand the
        /// same delegate back to the dispatcher.
        /// </summary>
        static Dictionary<string, Action<object[]>> eventCallbackDic = new Dictionary<string, Action<object[]>>();
        static LuaInterface.LuaFunction onTriggerFunc = null;

        public static void InitFunctions()
        {
            if (onTriggerFunc == null)
            {
                onTriggerFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "OnTriggerEvent");
            }
        }

        public static void ReleaseFunctions()
        {
            if (onTriggerFunc != null)
            {
                onTriggerFunc.Release();
                onTriggerFunc = null;
            }
        }

        public static void AddListener(string eventType)
        {
            if (eventCallbackDic.ContainsKey(eventType))
            {
                return;
            }

            Action<object[]> callback = (args) =>
            {
                if (onTriggerFunc != null)
                {
                    onTriggerFunc.Call(eventType, args);
                }
            };
            eventCallbackDic[eventType] = callback;
            EventDispatcher.AddEventListener_Objects(eventType, callback);
        }

        public static void RemoveListener(string eventType)
        {
            if (!eventCallbackDic.ContainsKey(eventType))
            {
                return;
            }

            Action<object[]> callback = eventCallbackDic[eventType];
            eventCallbackDic.Remove(eventType);
            EventDispatcher.RemoveEventListener_Objects(eventType, callback);
        }

        public static void Trigger(string eventType, params object[] args)
        {
            EventDispatcher.TriggerEvent_Objects(eventType, args);
        }
    }
}
