/*
 * Prints one cluster's room settings, players and mods to the console. ConfigBll.Initialize has to
 * run first, because the cluster folder path is built from the DataBase fields it fills. That path
 * then feeds the cluster, player and cluster-mod readers. Each cluster mod is matched by folder
 * name against the installed mod list to show its name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bll;
using Common;
using Model;

namespace Example
{
    /// <summary>
    /// 示例：显示一个存档的房间信息、玩家和Mod
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            int GameNo = args.Length > 0 ? int.Parse(args[0]) : 1;
            new ConfigBll().Initialize();
            string ClusterPath = DataBase.MyDocuments + DataBase.KleiDocumentPath + "\\" + DataBase.GameDocumentName + "\\" + DataBase.GetGameClusterName(GameNo);

            Cluster cluster = new ClusterBll().GetClusterInfo(ClusterPath + "\\cluster.ini");
            Console.WriteLine("cluster: " + cluster.cluster_name + ", " + cluster.game_mode + ", max players " + cluster.max_players);
            foreach (Player player in new PlayerBll().GetPlayerList(ClusterPath))
            {
                Console.WriteLine("player: " + player.KleiId + " " + player.UserName + " " + player.Role + (player.IsOnLine ? " online" : " offline"));
            }
            List<ModInfo> modList = new ModInfoBll().GetModList();
            foreach (ClusterModInfo clusterMod in new ClusterModInfoBll().GetClusterModInfo(ClusterPath))
            {
                // When no installed mod shares the folder name, FirstOrDefault yields null, so
                // only the folder name is printed.
                Console.WriteLine("mod: " + clusterMod.FolderName + " " + modList.Where(m => m.FolderName == clusterMod.FolderName).Select(m => m.Name).FirstOrDefault());
            }
        }
    }
}
