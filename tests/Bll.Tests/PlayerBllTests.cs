/*
 * Tests PlayerBll's editing of the admin, block and white lists and its building of the player
 * list, all against files inside a TestFolder. The per-world methods take world 1 and write
 * CRLF-ended lines to Cluster_1's adminlist.txt, blocklist.txt and whitelist.txt. The LongTime
 * adds write there and also to GameCenter\PlayerManage in the documents folder. The LongTime
 * deletes take only an index and change only the PlayerManage file. GetPlayerList combines the
 * Master shard's session folders with its server_log and server_chat_log.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model;
using Xunit;

namespace Bll.Tests
{
    public class PlayerBllTests
    {
        [Fact]
        public void AddToTheWorldListsOnceEach()
        {
            using (TestFolder folder = new TestFolder())
            {
                PlayerBll playerBll = new PlayerBll();
                Assert.True(playerBll.AddAdminList(1, "KU_alice001"));
                Assert.True(playerBll.AddAdminList(1, "KU_bob00002"));
                // Adding a KU id that is already present returns false and leaves the file
                // unchanged.
                Assert.False(playerBll.AddAdminList(1, "KU_alice001"));
                Assert.True(playerBll.AddBlockList(1, "KU_bob00002"));
                Assert.True(playerBll.AddWhiteList(1, "KU_carol003"));
                // Ids are kept in the order they were added, one per line.
                Assert.Equal("KU_alice001\r\nKU_bob00002\r\n", File.ReadAllText(folder.Cluster + @"\adminlist.txt"));
                Assert.Equal("KU_bob00002\r\n", File.ReadAllText(folder.Cluster + @"\blocklist.txt"));
                Assert.Equal("KU_carol003\r\n", File.ReadAllText(folder.Cluster + @"\whitelist.txt"));
            }
        }

        [Fact]
        public void LongTimeAddsGoToTheWorldAndThePlayerManageLists()
        {
            using (TestFolder folder = new TestFolder())
            {
                PlayerBll playerBll = new PlayerBll();
                Assert.True(playerBll.AddAdminListLongTime(1, "KU_alice001"));
                Assert.True(playerBll.AddBlockListLongTime(1, "KU_bob00002"));
                Assert.True(playerBll.AddWhiteListLongTime(1, "KU_carol003"));
                // A duplicate is refused for the LongTime lists too.
                Assert.False(playerBll.AddWhiteListLongTime(1, "KU_carol003"));
                // Each world list must match its PlayerManage copy exactly.
                foreach (string list in new[] { "adminlist", "blocklist", "whitelist" })
                    Assert.Equal(File.ReadAllText(folder.Cluster + @"\" + list + ".txt"), File.ReadAllText(folder.Path + @"\GameCenter\PlayerManage\" + list + ".txt"));
                Assert.Equal("KU_carol003\r\n", File.ReadAllText(folder.Path + @"\GameCenter\PlayerManage\whitelist.txt"));
            }
        }

        [Fact]
        public void DeletesRemoveTheLineAtTheIndex()
        {
            using (TestFolder folder = new TestFolder())
            {
                PlayerBll playerBll = new PlayerBll();
                // After this loop, every world list and every PlayerManage list holds KU_a, KU_b,
                // KU_c in that order.
                foreach (string id in new[] { "KU_a", "KU_b", "KU_c" })
                {
                    playerBll.AddAdminListLongTime(1, id);
                    playerBll.AddBlockListLongTime(1, id);
                    playerBll.AddWhiteListLongTime(1, id);
                }
                // Indexes are zero-based. Index 1 of KU_a, KU_b, KU_c removes KU_b from the world
                // admin list.
                Assert.True(playerBll.DeleteAdminList(1, 1));
                Assert.True(playerBll.DeleteBlockList(1, 0));
                Assert.True(playerBll.DeleteWhiteList(1, 2));
                // These deletes take no world number and change only the PlayerManage files. Index
                // 0 removes KU_a from the PlayerManage admin list, while the world admin list
                // keeps KU_a and KU_c.
                Assert.True(playerBll.DeleteAdminListLongTime(0));
                Assert.True(playerBll.DeleteBlockListLongTime(2));
                Assert.True(playerBll.DeleteWhiteListLongTime(1));
                Assert.Equal("KU_a\r\nKU_c\r\n", File.ReadAllText(folder.Cluster + @"\adminlist.txt"));
                Assert.Equal("KU_b\r\nKU_c\r\n", File.ReadAllText(folder.Cluster + @"\blocklist.txt"));
                Assert.Equal("KU_a\r\nKU_b\r\n", File.ReadAllText(folder.Cluster + @"\whitelist.txt"));
                Assert.Equal("KU_b\r\nKU_c\r\n", File.ReadAllText(folder.Path + @"\GameCenter\PlayerManage\adminlist.txt"));
                Assert.Equal("KU_a\r\nKU_b\r\n", File.ReadAllText(folder.Path + @"\GameCenter\PlayerManage\blocklist.txt"));
                Assert.Equal("KU_a\r\nKU_c\r\n", File.ReadAllText(folder.Path + @"\GameCenter\PlayerManage\whitelist.txt"));
                // An index past the end throws ArgumentOutOfRangeException rather than returning
                // false.
                Assert.Throws<System.ArgumentOutOfRangeException>(() => playerBll.DeleteAdminList(1, 5));
            }
        }

        [Fact]
        public void GetPlayerList()
        {
            using (TestFolder folder = new TestFolder())
            {
                // Each player here appears both as a session folder and in the logs.
                Directory.CreateDirectory(folder.Cluster + @"\Master\save\session\0123456789ABCDEF\KU_alice001_");
                Directory.CreateDirectory(folder.Cluster + @"\Master\save\session\0123456789ABCDEF\KU_bob00002_");
                folder.Write(folder.Cluster + @"\Master\server_log.txt",
                    "[00:00:20]: Client authenticated: (KU_alice001) Alice",
                    "[00:00:25]: Spawn request: wendy from Alice",
                    "[00:00:40]: Client authenticated: (KU_bob00002) Bob",
                    "[00:00:45]: Spawn request: wilson from Bob");
                folder.Write(folder.Cluster + @"\Master\server_chat_log.txt",
                    "[00:00:30]: [Join Announcement] Alice",
                    "[00:00:50]: [Join Announcement] Bob",
                    "[00:01:10]: [Say] (KU_alice001) Alice: hello",
                    "[00:02:00]: [Leave Announcement] Bob");
                // The order of the returned list is not relied on, so it is sorted by KleiId.
                List<Player> players = new PlayerBll().GetPlayerList(folder.Cluster);
                players.Sort((a, b) => string.CompareOrdinal(a.KleiId, b.KleiId));
                Assert.Equal(new[] { "KU_alice001", "KU_bob00002" }, players.ConvertAll(p => p.KleiId));
                Assert.Equal(new[] { "Alice", "Bob" }, players.ConvertAll(p => p.UserName));
                // Each role comes from a 'Spawn request: role from name' line, matched by user
                // name.
                Assert.Equal(new[] { "wendy", "wilson" }, players.ConvertAll(p => p.Role));
                // Bob has a Leave Announcement after his join and is expected offline, while Alice
                // has none and is online.
                Assert.Equal(new[] { true, false }, players.ConvertAll(p => p.IsOnLine));
                // A world folder that does not exist gives an empty list.
                Assert.Empty(new PlayerBll().GetPlayerList(folder.Path + @"\NoWorld"));
            }
        }

        [Fact]
        public void GetPlayerListTakesAPlayerFirstSeenInTheLog()
        {
            using (TestFolder folder = new TestFolder())
            {
                // The session folder holds no player folder, so Carol comes only from server_log.
                // With no chat log, she is expected to be offline.
                Directory.CreateDirectory(folder.Cluster + @"\Master\save\session\0123456789ABCDEF");
                folder.Write(folder.Cluster + @"\Master\server_log.txt",
                    "[00:01:00]: Client authenticated: (KU_carol003) Carol",
                    "[00:01:05]: Spawn request: wx78 from Carol");
                Player player = new PlayerBll().GetPlayerList(folder.Cluster).Single();
                Assert.Equal("KU_carol003 Carol wx78 False", player.KleiId + " " + player.UserName + " " + player.Role + " " + player.IsOnLine);
            }
        }
    }
}
