/*
 * Checks how ClusterModInfoBll reads a cluster's Master\modoverrides.lua into ClusterModInfo
 * entries and builds that file's text from them. Results are sorted by FolderName before the
 * asserts, so no test depends on the order the reader returns. The leading --@ line drives
 * DataBase.UseModSet, and with false the writer emits empty option tables.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Model;
using Xunit;

namespace Bll.Tests
{
    public class ClusterModInfoBllTests
    {
        /// <summary>
        /// Sorting is by text, not number, so "workshop-1216718131" comes before
        /// "workshop-378160973" because '1' sorts before '3'.
        /// </summary>
        static List<ClusterModInfo> Sorted(List<ClusterModInfo> mods)
        {
            return mods.OrderBy(m => m.FolderName).ToList();
        }

        [Fact]
        public void GetClusterModInfo()
        {
            using (TestFolder folder = new TestFolder())
            {
                folder.Write(folder.Cluster + @"\Master\modoverrides.lua",
                    "--@true",
                    "return {",
                    "[\"workshop-1216718131\"]={ configuration_options={ [\"Auto Collect\"]=true, range=10, mode=\"easy\", }, enabled=true },",
                    "[\"workshop-378160973\"]={ configuration_options={ }, enabled=true },",
                    "[\"workshop-462434129\"]={ enabled=true },",
                    "[\"workshop-576423159\"]={ configuration_options={ range=10, mode=\"easy\" }, enabled=true },",
                    "}");
                // UseModSet is reset first, so the assert below proves the reader set it from the
                // --@true line.
                DataBase.UseModSet = false;
                List<ClusterModInfo> mods = Sorted(new ClusterModInfoBll().GetClusterModInfo(folder.Cluster));
                Assert.True(DataBase.UseModSet);
                Assert.Equal(new[] { "workshop-1216718131", "workshop-378160973", "workshop-462434129", "workshop-576423159" }, mods.Select(m => m.FolderName));
                // Options come back as name=value text: the bracketed, quoted key loses its
                // brackets and quotes, "easy" loses its quotes, and true and 10 stay as written.
                Assert.Equal(new[] { "Auto Collect=true", "range=10", "mode=easy" }, mods[0].Configuration_option);
                // An empty configuration_options table and a missing one both give an empty list,
                // not null.
                Assert.Empty(mods[1].Configuration_option);
                Assert.Empty(mods[2].Configuration_option);
                Assert.Equal(new[] { "range=10", "mode=easy" }, mods[3].Configuration_option);
                // A folder without the mod file yields an empty list.
                Assert.Empty(new ClusterModInfoBll().GetClusterModInfo(folder.Path));
            }
        }

        [Fact]
        public void GetClusterModInfoFileThenGetClusterModInfo()
        {
            using (TestFolder folder = new TestFolder())
            {
                ClusterModInfoBll clusterModInfoBll = new ClusterModInfoBll();
                List<ClusterModInfo> mods = new List<ClusterModInfo>
                {
                    new ClusterModInfo { FolderName = "workshop-1216718131", Mod_name = "Auto Collect", Configuration_option = new List<string> { "Auto Collect=true", "range=10", "mode=easy" } },
                    new ClusterModInfo { FolderName = "workshop-378160973", Mod_name = "Global Positions", Configuration_option = new List<string>() }
                };
                // Passing true writes the --@true marker and each mod's options. The expected line
                // shows the writer's spacing, comma-joined options with a trailing comma, and
                // Mod_name as a trailing comment.
                string text = clusterModInfoBll.GetClusterModInfoFile(mods, true);
                Assert.StartsWith("--@true\r\nreturn {\r\n", text);
                Assert.Contains("[\"workshop-1216718131\"] = { configuration_options = { [\"Auto Collect\"]=true,range=10,mode=\"easy\", }, enabled = true },   --Auto Collect\r\n", text);
                List<ClusterModInfo> quoted = new List<ClusterModInfo> { new ClusterModInfo { FolderName = "workshop-1", Configuration_option = new List<string> { "mode=\"easy\"", "level=\"10\"" } } };
                // Already-quoted values keep their quotes, except a quoted number, which is
                // written bare: level="10" becomes level=10.
                Assert.Contains("configuration_options = { mode=\"easy\",level=10, }", clusterModInfoBll.GetClusterModInfoFile(quoted, true));
                folder.Write(folder.Cluster + @"\Master\modoverrides.lua", text);
                // Reading the built text back returns the same folder names and options, so
                // writing and reading round-trip.
                List<ClusterModInfo> read = Sorted(clusterModInfoBll.GetClusterModInfo(folder.Cluster));
                Assert.Equal(mods.Select(m => m.FolderName), read.Select(m => m.FolderName));
                Assert.Equal(mods[0].Configuration_option, read[0].Configuration_option);
                Assert.Empty(read[1].Configuration_option);

                // Passing false writes empty option tables, and reading that file sets UseModSet
                // back to false.
                text = clusterModInfoBll.GetClusterModInfoFile(mods, false);
                Assert.Contains("[\"workshop-1216718131\"] = { configuration_options = {  }, enabled = true },   --Auto Collect\r\n", text);
                folder.Write(folder.Cluster + @"\Master\modoverrides.lua", text);
                Assert.All(clusterModInfoBll.GetClusterModInfo(folder.Cluster), m => Assert.Empty(m.Configuration_option));
                Assert.False(DataBase.UseModSet);
            }
        }

        [Fact]
        public void GetClusterModInfoReadsLongFilesInParallel()
        {
            using (TestFolder folder = new TestFolder())
            {
                List<string> lines = new List<string> { "--@true", "return {" };
                // Twenty-three mods, each with its own level, check that a long file loses no mod
                // and keeps each option with its own mod.
                for (int i = 0; i < 23; i++)
                    lines.Add("[\"workshop-" + (1000 + i) + "\"]={ configuration_options={ level=" + i + ", }, enabled=true },");
                lines.Add("}");
                folder.Write(folder.Cluster + @"\Master\modoverrides.lua", lines.ToArray());
                List<ClusterModInfo> mods = Sorted(new ClusterModInfoBll().GetClusterModInfo(folder.Cluster));
                Assert.Equal(23, mods.Count);
                for (int i = 0; i < 23; i++)
                {
                    // The text sort matches number order here because 1000 to 1022 all have four
                    // digits.
                    Assert.Equal("workshop-" + (1000 + i), mods[i].FolderName);
                    Assert.Equal(new[] { "level=" + i }, mods[i].Configuration_option);
                }
            }
        }
    }
}
