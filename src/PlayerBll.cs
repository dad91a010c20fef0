/*
 * Manages player name lists and builds a player roster for a game cluster. Each name list is a
 * plain text file with one Klei ID per line. A per-cluster copy lives under the user's documents
 * folder, and a long-term copy lives under the program's PlayerManage folder. Add and delete calls
 * read the whole file, change the list in memory and write the file again. GetPlayerList first
 * turns the Master shard's server log into one playerinfo.txt per player under the save session
 * folder. It then reads those files back and marks each player online or offline from the Master
 * chat log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Common;

namespace Bll
{
    public class PlayerBll
    {
        /// <summary>
        /// Base folder for the long-term lists. The per-cluster lists are found by GameNo under the
        /// documents path instead.
        /// </summary>
        string SoftwareDocumentPath = Common.DataBase.SoftwareDocumentPath + "\\" + Common.DataBase.GameCenter;
        /// <summary>
        /// Each AddUserToList or DeleteUserToList call replaces this with the file it has just
        /// read, so it only ever holds the list from the most recent call.
        /// </summary>
        List<string> UserList = new List<string>();
        /// <summary>
        /// Only WritePlayerInfo uses this, to parse the Master server_log.txt.
        /// </summary>
        ServerBll serverBll = new ServerBll();

        /// <summary>
        /// 在管理员名单（可输入几天）中增加一个玩家
        /// </summary>
        public bool AddAdminList(int GameNo, string playerKleiId)
        {
            // Builds the documents path plus the Klei and game folder names. The cluster folder
            // chosen by GameNo and the list file name are then added to it.
            string ClusterPath = Common.DataBase.MyDocuments + Common.DataBase.KleiDocumentPath + "\\" + Common.DataBase.GameDocumentName;
            return AddUserToList(playerKleiId, ClusterPath + "\\" + DataBase.GetGameClusterName(GameNo) + "\\adminlist.txt");
        }

        /// <summary>
        /// 在黑名单中增加一个玩家
        /// </summary>
        public bool AddBlockList(int GameNo, string playerKleiId)
        {
            string ClusterPath = Common.DataBase.MyDocuments + Common.DataBase.KleiDocumentPath + "\\" + Common.DataBase.GameDocumentName;
            return AddUserToList(playerKleiId, ClusterPath + "\\" + DataBase.GetGameClusterName(GameNo) + "\\blocklist.txt");
        }

        /// <summary>
        /// 在白名单中增加一个玩家
        /// </summary>
        public bool AddWhiteList(int GameNo, string playerKleiId)
        {
            string ClusterPath = Common.DataBase.MyDocuments + Common.DataBase.KleiDocumentPath + "\\" + Common.DataBase.GameDocumentName;
            return AddUserToList(playerKleiId, ClusterPath + "\\" + DataBase.GetGameClusterName(GameNo) + "\\whitelist.txt");
        }

        /// <summary>
        /// 在管理员名单长期列表中增加一个玩家
        /// </summary>
        public bool AddAdminListLongTime(int GameNo, string playerKleiId)
        {
            // The result of the cluster add is discarded. The return value only tells whether the
            // long-term list changed, so it is true even when the player was already in the
            // cluster list.
            AddAdminList(GameNo, playerKleiId);
            return AddUserToList(playerKleiId, SoftwareDocumentPath + "\\PlayerManage\\adminlist.txt");
        }

        /// <summary>
        /// 在黑名单长期列表中增加一个玩家
        /// </summary>
        public bool AddBlockListLongTime(int GameNo, string playerKleiId)
        {
            AddBlockList(GameNo, playerKleiId);
            return AddUserToList(playerKleiId, SoftwareDocumentPath + "\\PlayerManage\\blocklist.txt");
        }

        /// <summary>
        /// 在白名单长期列表中增加一个玩家
        /// </summary>
        public bool AddWhiteListLongTime(int GameNo, string playerKleiId)
        {
            AddWhiteList(GameNo, playerKleiId);
            return AddUserToList(playerKleiId, SoftwareDocumentPath + "\\PlayerManage\\whitelist.txt");
        }

        /// <summary>
        /// 在管理员名单（可输入几天）中删除一个玩家
        /// </summary>
        public bool DeleteAdminList(int GameNo, int index)
        {
            string ClusterPath = Common.DataBase.MyDocuments + Common.DataBase.KleiDocumentPath + "\\" + Common.DataBase.GameDocumentName;
            // index is the zero-based line position in the file as it is read now, so it must come
            // from a fresh read of that same file.
            return DeleteUserToList(index, ClusterPath + "\\" + DataBase.GetGameClusterName(GameNo) + "\\adminlist.txt");
        }

        /// <summary>
        /// 在黑名单中删除一个玩家
        /// </summary>
        public bool DeleteBlockList(int GameNo, int index)
        {
            string ClusterPath = Common.DataBase.MyDocuments + Common.DataBase.KleiDocumentPath + "\\" + Common.DataBase.GameDocumentName;
            return DeleteUserToList(index, ClusterPath + "\\" + DataBase.GetGameClusterName(GameNo) + "\\blocklist.txt");
        }

        /// <summary>
        /// 在白名单中删除一个玩家
        /// </summary>
        public bool DeleteWhiteList(int GameNo, int index)
        {
            string ClusterPath = Common.DataBase.MyDocuments + Common.DataBase.KleiDocumentPath + "\\" + Common.DataBase.GameDocumentName;
            return DeleteUserToList(index, ClusterPath + "\\" + DataBase.GetGameClusterName(GameNo) + "\\whitelist.txt");
        }

        /// <summary>
        /// 在管理员名单长期列表中删除一个玩家
        /// </summary>
        public bool DeleteAdminListLongTime(int index)
        {
            // Unlike the long-term add, this removes the player only from the program's list and
            // leaves every cluster list unchanged.
            return DeleteUserToList(index, SoftwareDocumentPath + "\\PlayerManage\\adminlist.txt");
        }

        /// <summary>
        /// 在黑名单长期列表中删除一个玩家
        /// </summary>
        public bool DeleteBlockListLongTime(int index)
        {
            return DeleteUserToList(index, SoftwareDocumentPath + "\\PlayerManage\\blocklist.txt");
        }

        /// <summary>
        /// 在白名单长期列表中删除一个玩家
        /// </summary>
        public bool DeleteWhiteListLongTime(int index)
        {
            return DeleteUserToList(index, SoftwareDocumentPath + "\\PlayerManage\\whitelist.txt");
        }

        /// <summary>
        /// 在文本中添加1个玩家
        /// </summary>
        public bool AddUserToList(string playerKleiId, string path)
        {
            UserList = DirFile.ReadFileCreate(path);
            // The duplicate test is an exact, case-sensitive string match. On a match the method
            // returns false and leaves the file untouched.
            foreach (string user in UserList)
            {
                if (playerKleiId.Equals(user))
                {
                    return false;
                }
            }
            UserList.Add(playerKleiId);
            string list = "";
            // The file is rebuilt in full, with every entry followed by "\r\n", so the list
            // ["a","b"] is written as "a\r\nb\r\n".
            Common.DirFile.DeleteFile(path);
            foreach (string user in UserList)
            {
                list = list + user + "\r\n";
            }
            Common.DirFile.CreateFile(path, list);
            return true;

        }

        /// <summary>
        /// 在文本中删除1个玩家
        /// </summary>
        public bool DeleteUserToList(int index, string path)
        {
            UserList = DirFile.ReadFileCreate(path);
            // An index below zero or not less than the count throws ArgumentOutOfRangeException
            // here, before the file is deleted. Otherwise the method always returns true.
            UserList.RemoveAt(index);
            string list = "";
            Common.DirFile.DeleteFile(path);
            foreach (string user in UserList)
            {
                list = list + user + "\r\n";

            }
            Common.DirFile.CreateFile(path, list);
            return true;
        }

        /// <summary>
        /// 得到玩家列表
        /// </summary>
        public List<Model.Player> GetPlayerList(string clusterPath)
        {
            Model.Player player = new Model.Player();
            List<Model.Player> PlayerList = new List<Player>();
            string path = clusterPath + "\\Master\\save\\session";
            if (Common.DirFile.IsExistDirectory(path))
            {

                if (Common.DirFile.GetDirectories(path).Length != 0)
                {
                    // Only the first subdirectory that GetDirectories returns is treated as the
                    // session holding the player folders.
                    string playersListFolder = Common.DirFile.GetDirectories(path)[0];
                    // This must run before the player folders are listed, so that folders created
                    // from the current log are included in the roster.
                    WritePlayerInfo(clusterPath, playersListFolder);
                    string[] PlayerFolderList = Common.DirFile.GetDirectories(playersListFolder);
                    for (int i = 0; i < PlayerFolderList.Length; i++)
                    {
                        // One Player is made for each subfolder, including folders written on
                        // earlier runs whose players no longer appear in the log.
                        player = new Player();
                        Common.INIFile iniFile = new Common.INIFile(PlayerFolderList[i] + "\\playerinfo.txt");
                        player.KleiId = iniFile.IniReadValue("PLAYER", "KleiId");
                        player.UserName = iniFile.IniReadValue("PLAYER", "UserName");
                        player.Role = iniFile.IniReadValue("PLAYER", "Role");

                        player.IsOnLine = GetPlayerState(clusterPath, player);
                        PlayerList.Add(player);
                    }
                }

            }
            // Empty when the session folder is missing or has no subdirectory.
            return PlayerList;
        }

        /// <summary>
        /// 获得玩家是否在线
        /// </summary>
        private bool GetPlayerState(string clusterPath, Model.Player player)
        {
            // Stays false when the chat log is missing or no announcement line ends with this
            // player's name.
            bool state = false;
            string path = clusterPath + "\\Master\\server_chat_log.txt";
            if (Common.DirFile.IsExistFile(path))
            {
                List<string> ServerChatInfoList = Common.DirFile.ReadFile(path);
                foreach (string log in ServerChatInfoList)
                {
                    // The last join or leave line that ends with the whole UserName wins, so a name
                    // contained in another player's name does not take that player's joins and
                    // leaves.
                    if (log.EndsWith("[Join Announcement] " + player.UserName))
                    {
                        state = true;
                    }

                    if (log.EndsWith("[Leave Announcement] " + player.UserName))
                    {
                        state = false;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// 写玩家信息
        /// </summary>
        private void WritePlayerInfo(string clusterPath, string playersListFolder)
        {
            List<Model.ServerInfo> ServerInfoList = serverBll.GetServerLogInfo(clusterPath + "\\Master\\server_log.txt");
            List<Model.Player> PlayerList = new List<Model.Player>();
            string[] strs = null;
            Model.Player player;
            foreach (Model.ServerInfo serverInfo in ServerInfoList)
            {
                if (serverInfo.Name.Equals("Client authenticated"))
                {
                    player = new Player();
                    // Content such as "(id1) name1" splits at ')' into "(id1" and " name1". The
                    // '(' is removed and both parts are trimmed to give KleiId "id1" and UserName
                    // "name1".
                    strs = serverInfo.Content.Split(')');
                    player.KleiId = strs[0].Replace("(", "").Trim();
                    player.UserName = strs[1].Trim();
                    PlayerList.Add(player);
                    // The folder is named after the KleiId with a trailing "_". A repeated
                    // authentication for the same ID writes into the same playerinfo.txt again.
                    Common.DirFile.CreateDirectory(playersListFolder + "\\" + player.KleiId + "_");
                    Common.INIFile iniFile = new Common.INIFile(playersListFolder + "\\" + player.KleiId + "_\\playerinfo.txt");
                    iniFile.IniWriteValue("PLAYER", "KleiId", player.KleiId);
                    iniFile.IniWriteValue("PLAYER", "UserName", player.UserName);

                }

                if (serverInfo.Name.Equals("Spawn request"))
                {
                    // Spawn request content is split at the first word "from": the part before it
                    // is stored as Role, the part after it is matched against UserName.
                    strs = serverInfo.Content.Split(new string[] { " from " }, 2, StringSplitOptions.None);
                    // Only players authenticated earlier in the same log can match. Every player
                    // with an equal UserName gets the Role, both in memory and in that player's
                    // playerinfo.txt.
                    foreach (Model.Player player1 in PlayerList)
                    {
                        if (player1.UserName.Equals(strs[1].Trim()))
                        {
                            player1.Role = strs[0].Trim();
                            Common.INIFile iniFile = new Common.INIFile(playersListFolder + "\\" + player1.KleiId + "_\\playerinfo.txt");
                            iniFile.IniWriteValue("PLAYER", "Role", player1.Role);
                        }

                    }
                }
            }

        }
    }
}
