/*
 * Attaches script-side objects to GameObjects and forwards Unity lifecycle messages to them. Every
 * instance shares eight static LuaFunction handles looked up in one Lua module, and each message
 * calls the matching handle with the instance's bound table. A missing handle turns that message
 * into a no-op. InitFunctions must run before Bind and before messages arrive. After
 * ReleaseFunctions every hook does nothing until InitFunctions runs again. Bind keeps at most one
 * component per script name on a GameObject and runs Awake and OnEnable itself, because Unity's
 * own calls happen inside AddComponent before the table is assigned.
 */
using System;
using UnityEngine;
using LuaInterface;
using Mango;

namespace GameLogic
{
    public class LuaBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Lua module holding the shared lifecycle functions; each function receives the bound
        /// table as its first argument.
        /// </summary>
        private const string MODULE_NAME = "LuaBehaviourBridge";

        /// <summary>
        /// Set from the table's __cname by Bind and used as the key that makes a repeated Bind
        /// return the existing component.
        /// </summary>
        [SerializeField, Mango.Attribute.ReadOnlyString]
        private string luaScriptName = string.Empty;

        public LuaInterface.LuaTable bindLuaObj;
        /// <summary>
        /// Static, so one handle per hook serves every LuaBehaviour.
        /// </summary>
        private static LuaFunction awakeFunc = null;
        private static LuaFunction startFunc = null;
        private static LuaFunction onDestroyFunc = null;
        private static LuaFunction updateFunc = null;
        private static LuaFunction lateUpdateFunc = null;
        private static LuaFunction fixedUpdateFunc = null;
        private static LuaFunction onEnableFunc = null;
        private static LuaFunction onDisableFunc = null;

        public static LuaBehaviour Bind(GameObject go, LuaInterface.LuaTable luaObj)
        {
            // The as-cast yields null when __cname is absent or not a string, and components with
            // a null name then match one another.
            string luaScriptName = luaObj["__cname"] as string;
            LuaBehaviour luaBehaviour = GetLuaBehaviour(go, luaScriptName);
            if (luaBehaviour == null)
            {
                // AddComponent runs Unity's Awake and OnEnable at once, while bindLuaObj is still
                // null, so the Lua hooks are called by hand below, after both fields are set.
                luaBehaviour = go.AddComponent<LuaBehaviour>();
                luaBehaviour.bindLuaObj = luaObj;
                luaBehaviour.luaScriptName = luaScriptName;

                if (awakeFunc != null)
                {
                    awakeFunc.Call(luaBehaviour.bindLuaObj, go);
                }

                // 如果是Enable状态，触发OnEnable
                if (go.activeInHierarchy && onEnableFunc != null)
                {
                    onEnableFunc.Call(luaBehaviour.bindLuaObj);
                }
            }

            // When a component with this name already exists it is returned unchanged, and Awake
            // and OnEnable are not run again.
            return luaBehaviour;
        }

        public static LuaBehaviour GetLuaBehaviour(GameObject go, string luaScriptName)
        {
            // Linear search over this object's LuaBehaviours; the first one with an equal name
            // wins.
            LuaBehaviour[] lbs = go.GetComponents<LuaBehaviour>();
            foreach (LuaBehaviour lb in lbs)
            {
                if (lb.luaScriptName == luaScriptName)
                {
                    return lb;
                }
            }
            return null;
        }

        public static void InitFunctions()
        {
            // Only empty slots are filled, so a second call keeps the handles it already holds.
            if (awakeFunc == null)
            {
                awakeFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "Awake");
            }

            if (startFunc == null)
            {
                startFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "Start");
            }

            if (onDestroyFunc == null)
            {
                onDestroyFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "OnDestroy");
            }

            if (updateFunc == null)
            {
                updateFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "Update");
            }

            if (lateUpdateFunc == null)
            {
                lateUpdateFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "LateUpdate");
            }

            if (fixedUpdateFunc == null)
            {
                fixedUpdateFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "FixedUpdate");
            }

            if (onEnableFunc == null)
            {
                onEnableFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "OnEnable");
            }

            if (onDisableFunc == null)
            {
                onDisableFunc = Singleton<LuaSystem>.Instance.GetMethod(MODULE_NAME, "OnDisable");
            }
        }

        public static void ReleaseFunctions()
        {
            if (awakeFunc != null)
            {
                // Each handle is released and its slot nulled, so later messages skip it and
                // InitFunctions can fetch a fresh one.
                awakeFunc.Release();
                awakeFunc = null;
            }

            if (startFunc != null)
            {
                startFunc.Release();
                startFunc = null;
            }

            if (onDestroyFunc != null)
            {
                onDestroyFunc.Release();
                onDestroyFunc = null;
            }

            if (updateFunc != null)
            {
                updateFunc.Release();
                updateFunc = null;
            }

            if (lateUpdateFunc != null)
            {
                lateUpdateFunc.Release();
                lateUpdateFunc = null;
            }

            if (fixedUpdateFunc != null)
            {
                fixedUpdateFunc.Release();
                fixedUpdateFunc = null;
            }

            if (onEnableFunc != null)
            {
                onEnableFunc.Release();
                onEnableFunc = null;
            }

            if (onDisableFunc != null)
            {
                onDisableFunc.Release();
                onDisableFunc = null;
            }
        }

        protected void Start()
        {
            if (startFunc != null)
            {
                startFunc.Call(bindLuaObj);
            }
        }

        protected void OnDestroy()
        {
            if (onDestroyFunc != null)
            {
                onDestroyFunc.Call(bindLuaObj);
            }
        }

        protected void Update()
        {
            if (updateFunc != null)
            {
                updateFunc.Call(bindLuaObj);
            }
        }

        protected void LateUpdate()
        {
            if (lateUpdateFunc != null)
            {
                lateUpdateFunc.Call(bindLuaObj);
            }
        }

        protected void FixedUpdate()
        {
            if (fixedUpdateFunc != null)
            {
                fixedUpdateFunc.Call(bindLuaObj);
            }
        }

        protected void OnEnable()
        {
            // The bindLuaObj check skips the call Unity makes inside AddComponent, before Bind has
            // assigned the table.
            if (bindLuaObj != null && onEnableFunc != null)
            {
                onEnableFunc.Call(bindLuaObj);
            }
        }

        protected void OnDisable()
        {
            if (onDisableFunc != null)
            {
                onDisableFunc.Call(bindLuaObj);
            }
        }
    }
}
