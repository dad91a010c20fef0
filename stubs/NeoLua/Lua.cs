// Stand-in for NeoLua's Neo.IronLua.Lua (the NeoLua package is not served here): only the
// members that the Bll calls, the Lua work handed on to MoonSharp.
namespace Neo.IronLua
{
    public class Lua
    {
        /// <summary>
        /// A fresh global environment for running chunks.
        /// </summary>
        public LuaGlobalPortable CreateEnvironment()
        {
            return new LuaGlobalPortable();
        }
    }
}
