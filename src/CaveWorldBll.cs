/*
 * Reads and writes the world-generation settings of the Caves shard of a cluster folder, stored as
 * a Lua table in Caves\leveldataoverride.lua. GetCavesWorldInfo scans the file line by line and
 * gathers only the body of the "overrides" table. It flattens that body into comma-separated
 * key=value pieces and copies each recognised key into a string field of a CaveWorld entity.
 * GetCavesWordFile goes the other way: it writes fixed header fields, then every override from the
 * entity as a quoted string, then a fixed footer. The override keys and their order match in the
 * two methods, so a read followed by a write keeps every recognised setting.
 */
using System;
using System.IO;
using System.Linq;
using Common;
using Model;
using System.Security;

namespace Bll
{
    public class CaveWorldBll
    {
        /// <summary>
        /// 获取地下世界配置文件中的信息
        /// </summary>
        /// <param name="ClusterPath"> 房间路径 </param>
        /// <returns> 世界信息实体 </returns>
        public CaveWorld GetCavesWorldInfo(String ClusterPath)
        {
            // The settings file lives in the Caves subfolder of the cluster, and the path is
            // joined with a Windows backslash.
            string FilePath = ClusterPath + @"\Caves\leveldataoverride.lua";
            CaveWorld CaveWorld = new CaveWorld();
            // A missing file is not an error. The caller gets a new CaveWorld whose fields keep
            // their initial values.
            if (DirFile.IsExistFile(FilePath) == false)
            {
                return CaveWorld;
            }
            //从文件中提取信息
            string LineWords;
            // Simple two-state scanner: false while looking for the start of the overrides table,
            // true while collecting its lines until the closing brace.
            bool IsReadConfig = false;
            string overrides = "";
            string[] ConfigReadWordSplit;
            string[] ConfigReadWord = null;

            StreamReader streamReader = null;
            try
            {
                // Passing false turns off byte-order-mark detection, so the reader uses its
                // default UTF-8 decoding. An IOException from opening the file reaches the caller
                // unchanged through the catch below.
                streamReader = new StreamReader(FilePath, false);
            }
            catch (IOException ex)
            {
                throw ex;
            }
            while ((LineWords = streamReader.ReadLine()) != null)
            {
                if (IsReadConfig)
                {
                    // Collected lines are trimmed and joined with no separator. The line that
                    // matched "overrides" is not added, so collecting starts with the line after
                    // it.
                    overrides += LineWords.Trim();
                    // The first line that contains any "}" is still added and then ends
                    // collecting. Later lines are only checked for another "overrides" match.
                    if (LineWords.Trim().Contains("}"))
                    {
                        IsReadConfig = false;
                    }
                }
                else
                {
                    // Utils.JudgeString decides what counts as the start line. Once it matches,
                    // every following line is collected until a "}" is seen.
                    if (Utils.JudgeString(LineWords.Trim(), "overrides"))
                    {
                        IsReadConfig = true;
                    }
                }
            }
            streamReader.Close();

            // Worked example: collected text `banana="default",bats="often",},` loses its quotes
            // and braces to become `banana=default,bats=often,,`. Splitting on commas gives
            // "banana=default", "bats=often" and two empty pieces.
            ConfigReadWordSplit = overrides.Replace("\"", "").Replace("{", "").Replace("}", "").Split(',');

            for (int i = 0; i < ConfigReadWordSplit.Length; i++)
            {
                // Only the text between the first and second '=' is used as the value. A piece
                // "a=b=c" gives key "a" and value "b".
                ConfigReadWord = ConfigReadWordSplit[i].Split('=');
                // An empty piece has key "" and matches no name below, so its missing value is
                // never read. Unknown keys are ignored, and a key that appears twice keeps the
                // last value read.
                if ("banana".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.banana = ConfigReadWord[1].Trim();
                }
                else if ("bats".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.bats = ConfigReadWord[1].Trim();
                }
                else if ("berrybush".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.berrybush = ConfigReadWord[1].Trim();
                }
                else if ("boons".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.boons = ConfigReadWord[1].Trim();
                }
                else if ("branching".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.branching = ConfigReadWord[1].Trim();
                }
                else if ("bunnymen".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.bunnymen = ConfigReadWord[1].Trim();
                }
                else if ("cave_ponds".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.cave_ponds = ConfigReadWord[1].Trim();
                }
                else if ("cave_spiders".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.cave_spiders = ConfigReadWord[1].Trim();
                }
                else if ("cavelight".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.cavelight = ConfigReadWord[1].Trim();
                }
                else if ("chess".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.chess = ConfigReadWord[1].Trim();
                }
                else if ("disease_delay".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.disease_delay = ConfigReadWord[1].Trim();
                }
                else if ("earthquakes".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.earthquakes = ConfigReadWord[1].Trim();
                }
                else if ("fern".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.fern = ConfigReadWord[1].Trim();
                }
                else if ("fissure".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.fissure = ConfigReadWord[1].Trim();
                }
                else if ("flint".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.flint = ConfigReadWord[1].Trim();
                }
                else if ("flower_cave".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.flower_cave = ConfigReadWord[1].Trim();
                }
                else if ("grass".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.grass = ConfigReadWord[1].Trim();
                }
                else if ("layout_mode".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.layout_mode = ConfigReadWord[1].Trim();
                }
                else if ("lichen".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.lichen = ConfigReadWord[1].Trim();
                }
                else if ("liefs".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.liefs = ConfigReadWord[1].Trim();
                }
                else if ("loop".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.loop = ConfigReadWord[1].Trim();
                }
                else if ("marshbush".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.marshbush = ConfigReadWord[1].Trim();
                }
                else if ("monkey".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.monkey = ConfigReadWord[1].Trim();
                }
                else if ("mushroom".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.mushroom = ConfigReadWord[1].Trim();
                }
                else if ("mushtree".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.mushtree = ConfigReadWord[1].Trim();
                }
                else if ("petrification".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.petrification = ConfigReadWord[1].Trim();
                }
                else if ("prefabswaps_start".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.prefabswaps_start = ConfigReadWord[1].Trim();
                }
                else if ("reeds".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.reeds = ConfigReadWord[1].Trim();
                }
                else if ("regrowth".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.regrowth = ConfigReadWord[1].Trim();
                }
                else if ("roads".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.roads = ConfigReadWord[1].Trim();
                }
                else if ("rock".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.rock = ConfigReadWord[1].Trim();
                }
                else if ("rocky".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.rocky = ConfigReadWord[1].Trim();
                }
                else if ("sapling".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.sapling = ConfigReadWord[1].Trim();
                }
                else if ("season_start".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.season_start = ConfigReadWord[1].Trim();
                }
                else if ("slurper".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.slurper = ConfigReadWord[1].Trim();
                }
                else if ("slurtles".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.slurtles = ConfigReadWord[1].Trim();
                }
                else if ("start_location".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.start_location = ConfigReadWord[1].Trim();
                }
                else if ("task_set".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.task_set = ConfigReadWord[1].Trim();
                }
                else if ("tentacles".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.tentacles = ConfigReadWord[1].Trim();
                }
                else if ("touchstone".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.touchstone = ConfigReadWord[1].Trim();
                }
                else if ("trees".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.trees = ConfigReadWord[1].Trim();
                }
                else if ("weather".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.weather = ConfigReadWord[1].Trim();
                }
                else if ("world_size".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.world_size = ConfigReadWord[1].Trim();
                }
                else if ("wormattacks".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.wormattacks = ConfigReadWord[1].Trim();
                }
                else if ("wormhole_prefab".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.wormhole_prefab = ConfigReadWord[1].Trim();
                }
                else if ("wormlights".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.wormlights = ConfigReadWord[1].Trim();
                }
                else if ("worms".Equals(ConfigReadWord[0].Trim()))
                {
                    CaveWorld.worms = ConfigReadWord[1].Trim();
                }
            }
            // Keys absent from the file keep the entity's initial values.
            return CaveWorld;
        }

        /// <summary>
        /// 生成要写入地下世界的文件字符串
        /// </summary>
        /// <param name="CaveWorld"> 地下世界实体 </param>
        /// <returns> 配置文件字符串 </returns>
        public string GetCavesWordFile(CaveWorld CaveWorld)
        {
            // The text is built with CRLF line ends and returned, not written to disk. The caller
            // decides where to save it.
            string CaveWordText = "";
            CaveWordText += "return {\r\n";
            // These header fields are fixed text and do not come from the entity, so any other
            // values in an existing file are replaced on the next write.
            CaveWordText += "background_node_range={ 0, 1 },\r\n";
            CaveWordText += "desc=\"Delve into the caves... together!\",\r\n";
            CaveWordText += "hideminimap=false,\r\n";
            CaveWordText += "id=\"DST_CAVE\",\r\n";
            CaveWordText += "location=\"cave\",\r\n";
            CaveWordText += "max_playlist_position=999,\r\n";
            CaveWordText += "min_playlist_position=0,\r\n";
            CaveWordText += "name=\"The Caves\",\r\n";
            CaveWordText += "numrandom_set_pieces=0,\r\n";
            CaveWordText += "override_level_string=false,\r\n";
            // Each override is written as key="value". A null field becomes an empty quoted value,
            // because string concatenation treats null as empty.
            CaveWordText += "overrides={\r\n";
            // The keys here are the same, and in the same order, as the ones GetCavesWorldInfo
            // recognises. A key added to one method must be added to the other as well.
            CaveWordText += "banana=\"" + CaveWorld.banana + "\",\r\n";
            CaveWordText += "bats=\"" + CaveWorld.bats + "\",\r\n";
            CaveWordText += "berrybush=\"" + CaveWorld.berrybush + "\",\r\n";
            CaveWordText += "boons=\"" + CaveWorld.boons + "\",\r\n";
            CaveWordText += "branching=\"" + CaveWorld.branching + "\",\r\n";
            CaveWordText += "bunnymen=\"" + CaveWorld.bunnymen + "\",\r\n";
            CaveWordText += "cave_ponds=\"" + CaveWorld.cave_ponds + "\",\r\n";
            CaveWordText += "cave_spiders=\"" + CaveWorld.cave_spiders + "\",\r\n";
            CaveWordText += "cavelight=\"" + CaveWorld.cavelight + "\",\r\n";
            CaveWordText += "chess=\"" + CaveWorld.chess + "\",\r\n";
            CaveWordText += "disease_delay=\"" + CaveWorld.disease_delay + "\",\r\n";
            CaveWordText += "earthquakes=\"" + CaveWorld.earthquakes + "\",\r\n";
            CaveWordText += "fern=\"" + CaveWorld.fern + "\",\r\n";
            CaveWordText += "fissure=\"" + CaveWorld.fissure + "\",\r\n";
            CaveWordText += "flint=\"" + CaveWorld.flint + "\",\r\n";
            CaveWordText += "flower_cave=\"" + CaveWorld.flower_cave + "\",\r\n";
            CaveWordText += "grass=\"" + CaveWorld.grass + "\",\r\n";
            CaveWordText += "layout_mode=\"" + CaveWorld.layout_mode + "\",\r\n";
            CaveWordText += "lichen=\"" + CaveWorld.lichen + "\",\r\n";
            CaveWordText += "liefs=\"" + CaveWorld.liefs + "\",\r\n";
            CaveWordText += "loop=\"" + CaveWorld.loop + "\",\r\n";
            CaveWordText += "marshbush=\"" + CaveWorld.marshbush + "\",\r\n";
            CaveWordText += "monkey=\"" + CaveWorld.monkey + "\",\r\n";
            CaveWordText += "mushroom=\"" + CaveWorld.mushroom + "\",\r\n";
            CaveWordText += "mushtree=\"" + CaveWorld.mushtree + "\",\r\n";
            CaveWordText += "petrification=\"" + CaveWorld.petrification + "\",\r\n";
            CaveWordText += "prefabswaps_start=\"" + CaveWorld.prefabswaps_start + "\",\r\n";
            CaveWordText += "reeds=\"" + CaveWorld.reeds + "\",\r\n";
            CaveWordText += "regrowth=\"" + CaveWorld.regrowth + "\",\r\n";
            CaveWordText += "roads=\"" + CaveWorld.roads + "\",\r\n";
            CaveWordText += "rock=\"" + CaveWorld.rock + "\",\r\n";
            CaveWordText += "rocky=\"" + CaveWorld.rocky + "\",\r\n";
            CaveWordText += "sapling=\"" + CaveWorld.sapling + "\",\r\n";
            CaveWordText += "season_start=\"" + CaveWorld.season_start + "\",\r\n";
            CaveWordText += "slurper=\"" + CaveWorld.slurper + "\",\r\n";
            CaveWordText += "slurtles=\"" + CaveWorld.slurtles + "\",\r\n";
            CaveWordText += "start_location=\"" + CaveWorld.start_location + "\",\r\n";
            CaveWordText += "task_set=\"" + CaveWorld.task_set + "\",\r\n";
            CaveWordText += "tentacles=\"" + CaveWorld.tentacles + "\",\r\n";
            CaveWordText += "touchstone=\"" + CaveWorld.touchstone + "\",\r\n";
            CaveWordText += "trees=\"" + CaveWorld.trees + "\",\r\n";
            CaveWordText += "weather=\"" + CaveWorld.weather + "\",\r\n";
            CaveWordText += "world_size=\"" + CaveWorld.world_size + "\",\r\n";
            CaveWordText += "wormattacks=\"" + CaveWorld.wormattacks + "\",\r\n";
            CaveWordText += "wormhole_prefab=\"" + CaveWorld.wormhole_prefab + "\",\r\n";
            CaveWordText += "wormlights=\"" + CaveWorld.wormlights + "\",\r\n";
            // The last entry keeps its trailing comma, and the block closes with "},". On reading,
            // both produce only empty pieces that match no key.
            CaveWordText += "worms=\"" + CaveWorld.worms + "\",\r\n";
            CaveWordText += "},\r\n";
            CaveWordText += "required_prefabs={ \"multiplayer_portal\" },\r\n";
            CaveWordText += "substitutes={  },\r\n";
            // The version number is fixed text, and it is the last field before the closing brace
            // of the returned table.
            CaveWordText += "version=3 \r\n";
            CaveWordText += "}" + "\r\n";
            return CaveWordText;
        }
    }
}
