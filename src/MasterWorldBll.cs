/*
 * Maps the overrides block of leveldataoverride.lua in ClusterPath's Master folder to and from a
 * MasterWorld. GetMasterWorldInfo scans the file line by line and collects the lines after one
 * that Utils.JudgeString matches against "overrides", up to the first line holding "}". It then
 * strips quotes and braces, splits the text into name=value pairs and copies each recognised name
 * into its field. GetMasterWorldFile goes the other way: it emits a complete Lua table, quoting
 * every field inside overrides and writing all other entries as fixed text. The two methods share
 * no state, but the reader's line scan depends on the writer's layout.
 */
using Common;
using Model;
using System;
using System.IO;
using System.Linq;

namespace Bll
{
    /// <summary>
    /// Holds no fields; each call works only on its arguments and its own locals, so one instance
    /// can serve any number of clusters.
    /// </summary>
    public class MasterWorldBll
    {
        //获取Master服务器信息
        public MasterWorld GetMasterWorldInfo(string ClusterPath)
        {
            // Backslash separators are joined on directly, so ClusterPath should have no trailing
            // separator: "Cluster_1" gives "Cluster_1\Master\leveldataoverride.lua".
            string file = ClusterPath + "\\Master\\leveldataoverride.lua";
            // Created before the existence check so a missing file still yields a MasterWorld,
            // with its fields left as the MasterWorld constructor sets them.
            MasterWorld mw = new MasterWorld();
            //文件不存在，返回的是空值
            if (!DirFile.IsExistFile(file))
                return mw;

            string line;
            // Accumulates the trimmed lines of the overrides block with nothing between them; the
            // trailing comma on each entry is what keeps entries apart later.
            string overrides = "";
            // True while the loop is inside the overrides block: set by the opening line, cleared
            // by the first line holding a closing brace.
            bool startOver = false;
            // Scratch arrays reused across the loop: arr holds the comma-separated entries, arr2
            // the name and value of the entry being examined.
            string[] arr = null;
            string[] arr2 = null;
            StreamReader br = null;
            try
            {
                // The false argument turns off byte-order-mark detection, so the file is decoded
                // with the reader's default UTF-8 encoding.
                br = new StreamReader(file, false);
            }
            catch (IOException e)
            {
                // Only an IOException is caught here, and it is passed on to the caller, so no
                // MasterWorld is returned when the file cannot be opened.
                throw e;
            }
            // A two-state scan: outside the block a line is only tested for the opening marker,
            // and inside it every line is kept until the close.
            while ((line = br.ReadLine()) != null)
            {
                if (startOver)
                {
                    // The line is appended before the brace test, so the closing line itself, such
                    // as "},", ends up in the text. For example the lines bees="default", then
                    // birds="never", then }, accumulate as bees="default",birds="never",},
                    overrides += line.Trim();
                    // Any closing brace ends capture, so the block must hold no nested table, and
                    // a brace inside a value would also end it early.
                    if (line.Trim().Contains("}"))
                    {
                        startOver = false;
                    }
                }
                else
                {
                    // If no line matches, overrides stays empty and every field of mw keeps its
                    // initial value. A later matching line outside the block starts capture again,
                    // appending to the same text.
                    if (Utils.JudgeString(line.Trim(), "overrides"))
                    {
                        startOver = true;
                    }
                }
            }
            // Closed once the whole file has been read; the parsing below works only on the
            // collected text.
            br.Close();

            // Removes every quote and brace, then splits on commas. Continuing the example, the
            // text becomes bees=default,birds=never,, and splits into "bees=default",
            // "birds=never" and two empty elements. This relies on no value containing a comma,
            // quote or brace.
            arr = overrides.Replace("\"", "").Replace("{", "").Replace("}", "").Split(',');
            // Empty elements, including the single one an empty overrides string splits into,
            // match no name below and are skipped without touching arr2[1].
            for (int i = 0; i < arr.Length; i++)
            {
                // A listed name must be followed by an equals sign, since its branch reads
                // arr2[1]; an element without one gives a one-item array. Anything after a second
                // equals sign is ignored.
                arr2 = arr[i].Split('=');
                // Names are compared exactly and case-sensitively after trimming. An unlisted name
                // sets nothing, and if a name occurs twice the later value wins. Because this is
                // an else-if chain, each element sets at most one field.
                if ("alternatehunt".Equals(arr2[0].Trim()))
                {
                    // Values are stored as trimmed strings with their quotes already removed, so
                    // the entry alternatehunt = "default" stores default; no type conversion is
                    // done.
                    mw.alternatehunt = arr2[1].Trim();
                }
                else if ("angrybees".Equals(arr2[0].Trim()))
                {
                    mw.angrybees = arr2[1].Trim();
                }
                else if ("autumn".Equals(arr2[0].Trim()))
                {
                    mw.autumn = arr2[1].Trim();
                }
                else if ("bearger".Equals(arr2[0].Trim()))
                {
                    mw.bearger = arr2[1].Trim();
                }
                else if ("beefalo".Equals(arr2[0].Trim()))
                {
                    mw.beefalo = arr2[1].Trim();
                }
                else if ("beefaloheat".Equals(arr2[0].Trim()))
                {
                    mw.beefaloheat = arr2[1].Trim();
                }
                else if ("bees".Equals(arr2[0].Trim()))
                {
                    mw.bees = arr2[1].Trim();
                }
                else if ("berrybush".Equals(arr2[0].Trim()))
                {
                    mw.berrybush = arr2[1].Trim();
                }
                else if ("birds".Equals(arr2[0].Trim()))
                {
                    mw.birds = arr2[1].Trim();
                }
                else if ("boons".Equals(arr2[0].Trim()))
                {
                    mw.boons = arr2[1].Trim();
                }
                else if ("branching".Equals(arr2[0].Trim()))
                {
                    mw.branching = arr2[1].Trim();
                }
                else if ("butterfly".Equals(arr2[0].Trim()))
                {
                    mw.butterfly = arr2[1].Trim();
                }
                else if ("buzzard".Equals(arr2[0].Trim()))
                {
                    mw.buzzard = arr2[1].Trim();
                }
                else if ("cactus".Equals(arr2[0].Trim()))
                {
                    mw.cactus = arr2[1].Trim();
                }
                else if ("carrot".Equals(arr2[0].Trim()))
                {
                    mw.carrot = arr2[1].Trim();
                }
                else if ("catcoon".Equals(arr2[0].Trim()))
                {
                    mw.catcoon = arr2[1].Trim();
                }
                else if ("chess".Equals(arr2[0].Trim()))
                {
                    mw.chess = arr2[1].Trim();
                }
                else if ("day".Equals(arr2[0].Trim()))
                {
                    mw.day = arr2[1].Trim();
                }
                else if ("deciduousmonster".Equals(arr2[0].Trim()))
                {
                    mw.deciduousmonster = arr2[1].Trim();
                }
                else if ("deerclops".Equals(arr2[0].Trim()))
                {
                    mw.deerclops = arr2[1].Trim();
                }
                else if ("disease_delay".Equals(arr2[0].Trim()))
                {
                    mw.disease_delay = arr2[1].Trim();
                }
                else if ("dragonfly".Equals(arr2[0].Trim()))
                {
                    mw.dragonfly = arr2[1].Trim();
                }
                else if ("flint".Equals(arr2[0].Trim()))
                {
                    mw.flint = arr2[1].Trim();
                }
                else if ("flowers".Equals(arr2[0].Trim()))
                {
                    mw.flowers = arr2[1].Trim();
                }
                else if ("frograin".Equals(arr2[0].Trim()))
                {
                    mw.frograin = arr2[1].Trim();
                }
                else if ("goosemoose".Equals(arr2[0].Trim()))
                {
                    mw.goosemoose = arr2[1].Trim();
                }
                else if ("grass".Equals(arr2[0].Trim()))
                {
                    mw.grass = arr2[1].Trim();
                }
                else if ("houndmound".Equals(arr2[0].Trim()))
                {
                    mw.houndmound = arr2[1].Trim();
                }
                else if ("hounds".Equals(arr2[0].Trim()))
                {
                    mw.hounds = arr2[1].Trim();
                }
                else if ("hunt".Equals(arr2[0].Trim()))
                {
                    mw.hunt = arr2[1].Trim();
                }
                else if ("krampus".Equals(arr2[0].Trim()))
                {
                    mw.krampus = arr2[1].Trim();
                }
                else if ("layout_mode".Equals(arr2[0].Trim()))
                {
                    mw.layout_mode = arr2[1].Trim();
                }
                else if ("liefs".Equals(arr2[0].Trim()))
                {
                    mw.liefs = arr2[1].Trim();
                }
                else if ("lightning".Equals(arr2[0].Trim()))
                {
                    mw.lightning = arr2[1].Trim();
                }
                else if ("lightninggoat".Equals(arr2[0].Trim()))
                {
                    mw.lightninggoat = arr2[1].Trim();
                }
                else if ("loop".Equals(arr2[0].Trim()))
                {
                    mw.loop = arr2[1].Trim();
                }
                else if ("lureplants".Equals(arr2[0].Trim()))
                {
                    mw.lureplants = arr2[1].Trim();
                }
                else if ("marshbush".Equals(arr2[0].Trim()))
                {
                    mw.marshbush = arr2[1].Trim();
                }
                else if ("merm".Equals(arr2[0].Trim()))
                {
                    mw.merm = arr2[1].Trim();
                }
                else if ("meteorshowers".Equals(arr2[0].Trim()))
                {
                    mw.meteorshowers = arr2[1].Trim();
                }
                else if ("meteorspawner".Equals(arr2[0].Trim()))
                {
                    mw.meteorspawner = arr2[1].Trim();
                }
                else if ("moles".Equals(arr2[0].Trim()))
                {
                    mw.moles = arr2[1].Trim();
                }
                else if ("mushroom".Equals(arr2[0].Trim()))
                {
                    mw.mushroom = arr2[1].Trim();
                }
                else if ("penguins".Equals(arr2[0].Trim()))
                {
                    mw.penguins = arr2[1].Trim();
                }
                else if ("perd".Equals(arr2[0].Trim()))
                {
                    mw.perd = arr2[1].Trim();
                }
                else if ("petrification".Equals(arr2[0].Trim()))
                {
                    mw.petrification = arr2[1].Trim();
                }
                else if ("pigs".Equals(arr2[0].Trim()))
                {
                    mw.pigs = arr2[1].Trim();
                }
                else if ("ponds".Equals(arr2[0].Trim()))
                {
                    mw.ponds = arr2[1].Trim();
                }
                else if ("prefabswaps_start".Equals(arr2[0].Trim()))
                {
                    mw.prefabswaps_start = arr2[1].Trim();
                }
                else if ("rabbits".Equals(arr2[0].Trim()))
                {
                    mw.rabbits = arr2[1].Trim();
                }
                else if ("reeds".Equals(arr2[0].Trim()))
                {
                    mw.reeds = arr2[1].Trim();
                }
                else if ("regrowth".Equals(arr2[0].Trim()))
                {
                    mw.regrowth = arr2[1].Trim();
                }
                else if ("roads".Equals(arr2[0].Trim()))
                {
                    mw.roads = arr2[1].Trim();
                }
                else if ("rock".Equals(arr2[0].Trim()))
                {
                    mw.rock = arr2[1].Trim();
                }
                else if ("rock_ice".Equals(arr2[0].Trim()))
                {
                    mw.rock_ice = arr2[1].Trim();
                }
                else if ("sapling".Equals(arr2[0].Trim()))
                {
                    mw.sapling = arr2[1].Trim();
                }
                else if ("season_start".Equals(arr2[0].Trim()))
                {
                    mw.season_start = arr2[1].Trim();
                }
                else if ("specialevent".Equals(arr2[0].Trim()))
                {
                    mw.specialevent = arr2[1].Trim();
                }
                else if ("spiders".Equals(arr2[0].Trim()))
                {
                    mw.spiders = arr2[1].Trim();
                }
                else if ("spring".Equals(arr2[0].Trim()))
                {
                    mw.spring = arr2[1].Trim();
                }
                else if ("start_location".Equals(arr2[0].Trim()))
                {
                    mw.start_location = arr2[1].Trim();
                }
                else if ("summer".Equals(arr2[0].Trim()))
                {
                    mw.summer = arr2[1].Trim();
                }
                else if ("tallbirds".Equals(arr2[0].Trim()))
                {
                    mw.tallbirds = arr2[1].Trim();
                }
                else if ("task_set".Equals(arr2[0].Trim()))
                {
                    mw.task_set = arr2[1].Trim();
                }
                else if ("tentacles".Equals(arr2[0].Trim()))
                {
                    mw.tentacles = arr2[1].Trim();
                }
                else if ("touchstone".Equals(arr2[0].Trim()))
                {
                    mw.touchstone = arr2[1].Trim();
                }
                else if ("trees".Equals(arr2[0].Trim()))
                {
                    mw.trees = arr2[1].Trim();
                }
                else if ("tumbleweed".Equals(arr2[0].Trim()))
                {
                    mw.tumbleweed = arr2[1].Trim();
                }
                else if ("walrus".Equals(arr2[0].Trim()))
                {
                    mw.walrus = arr2[1].Trim();
                }
                else if ("weather".Equals(arr2[0].Trim()))
                {
                    mw.weather = arr2[1].Trim();
                }
                else if ("wildfires".Equals(arr2[0].Trim()))
                {
                    mw.wildfires = arr2[1].Trim();
                }
                else if ("winter".Equals(arr2[0].Trim()))
                {
                    mw.winter = arr2[1].Trim();
                }
                else if ("world_size".Equals(arr2[0].Trim()))
                {
                    mw.world_size = arr2[1].Trim();
                }
                else if ("wormhole_prefab".Equals(arr2[0].Trim()))
                {
                    // This is the last name in the chain. It and every name above must stay in
                    // step with the writer's list in GetMasterWorldFile and with the MasterWorld
                    // fields, or that setting is lost on a write and read.
                    mw.wormhole_prefab = arr2[1].Trim();
                }
            }

            // Returned even when the block held no recognised names, so callers cannot tell an
            // empty block from a missing file by the result alone.
            return mw;
        }

        //通过Master服务器信息生成新的leveldataoverride.lua文件
        public string GetMasterWorldFile(MasterWorld MasterWorld)
        {
            // Built by appending CRLF-terminated lines. Keeping one entry per line matters to
            // GetMasterWorldInfo, which reads the overrides block line by line.
            string masterWorldFile = "";
            // The whole text is a single Lua return statement whose value is the level table.
            masterWorldFile += "return {\r\n";
            // Everything outside the overrides block is fixed text that ignores the MasterWorld
            // passed in, so these entries come out the same on every call.
            masterWorldFile += "desc=\"The standard Don't Starve experience.\",\r\n";
            masterWorldFile += "hideminimap=false,\r\n";
            masterWorldFile += "id=\"SURVIVAL_TOGETHER\",\r\n";
            masterWorldFile += "location=\"forest\",\r\n";
            masterWorldFile += "max_playlist_position=999,\r\n";
            masterWorldFile += "min_playlist_position=0,\r\n";
            masterWorldFile += "name=\"Default\",\r\n";
            masterWorldFile += "numrandom_set_pieces=4,\r\n";
            masterWorldFile += "ordered_story_setpieces={ \"Sculptures_1\", \"Maxwell5\" },\r\n";
            masterWorldFile += "override_level_string=false,\r\n";
            // This line holds nothing after the opening brace. GetMasterWorldInfo reads only the
            // lines after the line that opens the block, so an entry placed here would be lost
            // when the file is read back.
            masterWorldFile += "overrides={\r\n";
            // Each value is wrapped in double quotes without escaping, so it must hold no quote,
            // backslash or line break to stay valid Lua and read back intact. A null field
            // concatenates as an empty string, giving alternatehunt="", which GetMasterWorldInfo
            // reads back as an empty string.
            masterWorldFile += "alternatehunt=\"" + MasterWorld.alternatehunt + "\",\r\n";
            masterWorldFile += "angrybees=\"" + MasterWorld.angrybees + "\",\r\n";
            masterWorldFile += "autumn=\"" + MasterWorld.autumn + "\",\r\n";
            masterWorldFile += "bearger=\"" + MasterWorld.bearger + "\",\r\n";
            masterWorldFile += "beefalo=\"" + MasterWorld.beefalo + "\",\r\n";
            masterWorldFile += "beefaloheat=\"" + MasterWorld.beefaloheat + "\",\r\n";
            masterWorldFile += "bees=\"" + MasterWorld.bees + "\",\r\n";
            masterWorldFile += "berrybush=\"" + MasterWorld.berrybush + "\",\r\n";
            masterWorldFile += "birds=\"" + MasterWorld.birds + "\",\r\n";
            masterWorldFile += "boons=\"" + MasterWorld.boons + "\",\r\n";
            masterWorldFile += "branching=\"" + MasterWorld.branching + "\",\r\n";
            masterWorldFile += "butterfly=\"" + MasterWorld.butterfly + "\",\r\n";
            masterWorldFile += "buzzard=\"" + MasterWorld.buzzard + "\",\r\n";
            masterWorldFile += "cactus=\"" + MasterWorld.cactus + "\",\r\n";
            masterWorldFile += "carrot=\"" + MasterWorld.carrot + "\",\r\n";
            masterWorldFile += "catcoon=\"" + MasterWorld.catcoon + "\",\r\n";
            masterWorldFile += "chess=\"" + MasterWorld.chess + "\",\r\n";
            masterWorldFile += "day=\"" + MasterWorld.day + "\",\r\n";
            masterWorldFile += "deciduousmonster=\"" + MasterWorld.deciduousmonster + "\",\r\n";
            masterWorldFile += "deerclops=\"" + MasterWorld.deerclops + "\",\r\n";
            masterWorldFile += "disease_delay=\"" + MasterWorld.disease_delay + "\",\r\n";
            masterWorldFile += "dragonfly=\"" + MasterWorld.dragonfly + "\",\r\n";
            masterWorldFile += "flint=\"" + MasterWorld.flint + "\",\r\n";
            masterWorldFile += "flowers=\"" + MasterWorld.flowers + "\",\r\n";
            masterWorldFile += "frograin=\"" + MasterWorld.frograin + "\",\r\n";
            masterWorldFile += "goosemoose=\"" + MasterWorld.goosemoose + "\",\r\n";
            masterWorldFile += "grass=\"" + MasterWorld.grass + "\",\r\n";
            masterWorldFile += "houndmound=\"" + MasterWorld.houndmound + "\",\r\n";
            masterWorldFile += "hounds=\"" + MasterWorld.hounds + "\",\r\n";
            masterWorldFile += "hunt=\"" + MasterWorld.hunt + "\",\r\n";
            masterWorldFile += "krampus=\"" + MasterWorld.krampus + "\",\r\n";
            masterWorldFile += "layout_mode=\"" + MasterWorld.layout_mode + "\",\r\n";
            masterWorldFile += "liefs=\"" + MasterWorld.liefs + "\",\r\n";
            masterWorldFile += "lightning=\"" + MasterWorld.lightning + "\",\r\n";
            masterWorldFile += "lightninggoat=\"" + MasterWorld.lightninggoat + "\",\r\n";
            masterWorldFile += "loop=\"" + MasterWorld.loop + "\",\r\n";
            masterWorldFile += "lureplants=\"" + MasterWorld.lureplants + "\",\r\n";
            masterWorldFile += "marshbush=\"" + MasterWorld.marshbush + "\",\r\n";
            masterWorldFile += "merm=\"" + MasterWorld.merm + "\",\r\n";
            masterWorldFile += "meteorshowers=\"" + MasterWorld.meteorshowers + "\",\r\n";
            masterWorldFile += "meteorspawner=\"" + MasterWorld.meteorspawner + "\",\r\n";
            masterWorldFile += "moles=\"" + MasterWorld.moles + "\",\r\n";
            masterWorldFile += "mushroom=\"" + MasterWorld.mushroom + "\",\r\n";
            masterWorldFile += "penguins=\"" + MasterWorld.penguins + "\",\r\n";
            masterWorldFile += "perd=\"" + MasterWorld.perd + "\",\r\n";
            masterWorldFile += "petrification=\"" + MasterWorld.petrification + "\",\r\n";
            masterWorldFile += "pigs=\"" + MasterWorld.pigs + "\",\r\n";
            masterWorldFile += "ponds=\"" + MasterWorld.ponds + "\",\r\n";
            // Every field is written even when empty, so the overrides block lists the same names
            // in the same order on every call.
            masterWorldFile += "prefabswaps_start=\"" + MasterWorld.prefabswaps_start + "\",\r\n";
            masterWorldFile += "rabbits=\"" + MasterWorld.rabbits + "\",\r\n";
            masterWorldFile += "reeds=\"" + MasterWorld.reeds + "\",\r\n";
            masterWorldFile += "regrowth=\"" + MasterWorld.regrowth + "\",\r\n";
            masterWorldFile += "roads=\"" + MasterWorld.roads + "\",\r\n";
            masterWorldFile += "rock=\"" + MasterWorld.rock + "\",\r\n";
            masterWorldFile += "rock_ice=\"" + MasterWorld.rock_ice + "\",\r\n";
            masterWorldFile += "sapling=\"" + MasterWorld.sapling + "\",\r\n";
            masterWorldFile += "season_start=\"" + MasterWorld.season_start + "\",\r\n";
            masterWorldFile += "specialevent=\"" + MasterWorld.specialevent + "\",\r\n";
            masterWorldFile += "spiders=\"" + MasterWorld.spiders + "\",\r\n";
            masterWorldFile += "spring=\"" + MasterWorld.spring + "\",\r\n";
            masterWorldFile += "start_location=\"" + MasterWorld.start_location + "\",\r\n";
            masterWorldFile += "summer=\"" + MasterWorld.summer + "\",\r\n";
            masterWorldFile += "tallbirds=\"" + MasterWorld.tallbirds + "\",\r\n";
            masterWorldFile += "task_set=\"" + MasterWorld.task_set + "\",\r\n";
            masterWorldFile += "tentacles=\"" + MasterWorld.tentacles + "\",\r\n";
            masterWorldFile += "touchstone=\"" + MasterWorld.touchstone + "\",\r\n";
            masterWorldFile += "trees=\"" + MasterWorld.trees + "\",\r\n";
            masterWorldFile += "tumbleweed=\"" + MasterWorld.tumbleweed + "\",\r\n";
            masterWorldFile += "walrus=\"" + MasterWorld.walrus + "\",\r\n";
            masterWorldFile += "weather=\"" + MasterWorld.weather + "\",\r\n";
            masterWorldFile += "wildfires=\"" + MasterWorld.wildfires + "\",\r\n";
            masterWorldFile += "winter=\"" + MasterWorld.winter + "\",\r\n";
            masterWorldFile += "world_size=\"" + MasterWorld.world_size + "\",\r\n";
            // A trailing comma after the last entry is valid in a Lua table constructor, and when
            // the file is read back it yields only an empty element that matches no name.
            masterWorldFile += "wormhole_prefab=\"" + MasterWorld.wormhole_prefab + "\",\r\n";
            // GetMasterWorldInfo stops collecting at this closing line, so nothing after it is
            // read back into a MasterWorld.
            masterWorldFile += "},\r\n";
            // A fixed list of set-piece names, identical on every call.
            masterWorldFile += "random_set_pieces={\r\n";
            masterWorldFile += "\"Sculptures_2\",\r\n";
            masterWorldFile += "\"Sculptures_3\",\r\n";
            masterWorldFile += "\"Sculptures_4\",\r\n";
            masterWorldFile += "\"Sculptures_5\",\r\n";
            masterWorldFile += "\"Chessy_1\",\r\n";
            masterWorldFile += "\"Chessy_2\",\r\n";
            masterWorldFile += "\"Chessy_3\",\r\n";
            masterWorldFile += "\"Chessy_4\",\r\n";
            masterWorldFile += "\"Chessy_5\",\r\n";
            masterWorldFile += "\"Chessy_6\",\r\n";
            masterWorldFile += "\"Maxwell1\",\r\n";
            masterWorldFile += "\"Maxwell2\",\r\n";
            masterWorldFile += "\"Maxwell3\",\r\n";
            masterWorldFile += "\"Maxwell4\",\r\n";
            masterWorldFile += "\"Maxwell6\",\r\n";
            masterWorldFile += "\"Maxwell7\",\r\n";
            masterWorldFile += "\"Warzone_1\",\r\n";
            masterWorldFile += "\"Warzone_2\",\r\n";
            // The last list item has no trailing comma; Lua accepts either form.
            masterWorldFile += "\"Warzone_3\" \r\n";
            masterWorldFile += "},\r\n";
            masterWorldFile += "required_prefabs={ \"multiplayer_portal\" },\r\n";
            masterWorldFile += "substitutes={},\r\n";
            // version is the final entry, so no comma comes before the table's closing brace.
            masterWorldFile += "version=3 \r\n";
            masterWorldFile += "}\r\n";

            // Only the text is returned; writing it to the cluster's leveldataoverride.lua is left
            // to the caller.
            return masterWorldFile;
        }
    }
}
