/*
 * Holds the underground world settings as plain strings, one property per setting, in alphabetical
 * order. Each property has a public getter and setter and no initial value, so a setting that is
 * never assigned stays null, and nothing here parses, checks or limits a value. Many names, such
 * as season_start, task_set and world_size, also appear in MasterWorld. The two classes share no
 * base type, so code that handles both worlds must copy or write each property by name.
 */
namespace Model
{
    /// <summary>
    /// 地下世界配置（Caves\leveldataoverride.lua）实体
    /// </summary>
    public class CaveWorld
    {
        public string banana { get; set; }
        public string bats { get; set; }
        public string berrybush { get; set; }
        public string boons { get; set; }
        public string branching { get; set; }
        public string bunnymen { get; set; }
        public string cave_ponds { get; set; }
        public string cave_spiders { get; set; }
        public string cavelight { get; set; }
        public string chess { get; set; }
        public string disease_delay { get; set; }
        public string earthquakes { get; set; }
        public string fern { get; set; }
        public string fissure { get; set; }
        public string flint { get; set; }
        public string flower_cave { get; set; }
        public string grass { get; set; }
        public string layout_mode { get; set; }
        public string lichen { get; set; }
        public string liefs { get; set; }
        public string loop { get; set; }
        public string marshbush { get; set; }
        public string monkey { get; set; }
        public string mushroom { get; set; }
        public string mushtree { get; set; }
        public string petrification { get; set; }
        public string prefabswaps_start { get; set; }
        public string reeds { get; set; }
        public string regrowth { get; set; }
        public string roads { get; set; }
        public string rock { get; set; }
        public string rocky { get; set; }
        public string sapling { get; set; }
        public string season_start { get; set; }
        public string slurper { get; set; }
        public string slurtles { get; set; }
        public string start_location { get; set; }
        public string task_set { get; set; }
        public string tentacles { get; set; }
        public string touchstone { get; set; }
        public string trees { get; set; }
        public string weather { get; set; }
        public string world_size { get; set; }
        public string wormattacks { get; set; }
        public string wormhole_prefab { get; set; }
        public string wormlights { get; set; }
        public string worms { get; set; }
    }
}
