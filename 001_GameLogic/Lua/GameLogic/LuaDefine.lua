-- LuaDefine: the game's Lua side in its plainest working form. LuaSystem runs this file, looks up the bridge
-- functions below and calls Launch. The views have no art here: each prints its text through LoggerHelper.
require "GameLogic.LuaGameDataDefine"

local Log = Mango.LoggerHelper

local function View(name, text)
    Log.Info("[" .. name .. "] " .. tostring(text or ""), false)
end

--------------------------------------------------------------------------------
-- LuaEventDispatcher: Lua listeners of the game's events, by name
LuaEventDispatcher = { listeners = {} }

function LuaEventDispatcher.AddListener(eventType, func)
    local list = LuaEventDispatcher.listeners[eventType]
    if list == nil then
        list = {}
        LuaEventDispatcher.listeners[eventType] = list
        GameLogic.LuaEventDispatcherBridge.AddListener(eventType)
    end
    table.insert(list, func)
end

function LuaEventDispatcher.RemoveAllListeners()
    for eventType in pairs(LuaEventDispatcher.listeners) do
        GameLogic.LuaEventDispatcherBridge.RemoveListener(eventType)
    end
    LuaEventDispatcher.listeners = {}
end

function LuaEventDispatcher.OnTriggerEvent(eventType, args)
    for _, func in ipairs(LuaEventDispatcher.listeners[eventType] or {}) do
        func(table.unpack(args or {}))
    end
end

--------------------------------------------------------------------------------
-- LuaBehaviourBridge: a LuaBehaviour calls the method of the same name on its bound table
LuaBehaviourBridge = {}

function LuaBehaviourBridge.Awake(tbl, go)
    tbl.gameObject = go
    if tbl.Awake then
        tbl:Awake()
    end
end

for _, name in ipairs({ "Start", "OnDestroy", "Update", "LateUpdate", "FixedUpdate", "OnEnable", "OnDisable" }) do
    LuaBehaviourBridge[name] = function(tbl)
        if tbl[name] then
            tbl[name](tbl)
        end
    end
end

--------------------------------------------------------------------------------
-- LuaSystemBridge: what the C# side asks of the Lua UI
LuaSystemBridge = {
    -- the joystick's state, set by the UI (or a script standing in for it)
    joystick = { moving = false, dragging = false, x = 0, y = 0 },
    castSkillPos = { x = 0, y = 0 },
    -- the answer that a confirm box waits for
    confirmAction = nil,
}

local network = { started = false }

local function IsGameDataLoaded()
    for className in pairs(LuaGameDataBridge.dataClassTable) do
        if _G[className].data == nil then
            return false
        end
    end
    return true
end

-- Connects to the server that the settings name; false when it fails.
local function Connect(viewName)
    local ip, port = string.match(Mango.SystemDefine.serverIpAndPort, "^(.-):(%d+)$")
    View(viewName, "connecting to " .. ip .. ":" .. port)
    return Mango.Net.ServerProxy.Instance:Connect(ip, tonumber(port), Mango.Net.ServerProxy.DEFAULT_TIMEOUT)
end

-- Connects, checks the entity definitions and logs in.
local function Login()
    local proxy = Mango.Net.ServerProxy.Instance
    if Connect("Login") then
        proxy:CheckDefMD5(Mango.Net.RPC.DefParser.Instance.DefMd5)
        proxy:Login("player", "password", "")
    else
        LuaSystemBridge.ShowTipBox("connection failed", "Tip", "OK", nil)
    end
end

-- The connection is lost: connects again to the same server and sends the reconnect key (the relogin); while the
-- server can't be reached, tries again a second later.
local function Reconnect()
    network.reconnectTime = nil
    if Connect("Reconnect") then
        GameLogic.GameWorld.Instance:BeginReconnect()
    else
        network.reconnectTime = os.time() + 1
    end
end

function LuaSystemBridge.AddListeners()
    LuaEventDispatcher.AddListener("PlutoEvents.Login", function(result)
        View("Login", "login result " .. tostring(result))
    end)
    LuaEventDispatcher.AddListener("PlutoEvents.BaseLogin", function(ip, port, key)
        Mango.Net.ServerProxy.Instance:BaseLogin(key)
    end)
    LuaEventDispatcher.AddListener("PlutoEvents.EntityAttached", function(info)
        GameLogic.GameWorld.Instance:AttachPlayer(info)
        GameLogic.GameWorld.Instance.thePlayer:OnEnterWorld()
        -- the avatar now listens for the time requests: ask the server for its time, escape time, open time and zone
        Mango.MangoTime.Instance:InitTimeFromServer()
    end)
    LuaEventDispatcher.AddListener("PlutoEvents.CellAttached", function(info)
        GameLogic.GameWorld.Instance.thePlayer:SetEntityCellInfo(info)
    end)
    LuaEventDispatcher.AddListener("FrameworkEvent.NetworkEvent.KeepAliveTimeout", Reconnect)
    LuaEventDispatcher.AddListener("LogicEvent.SceneEvent.NewSceneLoaded", function()
        LuaSystemBridge.HideLoadingView()
    end)
    LuaEventDispatcher.AddListener("LogicEvent.PingEvent.RefreshFPS", function(ping)
        LuaSystemBridge.ping = ping
        network.pings = (network.pings or 0) + 1
        if network.pings % 10 == 1 then
            View("Ping", ping .. " ms")
        end
    end)
end

function LuaSystemBridge.RemoveListeners()
    LuaEventDispatcher.RemoveAllListeners()
end

function LuaSystemBridge.Update()
    if not network.started and network.defsLoaded and IsGameDataLoaded() then
        network.started = true
        Login()
    end
    if network.reconnectTime ~= nil and os.time() >= network.reconnectTime then
        Reconnect()
    end
    local thePlayer = GameLogic.GameWorld.Instance.thePlayer
    if thePlayer ~= nil then
        -- while the joystick is held the avatar walks (back from a skill it is idle), let go it stops; its position
        -- reaches the server (SyncPos throttles itself)
        if LuaSystemBridge.joystick.moving and thePlayer.CurrentMotionState == "idle" then
            thePlayer:Move()
        elseif not LuaSystemBridge.joystick.moving and thePlayer.CurrentMotionState == "walking" then
            thePlayer:Idle()
        end
        thePlayer:SyncPos()
    end
end

function LuaSystemBridge.LateUpdate()
end

function LuaSystemBridge.FixedUpdate()
end

function LuaSystemBridge.ShowLoadingView()
    View("LoadingView", "show")
end

function LuaSystemBridge.HideLoadingView()
    View("LoadingView", "hide")
end

function LuaSystemBridge.SetLoading(progress)
    View("LoadingView", progress .. "%")
end

function LuaSystemBridge.ShowServerSelectView(action)
    View("ServerSelectView", Mango.SystemDefine.serverIpAndPort)
    action:Execute(nil)
end

function LuaSystemBridge.ShowLoginSceneView(action)
    View("LoginSceneView", "show")
    action:Execute(nil)
end

function LuaSystemBridge.ShowMainView(action)
    View("MainView", "show")
    action:Execute(nil)
end

function LuaSystemBridge.ShowChatBoard(data, parent)
    View("ChatBoard", tostring(parent))
end

function LuaSystemBridge.HideBillboard(entity, billboardType)
end

function LuaSystemBridge.ReleaseChatboard(eid)
end

function LuaSystemBridge.ReleaseAllChatBoard()
end

function LuaSystemBridge.GetJoystickParams()
    local j = LuaSystemBridge.joystick
    return j.moving, j.dragging, { x = j.x, y = j.y }
end

function LuaSystemBridge.GetJoystickUnitPos()
    return LuaSystemBridge.GetJoystickParams()
end

function LuaSystemBridge.GetCastSkillUnitPos()
    return { x = LuaSystemBridge.castSkillPos.x, y = LuaSystemBridge.castSkillPos.y }
end

function LuaSystemBridge.SetMinorWeaponCD(setOrResetCD, minorWeapon, cdTime)
    View("MinorWeaponCD", minorWeapon .. (setOrResetCD and (" cooling " .. cdTime .. "s") or " ready"))
end

function LuaSystemBridge.ShowStaticText(content)
    View("StaticText", content)
end

function LuaSystemBridge.ShowTipBox(content, title, btnText, action)
    View("TipBox", title .. ": " .. content)
    if action then
        action:Execute(nil)
    end
end

function LuaSystemBridge.ShowWaveText(content)
    View("WaveText", content)
end

function LuaSystemBridge.ShowConfirmBox(content, title, okText, cancelText, action)
    View("ConfirmBox", title .. ": " .. content .. " [" .. okText .. "/" .. cancelText .. "]")
    LuaSystemBridge.confirmAction = action
end

function LuaSystemBridge.ShowFloatItemQueue(icon, name, num)
    View("FloatItem", name .. " x" .. num)
end

function LuaSystemBridge.ShowRankView()
    View("RankView", "show")
end

--------------------------------------------------------------------------------
-- Launch: the game has started; the entity definitions load, then the player logs in once the data is in
function Launch()
    View("Launch", "game started, version " .. GameLogic.CSharpBridge.VersionManager_GetCurrentVersion())
    Mango.Net.RPC.DefParser.Instance:Init(function()
        network.defsLoaded = true
    end)
end
