/*
 * One cluster mod: its folder name, its option lines in name=value form, and Mod_name, which the
 * file writer adds as a trailing comment.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 集群Mod实体
    /// </summary>
    public class ClusterModInfo
    {
        public string FolderName { get; set; }
        public List<string> Configuration_option { get; set; }
        public string Mod_name { get; set; }
    }
}
