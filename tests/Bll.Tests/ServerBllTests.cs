/*
 * Tests ServerBll in four areas. It checks the writing of shard ini files for Master and Caves and
 * the parsing of the chat log and the server log into name and content pairs. It also checks the
 * mapping of chat kinds to display titles and the detection of a successful mod load in a
 * cluster's Master server_log.
 */
using System.Collections.Generic;
using System.IO;
using Model;
using Xunit;

namespace Bll.Tests
{
    public class ServerBllTests
    {
        [Fact]
        public void WriteMasterAndCavesServerFiles()
        {
            using (TestFolder folder = new TestFolder())
            {
                ServerBll serverBll = new ServerBll();
                serverBll.WriteMasterServerFile(folder.Path + @"\server.ini",
                    new Server { server_port = 10999, is_master = true, name = "Master", id = 1, master_server_port = 27016, authentication_port = 8766 });
                serverBll.WriteCavesServerFile(folder.Path + @"\caves.ini",
                    new Server { server_port = 10998, is_master = false, name = "Caves", id = 2, master_server_port = 27017, authentication_port = 8767 });
                // Sections come in the order NETWORK, SHARD, STEAM, as CRLF-ended key=value lines,
                // and is_master prints as lowercase true or false.
                Assert.Equal("[NETWORK]\r\nserver_port=10999\r\n[SHARD]\r\nis_master=true\r\nname=Master\r\nid=1\r\n[STEAM]\r\nmaster_server_port=27016\r\nauthentication_port=8766\r\n",
                    File.ReadAllText(folder.Path + "/server.ini"));
                Assert.Equal("[NETWORK]\r\nserver_port=10998\r\n[SHARD]\r\nis_master=false\r\nname=Caves\r\nid=2\r\n[STEAM]\r\nmaster_server_port=27017\r\nauthentication_port=8767\r\n",
                    File.ReadAllText(folder.Path + "/caves.ini"));
            }
        }

        [Fact]
        public void GetServerChatLogInfo()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Write(folder.Path + "/server_chat_log.txt",
                    "[00:00:30]: [Join Announcement] Alice",
                    "",
                    "Chat log started",
                    "[00:01:10]: [Say] (KU_alice001) Alice: hello",
                    "[00:01:20]: [Whisper] (KU_bob00002) Bob: (quiet) psst",
                    "[00:02:00]: [Announcement] Restart at [12:00] (maintenance)");
                // Blank lines and lines without the [time]: [kind] start are skipped. Name is the
                // first bracketed kind, and Content is the rest of the line, keeping any later
                // brackets and parentheses. Say and Whisper lines drop their (KU id) prefix, so
                // the Say line gives Alice: hello.
                List<ServerChatInfo> chat = new ServerBll().GetServerChatLogInfo(path);
                Assert.Equal(new[] { "Join Announcement", "Say", "Whisper", "Announcement" }, chat.ConvertAll(c => c.Name));
                Assert.Equal(new[] { "Alice", "Alice: hello", "Bob: (quiet) psst", "Restart at [12:00] (maintenance)" }, chat.ConvertAll(c => c.Content));
                // A missing file gives an empty list rather than an exception.
                Assert.Empty(new ServerBll().GetServerChatLogInfo(folder.Path + "/missing.txt"));
            }
        }

        [Fact]
        public void GetChineseChatTitle()
        {
            ServerBll serverBll = new ServerBll();
            Assert.Equal("公聊", serverBll.GetChineseChatTitle("Say"));
            Assert.Equal("私聊", serverBll.GetChineseChatTitle("Whisper"));
            Assert.Equal("公告", serverBll.GetChineseChatTitle("Announcement"));
            // A kind other than Say, Whisper or Announcement gets the fallback title.
            Assert.Equal("未知", serverBll.GetChineseChatTitle("Join Announcement"));
        }

        [Fact]
        public void GetServerLogInfoKeepsAuthenticationAndSpawnLines()
        {
            using (TestFolder folder = new TestFolder())
            {
                string path = folder.Write(folder.Path + "/server_log.txt",
                    "[00:00:01]: Starting up",
                    "[00:00:20]: Client authenticated: (KU_alice001) Alice",
                    "[00:00:25]: Spawn request: wendy from Alice",
                    "[00:00:26]: Received request to spawn wendy");
                List<ServerInfo> log = new ServerBll().GetServerLogInfo(path);
                // Only Client authenticated and Spawn request lines are kept, with the text after
                // ': ' as Content. The line 'Received request to spawn' is dropped even though it
                // mentions spawning.
                Assert.Equal(new[] { "Client authenticated", "Spawn request" }, log.ConvertAll(l => l.Name));
                Assert.Equal(new[] { "(KU_alice001) Alice", "wendy from Alice" }, log.ConvertAll(l => l.Content));
            }
        }

        [Fact]
        public void ModUpdateSuccess()
        {
            using (TestFolder folder = new TestFolder())
            {
                ServerBll serverBll = new ServerBll();
                // With no Master\server_log.txt the result is false, and a log without LOADING LUA
                // SUCCESS is also false. A log holding that line is true even when later lines
                // follow it.
                Assert.False(serverBll.ModUpdateSuccess(folder.Path));
                folder.Write(folder.Path + "/Master/server_log.txt", "[00:00:01]: Starting up", "[00:00:02]: Mod failed");
                Assert.False(serverBll.ModUpdateSuccess(folder.Path));
                folder.Write(folder.Path + "/Master/server_log.txt", "[00:00:01]: Starting up", "[00:00:09]: LOADING LUA SUCCESS", "[00:00:10]: done");
                Assert.True(serverBll.ModUpdateSuccess(folder.Path));
            }
        }
    }
}
