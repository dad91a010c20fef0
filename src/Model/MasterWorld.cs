/*
 * Holds the surface world settings as plain strings, one property per setting, in alphabetical
 * order. Each property has a public getter and setter, no initial value and no checks, so any
 * setting that is never assigned stays null and any text is accepted. Season names such as autumn
 * and winter are separate properties alongside season_start. The class parallels CaveWorld: names
 * both classes share, such as season_start, task_set and world_size, are separate properties in
 * each, with no common base type. Copying between the two, or writing both worlds, therefore means
 * handling every property by name, and a setting added to one class is not picked up by the other.
 */
namespace Model
{
    /// <summary>
    /// 地上世界配置（Master\leveldataoverride.lua）实体
    /// </summary>
    public class MasterWorld
    {
        public string alternatehunt { get; set; }
        public string angrybees { get; set; }
        public string autumn { get; set; }
        public string bearger { get; set; }
        public string beefalo { get; set; }
        public string beefaloheat { get; set; }
        public string bees { get; set; }
        public string berrybush { get; set; }
        public string birds { get; set; }
        public string boons { get; set; }
        public string branching { get; set; }
        public string butterfly { get; set; }
        public string buzzard { get; set; }
        public string cactus { get; set; }
        public string carrot { get; set; }
        public string catcoon { get; set; }
        public string chess { get; set; }
        public string day { get; set; }
        public string deciduousmonster { get; set; }
        public string deerclops { get; set; }
        public string disease_delay { get; set; }
        public string dragonfly { get; set; }
        public string flint { get; set; }
        public string flowers { get; set; }
        public string frograin { get; set; }
        public string goosemoose { get; set; }
        public string grass { get; set; }
        public string houndmound { get; set; }
        public string hounds { get; set; }
        public string hunt { get; set; }
        public string krampus { get; set; }
        public string layout_mode { get; set; }
        public string liefs { get; set; }
        public string lightning { get; set; }
        public string lightninggoat { get; set; }
        public string loop { get; set; }
        public string lureplants { get; set; }
        public string marshbush { get; set; }
        public string merm { get; set; }
        public string meteorshowers { get; set; }
        public string meteorspawner { get; set; }
        public string moles { get; set; }
        public string mushroom { get; set; }
        public string penguins { get; set; }
        public string perd { get; set; }
        public string petrification { get; set; }
        public string pigs { get; set; }
        public string ponds { get; set; }
        public string prefabswaps_start { get; set; }
        public string rabbits { get; set; }
        public string reeds { get; set; }
        public string regrowth { get; set; }
        public string roads { get; set; }
        public string rock { get; set; }
        public string rock_ice { get; set; }
        public string sapling { get; set; }
        public string season_start { get; set; }
        public string specialevent { get; set; }
        public string spiders { get; set; }
        public string spring { get; set; }
        public string start_location { get; set; }
        public string summer { get; set; }
        public string tallbirds { get; set; }
        public string task_set { get; set; }
        public string tentacles { get; set; }
        public string touchstone { get; set; }
        public string trees { get; set; }
        public string tumbleweed { get; set; }
        public string walrus { get; set; }
        public string weather { get; set; }
        public string wildfires { get; set; }
        public string winter { get; set; }
        public string world_size { get; set; }
        public string wormhole_prefab { get; set; }
    }
}
