/*
 * Maps the cluster settings INI file to and from a Cluster entity through INIFile. Settings are
 * spread over the GAMEPLAY, NETWORK, MISC and SHARD sections. GetClusterInfo first writes a
 * default Cluster through WriteClusterFile when the file is missing. It then reads every key back
 * from the file, so the result always reflects what is on disk. WriteClusterFile writes the same
 * keys and keeps the whitelist_slots value from going above max_players.
 */
using System;
using Common;
using Model;

namespace Bll
{
    public class ClusterBll
    {
        /// <summary>
        /// 获取房间配置文件中的信息
        /// </summary>
        /// <param name="clusterPath"> 房间配置路径 </param>
        /// <returns> 房间信息实体 </returns>
        public Cluster GetClusterInfo(string clusterPath)
        {
            //文件不存在时先写入默认配置
            Cluster Cluster = new Cluster();
            // A new Cluster supplies the default values, and they are written out before anything
            // is read. Because of this, the reads below always find a file.
            if (DirFile.IsExistFile(clusterPath) == false)
            {
                WriteClusterFile(clusterPath, Cluster);
            }
            //读取信息并赋值
            INIFile ClusterFile = new INIFile(clusterPath);
            // Every value is read back from the file as a string, including numbers and flags.
            // Fields set on the new Cluster before the write are replaced by what INIFile returns.
            Cluster.game_mode = ClusterFile.IniReadValue("GAMEPLAY", "game_mode");
            Cluster.max_players = ClusterFile.IniReadValue("GAMEPLAY", "max_players");
            Cluster.pvp = ClusterFile.IniReadValue("GAMEPLAY", "pvp");
            Cluster.pause_when_empty = ClusterFile.IniReadValue("GAMEPLAY", "pause_when_empty");
            Cluster.vote_enabled = ClusterFile.IniReadValue("GAMEPLAY", "vote_enabled");
            Cluster.lan_only_cluster = ClusterFile.IniReadValue("NETWORK", "lan_only_cluster");
            Cluster.cluster_intention = ClusterFile.IniReadValue("NETWORK", "cluster_intention");
            Cluster.cluster_description = ClusterFile.IniReadValue("NETWORK", "cluster_description");
            Cluster.cluster_name = ClusterFile.IniReadValue("NETWORK", "cluster_name");
            Cluster.offline_cluster = ClusterFile.IniReadValue("NETWORK", "offline_cluster");
            Cluster.cluster_password = ClusterFile.IniReadValue("NETWORK", "cluster_password");
            Cluster.tick_rate = ClusterFile.IniReadValue("NETWORK", "tick_rate");
            Cluster.whitelist_slots = ClusterFile.IniReadValue("NETWORK", "whitelist_slots");
            Cluster.console_enabled = ClusterFile.IniReadValue("MISC", "console_enabled");
            Cluster.shard_enabled = ClusterFile.IniReadValue("SHARD", "shard_enabled");
            Cluster.bind_ip = ClusterFile.IniReadValue("SHARD", "bind_ip");
            Cluster.master_ip = ClusterFile.IniReadValue("SHARD", "master_ip");
            Cluster.master_port = ClusterFile.IniReadValue("SHARD", "master_port");
            Cluster.cluster_key = ClusterFile.IniReadValue("SHARD", "cluster_key");
            return Cluster;
        }

        /// <summary>
        /// 房间配置文件写入
        /// </summary>
        /// <param name="path"> 房间配置路径 </param>
        /// <param name="cluster"> 房间属性 </param>
        public void WriteClusterFile(string path, Cluster cluster)
        {
            // One key is written per call, each into its named section. Writing the same entity
            // twice leaves the same keys in the file.
            INIFile ClusterFile = new INIFile(path);
            ClusterFile.IniWriteValue("GAMEPLAY", "game_mode", cluster.game_mode);
            ClusterFile.IniWriteValue("GAMEPLAY", "max_players", cluster.max_players);
            ClusterFile.IniWriteValue("GAMEPLAY", "pvp", cluster.pvp);
            ClusterFile.IniWriteValue("GAMEPLAY", "pause_when_empty", cluster.pause_when_empty);
            ClusterFile.IniWriteValue("GAMEPLAY", "vote_enabled", cluster.vote_enabled);
            ClusterFile.IniWriteValue("NETWORK", "lan_only_cluster", cluster.lan_only_cluster);
            ClusterFile.IniWriteValue("NETWORK", "cluster_intention", cluster.cluster_intention);
            ClusterFile.IniWriteValue("NETWORK", "cluster_description", cluster.cluster_description);
            ClusterFile.IniWriteValue("NETWORK", "cluster_name", cluster.cluster_name);
            ClusterFile.IniWriteValue("NETWORK", "offline_cluster", cluster.offline_cluster);
            ClusterFile.IniWriteValue("NETWORK", "cluster_password", cluster.cluster_password);
            ClusterFile.IniWriteValue("NETWORK", "tick_rate", cluster.tick_rate);
            // Both values go through Convert.ToInt32, so a null string counts as 0 and non-numeric
            // text throws FormatException. Example: whitelist_slots "8" with max_players "6"
            // writes "6", while "2" with "6" writes "2". An equal pair writes max_players.
            ClusterFile.IniWriteValue("NETWORK", "whitelist_slots", Convert.ToInt32(cluster.whitelist_slots) < Convert.ToInt32(cluster.max_players) ? cluster.whitelist_slots : cluster.max_players);//保证候补名额小于等于服务器人数
            ClusterFile.IniWriteValue("MISC", "console_enabled", cluster.console_enabled);
            ClusterFile.IniWriteValue("SHARD", "shard_enabled", cluster.shard_enabled);
            ClusterFile.IniWriteValue("SHARD", "bind_ip", cluster.bind_ip);
            ClusterFile.IniWriteValue("SHARD", "master_ip", cluster.master_ip);
            ClusterFile.IniWriteValue("SHARD", "master_port", cluster.master_port);
            ClusterFile.IniWriteValue("SHARD", "cluster_key", cluster.cluster_key);
        }
    }
}
