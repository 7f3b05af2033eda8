/*
 * Declares a Lua wrapper registration contract, two enums and a static holder for one shared
 * LuaStringBuffer.
 */
using LuaInterface;

public interface ILuaWrap
{
    void Register();
}

public enum LuaEnumType
{
    AAA = 1,
    BBB = 2,
    CCC = 3,
    DDD = 4,
}

public enum ObjAmbig
{
    None = 0,
    U3dObj = 1,
    NetObj = 2,
    All = 3,
}

public static class TestProtol
{
    public static LuaStringBuffer data;
}
