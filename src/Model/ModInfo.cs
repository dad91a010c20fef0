/*
 * Holds one installed mod's details. FolderName links it to ClusterModInfo entries, as Program
 * does when it looks up a mod's Name. The compatibility and client flags are kept as strings, not
 * bools, and ConfigurationList holds the mod's settings.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// Mod信息实体（modinfo.lua）
    /// </summary>
    public class ModInfo
    {
        public string FolderName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Author { get; set; }
        public string Version { get; set; }
        public string Forumthread { get; set; }
        public string Icon { get; set; }
        public string IconAtlas { get; set; }
        public string DontStarveCompatible { get; set; }
        public string ReignOfGiantsCompatible { get; set; }
        public string DstCompatible { get; set; }
        public string AllClientsRequireMod { get; set; }
        public string ClientOnlyMod { get; set; }
        public List<Configuration> ConfigurationList { get; set; }
    }
}
