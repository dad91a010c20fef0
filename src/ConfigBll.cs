/*
 * Manages the program's own config.ini under SoftwareDocumentPath\GameCenter\Config, plus a
 * version file beside it. IsConfig reports whether the stored config version matches
 * DataBase.ConfigVersion. Initialize loads the base paths, version and tokens from the INI into
 * DataBase, and derives the game document folder name and the server build number. The other
 * methods pass straight through to the INIFile created when the object is built.
 */
using Common;
using System;
using System.IO;
using System.Linq;

namespace Bll
{
    public class ConfigBll
    {
        /// <summary>
        /// The path is fixed when the object is constructed, so DataBase.SoftwareDocumentPath and
        /// DataBase.GameCenter must already be set by then.
        /// </summary>
        INIFile configFile = new INIFile(DataBase.SoftwareDocumentPath + @"\" + DataBase.GameCenter + @"\Config\config.ini");
        /// <summary>
        /// 用于判断配置参数文件的版本
        /// </summary>
        /// <returns>true:版本一致false：版本不一致</returns>
        public bool IsConfig()
        {
            // Removing the version file when config.ini is missing makes the check below find no
            // version and report a mismatch.
            if (DirFile.IsExistFile(DataBase.SoftwareDocumentPath + @"\" + DataBase.GameCenter + @"\Config\config.ini") == false)
            {
                DirFile.DeleteFile(DataBase.SoftwareDocumentPath + @"\" + DataBase.GameCenter + @"\Config\config_version.txt");
            }

            // Reads the version file, and creates it when absent. An empty file counts as a version
            // mismatch.
            if (DirFile.ReadFileCreate(DataBase.SoftwareDocumentPath + @"\" + DataBase.GameCenter + @"\Config\config_version.txt").Count < 1)
            {
                return false;
            }
            // Only the first line of the version file is compared, and it must equal
            // DataBase.ConfigVersion exactly.
            if (DataBase.ConfigVersion.Equals(DirFile.ReadFileCreate(DataBase.SoftwareDocumentPath + @"\" + DataBase.GameCenter + @"\Config\config_version.txt")[0]))
            {
                return true;
            }
            return false;
        }

        public void Initialize()
        {
            if (DirFile.IsExistDirectory(DataBase.SoftwareDocumentPath + @"\" + DataBase.GameCenter + @"\Config") == false)
            {
                DirFile.CreateDirectory(DataBase.SoftwareDocumentPath + @"\" + DataBase.GameCenter + @"\Config");
            }
            DataBase.ServerBasePath = ReadConfigFile("BASE", "ServerPath");
            DataBase.ClientBasePath = ReadConfigFile("BASE", "ClientPath");
            DataBase.Version = ReadConfigFile("BASE", "Version");
            DataBase.CertificatePassword = ReadConfigFile("BASE", "CertificatePassword");
            // A stored token of ten characters or fewer is ignored, and DataBase.ClusterToken
            // keeps its current value.
            if (ReadConfigFile("BASE", "ClusterToken").Length > 10)
            {
                DataBase.ClusterToken = ReadConfigFile("BASE", "ClusterToken");
            }

            // Only these two Version values set GameDocumentName. Any other value leaves it
            // unchanged.
            if ("steam_release".Equals(DataBase.Version))
            {
                DataBase.GameDocumentName = "DoNotStarveTogether";
            }
            else if ("steam_beta".Equals(DataBase.Version))
            {
                DataBase.GameDocumentName = "DoNotStarveTogetherANewReignBeta";
            }
            if (DirFile.IsExistFile(DataBase.ServerBasePath + @"\version.txt"))
            {
                // The build number is the first line of version.txt in the server folder. It is
                // left unchanged when that file is absent.
                DataBase.VersionNO = DirFile.ReadFile(DataBase.ServerBasePath + @"\version.txt")[0];
            }
        }
        /// <summary>
        /// 写入配置文件的内容
        /// </summary>
        /// <param name="Section">主要配置节点名称</param>
        /// <param name="Key">子配置节点名称</param>
        /// <param name="Value">子配置节点的值</param>
        public void WriteConfigFile(string Section, string Key, string Value)
        {
            configFile.IniWriteValue(Section, Key, Value);
        }
        /// <summary>
        /// 读取配置文件的内容
        /// </summary>
        /// <param name="Section">主要配置节点名称</param>
        /// <param name="Key">子配置节点名称</param>
        /// <returns>子配置节点的值</returns>
        public string ReadConfigFile(string Section, string Key)
        {
            return configFile.IniReadValue(Section, Key);
        }
        /// <summary>
        /// 清空配置文件的所有节点内容
        /// </summary>
        public void ClearAllSection()
        {
            configFile.ClearAllSection();
        }
        /// <summary>
        /// 清空配置文件的指定节点下的所有内容
        /// </summary>
        /// <param name="Section">指定的节点名称</param>
        public void ClearSection(string Section)
        {
            configFile.ClearSection(Section);
        }
    }
}
