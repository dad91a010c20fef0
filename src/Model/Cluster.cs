/*
 * Holds the cluster.ini settings as strings, including numeric and true/false values, so
 * max_players is "6" rather than 6 and callers must parse it. Nothing here converts or checks a
 * value, and each property is null until it is set.
 */
namespace Model
{
    /// <summary>
    /// 房间配置（cluster.ini）实体
    /// </summary>
    public class Cluster
    {
        public string game_mode { get; set; }
        public string max_players { get; set; }
        public string pvp { get; set; }
        public string pause_when_empty { get; set; }
        public string vote_enabled { get; set; }
        public string lan_only_cluster { get; set; }
        public string cluster_intention { get; set; }
        public string cluster_description { get; set; }
        public string cluster_name { get; set; }
        public string offline_cluster { get; set; }
        public string cluster_password { get; set; }
        public string tick_rate { get; set; }
        public string whitelist_slots { get; set; }
        public string console_enabled { get; set; }
        public string shard_enabled { get; set; }
        public string bind_ip { get; set; }
        public string master_ip { get; set; }
        public string master_port { get; set; }
        public string cluster_key { get; set; }
    }
}
