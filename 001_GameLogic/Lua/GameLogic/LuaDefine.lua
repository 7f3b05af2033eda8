-- LuaDefine: the game's Lua entry; LuaSystem runs Launch once the game has started.
function Launch()
end
