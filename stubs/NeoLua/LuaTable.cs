// Stand-in for NeoLua's Neo.IronLua.LuaTable (the NeoLua package is not served here): a MoonSharp
// table whose values come back as .NET values.
using MoonSharp.Interpreter;

namespace Neo.IronLua
{
    public class LuaTable
    {
        private readonly Table table;

        internal LuaTable(Table table)
        {
            this.table = table;
        }

        public object this[string key]
        {
            get { return ToValue(table.Get(key)); }
        }

        public object this[int index]
        {
            get { return ToValue(table.Get(index)); }
        }

        public int Length
        {
            get { return table.Length; }
        }

        /// <summary>
        /// nil as null, boolean as bool, number as double, string as string, table as LuaTable.
        /// </summary>
        private static object ToValue(DynValue value)
        {
            return value.Type == DataType.Table ? new LuaTable(value.Table) : value.ToObject();
        }
    }
}
