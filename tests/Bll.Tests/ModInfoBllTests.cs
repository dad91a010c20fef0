/*
 * Tests ModInfoBll's reading of modinfo.lua files and LuaBll.ReadLua by writing Lua sources into a
 * TestFolder temp directory and comparing each parsed ModInfo as one string built by Describe.
 * There are three sample sources. One can run as plain Lua. The other two call functions that only
 * the game defines, so their ModInfo must come from reading the text. The list and synchronize
 * tests set DataBase.ServerBasePath (and ClientBasePath) into the temp folder before calling
 * GetModList or ModSynchronize. TestFolder's constructor sets the document-path statics.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Model;
using Neo.IronLua;
using Xunit;

namespace Bll.Tests
{
    public class ModInfoBllTests
    {
        /// <summary>
        /// A modinfo.lua that runs as Lua.
        /// </summary>
        static readonly string[] LuaModInfo =
        {
            "name = \"Auto Collect\"",
            "description = \"Collects items\" .. \" nearby\"",
            "author = \"alice\"",
            "version = \"1.2\"",
            "dst_compatible = true",
            "configuration_options = {",
            "    { name = \"range\", label = \"Range\", hover = \"How far\",",
            "      options = { {description = \"Short\", data = 5}, {description = \"Long\", data = 10} }, default = 10 },",
            "    { name = \"mode\", label = \"Mode\",",
            "      options = { {description = \"Easy\", data = \"easy\"}, {description = \"Hard\", data = \"hard\"} }, default = \"hard\" },",
            "}"
        };

        /// <summary>
        /// A modinfo.lua that only the game can run: it calls the game's own functions.
        /// </summary>
        static readonly string[] GameModInfo =
        {
            "-- Global Pause",
            "name = \"Global Pause\"",
            "description = \"Pauses the world\"",
            "author = \"bob\"",
            "version = \"2.0.1\"",
            "dst_compatible = true",
            "local labels = ChooseTranslationTable({ \"Key\", zh = \"按键\" })",
            "configuration_options =",
            "{",
            "    {",
            "        name = \"key\",",
            "        label = \"Key\",",
            "        options =",
            "        {",
            "            {description = \"P\", data = \"KEY_P\"},",
            "            {description = \"O\", data = \"KEY_O\"},",
            "        },",
            "        default = \"KEY_O\",",
            "    },",
            "    {",
            "        name = \"announce\",",
            "        label = \"Announce\",",
            "        options =",
            "        {",
            "            {description = \"Yes\", data = true},",
            "            {description = \"No\", data = false},",
            "        },",
            "        default = false,",
            "    },",
            "}"
        };

        /// <summary>
        /// A modinfo.lua that only the game can run, whose configuration_options opens its block
        /// on the key's own line, with "and" and "or" inside words.
        /// </summary>
        static readonly string[] OneLineBlockModInfo =
        {
            "name = \"Sorter\"",
            "version = \"1.0\"",
            "local zh = GetLocale() == \"zh\"",
            "configuration_options = {",
            "    {",
            "        name = \"sort\",",
            "        label = \"Sort by colour and size\",",
            "        options =",
            "        {",
            "            {description = zh and \"颜色\" or \"Colour\", data = \"colour\"},",
            "            {description = \"Size\", data = \"size\"},",
            "        },",
            "        default = \"size\",",
            "    },",
            "}"
        };

        /// <summary>
        /// Flattens a ModInfo into one string so that one assertion checks every field and the
        /// option order. The five header fields are joined by '|'. After them come ';' and one
        /// entry per configuration in the form name|label|default|default description|options, with
        /// each option written as description=data and the options joined by ','. For the Lua
        /// sample, the first entry reads range|Range|10|Long|Short=5,Long=10.
        /// </summary>
        static string Describe(ModInfo modInfo)
        {
            return modInfo.Name + "|" + modInfo.Description + "|" + modInfo.Author + "|" + modInfo.Version + "|" + modInfo.DstCompatible + ";" + string.Join(";",
                modInfo.ConfigurationList.Select(c => c.Name + "|" + c.Label + "|" + c.Default + "|" + c.DefaultDescription + "|" + string.Join(",", c.OptionList.Select(o => o.Description + "=" + o.Data))));
        }

        [Fact]
        public void GetModInfoRunsTheModInfoAsLua()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Write(folder.Path + @"\mods\workshop-111\modinfo.lua", LuaModInfo);
                ModInfo modInfo = new ModInfoBll().GetModInfo(path);
                // The description shows that the Lua '..' concatenation was evaluated.
                // DstCompatible prints as True, a boolean's ToString. DefaultDescription is the
                // description of the option whose data equals the default: default 10 gives Long,
                // and default "hard" gives Hard.
                Assert.Equal("Auto Collect|Collects items nearby|alice|1.2|True;range|Range|10|Long|Short=5,Long=10;mode|Mode|hard|Hard|Easy=easy,Hard=hard", Describe(modInfo));
                Assert.Equal("How far", modInfo.ConfigurationList[0].Hover);
                // A path whose folder does not exist gives null rather than an exception.
                Assert.Null(new ModInfoBll().GetModInfo(folder.Path + @"\mods\none\modinfo.lua"));
            }
        }

        [Fact]
        public void GetModInfoFallsBackToTheTextParser()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Write(folder.Path + @"\mods\workshop-222\modinfo.lua", GameModInfo);
                // ChooseTranslationTable is not defined in plain Lua, so this result is expected
                // to come from the text. dst_compatible prints as lowercase true, and the announce
                // default and data come out as the words false and true, as written in the file.
                // Default KEY_O maps to the description O.
                Assert.Equal("Global Pause|Pauses the world|bob|2.0.1|true;key|Key|KEY_O|O|P=KEY_P,O=KEY_O;announce|Announce|false|No|Yes=true,No=false",
                    Describe(new ModInfoBll().GetModInfo(path)));
            }
        }

        [Fact]
        public void TextParsersReadABlockOpenedOnTheKeyLine()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Write(folder.Path + @"\mods\workshop-333\modinfo.lua", OneLineBlockModInfo);
                // Description and author are absent, so their fields are empty, and DstCompatible
                // prints empty rather than False. The label keeps its full text although it holds
                // the word 'and'. The conditional description reduces to its last quoted string,
                // Colour.
                string expected = "Sorter|||1.0|;sort|Sort by colour and size|size|Size|Colour=colour,Size=size";
                Assert.Equal(expected, Describe(new ModInfoBll().GetModInfo(path)));
                // GetModInfo3 must produce the identical string for the same file, so both text
                // readers handle a block opened on the key's line in the same way.
                Assert.Equal(expected, Describe(new ModInfoBll().GetModInfo3(path)));
            }
        }

        [Fact]
        public void GetModInfo3ReadsTheSameFile()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Write(folder.Path + @"\mods\workshop-222\modinfo.lua", GameModInfo);
                ModInfo text = new ModInfoBll().GetModInfo(path);
                ModInfo modInfo = new ModInfoBll().GetModInfo3(path);
                Assert.Equal("Global Pause", modInfo.Name);
                Assert.Equal("2.0.1", modInfo.Version);
                // Only the configuration part after the first ';' is compared. Of the header
                // fields, just Name and Version are checked for GetModInfo3.
                Assert.Equal(Describe(text).Split(';').Skip(1), Describe(modInfo).Split(';').Skip(1));
            }
        }

        [Theory]
        [InlineData(2)]
        [InlineData(31)]
        public void GetModListReadsEachModFolder(int count)
        {
            using (TestFolder folder = new TestFolder())
            {
                DataBase.ServerBasePath = folder.Path + @"\server";
                // Each modinfo holds only the name and version lines, with the name made unique as
                // Mod i.
                for (int i = 0; i < count; i++)
                    folder.Write(DataBase.ServerBasePath + @"\mods\workshop-" + (100 + i) + @"\modinfo.lua", LuaModInfo[0].Replace("Auto Collect", "Mod " + i), LuaModInfo[3]);
                // workshop-999 has no modinfo.lua, and the expected folder names stop at count, so
                // this folder must not appear in the list.
                Directory.CreateDirectory(DataBase.ServerBasePath + @"\mods\workshop-999");
                // The test does not rely on GetModList's order. Sorting by FolderName matches
                // numeric order because every number 100+i has three digits, up to workshop-130.
                List<ModInfo> mods = new ModInfoBll().GetModList().OrderBy(m => m.FolderName).ToList();
                Assert.Equal(Enumerable.Range(0, count).Select(i => "workshop-" + (100 + i)), mods.Select(m => m.FolderName));
                Assert.Equal(Enumerable.Range(0, count).Select(i => "Mod " + i), mods.Select(m => m.Name));
            }
        }

        [Fact]
        public void GetModListParsesTextModInfosInParallel()
        {
            using (TestFolder folder = new TestFolder())
            {
                DataBase.ServerBasePath = folder.Path + @"\server";
                // Creates sixty folders, workshop-100 to workshop-159, each holding the game-only
                // source with its name replaced by the folder name, so every mod goes through the
                // text reader.
                for (int i = 100; i < 160; i++)
                    folder.Write(DataBase.ServerBasePath + @"\mods\workshop-" + i + @"\modinfo.lua", GameModInfo.Select(line => line.Replace("Global Pause", "workshop-" + i)).ToArray());
                // rest is one mod's Describe string with the leading name cut off. Because the
                // name equals the folder name in every file, FolderName + rest is the expected
                // string for each mod, for example workshop-137|Pauses the
                // world|bob|2.0.1|true;key|....
                string rest = Describe(new ModInfoBll().GetModInfo(DataBase.ServerBasePath + @"\mods\workshop-100\modinfo.lua")).Substring("workshop-100".Length);
                // The list is read five times. Any mod whose fields came from another mod's file
                // would fail the comparison.
                for (int round = 0; round < 5; round++)
                    foreach (ModInfo modInfo in new ModInfoBll().GetModList())
                        Assert.Equal(modInfo.FolderName + rest, Describe(modInfo));
            }
        }

        [Fact]
        public void ModListCopyGivesNewObjectsWithTheSameValues()
        {
            using (TestFolder folder = new TestFolder())
            {
                // This modinfo.lua sits directly in the temp folder. FolderName is set by hand
                // because the test expects the copy to carry it over.
                ModInfo modInfo = new ModInfoBll().GetModInfo(folder.Write(folder.Path + @"\modinfo.lua", LuaModInfo));
                modInfo.FolderName = "workshop-111";
                ModInfo copy = new ModInfoBll().ModListCopy(new List<ModInfo> { modInfo }).Single();
                // New objects are checked at the top level and for the first configuration entry.
                // Describe then confirms that all values match.
                Assert.NotSame(modInfo, copy);
                Assert.NotSame(modInfo.ConfigurationList[0], copy.ConfigurationList[0]);
                Assert.Equal("workshop-111", copy.FolderName);
                Assert.Equal(Describe(modInfo), Describe(copy));
            }
        }

        [Fact]
        public void ModSynchronizeCopiesTheClientMods()
        {
            using (TestFolder folder = new TestFolder())
            {
                DataBase.ClientBasePath = folder.Path + @"\client";
                DataBase.ServerBasePath = folder.Path + @"\server";
                folder.Write(DataBase.ClientBasePath + @"\mods\workshop-111\modinfo.lua", LuaModInfo);
                // A second file under scripts checks that the whole mod folder is copied, not just
                // modinfo.lua.
                folder.Write(DataBase.ClientBasePath + @"\mods\workshop-111\scripts\main.lua", "print(1)");
                folder.Write(DataBase.ServerBasePath + @"\mods\workshop-222\modinfo.lua", GameModInfo);
                ModInfoBll modInfoBll = new ModInfoBll();
                modInfoBll.ModSynchronize();
                Assert.True(File.Exists(DataBase.ServerBasePath + @"\mods\workshop-111\scripts\main.lua"));
                // After synchronizing, the server holds exactly the copied client mod and its own
                // workshop-222.
                Assert.Equal(new[] { "workshop-111", "workshop-222" }, modInfoBll.GetModList().Select(m => m.FolderName).OrderBy(n => n));
            }
        }

        [Fact]
        public void ReadLuaGivesTheGlobals()
        {
            using (TestFolder folder = new TestFolder())
            {
                LuaBll luaBll = new LuaBll();
                LuaTable table = luaBll.ReadLua(folder.Write(folder.Path + @"\test.lua", "a = 1 + 2", "t = { \"x\", \"y\", key = true }"));
                // The test expects the number as a double, so 1 + 2 compares equal to 3.0.
                Assert.Equal(3.0, table["a"]);
                LuaTable t = (LuaTable)table["t"];
                // Length counts only the array part, so the key entry is not counted. Indexing is
                // 1-based as in Lua, so t[2] is y.
                Assert.Equal(2, t.Length);
                Assert.Equal("y", t[2]);
                Assert.Equal(true, t["key"]);
                // A global that was never set reads as null.
                Assert.Null(table["missing"]);
                // ReadLua returns null, rather than throwing, for a missing file, for a syntax
                // error, and for a call to a function that is not defined.
                Assert.Null(luaBll.ReadLua(folder.Path + @"\missing.lua"));
                Assert.Null(luaBll.ReadLua(folder.Write(folder.Path + @"\error.lua", "a = = 1")));
                Assert.Null(luaBll.ReadLua(folder.Write(folder.Path + @"\call.lua", "a = GameOnly()")));
            }
        }
    }
}
