/*
 * Thin helpers over System.IO for files and folders, with all text read and written as UTF-8.
 * ReadFileCreate combines CreateDirectory, CreateFile and ReadFile so that a missing file is made
 * empty before it is read. CopyFolder recurses through GetDirectories, which joins child paths
 * with a backslash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Common
{
    /// <summary>
    /// 文件和文件夹操作，文本一律为 UTF-8
    /// </summary>
    public static class DirFile
    {
        /// <summary>
        /// Passing false means CreateFile writes no byte order mark.
        /// </summary>
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static bool IsExistFile(string path)
        {
            return File.Exists(path);
        }

        public static bool IsExistDirectory(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// 创建文件夹（含上级文件夹），已存在时不报错
        /// </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 删除文件，不存在时不报错
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// 按行读取文件
        /// </summary>
        public static List<string> ReadFile(string path)
        {
            return File.ReadAllLines(path, Utf8).ToList();
        }

        /// <summary>
        /// 按行读取文件，文件或文件夹不存在时先创建空文件
        /// </summary>
        public static List<string> ReadFileCreate(string path)
        {
            if (!File.Exists(path))
            {
                // The folder is whatever comes before the last backslash or slash, so "C:\a\b.txt"
                // gives "C:\a". A path with neither separator gives -1, and Substring then throws.
                CreateDirectory(path.Substring(0, path.LastIndexOfAny(new char[] { '\\', '/' })));
                CreateFile(path, "");
            }
            return ReadFile(path);
        }

        /// <summary>
        /// 写入文件，已存在时覆盖
        /// </summary>
        public static void CreateFile(string path, string text)
        {
            File.WriteAllText(path, text, Utf8);
        }

        /// <summary>
        /// 获取子文件夹的完整路径，以 path + "\" + 文件夹名 拼接
        /// </summary>
        public static string[] GetDirectories(string path)
        {
            // Each entry is rebuilt as the given path plus a backslash plus the folder name, so
            // callers get back the prefix they passed. The case-insensitive sort makes the order
            // independent of the file system.
            string[] directories = Directory.GetDirectories(path).Select(d => path + "\\" + Path.GetFileName(d)).ToArray();
            Array.Sort(directories, StringComparer.OrdinalIgnoreCase);
            return directories;
        }

        /// <summary>
        /// 复制文件夹（含子文件夹），覆盖已有文件
        /// </summary>
        public static void CopyFolder(string from, string to)
        {
            CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, to + "\\" + Path.GetFileName(file), true);
            }
            foreach (string directory in GetDirectories(from))
            {
                // The child name is taken after the last backslash, which matches the form
                // GetDirectories builds.
                CopyFolder(directory, to + "\\" + directory.Substring(directory.LastIndexOf("\\") + 1));
            }
        }
    }
}
