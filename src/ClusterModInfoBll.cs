/*
 * Reads and writes the mod settings of a cluster, kept in Master\modoverrides.lua as one Lua table
 * row per mod. GetClusterModInfo splits the file into lines and parses them, using five parallel
 * tasks for files of ten or more lines. Each row whose trimmed text starts with "[" becomes a
 * ClusterModInfo holding the folder name and raw option strings. Parsed rows are collected in a
 * shared static ConcurrentBag, and a "--@true/false" line sets DataBase.UseModSet.
 * GetClusterModInfoFile builds the file text back from a list, writing that same "--@" header, and
 * includes option values only when mod settings are in use.
 */
using Common;
using Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Bll
{
    public class ClusterModInfoBll
    {
        #region ClusterMod

        /// <summary>
        /// Static, so it is shared by all instances. The worker tasks of a single GetClusterModInfo
        /// call all add to it.
        /// </summary>
        private static ConcurrentBag<ClusterModInfo> ConcurrentBagClusterModList = new ConcurrentBag<ClusterModInfo>();

        /// <summary>
        /// 获取一个集群Mod
        /// </summary>
        /// <param name="ClusterPath">集群的路径</param>
        /// <returns>集群Mod实体</returns>
        public List<ClusterModInfo> GetClusterModInfo(string ClusterPath)
        {
            string fileAndPath = ClusterPath + @"\Master\modoverrides.lua";
            // The bag is replaced at the start of every call, so results from earlier calls never
            // carry over.
            ConcurrentBagClusterModList = new ConcurrentBag<ClusterModInfo>();
            //检查Mod配置文件是否存在
            if (DirFile.IsExistFile(fileAndPath) == false)
            {
                return new List<ClusterModInfo>();
            }
            StreamReader streamReader = new StreamReader(fileAndPath, false);
            var allConfig = streamReader.ReadToEnd();
            streamReader.Close();
            // Only CRLF pairs separate lines, by way of a marker character. A file using bare LF
            // line ends comes through as one line.
            string[] lines = allConfig.Replace("\r\n", "〒").Split('〒');

            #region//写入地上Mod信息实体
            // Small files are parsed on the calling thread in one pass over every line.
            if (lines.Length < 10)
            {
                ConcurrentBagClusterModListAdd(0, lines.Length, lines);
            }
            else
            {
                int ConcurrentNumber = 5;
                // Num is rounded down, and the fifth range runs to the end to take the remainder.
                // With 23 lines, Num is 4 and the ranges are [0,4), [4,8), [8,12), [12,16) and
                // [16,23).
                int Num = lines.Length / ConcurrentNumber;
                Task[] AsyncTask = new Task[ConcurrentNumber];
                AsyncTask[0] = Task.Factory.StartNew(() =>
                {
                    ConcurrentBagClusterModListAdd(0, Num, lines);
                });
                AsyncTask[1] = Task.Factory.StartNew(() =>
                {
                    ConcurrentBagClusterModListAdd(Num, Num + Num, lines);
                });
                AsyncTask[2] = Task.Factory.StartNew(() =>
                {
                    ConcurrentBagClusterModListAdd(Num * 2, Num + Num * 2, lines);
                });
                AsyncTask[3] = Task.Factory.StartNew(() =>
                {
                    ConcurrentBagClusterModListAdd(Num * 3, Num + Num * 3, lines);
                });
                AsyncTask[4] = Task.Factory.StartNew(() =>
                {
                    ConcurrentBagClusterModListAdd(Num * 4, lines.Length, lines);
                });
                // Blocks until all five ranges are parsed, so the bag is complete before it is
                // copied.
                Task.WaitAll(AsyncTask);
            }

            // A ConcurrentBag keeps no insertion order, so the returned list need not follow file
            // order. Distinct uses ClusterModInfo's own equality on the copies.
            return ConcurrentBagToList(ConcurrentBagClusterModList).Distinct().ToList();
            #endregion
        }
        /// <summary>
        /// 将string[]中的内容写入并发集合
        /// </summary>
        /// <param name="start"> 起始位置 </param>
        /// <param name="end">结束位置（不含）</param>
        /// <param name="lines">字符串数组</param>
        private void ConcurrentBagClusterModListAdd(int start, int end, string[] lines)
        {
            // Goes from start up to the exclusive index end. Parallel callers must pass ranges
            // that do not overlap.
            for (int i = start; i < end; i++)
            {
                // A new entity is made for every line, but only lines that start with "[" are
                // added to the bag.
                ClusterModInfo clusterModInfo = new ClusterModInfo();//一个配置
                //检查是否启用MOD设置
                if (Utils.JudgeString(lines[i], "--@"))
                {
                    // Everything after the first three characters must be exactly "true". For
                    // example, "--@true" sets the flag and "--@ true" clears it. Tasks running in
                    // parallel write this same shared field.
                    DataBase.UseModSet = "true".Equals(lines[i].Substring(3, lines[i].Length - 3));
                }
                if (lines[i].Trim().Length > 0 && lines[i].Trim().Substring(0, 1).Equals("["))
                {
                    // Takes the text before the first '=', for example `["abc"]`.
                    string ListFolderName = lines[i].Split('=')[0].Trim();
                    clusterModInfo.Configuration_option = new List<string>();
                    // Removes two characters from each end: `["abc"]` becomes abc.
                    clusterModInfo.FolderName = ListFolderName.Substring(2, ListFolderName.Length - 4);
                    foreach (var configOption in GetString(lines[i]))//将配置项存入实体
                    {
                        // Each option string loses all double quotes and square brackets, for
                        // example `["max items"]="Fast"` becomes max items=Fast.
                        clusterModInfo.Configuration_option.Add(configOption.Replace("\"", "").Replace("[", "").Replace("]", ""));
                    }
                    ConcurrentBagClusterModList.Add(clusterModInfo);
                }
            }
        }
        /// <summary>
        /// 从集群Mod实体中得到生成文件的内容
        /// </summary>
        /// <param name="clusterModInfoList">集群ModList</param>
        /// <param name="UseModSet">启用Mod设置</param>
        /// <returns>文件内容</returns>
        public string GetClusterModInfoFile(List<ClusterModInfo> clusterModInfoList, bool UseModSet)
        {
            // The first line carries the UseModSet flag in the "--@" form that
            // ConcurrentBagClusterModListAdd reads back.
            string clusterMod = "--@" + (UseModSet ? "true" : "false") + "\r\n" + "return {" + "\r\n";
            foreach (var clusterModInfo in clusterModInfoList)
            {
                clusterMod += "[\"" + clusterModInfo.FolderName + "\"] = { configuration_options = { ";
                // With mod settings off, every mod gets an empty configuration_options table,
                // whatever options the entity holds.
                if (UseModSet)
                {
                    string configOptionKey = "";
                    string configOptionValue = "";
                    foreach (var configOption in clusterModInfo.Configuration_option)
                    {
                        // The key is the text before the first '='. The value is everything after
                        // it, passed through GetStringValue with surrounding quotes removed.
                        configOptionKey = configOption.Split('=')[0].Trim();
                        configOptionValue = GetStringValue(configOption, true);
                        // Options with an empty key or empty value are left out. This also keeps
                        // ClusterModFormat from taking the first character of an empty value.
                        if (!"".Equals(configOptionKey) && !"".Equals(configOptionValue))
                            clusterMod += ClusterModFormat(configOptionKey, configOptionValue);
                    }
                }
                // Every listed mod is written as enabled. Its Mod_name goes into a trailing Lua
                // comment, after "--" on the same line.
                clusterMod += " }, enabled = true },   --" + clusterModInfo.Mod_name + "\r\n";
            }
            clusterMod += "}" + "\r\n";
            return clusterMod;
        }
        /// <summary>
        /// 将并发集合转换位集合
        /// </summary>
        /// <param name="ClusterModList"></param>
        /// <returns></returns>
        private List<ClusterModInfo> ConcurrentBagToList(ConcurrentBag<ClusterModInfo> ClusterModList)
        {
            List<ClusterModInfo> list = new List<ClusterModInfo>();
            foreach (var item in ClusterModList)
            {
                // Only FolderName and the option strings are copied into new objects, so Mod_name
                // is not set on the returned entities.
                ClusterModInfo clusterModInfo = new ClusterModInfo();
                clusterModInfo.FolderName = item.FolderName;
                clusterModInfo.Configuration_option = new List<string>();
                foreach (var config in item.Configuration_option)
                {
                    clusterModInfo.Configuration_option.Add(config);
                }
                list.Add(clusterModInfo);
            }
            return list;
        }

        /// <summary>
        /// 将Mod信息字符串转换为字符数组
        /// </summary>
        /// <param name="text">Mod信息字符串</param>
        /// <returns>字符数组</returns>
        private string[] GetString(string text)
        {
            int istart = 0;
            int iend = 0;

            string output = "";

            for (int i = 0; i < text.Length; i++)
            {
                // Counts every opening and closing brace seen so far. The table nesting depth is
                // istart minus iend.
                if (text[i] == '{')
                {
                    istart += 1;
                }
                if (text[i] == '}')
                {
                    iend += 1;
                }
                // Keeps characters only while inside the second brace level. In `["a"] = {
                // configuration_options = { x=1, y="b", }, enabled = true }` the kept text is `{
                // x=1, y="b", `, which starts with the opening brace and stops before the closing
                // one.
                if (istart > 1 && istart - iend > 1)
                {
                    output += text[i];
                }

            }
            // A line with no configuration table keeps nothing, and gives no options.
            if (output.Length == 0) return new string[0];
            // Drops the leading brace that was kept. Continuing the example, the split gives "
            // x=1", " y=\"b\"" and " ".
            string[] FormatStrings = output.Substring(1, output.Length - 1).Split(',');
            // The last comma-separated piece is dropped when it is blank, that is when the last
            // option ends with a comma; an option with no trailing comma is kept.
            int count = "".Equals(FormatStrings[FormatStrings.Length - 1].Trim()) ? FormatStrings.Length - 1 : FormatStrings.Length;
            string[] end = new string[count];
            for (int i = 0; i < count; i++)
            {
                end[i] = FormatStrings[i].Trim();
            }
            return end;

        }

        /// <summary>
        /// 按照集群Mod文件的格式输出一行
        /// </summary>
        /// <param name="key"> 键 </param>
        /// <param name="value"> 值 </param>
        /// <returns> 该行的内容字符串 </returns>
        private string ClusterModFormat(string key, string value)
        {
            string clusterMod = "";
            // A key containing a space is written in bracketed string form, for example ["max
            // items"]=.
            if (key.Contains(" "))
            {
                clusterMod += "[\"" + key + "\"]=";
            }
            else
            {
                clusterMod += key + "=";
            }
            // A value is left unquoted and lowercased when it is numeric according to
            // Utils.IsNumeric, is true or false in any case, or starts with "{". Otherwise it is
            // quoted as it stands: "Fast" gives "Fast", while "TRUE" gives true.
            if (!Utils.IsNumeric(value) && !"true".Equals(value.ToLower()) && !"false".Equals(value.ToLower()) && !"{".Equals(value.ToLower().Substring(0, 1)))
            {
                clusterMod += "\"" + value + "\"" + ",";
            }
            else
            {
                clusterMod += value.ToLower() + ",";
            }
            return clusterMod;
        }

        /// <summary>
        /// 截取=后面的字符串
        /// </summary>
        /// <param name="content">原字符串</param>
        /// <param name="IsRemoveQuote">是否删除双引号</param>
        /// <returns></returns>
        private string GetStringValue(string content, bool IsRemoveQuote)
        {
            int istart = 0;
            string output = "";
            string value = "";
            for (int i = 0; i < content.Length; i++)
            {
                // Copies everything after the first '='. For "a=b=c" the result is "b=c".
                if (istart > 0)
                {
                    output += content[i];
                }
                if (content[i] == '=')
                {
                    istart += 1;
                }
            }
            value = output.Trim();
            if (IsRemoveQuote)
            {
                // One pair of surrounding double quotes is removed, then one pair of single
                // quotes. Text of two characters or fewer is kept as it is, so `""` stays `""`.
                if (output.Trim().Length > 2 && "\"".Equals(output.Trim().Substring(0, 1)) && "\"".Equals(output.Trim().Substring(value.Length - 1, 1)))
                    value = output.Trim().Substring(1, value.Length - 2).Trim();
                if (value.Length > 2 && "'".Equals(value.Substring(0, 1)) && "'".Equals(value.Substring(value.Length - 1, 1)))
                    return value.Substring(1, value.Length - 2).Trim();
            }
            return value;
        }
        #endregion
    }
}
