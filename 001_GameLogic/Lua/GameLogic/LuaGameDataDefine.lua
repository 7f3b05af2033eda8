-- The data classes LuaGameDataControler reads (require "GameLogic.LuaGameDataDefine" from LuaDefine.lua):
-- each class names its XML file (Resources/data/xml/<fileName>.xml) and the type of each column; after a
-- class is parsed, SyncData gives Lua its rows.
LuaGameDataBridge = LuaGameDataBridge or {}

GlobalParamsData = { fileName = "global_params", propertyTypeTable = { key = "string", value = "string" } }
ChineseData = { fileName = "chinese", propertyTypeTable = { content = "string" } }
MapData = { fileName = "map", propertyTypeTable = { sceneName = "string", type = "int", showLoading = "int", enterX = "int", enterY = "int" } }
WeaponData = { fileName = "weapon", propertyTypeTable = { skills = "int", rotateSpeed = "int", btnType = "int", rangeFx = "string",
    arrowFx = "string", effectiveRangeFx = "string", MakeUpBulletState = "int", makeUpSound = "int" } }
ItemData = { fileName = "item", propertyTypeTable = { weapon = "int", lowModel = "int" } }
PlayerLevelData = { fileName = "player_level", propertyTypeTable = { curLevelExp = "int", nextLevelDelta = "int" } }

-- The classes to load, by name.
LuaGameDataBridge.dataClassTable = { GlobalParamsData = true, ChineseData = true, MapData = true, WeaponData = true,
    ItemData = true, PlayerLevelData = true }

-- Called by LuaGameDataControler once a class is parsed: <Class>.data is its GameLogic.LuaGameData,
-- <Class>.GetValue(id, name) a value of a row (nil when there is no such row).
function LuaGameDataBridge.SyncData(className)
    local class = _G[className]
    class.data = GameLogic.LuaGameDataControler.Instance:GetData(className)
    class.GetValue = function(id, name)
        return class.data:GetValue(id, name)
    end
end
