-- Calls through several wraps and prints what comes back. Run it in the game after Launch:
--   dotnet stubs/Player/bin/Debug/net10.0/Player.dll --persistent /tmp/ralvatix --lua examples/hello.lua
local Log = Mango.LoggerHelper

Log.Info("hello from examples/hello.lua", false)
print("version (CSharpBridge):  " .. GameLogic.CSharpBridge.VersionManager_GetCurrentVersion())
print("is editor (CSharpBridge): " .. tostring(GameLogic.CSharpBridge.IsEditor()))
print("notice (NoticeXml):      " .. RalvaTix.NoticeXml.GetNotice())
print("publish (SystemDefine):  " .. tostring(Mango.SystemDefine.isPublishProject))
print("server (SystemDefine):   " .. Mango.SystemDefine.serverIpAndPort)
print("countdown (MangoTime):   " .. Mango.MangoTime.IntToCountdownString(3725))
print("seconds (MangoTime):     " .. tostring(Mango.MangoTime.Instance:GetSecond()))
-- once the first scene has loaded (the data is in and the player has logged in)
LuaEventDispatcher.AddListener("LogicEvent.SceneEvent.NewSceneLoaded", function()
    print("map 1001 (LuaGameData):  " .. tostring(MapData.GetValue(1001, "sceneName")))
    print("player (GameWorld):      " .. GameLogic.GameWorld.Instance.thePlayer.nickName)
    -- as the UI's joystick does on drag: the state that MotorAvatar reads (GetJoystickParams), and the avatar walks
    LuaSystemBridge.joystick = { moving = true, dragging = true, x = 1, y = 0 }
    GameLogic.GameWorld.Instance.thePlayer:Move()
    print("joystick set: moving right")
end)
