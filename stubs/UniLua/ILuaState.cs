// Stand-in for UniLua's ILuaState: the Lua stack calls that the game's LuaDatabase makes.
// LuaState hands them on to real Lua 5.4 through the KeraLua package.
namespace UniLua
{
    public interface ILuaState
    {
        int GetTop();
        void SetTop(int index);
        bool IsTable(int index);
        bool IsString(int index);
        void Remove(int index);
        void PushNil();
        void PushString(string s);
        void PushValue(int index);
        void RawGet(int index);
        bool Next(int index);
        string ToString(int index);
        void GetGlobal(string name);
        void SetGlobal(string name);

        /// <summary>Runs a chunk, leaving its results on the stack; false when it fails to load or run.</summary>
        bool L_DoString(string chunk);
    }
}
