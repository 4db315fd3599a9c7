// Stand-in for UniLua's LuaTable: only named by ModelInfo's LuaEntity alias.
namespace UniLua
{
    public class LuaTable
    {
    }
}
