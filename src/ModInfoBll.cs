/*
 * Reads mod metadata from each mod folder's modinfo.lua under the server mods directory and turns
 * it into ModInfo objects with their configuration entries and options. GetModList lists the
 * folders and hands index ranges to ConcurrentBagModListAdd, either on the calling thread or over
 * ten tasks, all adding to one static ConcurrentBag that is then copied into a list. GetModInfo
 * first asks LuaBll.ReadLua for a LuaTable and reads keys from it. When that yields null it falls
 * back to GetModInfo2, a text scanner whose per-thread static state is fed line by line through
 * AddString and whose output is cut up by GetString, GetString2 and GetStringValue. GetModInfo3 is
 * a separate text scanner built on instance brace counters, IsModAttribute and
 * GetStriingList/GetStriingList2. The remaining members copy lists, copy the client mods folder to
 * the server, and read or write a version cache file.
 */
using Neo.IronLua;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Bll
{
    public class ModInfoBll
    {
        /// <summary>
        /// Scan state used only by GetModInfo3: IsConfigurationOptions marks that lines are inside
        /// the configuration_options block, and the two counters hold running totals of '{' and
        /// '}'. Because they are instance fields, every call on the same object shares them, unlike
        /// the thread-static fields used by GetModInfo2.
        /// </summary>
        private bool IsConfigurationOptions = false;
        private int BraceStartNum = 0;  
        private int BraceEndNum = 0;
        /// <summary>
        /// Key prefixes that IsModAttribute accepts as top-level attribute lines in GetModInfo3.
        /// Matching is by prefix after trimming, so "icon_atlas = x" matches both "icon_atlas" and
        /// "icon", and any line starting with "name" counts.
        /// </summary>
        private string[] attribute=new string[] { "name","description", "author", "version", "forumthread","icon_atlas","icon", "dst_compatible", "client_only_mod", "api_version" };


        /// <summary>
        /// Copies the client install's mods folder into the server install's mods folder. Both
        /// paths are the base paths from Common.DataBase with "\\mods" appended, and
        /// Common.DirFile.CopyFolder does the copy itself.
        /// </summary>
        public void ModSynchronize() {
            string clientPath = Common.DataBase.ClientBasePath + "\\mods";
            string serverPath = Common.DataBase.ServerBasePath + "\\mods";

            Common.DirFile.CopyFolder(clientPath,serverPath);

        }

        /// <summary>
        /// Returns a new list of new ModInfo and Configuration objects, so the caller can edit
        /// names, defaults or labels on the copy without touching the source. Each item's
        /// ConfigurationList must be non-null because the inner foreach walks it; GetModInfo,
        /// GetModInfo2 and GetModInfo3 all set it.
        /// </summary>
        public List<Model.ModInfo> ModListCopy(List<Model.ModInfo> modList) {
            List<Model.ModInfo> _modList = new List<Model.ModInfo>();

            foreach (Model.ModInfo item in modList)
            {
                Model.ModInfo _modInfo = new Model.ModInfo();
                _modInfo.FolderName = item.FolderName;
                _modInfo.Author = item.Author;
                _modInfo.AllClientsRequireMod = item.AllClientsRequireMod;
                _modInfo.ClientOnlyMod = item.ClientOnlyMod;
                _modInfo.Description = item.Description;
                _modInfo.DontStarveCompatible = item.DontStarveCompatible;
                _modInfo.DstCompatible = item.DstCompatible;
                _modInfo.Forumthread = item.Forumthread;
                _modInfo.Name = item.Name;
                _modInfo.ReignOfGiantsCompatible = item.ReignOfGiantsCompatible;
                _modInfo.Version = item.Version;
                _modInfo.Icon = item.Icon;
                _modInfo.IconAtlas = item.IconAtlas;

                // Each copy gets its own list, so adding or removing configurations on one list
                // leaves the other as it was.
                _modInfo.ConfigurationList = new List<Model.Configuration>();

                foreach (Model.Configuration it in item.ConfigurationList)
                {
                    Model.Configuration conf = new Model.Configuration();
                    conf.Name = it.Name;
                    conf.Default = it.Default;
                    conf.DefaultDescription = it.DefaultDescription;
                    conf.Label = it.Label;
                    conf.Hover = it.Hover;
                    // The option list is assigned, not copied, so copy and source share the same
                    // List<Model.Option>, and changes to its options show in both.
                    conf.OptionList = it.OptionList;
                    _modInfo.ConfigurationList.Add(conf);
                }
                _modList.Add(_modInfo);
            }
            return _modList;
        }

        /// <summary>
        /// Same field-by-field copy as ModListCopy, reading from the bag that the worker tasks
        /// fill. The list follows the bag's enumeration order, which ConcurrentBag does not tie to
        /// insertion order, so the result is not in folder order.
        /// </summary>
        private List<Model.ModInfo> ConcurrentBagToList(ConcurrentBag<Model.ModInfo> modList) {
             List<Model.ModInfo> _modList = new List<Model.ModInfo>();

            foreach (Model.ModInfo item in modList)
            {
                Model.ModInfo _modInfo = new Model.ModInfo();
                _modInfo.FolderName = item.FolderName;
                _modInfo.Author = item.Author;
                _modInfo.AllClientsRequireMod = item.AllClientsRequireMod;
                _modInfo.ClientOnlyMod = item.ClientOnlyMod;
                _modInfo.Description = item.Description;
                _modInfo.DontStarveCompatible = item.DontStarveCompatible;
                _modInfo.DstCompatible = item.DstCompatible;
                _modInfo.Forumthread = item.Forumthread;
                _modInfo.Name = item.Name;
                _modInfo.ReignOfGiantsCompatible = item.ReignOfGiantsCompatible;
                _modInfo.Version = item.Version;
                _modInfo.Icon = item.Icon;
                _modInfo.IconAtlas = item.IconAtlas;

                _modInfo.ConfigurationList = new List<Model.Configuration>();

                foreach (Model.Configuration it in item.ConfigurationList)
                {
                    Model.Configuration conf = new Model.Configuration();
                    conf.Name = it.Name;
                    conf.Default = it.Default;
                    conf.DefaultDescription = it.DefaultDescription;
                    conf.Label = it.Label;
                    conf.Hover = it.Hover;
                    conf.OptionList = it.OptionList;
                    _modInfo.ConfigurationList.Add(conf);
                }
                _modList.Add(_modInfo);
            }
            return _modList;
        }

        // GetModList parses on several threads at once, so each thread keeps its own scan state.
        [ThreadStatic] private static bool IsConfiguration = false;
        [ThreadStatic] private static int StartNum = 0;
        [ThreadStatic] private static int EndNum = 0;
        [ThreadStatic] private static int NameNum = 0;
        [ThreadStatic] private static int NoteCount = 0;
        /// <summary>
        /// One bag serves all instances and threads. GetModList swaps in a new bag at the start of
        /// each call, and ConcurrentBagModListAdd adds to whichever bag is current.
        /// </summary>
        static ConcurrentBag<Model.ModInfo> ConcurrentBagModList = new ConcurrentBag<Model.ModInfo>();
        /// <summary>
        /// 从Mod文件中获取Mod信息list
        /// </summary>
        /// <returns>Mod信息集合</returns>
        public List<Model.ModInfo> GetModList()
        {
            // Each subfolder of this mods folder is treated as one mod.
            string modPath = Common.DataBase.ServerBasePath + "\\mods";
            // A new bag per call, so mods found by an earlier call are not returned again.
            ConcurrentBagModList = new ConcurrentBag<Model.ModInfo>();
            // When the folder is missing, nothing is added and the method returns an empty list.
            if (Common.DirFile.IsExistDirectory(modPath))
            {
                string[] modFolders = Common.DirFile.GetDirectories(modPath);
                // Under 30 folders, the whole range [0, Length) is parsed on the calling thread.
                // From 30 up, the folders are split over ten tasks, so each slice holds at least
                // three folders.
                if (modFolders.Length < 30)
                {
                    ConcurrentBagModListAdd(0, modFolders.Length,modFolders);
                }
                else
                {
                    int taskNum = 10;
                    // Slice size comes from integer division. With 95 folders Num is 9, so tasks 0
                    // to 8 take [0,9), [9,18) and so on up to [72,81), and the last task takes the
                    // rest.
                    int Num = modFolders.Length / taskNum;
                    Task[] myTask = new Task[taskNum];
                    // Each lambda captures Num and modFolders, which do not change after this
                    // point, so every task sees fixed bounds and no two slices overlap.
                    myTask[0] = Task.Factory.StartNew(() =>
                         {
                             ConcurrentBagModListAdd(0, Num,modFolders);
                         });

                    myTask[1] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num, Num + Num,modFolders);
                    });
                    myTask[2] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num * 2, Num + Num * 2,modFolders);
                    });

                    myTask[3] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num * 3, Num + Num * 3,modFolders);
                    });

                    myTask[4] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num * 4, Num + Num * 4,modFolders);
                    });

                    myTask[5] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num * 5, Num + Num * 5,modFolders);
                    });

                    myTask[6] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num * 6, Num + Num * 6,modFolders);
                    });

                    myTask[7] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num * 7, Num + Num * 7,modFolders);
                    });

                    myTask[8] = Task.Factory.StartNew(() =>
                    {
                        ConcurrentBagModListAdd(Num * 8, Num + Num * 8,modFolders);
                    });

                    myTask[9] = Task.Factory.StartNew(() =>
                    {
                        // The last task runs to modFolders.Length so the leftover from the integer
                        // division is read too. With 95 folders it takes [81,95), which is 14
                        // folders.
                        ConcurrentBagModListAdd(Num * 9, modFolders.Length,modFolders);
                    });

                    // Blocks until all ten tasks have ended, so the bag is complete before it is
                    // copied. An exception thrown inside a task comes out here wrapped in an
                    // AggregateException.
                    Task.WaitAll(myTask);

                }
            }

            // The bag is copied into new ModInfo objects and passed through Distinct before the
            // list is returned.
            return ConcurrentBagToList(ConcurrentBagModList).Distinct().ToList();
        }

        /// <summary>
        /// 开启多线程读取配置增加到ConcurrentBagModList
        /// </summary>
        /// <param name="start">起始位置</param>
        /// <param name="end">结束位置（不含）</param>
        private void ConcurrentBagModListAdd(int start, int end,string [] paths) {
            // end is exclusive, and start and end must lie within paths.
            for (int i = start; i < end; i++)
            {
                // GetModInfo returns null when the folder has no modinfo.lua, and such folders are
                // skipped.
                Model.ModInfo modInfo = GetModInfo(paths[i] + "\\modinfo.lua");
                if (modInfo != null)
                {
                        // The folder name is the text after the last backslash. For
                        // D:\srv\mods\modA, LastIndexOf finds the final backslash, the first
                        // Substring gives \modA, and Substring(1) gives modA.
                        modInfo.FolderName = paths[i].Substring(paths[i].LastIndexOf("\\")).Substring(1);
                        // ConcurrentBag accepts Add calls from the ten tasks at once without a
                        // lock.
                        ConcurrentBagModList.Add(modInfo);
                }
            }
        }
        /// <summary>
        /// 从Mode的path文件中获取Mod的配置信息
        /// </summary>
        /// <param name="path">Mod路径</param>
        /// <returns>Mod配置信息</returns>
        public Model.ModInfo GetModInfo(string path)
        {
            // config and optionList start as empty placeholders and are replaced for each entry
            // below.
            Model.ModInfo modInfo = new Model.ModInfo();
            Model.Configuration config = new Model.Configuration();
            List<Model.Configuration> configurationList = new List<Model.Configuration>();
            List<Model.Option> optionList = new List<Model.Option>();

            LuaBll luaBll = new LuaBll();
            // A missing file gives null, which ConcurrentBagModListAdd uses to skip the folder.
            if (!Common.DirFile.IsExistFile(path)) return null;

            // LuaBll.ReadLua turns the file into a LuaTable. A null result sends the path to the
            // text scanner GetModInfo2 instead.
            LuaTable table = luaBll.ReadLua(path);

            if (table == null)
                return GetModInfo2(path);

            // Each top-level key is read only when present, so absent keys leave the property at
            // its default. Values are converted with ToString and trimmed.
            if (table["name"] != null)
            {
                modInfo.Name = table["name"].ToString().Trim();
            }

            if (table["description"] != null)
            {
                modInfo.Description = table["description"].ToString().Trim();
            }

            if (table["author"] != null)
            {
                modInfo.Author = table["author"].ToString().Trim();
            }

            if (table["version"] != null)
            {
                modInfo.Version = table["version"].ToString().Trim();
            }

            if(table["dont_starve_compatible"] != null)
            {
                modInfo.DontStarveCompatible = table["dont_starve_compatible"].ToString().Trim();
            }
            if (table["reign_of_giants_compatible"] != null)
            {
                modInfo.ReignOfGiantsCompatible = table["reign_of_giants_compatible"].ToString().Trim();
            }

            if (table["dst_compatible"] != null)
            {
                modInfo.DstCompatible = table["dst_compatible"].ToString().Trim();
            }

            if (table["all_clients_require_mod"] != null)
            {
                modInfo.AllClientsRequireMod = table["all_clients_require_mod"].ToString().Trim();
            }
            if (table["client_only_mod"] != null)
            {
                modInfo.ClientOnlyMod = table["client_only_mod"].ToString().Trim();
            }


            // configuration_options is expected to be a Lua array of tables. Length counts its
            // array part, and the loop runs from 1 to Length because Lua arrays start at 1. A
            // non-table value here makes the cast throw InvalidCastException.
            if (table["configuration_options"] != null)
            {
                LuaTable configTable = (LuaTable)table["configuration_options"];
                configurationList = new List<Model.Configuration>();
                if (configTable.Length > 0)
                {
                    LuaTable conTable;
                    for (int i = 1; i <= configTable.Length; i++)
                    {
                        // Each entry is cast to LuaTable the same way, so every array element must
                        // be a table.
                        conTable = (LuaTable)configTable[i];

                        config = new Model.Configuration();
                        if (conTable["name"] != null)
                        {
                            config.Name = conTable["name"].ToString().Trim();
                        }

                        if (conTable["label"] != null)
                        {
                            config.Label = conTable["label"].ToString().Trim();
                        }

                        if (conTable["hover"] != null)
                        {
                            config.Hover = conTable["hover"].ToString().Trim();
                        }

                        if (conTable["options"] != null)
                        {
                            LuaTable optTable = (LuaTable)conTable["options"];

                            // A new option list is started only when the entry has options, and an
                            // empty options table leaves it empty.
                            optionList = new List<Model.Option>();
                            if (optTable.Length > 0)
                            {
                                LuaTable opTable;
                                Model.Option option;
                                for (int j = 1; j <= optTable.Length; j++)
                                {
                                    opTable = (LuaTable)optTable[j];

                                    option = new Model.Option();
                                    if (opTable["description"] != null)
                                    {
                                        option.Description = opTable["description"].ToString().Trim();
                                    }

                                    if (opTable["data"] != null)
                                    {
                                        option.Data = opTable["data"].ToString().Trim();
                                    }

                                    optionList.Add(option);
                                }
                            }
                        }

                        // Options are read from the table before this point, so the option list is
                        // ready whatever order the keys have in the file. Default is matched
                        // against option Data by exact string comparison, and the first match
                        // supplies DefaultDescription. For default = 2 with options whose data are
                        // 1 and 2, the second option's description is taken. OptionList is set
                        // only when the entry has a default.
                        if (conTable["default"] != null)
                        {
                            config.Default = conTable["default"].ToString();
                            config.OptionList = optionList;

                            foreach (Model.Option op in optionList)
                            {
                                if (config.Default.Equals(op.Data))
                                {
                                    config.DefaultDescription = op.Description;

                                    break;
                                }
                            }
                        }

                        configurationList.Add(config);
                    }
                }
            }

            // ConfigurationList is never null on return; it is an empty list when the file has no
            // configuration options.
            modInfo.ConfigurationList = configurationList;

            return modInfo;
        }
        /// <summary>
        /// 解析modinfo,通过读字符检索
        /// </summary>
        /// <param name="path">modinfo路径</param>
        /// <returns>封装信息modinfo实体</returns>
        private Model.ModInfo GetModInfo2(string path)
        {
            //Reset Global Vaire
            StartNum = 0;
            // The scan state is static, one copy per thread, and carries brace depth from line to
            // line, so it is reset before each file.
            EndNum = 0;
            NameNum = 0;
            NoteCount = 0;
            IsConfiguration = false;

            Model.ModInfo modInfo = new Model.ModInfo();
            Model.Configuration config = new Model.Configuration();
            List<Model.Configuration> configurationList = new List<Model.Configuration>();
            List<Model.Option> optionList = new List<Model.Option>();

            //打开文件
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // The stream is opened with FileShare.ReadWrite, so opening does not fail when another
            // handle has the file open for writing. The reader does not detect the encoding from a
            // byte order mark and reads UTF-8.
            StreamReader sr = new StreamReader(fs, false);
            string content;

            // global collects the filtered text from AddString: top-level attribute lines, each
            // ended by ※, and the configuration_options block joined without line breaks.
            string global = "";

            string[] modInfoArray = null;
            string[] configurationArray = null;
            string[] confArray = null;
            string[] optionsArray = null;
            string[] optArray = null;
            // Blank lines are skipped. Lines longer than two characters that start with -- are Lua
            // comment lines and are dropped. Lines of one or two characters, such as "{" or "},",
            // go to AddString unchanged.
            while ((content = sr.ReadLine()) != null)
            {
                if (content.Trim().Length > 0)
                {
                    if (content.Trim().Length > 2)
                    {
                        if (!"--".Equals(content.Trim().Substring(0, 2))) {
                            global = AddString(global, content.Trim());
                        }  
                    }
                    else {
                        global = AddString(global, content.Trim());
                    }
                }
            }

            sr.Close();

            // All double quotes are stripped from the whole text at once, so name = "My Mod"
            // becomes name = My Mod and values need no further unquoting.
            global = global.Replace("\"", "");
            // Each element is one attribute line. The configuration block has no separator of its
            // own, so it stays in the same element as whatever text follows it up to the next ※.
            modInfoArray = global.Split('※');

            for (int i = 0; i < modInfoArray.Length; i++)
            {
                // Keys are tested in this order and only the first match counts;
                // configuration_options is tested first.
                if (Common.Utils.JudgeString(modInfoArray[i], "configuration_options"))
                {
                    // GetString cuts the block into its second-level tables, one string per
                    // configuration entry.
                    configurationArray = GetString(modInfoArray[i]);
                    if (configurationArray != null)
                    {
                        for (int j = 0; j < configurationArray.Length; j++)
                        {
                            config = new Model.Configuration();
                            // GetString2 splits one entry into its key = value parts at commas
                            // outside nested braces.
                            confArray = GetString2(configurationArray[j]);
                            for (int z = 0; z < confArray.Length; z++)
                            {
                                // options is tested before name, label, hover and default because
                                // the options part also holds each option's description and data
                                // keys. The first key whose text is found decides the branch.
                                if (confArray[z].Contains("options"))
                                {
                                    optionsArray = GetString(confArray[z]);
                                    if (optionsArray != null)
                                    {
                                        optionList = new List<Model.Option>();
                                        for (int l = 0; l < optionsArray.Length; l++)
                                        {
                                            Model.Option option = new Model.Option();
                                            // Each option table is split into parts the same way.
                                            // Only description and data are kept, and description
                                            // goes through GetString3.
                                            optArray = GetString2(optionsArray[l]);

                                            for (int b = 0; b < optArray.Length; b++)
                                            {
                                                if (Common.Utils.JudgeString(optArray[b],"description"))
                                                {
                                                    option.Description = GetString3(GetStringValue(optArray[b]));
                                                }
                                                else if (Common.Utils.JudgeString(optArray[b],"data"))
                                                {
                                                    option.Data = GetStringValue(optArray[b]);
                                                }
                                            }
                                            optionList.Add(option);
                                        }
                                    }
                                }
                                else if (confArray[z].Contains("name"))
                                {
                                    // A name with nothing after '=' ends the scan of this entry's
                                    // parts, but the entry is still added below with what it had
                                    // so far.
                                    if ("".Equals(confArray[z].Split('=')[1].Trim()))
                                    {
                                        break;
                                    }
                                    config.Name = GetStringValue(confArray[z]);
                                }
                                else if (confArray[z].Contains("label"))
                                {
                                    config.Label = GetString3(GetStringValue(confArray[z]));
                                }
                                else if (confArray[z].Contains("hover"))
                                {
                                    config.Hover = GetStringValue(confArray[z]);
                                }
                                else if (confArray[z].Contains("default"))
                                {
                                    // The entry takes whichever option list was built last, so
                                    // options must come before default inside the entry for the
                                    // two to belong together.
                                    config.OptionList = optionList;

                                    config.Default = GetStringValue(confArray[z]);
                                    foreach (Model.Option op in optionList)
                                    {
                                        if (config.Default.Equals(op.Data))
                                        {
                                            config.DefaultDescription = op.Description;

                                            break;
                                        }
                                    }
                                }
                            }
                            configurationList.Add(config);
                        }
                    }
                }
                else if (Common.Utils.JudgeString(modInfoArray[i],"name"))
                {
                    // Only the first name element is used. AddString already keeps at most one
                    // line starting with name outside the configuration block.
                    if (modInfo.Name == null)
                    {
                        modInfo.Name = GetStringValue(modInfoArray[i]);
                    }
                }
                else if (Common.Utils.JudgeString(modInfoArray[i],"description"))
                {
                    // Later description, author and other attribute elements overwrite earlier
                    // ones, unlike name.
                    modInfo.Description = GetStringValue(modInfoArray[i]);
                }
                else if (Common.Utils.JudgeString(modInfoArray[i],"author"))
                {
                    modInfo.Author = GetStringValue(modInfoArray[i]);
                }
                else if (Common.Utils.JudgeString(modInfoArray[i],"version"))
                {
                    modInfo.Version = GetStringValue(modInfoArray[i]);
                }
                else if (Common.Utils.JudgeString(modInfoArray[i],"dont_starve_compatible"))
                {
                    modInfo.DontStarveCompatible = GetStringValue(modInfoArray[i]);
                }
                else if (Common.Utils.JudgeString(modInfoArray[i],"reign_of_giants_compatible"))
                {
                    modInfo.ReignOfGiantsCompatible = GetStringValue(modInfoArray[i]);
                }
                else if (Common.Utils.JudgeString(modInfoArray[i], "dst_compatible"))
                {
                    modInfo.DstCompatible = GetStringValue(modInfoArray[i]);
                }
                else if (Common.Utils.JudgeString(modInfoArray[i], "all_clients_require_mod"))
                {
                    modInfo.AllClientsRequireMod = GetStringValue(modInfoArray[i]);
                }
                else if (Common.Utils.JudgeString(modInfoArray[i], "client_only_mod"))
                {
                    modInfo.ClientOnlyMod = GetStringValue(modInfoArray[i]);
                }
            }

            modInfo.ConfigurationList = configurationList;
            return modInfo;
        }

        /// <summary>
        /// 往配置文件内容变量里面添加过滤的内容
        /// </summary>
        /// <param name="text">过滤后的字符</param>
        /// <param name="addstring">需要添加字符</param>
        /// <returns>返回添加过的变量</returns>
        string AddString(string text,string addstring) {
            // configuration_options starts the block only at brace depth 0 before this line, so
            // the same word inside a nested table is ignored, and a block opened with "{" on the
            // key's own line still starts.
            if (Common.Utils.JudgeString(addstring,"configuration_options") && NoteCount == 0)
            {
                IsConfiguration = true;
            }

            // NoteCount tracks depth per line, not per character. A line holding both '{' and '}'
            // adds one and subtracts one, whatever the count of each.
            if (addstring.Contains("{"))
            {
                NoteCount++;
            }

            if (addstring.Contains("}"))
            {
                NoteCount--;
            }

            // A line is kept when it is inside the configuration block or when
            // Common.Utils.JudgeString matches it to one of the listed keys. Name lines pass only
            // while NameNum is 0.
            if (IsConfiguration || (Common.Utils.JudgeString(addstring, "name") && NameNum == 0) || Common.Utils.JudgeString(addstring, "description") || Common.Utils.JudgeString(addstring, "author") || Common.Utils.JudgeString(addstring, "version") || Common.Utils.JudgeString(addstring, "dont_starve_compatible") || Common.Utils.JudgeString(addstring, "reign_of_giants_compatible") || Common.Utils.JudgeString(addstring, "dst_compatible") || Common.Utils.JudgeString(addstring, "all_clients_require_mod") || Common.Utils.JudgeString(addstring,"client_only_mod"))
            {
                // Everything from the first -- on is cut off as a trailing comment, so version =
                // 1.2 -- note becomes version = 1.2 .
                addstring = addstring.Replace("--", "〒").Split('〒')[0];
                if (Common.Utils.JudgeString(addstring,"name"))
                {
                    // NameNum counts kept name lines, which closes the name gate above after the
                    // first one.
                    NameNum++;
                }

                // Attribute lines get the ※ terminator that GetModInfo2 splits on. Configuration
                // lines get none, so the block stays one piece.
                if (!IsConfiguration)
                {
                    addstring = addstring + "※";
                }
                if (IsConfiguration)
                {
                    // StartNum and EndNum count every brace character in the block across lines,
                    // unlike NoteCount.
                    for (int i = 0; i < addstring.Length; i++)
                    {
                        if ('{'.Equals(addstring[i])) StartNum++;
                        if ('}'.Equals(addstring[i])) EndNum++;
                    }
                    text = text + addstring;

                }
                else
                {
                    text = text + addstring;
                }
            }
            // Once at least one '{' has been seen and the counts match, the block is closed. For
            // the lines "configuration_options =", "{", "{name = a, default = 1},", "}" the counts
            // run 0/0, 1/0, 2/1, 2/2, so the block ends on the last line.
            if (StartNum > 0 && (StartNum - EndNum) == 0) IsConfiguration = false;

            return text;

        }
        /// <summary>
        /// 获取第二层各元素}出现的次数
        /// </summary>
        /// <param name="text">configurationArrayd的string</param>
        /// <returns>返回数组</returns>
        string[] GetString(string text)
        {
            // Returns the contents of each table nested directly inside the outer table, without
            // its closing brace. For configuration_options={{a=1},{b=2}} the kept text is
            // {a=1〒{b=2〒, which splits into {a=1, {b=2 and a trailing empty piece that the copy
            // below drops.
            int start = 0;
            int end = 0;
            string tempString = "";
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '{')
                {
                    start++;
                }

                if (text[i] == '}')
                {
                    end++;
                    // A '}' that brings the depth back to 1 closes a second-level table and writes
                    // the separator. Characters are kept only while the depth is above 1, so this
                    // brace itself is not kept.
                    if (start > 1 && (start - end) == 1)
                        tempString = tempString + "〒";
                }

                if ((start > 1) && (start - end) > 1)
                {
                    tempString = tempString + text[i];
                }
            }

            string[] arrayString = tempString.Split('〒');
            // The last split piece follows the final separator and is dropped. With no nested
            // tables the text is empty, Split gives one empty piece, and an empty array is
            // returned, so the result is never null.
            string[] array = new string[arrayString.Length - 1];
            for (int i = 0; i < arrayString.Length - 1; i++)
            {
                array[i] = arrayString[i];
            }
            return array;
        }
        /// <summary>
        /// 获取第三层各元素}出现的次数
        /// </summary>
        /// <param name="text">confArray的string</param>
        /// <returns>返回数组</returns>
        string[] GetString2(string text)
        {
            int start = 0;
            int end = 0;

            string temp = "";
            // Drops the first character, which is the entry's leading '{' left by GetString, then
            // one trailing comma if present.
            text = text.Trim().Substring(1, text.Trim().Length - 1);
            if (text.Substring(text.Trim().Length - 1, 1)==",") {
                text = text.Substring(0, text.Trim().Length - 1);
            }
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '{') start++;
                if (text[i] == '}') end++;
                // Commas at depth 0 become separators. For {name = a,options = {{data = 1},{data =
                // 2}},default = 1 the parts are name = a, options = {{data = 1},{data = 2}}, and
                // default = 1.
                if (text[i] == ',' && (start - end) == 0)
                    temp = temp + "〒";
                else
                    temp = temp + text[i];
            }
            return temp.Split('〒');
        }
        /// <summary>
        /// 获取key=value的值
        /// </summary>
        /// <param name="content">包含key的类容</param>
        /// <returns>返回value</returns>
        string GetStringValue(string content)
        {
            // This overload removes double quotes from the value.
            return GetStringValue(content, true);
        }
        /// <summary>
        /// 获取key=value的值
        /// </summary>
        /// <param name="content">包含key的类容</param>
        /// <param name="IsRemoveQuote">是否移除双引号</param>
        /// <returns>返回vaue</returns>
        string GetStringValue(string content, bool IsRemoveQuote)
        {
            // Returns everything after the first '=', trimmed, and keeps any later '=' characters.
            // data = a=b gives a=b, and a part with no '=' gives an empty string.
            int count = 0;
            string output = "";
            for (int i = 0; i < content.Length; i++)
            {
                if (count > 0)
                {
                    output = output + content[i];
                }

                if (content[i] == '=')
                {
                    count++;
                }
            }
            if (IsRemoveQuote)
            {
                return output.Replace("\"", "").Trim();
            }
            else
                return output.Trim();
        }

        /// <summary>
        /// 分割的and和or
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        string GetString3(string text)
        {
            // When the text holds both " and " and " or ", this returns the piece between the
            // first and second " or ", with quotes removed and trimmed. For x and "A" or "B" that
            // is B; for a and b or c or d it is c. Any other text is returned unchanged.
            if (text.Contains(" and ") && text.Contains(" or "))
            {
                // Only "and" and "or" as words are taken, not the letters inside other words.
                return text.Replace(" or ", "〒").Split('〒')[1].Replace("\"", "").Trim();
            }
            else
            {
                return text;
            }
        }

        public Model.ModInfo GetModInfo3(string path)
        {
            // Parses a modinfo file with a line scanner. Attribute lines found by IsModAttribute
            // outside the configuration block are kept as one ※-terminated piece each, and the
            // block's lines are appended joined. Quotes stay in the text: GetStringValue removes
            // them per value, and GetStriingList2 uses them to skip commas inside strings.
            Model.ModInfo modInfo = new Model.ModInfo();
            Model.Configuration config = new Model.Configuration();
            List<Model.Configuration> configurationList = new List<Model.Configuration>();
            List<Model.Option> optionList = new List<Model.Option>();

            // StreamReader(path, false) does not detect the encoding from a byte order mark and
            // reads UTF-8.
            StreamReader sr = new StreamReader(path, false);
            string content;
            string global = "";
            while ((content = sr.ReadLine()) != null)
            {
                content = content.Trim();
                // Running totals of the braces seen in the file. When they match, the block, if
                // one is open, is taken as closed.
                BraceStartNum += CountCharNum(content, '{');
                BraceEndNum += CountCharNum(content, '}');
                if (BraceStartNum == BraceEndNum)
                {
                    IsConfigurationOptions = false;
                }
                // The block starts where the braces balanced before this line, so "{" may open it
                // on the key's own line.
                if (JudgeString(content, "configuration_options")&&BraceStartNum-CountCharNum(content, '{')==BraceEndNum-CountCharNum(content, '}'))
                {
                    // When the block starts at balance, both counters restart at 1 plus this
                    // line's own braces, and the block is read until they balance again.
                    BraceStartNum = 1 + CountCharNum(content, '{');
                    BraceEndNum = 1 + CountCharNum(content, '}');
                    IsConfigurationOptions = true;
                }
                // Attribute lines outside the block lose any trailing -- comment and get the ※
                // terminator.
                if (IsModAttribute(content)&&!IsConfigurationOptions)
                {
                    global = global + content.Replace("--", "〒").Split('〒')[0].Trim() + "※";
                }
                if (IsConfigurationOptions&&BraceStartNum>=BraceEndNum)
                {
                    BraceStartNum += CountCharNum(content, '{');
                    BraceEndNum += CountCharNum(content, '}');
                    // Block lines are appended with their trailing comment cut and no separator,
                    // so the whole block ends up in one piece.
                    global = global +content.Replace("--", "〒").Split('〒')[0].Trim();
                }
            }
            sr.Close();
            string[] modInfoArray = global.Split('※');
            List<string> configurationArray = null;
            List<string> confArray = null;
            List<string> optionsArray = null;
            List<string> optArray = null;
            for (int i = 0; i < modInfoArray.Length; i++)
            {
                if (JudgeString(modInfoArray[i], "configuration_options"))
                {
                    // GetStringValue without quote removal takes everything after the first '=',
                    // which is the block with its outer braces. GetStriingList splits that into
                    // one string per entry table.
                    configurationArray = GetStriingList(GetStringValue(modInfoArray[i], false));
                    if (configurationArray != null)
                    {
                        for (int j = 0; j < configurationArray.Count; j++)
                        {
                            config = new Model.Configuration();
                            // GetStriingList2 splits an entry into key = value parts at top-level
                            // commas that are not inside double quotes.
                            confArray = GetStriingList2(configurationArray[j]);
                            for (int z = 0; z < confArray.Count; z++)
                            {
                                if (confArray[z].Contains("options"))
                                {
                                    // The options value is split the same way, giving one string
                                    // per option table.
                                    optionsArray = GetStriingList2(GetStringValue(confArray[z], false));
                                    if (optionsArray != null)
                                    {
                                        optionList = new List<Model.Option>();
                                        for (int l = 0; l < optionsArray.Count; l++)
                                        {
                                            Model.Option option = new Model.Option();
                                            optArray = GetStriingList2(optionsArray[l]);

                                            for (int b = 0; b < optArray.Count; b++)
                                            {
                                                if (JudgeString(optArray[b], "description"))
                                                {
                                                    option.Description = GetString3(GetStringValue(optArray[b]));
                                                }
                                                else if (JudgeString(optArray[b], "data"))
                                                {
                                                    option.Data = GetStringValue(optArray[b]);
                                                }
                                            }
                                            optionList.Add(option);
                                        }
                                    }
                                }
                                else if (confArray[z].Contains("name"))
                                {
                                    // An empty name ends this entry's part scan. The check goes
                                    // through GetStringValue, so name = "" also counts as empty
                                    // once its quotes are removed.
                                    if ("".Equals(GetStringValue(confArray[z])))
                                    {
                                        break;
                                    }
                                    config.Name = GetStringValue(confArray[z]);
                                }
                                else if (confArray[z].Contains("label"))
                                {
                                    config.Label = GetString3(GetStringValue(confArray[z]));
                                }
                                else if (confArray[z].Contains("hover"))
                                {
                                    config.Hover = GetStringValue(confArray[z]);
                                }
                                else if (confArray[z].Contains("default"))
                                {
                                    config.OptionList = optionList;

                                    config.Default = GetStringValue(confArray[z]);
                                    foreach (Model.Option op in optionList)
                                    {
                                        if (config.Default.Equals(op.Data))
                                        {
                                            config.DefaultDescription = op.Description;

                                            break;
                                        }
                                    }
                                }
                            }
                            configurationList.Add(config);
                        }
                    }
                }
                else if (JudgeString(modInfoArray[i], "name"))
                {
                    if (modInfo.Name == null)
                    {
                        modInfo.Name = GetStringValue(modInfoArray[i]);
                    }
                }
                else if (JudgeString(modInfoArray[i], "description"))
                {
                    modInfo.Description = GetStringValue(modInfoArray[i]);
                }
                else if (JudgeString(modInfoArray[i], "author"))
                {
                    modInfo.Author = GetStringValue(modInfoArray[i]);
                }
                else if (JudgeString(modInfoArray[i], "version"))
                {
                    modInfo.Version = GetStringValue(modInfoArray[i]);
                }
                else if (JudgeString(modInfoArray[i], "dont_starve_compatible"))
                {
                    modInfo.DontStarveCompatible = GetStringValue(modInfoArray[i]);
                }
                else if (JudgeString(modInfoArray[i], "reign_of_giants_compatible"))
                {
                    modInfo.ReignOfGiantsCompatible = GetStringValue(modInfoArray[i]);
                }
                else if (JudgeString(modInfoArray[i], "dst_compatible"))
                {
                    modInfo.DstCompatible = GetStringValue(modInfoArray[i]);
                }
                else if (JudgeString(modInfoArray[i], "all_clients_require_mod"))
                {
                    modInfo.AllClientsRequireMod = GetStringValue(modInfoArray[i]);
                }
                else if (JudgeString(modInfoArray[i], "client_only_mod"))
                {
                    modInfo.ClientOnlyMod = GetStringValue(modInfoArray[i]);
                }
            }
            modInfo.ConfigurationList = configurationList;
            return modInfo;
        }

        /// <summary>
        /// True when the trimmed line starts with any key in attribute; the order of the array does
        /// not change the result.
        /// </summary>
        public  bool IsModAttribute(string content)
        {
            foreach (string item in attribute)
            {
                if (JudgeString(content, item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Case-sensitive prefix test after trimming. "  version = 1" matches "version", and so
        /// does "versions = 1", since only the prefix is compared.
        /// </summary>
        public bool JudgeString(string text, string judgestr)
        {
            text = text.Trim();
            if (text.Length >= judgestr.Length)
            {
                if (text.Substring(0, judgestr.Length).Equals(judgestr))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the occurrences of ch; an empty string gives 0.
        /// </summary>
        public int CountCharNum(string content, char ch)
        {
            int num = 0;
            for (int i = 0; i < content.Length; i++)
            {
                if (content[i] == ch)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// When the trimmed text starts with '{', the first and last characters are dropped, so
        /// {a=1} gives a=1; the last character is taken to be the matching '}'. Text that does not
        /// start with '{' is returned trimmed.
        /// </summary>
        public string RemoveLastBrace(string content)
        {
            content = content.Trim();
            if (!"{".Equals(content.Substring(0, 1)))
            {
                return content;
            }
            return content.Substring(1, content.Length - 2);
        }

        /// <summary>
        /// Splits text into its top-level tables after removing one outer brace pair. A separator
        /// is written after every character at which the brace counts match, and only pieces
        /// containing '{' are kept. For {{a=1},{b=2}} the inner text {a=1},{b=2} becomes
        /// {a=1}〒,〒{b=2}〒, which leaves {a=1} and {b=2}.
        /// </summary>
        public List<string> GetStriingList(string content)
        {
            content = RemoveLastBrace(content);
            int start = 0;
            int end = 0;
            string tempString = "";
            for (int i = 0; i < content.Length; i++)
            {
                if (content[i] == '{')
                {
                    start++;
                }
                if (content[i] == '}')
                {
                    end++;
                }
                tempString = tempString + content[i];
                if (start == end)
                {
                    tempString = tempString + "〒";
                }
            }
            string[] arrayString = tempString.Split('〒');
            List<string> array = new List<string>();
            for (int i = 0; i < arrayString.Length; i++)
            {
                if (arrayString[i].Contains("{"))
                {
                    array.Add(arrayString[i]);
                }
            }
            return array;
        }

        /// <summary>
        /// Splits text into parts at commas outside nested braces and outside double quotes, after
        /// removing one outer brace pair. num counts every '"' seen, so a comma is a separator only
        /// when an even number of quotes comes before it. For {name = "a,b", default = 1} the parts
        /// are name = "a,b" and default = 1, with the parts left untrimmed.
        /// </summary>
        public List<string> GetStriingList2(string content)
        {
            content = RemoveLastBrace(content);
            int start = 0;
            int end = 0;
            int num = 0;
            string tempString = "";
            for (int i = 0; i < content.Length; i++)
            {
                if (content[i] == '{') start++;
                if (content[i] == '}') end++;
                if (content[i] == '"') num++;
                if (start > end)
                    tempString += content[i];
                if (start == end)
                {
                    if (',' == content[i] && num % 2 == 0)
                        tempString += "〒";
                    else
                        tempString += content[i];
                }
            }
            string[] arrayString = tempString.Split('〒');
            List<string> array = new List<string>();
            for (int i = 0; i < arrayString.Length; i++)
            {
                // Pieces of zero or one character, such as the empty piece a trailing comma
                // leaves, are dropped.
                if (arrayString[i].Length > 1)
                    array.Add(arrayString[i]);
            }
            return array;
        }

        /// <summary>
        /// Returns the value of the first line that Common.Utils.JudgeString matches to version,
        /// with quotes removed, or an empty string when no line matches. Reading stops at that
        /// line.
        /// </summary>
        string GetVersion(string path)
        {
            StreamReader sr = new StreamReader(path, false);
            string content;
            string modInfoVersion = "";
            while ((content = sr.ReadLine()) != null)
            {
                if (Common.Utils.JudgeString(content, "version"))
                {
                    modInfoVersion = GetStringValue(content);
                    break;
                }
            }
            sr.Close();
            return modInfoVersion;
        }

        /// <summary>
        /// False when the cache file does not exist. Otherwise the two version strings are compared
        /// exactly, so 1.0 and 1.0.0 count as different.
        /// </summary>
        bool IsEqualsVersion(string modInfoPath,string modInfoCachePath)
        {
            if (!Common.DirFile.IsExistFile(modInfoCachePath))
            {
                return false;
            }
            return GetVersion(modInfoPath).Equals(GetVersion(modInfoCachePath));
        }

        /// <summary>
        /// Rewrites the cache file from a ModInfo by deleting the old file, then writing the
        /// top-level lines and, when there are configurations, a configuration_options table of
        /// entry tables. Version, Name, Description and Author must be non-null because Trim is
        /// called on them. The same holds for each entry's Name, Default and OptionList and for
        /// each option's Description and Data.
        /// </summary>
        void WriteModInfoCache(Model.ModInfo modInfo, string modInfoCachePath)
        {
            Common.DirFile.DeleteFile(modInfoCachePath);

            StringBuilder builder = new StringBuilder();
            builder.Append("version = \"" + modInfo.Version.Trim() + "\"\r\n");
            builder.Append("name = \"" + modInfo.Name.Trim() + "\"\r\n");
            builder.Append("description = \"" + modInfo.Description.Trim() + "\"\r\n");
            builder.Append("author = \"" + modInfo.Author.Trim() + "\"\r\n");
            // These flags are written without quotes, so they stay bare Lua values such as true.
            builder.Append("dont_starve_compatible = " + modInfo.DontStarveCompatible + "\r\n");
            builder.Append("client_only_mod = " + modInfo.ClientOnlyMod + "\r\n");
            builder.Append("all_clients_require_mod = " + modInfo.AllClientsRequireMod + "\r\n");
            // ConfigurationList must be non-null. When it has no entries, the
            // configuration_options block is left out.
            if (modInfo.ConfigurationList.Count > 0)
            {
                builder.Append("configuration_options = \r\n");
                builder.Append("{\r\n");

                foreach (Model.Configuration con in modInfo.ConfigurationList)
                {
                    builder.Append("{\r\n");
                    builder.Append("name = \""+con.Name.Trim()+"\",\r\n");
                    builder.Append("label = \"" + con.Label + "\",\r\n");
                    builder.Append("options = \r\n");
                    builder.Append("{\r\n");
                    foreach (Model.Option opt in con.OptionList)
                    {
                        // Each option is written on one line as {description = ..., data = ...,
                        // hover = ...}. data is always quoted, so a numeric value is written as a
                        // string, and the same holds for default below.
                        builder.Append("{");
                        builder.Append("description = \""+opt.Description.Trim()+"\",");
                        builder.Append("data = \"" + opt.Data.Trim() + "\",");
                        builder.Append("hover = \"" + opt.Hover + "\"");
                        builder.Append("},\r\n");
                    }
                    builder.Append("},\r\n");
                    builder.Append("default = \"" + con.Default.Trim() + "\",\r\n");
                    builder.Append("},\r\n");
                }
                builder.Append("}");
            }
            Common.DirFile.CreateFile(modInfoCachePath,builder.ToString());
        }

    }
}
