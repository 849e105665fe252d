/*
 * The numbering follows the Lua C API type tags, from none (-1) to thread (8).
 */
namespace Brimerel.QUASANIX.Common.Lua
{
    public enum LuaType
    {
        None = -1,
        Nil = 0,
        Boolean = 1,
        LightUserData = 2,
        Number = 3,
        String = 4,
        Table = 5,
        Function = 6,
        Userdata = 7,
        Thread = 8
    }
}
