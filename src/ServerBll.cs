/*
 * Reads and writes the text files of a game server shard. It writes a shard's network, shard and
 * Steam settings to an INI-style file. It splits the chat log and the server log into name and
 * content pairs, where PlayerBll reads the server log pairs to learn who joined and which role
 * they spawned as. It also maps chat titles to Chinese labels, and tells whether a mod update run
 * reached a marker line in its Master log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Model;

namespace Bll
{
    public class ServerBll
    {

        #region 服务器配置部分
        /// <summary>
        /// Writes six keys under NETWORK, SHARD and STEAM. is_master is lowercased, so a bool true
        /// is written as "true".
        /// </summary>
        public void WriteMasterServerFile(string path, Model.Server masterServer)
        {
            Common.INIFile iniFile = new Common.INIFile(path);
            iniFile.IniWriteValue("NETWORK", "server_port", masterServer.server_port.ToString());
            iniFile.IniWriteValue("SHARD", "is_master", masterServer.is_master.ToString().ToLower());
            iniFile.IniWriteValue("SHARD", "name", masterServer.name);
            iniFile.IniWriteValue("SHARD", "id", masterServer.id.ToString());
            iniFile.IniWriteValue("STEAM", "master_server_port", masterServer.master_server_port.ToString());
            iniFile.IniWriteValue("STEAM", "authentication_port", masterServer.authentication_port.ToString());

        }

        /// <summary>
        /// Writes the same keys as WriteMasterServerFile. Only the Server object passed in differs.
        /// </summary>
        public void WriteCavesServerFile(string path, Model.Server cavesServer)
        {
            Common.INIFile iniFile = new Common.INIFile(path);
            iniFile.IniWriteValue("NETWORK", "server_port", cavesServer.server_port.ToString());
            iniFile.IniWriteValue("SHARD", "is_master", cavesServer.is_master.ToString().ToLower());
            iniFile.IniWriteValue("SHARD", "name", cavesServer.name);
            iniFile.IniWriteValue("SHARD", "id", cavesServer.id.ToString());
            iniFile.IniWriteValue("STEAM", "master_server_port", cavesServer.master_server_port.ToString());
            iniFile.IniWriteValue("STEAM", "authentication_port", cavesServer.authentication_port.ToString());

        }
        #endregion

        /// <summary>
        /// 得到服务器聊天日志信息
        /// </summary>
        /// <param name="path">路径</param>
        public List<Model.ServerChatInfo> GetServerChatLogInfo(string path)
        {
            // Stays empty when the file does not exist.
            List<Model.ServerChatInfo> ServerChatInfoes = new List<ServerChatInfo>();
            if (Common.DirFile.IsExistFile(path))
            {
                List<string> ServerChatInfoList = Common.DirFile.ReadFile(path);
                Model.ServerChatInfo ServerChatInfo;
                int count = 0; int count1 = 0;
                foreach (string log in ServerChatInfoList)
                {
                    count = 0; count1 = 0;
                    ServerChatInfo = new ServerChatInfo();

                    // Counts brackets while walking the line. For "[t]: [Say] (id) n: hi", Name
                    // collects "[Say" from the second '[' up to the second ']', and Content
                    // collects "] (id) n: hi" from the second ']' onward.
                    for (int i = 0; i < log.Length; i++)
                    {
                        if ('['.Equals(log[i]))
                        {
                            count++;
                        }
                        if (']'.Equals(log[i]))
                        {
                            count1++;
                        }
                        // Name is only collected while exactly two '[' and one ']' have been seen,
                        // so its first character is always the '[' that Substring(1) removes.
                        if (count == 2 && count1 == 1)
                        {
                            ServerChatInfo.Name = ServerChatInfo.Name + log[i];
                        }

                        // Once both counts reach two, Content keeps collecting to the end of the
                        // line, even through later brackets in the message.
                        if (count >= 2 && count1 >= 2)
                        {
                            ServerChatInfo.Content = ServerChatInfo.Content + log[i];
                        }
                    }

                    // A line with fewer than two '[' or ']', such as a blank line, leaves Name or
                    // Content null, and is skipped.
                    if (ServerChatInfo.Name == null || ServerChatInfo.Content == null) continue;
                    ServerChatInfo.Name = ServerChatInfo.Name.Substring(1);
                    ServerChatInfo.Content = ServerChatInfo.Content.Substring(1).Trim();

                    if (ServerChatInfo.Name.Equals("Say") || ServerChatInfo.Name.Equals("Whisper"))
                    {
                        count = 0; count1 = 0; string content = "";
                        // Keeps text from the first ')' onward once a '(' has been seen. "(id) n:
                        // hi" becomes ") n: hi", and then "n: hi" after Substring(1) and Trim.
                        for (int i = 0; i < ServerChatInfo.Content.Length; i++)
                        {
                            if ('('.Equals(ServerChatInfo.Content[i]))
                            {
                                count++;
                            }
                            if (')'.Equals(ServerChatInfo.Content[i]))
                            {
                                count1++;
                            }
                            if (count >= 1 && count1 >= 1)
                            {
                                content = content + ServerChatInfo.Content[i];
                            }
                        }
                        ServerChatInfo.Content = content.Substring(1).Trim();
                    }
                    ServerChatInfoes.Add(ServerChatInfo);

                }

            }
            return ServerChatInfoes;
        }

        public List<Model.ServerInfo> GetServerLogInfo(string path)
        {

            // Only "Client authenticated" and "Spawn request" lines are returned. The list is
            // empty when the file is missing.
            List<Model.ServerInfo> ServerInfoes = new List<ServerInfo>();
            if (!Common.DirFile.IsExistFile(path))
            {
                return ServerInfoes;
            }

            List<string> ServerInfoList = Common.DirFile.ReadFile(path);
            Model.ServerInfo ServerInfo;
            string[] strs = null;
            foreach (string log in ServerInfoList)
            {
                ServerInfo = new ServerInfo();
                if (log.Contains("Client authenticated") || log.Contains("Spawn request"))
                {
                    // The line is split on ": " into at most three fields (time, event name and
                    // content), and the last two are taken as event name and content, so a colon
                    // inside the content stays there.
                    strs = log.Split(new string[] { ": " }, 3, StringSplitOptions.None);
                    // "[t]: Client authenticated: (id1) name1" gives Name "Client authenticated"
                    // and Content "(id1) name1". With only two fields, the first one becomes Name.
                    ServerInfo.Name = strs[strs.Length - 2].Trim();
                    ServerInfo.Content = strs[strs.Length - 1].Trim();
                    ServerInfoes.Add(ServerInfo);
                }


            }
            return ServerInfoes;
        }

        /// <summary>
        /// 获得汉化聊天来源
        /// </summary>
        public string GetChineseChatTitle(string title)
        {
            // Maps a chat Name parsed by GetServerChatLogInfo to its Chinese label. Any other
            // title, including an empty one, gets the unknown label.
            switch (title)
            {
                case "Announcement":
                    return "公告";
                case "Whisper":
                    return "私聊";
                case "Say":
                    return "公聊";
                case "Death Announcement":
                    return "死亡公告";
                case "Resurrect Announcement":
                    return "复活公告";
                case "Skin Announcement":
                    return "皮肤公告";
                case "Vote Announcement":
                    return "投票公告";
                case "Mod Warning":
                    return "Mod提醒";
                default:
                    return "未知";
            }
        }

        /// <summary>
        /// 获得mod更新成功标识
        /// </summary>
        /// <param name="ModUpdatePath">mod更新路径</param>
        public bool ModUpdateSuccess(string ModUpdatePath)
        {
            bool ModUpdateFlag = false;

            // Only the Master shard's log is checked. The result is false when that log is
            // missing.
            string path = ModUpdatePath + "\\Master\\server_log.txt";
            if (!Common.DirFile.IsExistFile(path))
            {
                return ModUpdateFlag;
            }

            List<string> ServerInfoList = Common.DirFile.ReadFile(path);
            foreach (string log in ServerInfoList)
            {
                // A single line containing the marker anywhere in the log is enough to make the
                // result true.
                if (log.Contains("LOADING LUA SUCCESS"))
                {
                    ModUpdateFlag = true;
                }
            }
            return ModUpdateFlag;
        }
    }
}
