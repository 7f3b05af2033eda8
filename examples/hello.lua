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
local inScene = false
LuaEventDispatcher.AddListener("LogicEvent.SceneEvent.NewSceneLoaded", function()
    inScene = true
    print("map 1001 (LuaGameData):  " .. tostring(MapData.GetValue(1001, "sceneName")))
    print("player (GameWorld):      " .. GameLogic.GameWorld.Instance.thePlayer.nickName)
    -- the joystick state that MotorAvatar reads through LuaSystemBridge.GetJoystickParams (held: the avatar walks)
    LuaSystemBridge.joystick = { moving = true, dragging = true, x = 1, y = 0 }
    print("joystick set: moving right")
end)
-- the skill panel, as the UI's buttons do, on each ping reply: the attack button is pressed and released (the
-- main weapon fires), and on every tenth the first minor weapon's stick (MotorAvatar.BtnID.MinorWeapon1 = 3)
local replies = 0
LuaEventDispatcher.AddListener("LogicEvent.PingEvent.RefreshFPS", function()
    if not inScene then
        return
    end
    replies = replies + 1
    GameLogic.CSharpBridge.UI_CastSkillPanel_Button_Down()
    GameLogic.CSharpBridge.UI_CastSkillPanel_Button_Press()
    GameLogic.CSharpBridge.UI_CastSkillPanel_Button_Up()
    if replies % 10 == 1 then
        GameLogic.CSharpBridge.UI_CastSkillPanel_MinorStick_Down(3)
        GameLogic.CSharpBridge.UI_CastSkillPanel_MinorStick_Up(3, false)
    end
end)
