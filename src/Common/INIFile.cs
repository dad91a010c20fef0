/*
 * Reads and writes key=value lines grouped under [section] headers, comparing section and key
 * names without regard to case. Every call reloads the whole file through DirFile, and each write
 * rewrites it through Save, so nothing is cached between calls. Lines before the first header
 * belong to a null section and match no named section. Save skips writing when the file's folder
 * is absent, so such writes are lost without an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>
    /// INI 文件读写，节点和键名不区分大小写
    /// </summary>
    public class INIFile
    {
        private readonly string path;

        public INIFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// 写入键值：键存在时替换该行，否则加到节点末尾，节点不存在时加到文件末尾
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = DirFile.IsExistFile(path) ? DirFile.ReadFile(path) : new List<string>();
            string line = Key + "=" + Value;
            // insertIndex points just after the last header or non-blank line of the target
            // section, so a new key goes after existing keys but before trailing blank lines; -1
            // means the section was not found. Example: for [BASE], a=1, blank, [OTHER],
            // insertIndex ends at 2, so b=2 is placed between a=1 and the blank line.
            int insertIndex = -1;
            string section = null;
            for (int i = 0; i < lines.Count; i++)
            {
                string name = SectionName(lines[i]);
                if (name != null)
                {
                    section = name;
                    if (Same(section, Section)) insertIndex = i + 1;
                }
                else if (Same(section, Section))
                {
                    if (IsKey(lines[i], Key))
                    {
                        // The first matching key is replaced in place and the method returns, so
                        // any later duplicate of that key is left unchanged.
                        lines[i] = line;
                        Save(lines);
                        return;
                    }
                    if (lines[i].Trim().Length > 0) insertIndex = i + 1;
                }
            }
            if (insertIndex < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(line);
            }
            else
            {
                lines.Insert(insertIndex, line);
            }
            Save(lines);
        }

        /// <summary>
        /// 读取键值，文件、节点或键不存在时返回空字符串
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!DirFile.IsExistFile(path)) return "";
            string section = null;
            foreach (string line in DirFile.ReadFile(path))
            {
                string name = SectionName(line);
                if (name != null)
                {
                    section = name;
                }
                else if (Same(section, Section) && IsKey(line, Key))
                {
                    // The value is everything after the first '=', trimmed, so a value may itself
                    // contain '='. The first match in the file wins.
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// 清空所有节点
        /// </summary>
        public void ClearAllSection()
        {
            Save(new List<string>());
        }

        /// <summary>
        /// 删除指定节点及其下所有键
        /// </summary>
        public void ClearSection(string Section)
        {
            if (!DirFile.IsExistFile(path)) return;
            List<string> lines = new List<string>();
            bool inSection = false;
            foreach (string line in DirFile.ReadFile(path))
            {
                string name = SectionName(line);
                if (name != null)
                {
                    // The header is tested before the add, so the target section's header is
                    // dropped along with its keys. Other headers, and any lines before the first
                    // header, are kept.
                    inSection = Same(name, Section);
                }
                if (!inSection) lines.Add(line);
            }
            Save(lines);
        }

        /// <summary>
        /// 节点行返回节点名称，其他行返回 null
        /// </summary>
        static string SectionName(string line)
        {
            line = line.Trim();
            return line.StartsWith("[") && line.EndsWith("]") ? line.Substring(1, line.Length - 2).Trim() : null;
        }

        static bool IsKey(string line, string Key)
        {
            int index = line.IndexOf('=');
            // Requiring index > 0 rules out lines with no '=' and lines that start with '=', so an
            // empty key name never matches.
            return index > 0 && Same(line.Substring(0, index).Trim(), Key);
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 保存文件，文件所在文件夹不存在时不写入也不报错（不创建文件夹）
        /// </summary>
        void Save(List<string> lines)
        {
            int index = path.LastIndexOfAny(new char[] { '\\', '/' });
            // A bare file name (index -1) or a path whose only separator is the first character
            // (index 0) skips the folder check and is written directly.
            if (index > 0 && !DirFile.IsExistDirectory(path.Substring(0, index))) return;
            DirFile.CreateFile(path, string.Concat(lines.Select(line => line + "\r\n")));
        }
    }
}
