// Stand-in for UniLua's Lua state: hands each call on to real Lua 5.4 through KeraLua.
using KeraLua;

namespace UniLua
{
    public class LuaState : ILuaState
    {
        private readonly Lua m_lua = new Lua();

        public int GetTop() { return m_lua.GetTop(); }
        public void SetTop(int index) { m_lua.SetTop(index); }
        public bool IsTable(int index) { return m_lua.IsTable(index); }
        public bool IsString(int index) { return m_lua.IsString(index); }
        public void Remove(int index) { m_lua.Remove(index); }
        public void PushNil() { m_lua.PushNil(); }
        public void PushString(string s) { m_lua.PushString(s); }
        public void PushValue(int index) { m_lua.PushCopy(index); }
        public void RawGet(int index) { m_lua.RawGet(index); }
        public bool Next(int index) { return m_lua.Next(index); }
        public string ToString(int index) { return m_lua.ToString(index, false); }
        public void GetGlobal(string name) { m_lua.GetGlobal(name); }
        public void SetGlobal(string name) { m_lua.SetGlobal(name); }
        public bool L_DoString(string chunk) { return !m_lua.DoString(chunk); }
    }
}
