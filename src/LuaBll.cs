/*
 * Runs a Lua file in a fresh IronLua environment and returns that environment, holding whatever
 * globals the file set, or null if opening or running it throws.
 */
using Neo.IronLua;
using System.IO;
using System.Text;

namespace Bll
{
    public class LuaBll
    {
        public LuaTable ReadLua(string path)
        {
            Lua L = new Lua();
            LuaGlobalPortable O = L.CreateEnvironment();
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    O.DoChunk(sr, "test.lua");
                }
            }
            catch
            {
                return null;
            }
            return O;
        }
    }
}
