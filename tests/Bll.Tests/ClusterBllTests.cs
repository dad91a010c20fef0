/*
 * Checks that ClusterBll reads and writes cluster.ini correctly inside a temporary TestFolder. The
 * assembly attribute runs the tests one at a time; the ConfigBll and ClusterModInfoBll tests set
 * static DataBase fields, which parallel runs would share.
 */
using System;
using System.IO;
using Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bll.Tests
{
    public class ClusterBllTests
    {
        [Fact]
        public void GetClusterInfoWritesTheDefaultsWhenTheFileIsMissing()
        {
            using (TestFolder folder = new TestFolder())
            {
                Cluster cluster = new ClusterBll().GetClusterInfo(folder.Path + @"\cluster.ini");
                Assert.True(File.Exists(folder.Path + "/cluster.ini"));
                // A missing file is created, and the two checked values come back as empty
                // strings, not null.
                Assert.Equal("", cluster.cluster_name);
                Assert.Equal("", cluster.max_players);
            }
        }

        [Fact]
        public void GetClusterInfoWritesNothingWhenTheFolderIsMissing()
        {
            using (TestFolder folder = new TestFolder())
            {
                // When the folder is missing, the values still read as empty, and neither the file
                // nor the folder gets created.
                Cluster cluster = new ClusterBll().GetClusterInfo(folder.Path + @"\NoWorld\cluster.ini");
                Assert.Equal("", cluster.cluster_name);
                Assert.Equal("", cluster.max_players);
                Assert.False(Directory.Exists(folder.Path + "/NoWorld"));
            }
        }

        [Fact]
        public void WriteClusterFileThenGetClusterInfo()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Path + @"\cluster.ini";
                Cluster written = new Cluster
                {
                    game_mode = "survival", max_players = "6", pvp = "false", pause_when_empty = "true", vote_enabled = "true",
                    lan_only_cluster = "false", cluster_intention = "cooperative", cluster_description = "一起来玩", cluster_name = "饥荒服务器",
                    offline_cluster = "false", cluster_password = "123", tick_rate = "15", whitelist_slots = "8", console_enabled = "true",
                    shard_enabled = "true", bind_ip = "127.0.0.1", master_ip = "127.0.0.1", master_port = "10889", cluster_key = "key"
                };
                ClusterBll clusterBll = new ClusterBll();
                clusterBll.WriteClusterFile(path, written);
                Cluster read = clusterBll.GetClusterInfo(path);
                // Each Cluster property is compared by reflection, so a property added later is
                // checked too. whitelist_slots is left out because the 8 written with max_players
                // 6 comes back as 6.
                foreach (var property in typeof(Cluster).GetProperties())
                {
                    if (property.Name != "whitelist_slots")
                        Assert.Equal(property.GetValue(written), property.GetValue(read));
                }
                Assert.Equal("6", read.whitelist_slots);
            }
        }

        [Fact]
        public void WhitelistSlotsBelowMaxPlayersStayAndNonNumbersThrow()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Path + @"\cluster.ini";
                ClusterBll clusterBll = new ClusterBll();
                clusterBll.WriteClusterFile(path, new Cluster { max_players = "6", whitelist_slots = "3" });
                Assert.Equal("3", clusterBll.GetClusterInfo(path).whitelist_slots);
                // A whitelist_slots of 3 stays because it is below max_players 6. A max_players of
                // "many" must make WriteClusterFile throw FormatException.
                Assert.Throws<FormatException>(() => clusterBll.WriteClusterFile(path, new Cluster { max_players = "many", whitelist_slots = "3" }));
            }
        }
    }
}
