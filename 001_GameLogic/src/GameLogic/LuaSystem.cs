/*
 * Owns the Lua runtime and routes C# calls into it. Init creates and starts a LuaScriptMgr and
 * runs LuaDefine.lua. It then caches the LuaSystemBridge lifecycle functions along with those of
 * LuaBehaviour and LuaEventDispatcherBridge, lets Lua add its listeners and finally calls Launch.
 * Release removes listeners, releases every cached function and destroys the manager. The
 * per-frame methods tick the script manager and then the matching Lua function. Module access goes
 * through CallMethod, GetMethod and GetProperty, which address Lua as module.member strings and so
 * need Init to have run first.
 */
using UnityEngine;
using Mango;
using LuaInterface;
using System;

namespace GameLogic
{
    public class LuaSystem : Singleton<LuaSystem>
    {
        /// <summary>
        /// Null before Init and after Release; the frame methods check it, but the module-access
        /// methods do not.
        /// </summary>
        private LuaScriptMgr luaScriptMgr;
        private LuaFunction addListenersFunc;
        private LuaFunction removeListenersFunc;
        private LuaFunction updateFunc;
        private LuaFunction lateUpdateFunc;
        private LuaFunction fixedUpdateFunc;       
        
        protected void AddListeners()
        {
            if (addListenersFunc != null)
            {
                addListenersFunc.Call();
            }
        }

        protected void RemoveListeners()
        {
            if (removeListenersFunc != null)
            {
                removeListenersFunc.Call();
            }
        }

        /// <summary>
        /// Does nothing before Init or after Release, since both the manager and the cached
        /// function are null then; the manager is ticked before the Lua Update function runs.
        /// </summary>
        public void Update()
        {
            if (luaScriptMgr != null)
            {
                luaScriptMgr.Update();
            }

            if (updateFunc != null)
            {
                updateFunc.Call();
            }
        }

        public void LateUpdate()
        {
            if (luaScriptMgr != null)
            {
                luaScriptMgr.LateUpate();
            }

            if (lateUpdateFunc != null)
            {
                lateUpdateFunc.Call();
            }
        }

        public void FixedUpdate()
        {
            if (luaScriptMgr != null)
            {
                luaScriptMgr.FixedUpdate();
            }

            if (fixedUpdateFunc != null)
            {
                fixedUpdateFunc.Call();
            }
        }

        public void Init()
        { 
            luaScriptMgr = new LuaScriptMgr();
            luaScriptMgr.Start();
            // The function lookups below come after this, so they query a state in which this file
            // has already executed.
            luaScriptMgr.DoFile("GameLogic/LuaDefine.lua");

            // InitFunctions reaches this object through Singleton<LuaSystem>.Instance and
            // GetMethod, which reads luaScriptMgr, so it has to follow the manager's creation.
            InitFunctions();
            LuaBehaviour.InitFunctions();
            LuaEventDispatcherBridge.InitFunctions();

            // Listeners are added only after every bridge has cached its functions, and Launch is
            // called last.
            AddListeners();

            luaScriptMgr.CallLuaFunction("Launch");
        }

        public void Release()
        {
            // Must run before ReleaseFunctions, because it calls the cached removeListenersFunc
            // that ReleaseFunctions nulls out.
            RemoveListeners();

            LuaBehaviour.ReleaseFunctions();
            LuaEventDispatcherBridge.ReleaseFunctions();
            ReleaseFunctions();

            if (luaScriptMgr != null)
            {
                luaScriptMgr.Destroy();
                luaScriptMgr = null;
            }
        }

        /// <summary>
        /// Each handle is fetched only while it is null, so a second Init call reuses the existing
        /// handles rather than fetching new ones.
        /// </summary>
        void InitFunctions()
        {
            if (addListenersFunc == null)
            {
                addListenersFunc = Singleton<LuaSystem>.Instance.GetMethod("LuaSystemBridge", "AddListeners");
            }

            if (removeListenersFunc == null)
            {
                removeListenersFunc = Singleton<LuaSystem>.Instance.GetMethod("LuaSystemBridge", "RemoveListeners");
            }

            if (updateFunc == null)
            {
                updateFunc = Singleton<LuaSystem>.Instance.GetMethod("LuaSystemBridge", "Update");
            }

            if (lateUpdateFunc == null)
            {
                lateUpdateFunc = Singleton<LuaSystem>.Instance.GetMethod("LuaSystemBridge", "LateUpdate");
            }

            if (fixedUpdateFunc == null)
            {
                fixedUpdateFunc = Singleton<LuaSystem>.Instance.GetMethod("LuaSystemBridge", "FixedUpdate");
            }
        }

        /// <summary>
        /// Releases each Lua function handle and nulls it, so the frame methods and listener calls
        /// become no-ops and a later InitFunctions fetches fresh handles.
        /// </summary>
        void ReleaseFunctions()
        {
            if (addListenersFunc != null)
            {
                addListenersFunc.Release();
                addListenersFunc = null;
            }

            if (removeListenersFunc != null)
            {
                removeListenersFunc.Release();
                removeListenersFunc = null;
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
        }

        //--模块管理--
        public object[] CallMethod(string module, string method, params object[] args)
        {
            // Builds a dotted path, e.g. module "LuaSystemBridge" and method "ShowMainView" give
            // "LuaSystemBridge.ShowMainView"; luaScriptMgr is dereferenced without a check, so
            // this needs Init first.
            string funcName = module + "." + method;
            return luaScriptMgr.CallLuaFunction(funcName, args);
        }

        public LuaFunction GetMethod(string module, string method)
        {
            string funcName = module + "." + method;
            return luaScriptMgr.GetLuaFunction(funcName);
        }

        public object GetProperty(string module, string property)
        {
            string key = module + "." + property;
            // Reads the value at the dotted path from the Lua state, e.g.
            // "LuaGameDataBridge.dataClassTable"; callers cast the result to the type they expect.
            return luaScriptMgr.lua[key];
        }

        public void SetProperty(string module, string property, object value)
        {
            string luaTblProperty = module + "." + property;
            luaScriptMgr.lua[luaTblProperty] = value;
        }

        public LuaInterface.LuaTable NewTable()
        {
            return luaScriptMgr.lua.NewTable();
        }

        //--公共API--
        public void ShowLoadingView()
        {
            CallMethod("LuaSystemBridge", "ShowLoadingView");
        }

        public void HideLoadingView()
        {
            CallMethod("LuaSystemBridge", "HideLoadingView");
        }

        public void SetLoading(int progress)
        {
            CallMethod("LuaSystemBridge", "SetLoading", progress);
        }

        public void ShowServerSelectView(Action action)
        {
            // Lua receives a LuaAction. When Lua invokes it, the argument is ignored and the C#
            // action runs if one was given.
            CallMethod("LuaSystemBridge", "ShowServerSelectView", new LuaAction((obj) =>
            {
                if (action != null) action();
            }));
        }

        public void ShowLoginSceneView(Action action)
        {
            CallMethod("LuaSystemBridge", "ShowLoginSceneView", new LuaAction((obj) =>
            {
                if (action != null) action();
            }));
        }

        public void ShowMainView(Action action)
        {
            CallMethod("LuaSystemBridge", "ShowMainView", new LuaAction((obj) =>
            {
                if (action != null) action();
            }));
        }

        public void ShowChatBoard(BillBoardData data, Transform parent)
        {
            CallMethod("LuaSystemBridge", "ShowChatBoard", data, parent);
        }

        /// <summary>
        /// 请求隐藏Hud
        /// </summary>
        /// <param name="eb">实体基类</param>
        /// <param name="type">Hud类型</param>
        public void HideBillboard(EntityBase eb, BillBoardType type)
        {
            CallMethod("LuaSystemBridge", "HideBillboard", eb, type);
        }

        /// <summary>
        /// 释放对应的聊天板
        /// </summary>
        public void ReleaseChatboard(uint eid)
        {
            CallMethod("LuaSystemBridge", "ReleaseChatboard", eid);
        }

        /// <summary>
        /// 释放所有聊天板
        /// </summary>
        public void ReleaseAllChatBoard()
        {
            CallMethod("LuaSystemBridge", "ReleaseAllChatBoard");
        }

        public void TestPlayVoicePanel()
        {
        }

        public bool GetJoystickParams(out bool _isDragging, out Vector2 _direction)
        {
            // Expects three return values from Lua: the moving flag, the dragging flag and a table
            // with numeric x and y.
            var ret = CallMethod("LuaSystemBridge", "GetJoystickParams");
            var isMoving = (bool)ret[0];
            _isDragging = (bool)ret[1];
            var direction = ret[2] as LuaInterface.LuaTable;
            // Lua numbers come back as double, so they are unboxed as double before narrowing,
            // e.g. x = 0.5 becomes 0.5f; a direct float unbox would throw.
            _direction.x = (float)(double)direction["x"];
            _direction.y = (float)(double)direction["y"];
            return isMoving;
        }

        public bool GetJoystickUnitPos(out bool _isDragging, out Vector2 _unitPos)
        {
            var ret = CallMethod("LuaSystemBridge", "GetJoystickUnitPos");
            var isMoving = (bool)ret[0];
            _isDragging = (bool)ret[1];
            var pos = ret[2] as LuaInterface.LuaTable;
            _unitPos.x = (float)(double)pos["x"];
            _unitPos.y = (float)(double)pos["y"];
            return isMoving;
        }

        /// <summary>
        /// 获取摇杆控制的坐标
        /// </summary>
        public void GetCastSkillUnitPos(out float x, out float y)
        {
            // Only the first return value is used: a table with numeric x and y, unboxed through
            // double as in GetJoystickParams.
            var ret = CallMethod("LuaSystemBridge", "GetCastSkillUnitPos");
            var pos = ret[0] as LuaInterface.LuaTable;
            x = (float)(double)pos["x"];
            y = (float)(double)pos["y"];
        }

        public void SetMinorWeaponCD(bool setOrResetCD, int minorWeapon, float cdTime)
        {
            CallMethod("LuaSystemBridge", "SetMinorWeaponCD", setOrResetCD, minorWeapon, cdTime);
        }

        public void ShowStaticText(string content)
        {
            CallMethod("LuaSystemBridge", "ShowStaticText", content);
        }

        public void ShowSingleTipBox(string content, string title = "Tip", string btnText = "OK", Action callback = null)
        {
            // Calls the Lua function ShowTipBox; when the caller omits them, the default title
            // "Tip" and button text "OK" are passed.
            CallMethod("LuaSystemBridge", "ShowTipBox", content, title, btnText, new LuaAction((arg) =>
            {
                if (callback != null)
                {
                    callback();
                }
            }));
        }

        public void ShowWaveText(string content)
        {
            CallMethod("LuaSystemBridge", "ShowWaveText", content);
        }

        public void ShowConfirmBox(string content, string title, string okText, string cancelText, Action<bool> callback)
        {
            CallMethod("LuaSystemBridge", "ShowConfirmBox", content, title, okText, cancelText, new LuaAction((obj) =>
            {
                // A nil result from Lua counts as false; anything else goes through
                // Convert.ToBoolean, e.g. true stays true and the number 1 gives true.
                bool ret = obj == null ? false : Convert.ToBoolean(obj);
                if (callback != null)
                {
                    callback(ret);
                }
            }));
        }

        /// <summary>
        /// 显示飘字物品队列
        /// </summary>
        /// <param name="icon">图片名称</param>
        /// <param name="name">名称</param>
        /// <param name="num">数量</param>
        public void ShowFloatItemQueue(string icon, string name, uint num)
        {
            CallMethod("LuaSystemBridge", "ShowFloatItemQueue", icon, name, num);
        }

        public void ShowRankView()
        {
            CallMethod("LuaSystemBridge", "ShowRankView");
        }
    }
}
