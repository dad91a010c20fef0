/*
 * Round-trips world settings and checks the item list. Each world test fills every property of
 * MasterWorld or CaveWorld with "default" and changes a few. It writes the generated text as the
 * shard's leveldataoverride.lua, reads it back with the matching Info method, and compares every
 * property.
 */
using System.IO;
using Model;
using Xunit;

namespace Bll.Tests
{
    public class WorldBllTests
    {
        [Fact]
        public void GetMasterWorldFileThenGetMasterWorldInfo()
        {
            using (TestFolder folder = new TestFolder())
            {
                MasterWorldBll masterWorldBll = new MasterWorldBll();
                // Before the file exists, the Info method still returns an object, whose
                // properties are null.
                Assert.Null(masterWorldBll.GetMasterWorldInfo(folder.Cluster).bees);
                MasterWorld written = new MasterWorld();
                // SetValue with a string only works while every public property of MasterWorld is
                // a string.
                foreach (var property in typeof(MasterWorld).GetProperties())
                    property.SetValue(written, "default");
                written.bees = "often";
                written.world_size = "huge";
                written.wormhole_prefab = "tentacle_pillar";
                folder.Write(folder.Cluster + @"\Master\leveldataoverride.lua", masterWorldBll.GetMasterWorldFile(written));
                MasterWorld read = masterWorldBll.GetMasterWorldInfo(folder.Cluster);
                foreach (var property in typeof(MasterWorld).GetProperties())
                    Assert.Equal(property.GetValue(written), property.GetValue(read));
            }
        }

        [Fact]
        public void GetCavesWordFileThenGetCavesWorldInfo()
        {
            using (TestFolder folder = new TestFolder())
            {
                CaveWorldBll caveWorldBll = new CaveWorldBll();
                // As with the Master world, reading before the Caves file exists gives an object
                // with null properties.
                Assert.Null(caveWorldBll.GetCavesWorldInfo(folder.Cluster).bats);
                CaveWorld written = new CaveWorld();
                foreach (var property in typeof(CaveWorld).GetProperties())
                    property.SetValue(written, "default");
                written.bats = "often";
                written.world_size = "large";
                written.worms = "never";
                folder.Write(folder.Cluster + @"\Caves\leveldataoverride.lua", caveWorldBll.GetCavesWordFile(written));
                CaveWorld read = caveWorldBll.GetCavesWorldInfo(folder.Cluster);
                foreach (var property in typeof(CaveWorld).GetProperties())
                    Assert.Equal(property.GetValue(written), property.GetValue(read));
            }
        }

        [Fact]
        public void GetItemList()
        {
            var items = new ItemBll().GetItemList();
            // The list is expected to hold 230 entries in a fixed order, with cutgrass first and
            // cactus_flower last. Value is the prefab id, and Name is the display text it is found
            // by.
            Assert.Equal(230, items.Count);
            Assert.Equal("cutgrass", items[0].Value);
            Assert.Equal("cactus_flower", items[items.Count - 1].Value);
            Assert.Equal("bird_egg", items.Find(i => i.Name == "鸡蛋").Value);
        }
    }
}
