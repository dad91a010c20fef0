// Stand-in for NeoLua's Neo.IronLua.LuaGlobalPortable (the NeoLua package is not served here):
// a global environment whose chunks run in MoonSharp.
using System.IO;
using MoonSharp.Interpreter;

namespace Neo.IronLua
{
    public class LuaGlobalPortable : LuaTable
    {
        private readonly Script script;

        internal LuaGlobalPortable() : this(new Script(CoreModules.Preset_SoftSandbox))
        {
        }

        private LuaGlobalPortable(Script script) : base(script.Globals)
        {
            this.script = script;
        }

        /// <summary>
        /// Runs the chunk in this environment, so its globals become this table's entries. A syntax
        /// or run-time error throws.
        /// </summary>
        public void DoChunk(TextReader reader, string name)
        {
            script.DoString(reader.ReadToEnd(), null, name);
        }
    }
}
