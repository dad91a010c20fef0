using System;

namespace Common
{
    /// <summary>
    /// 全局参数，ConfigBll.Initialize 从配置文件读入
    /// </summary>
    public static class DataBase
    {
        /// <summary>
        /// 我的文档路径（Mono 下为 $HOME）
        /// </summary>
        public static string MyDocuments = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// 本软件的文档路径
        /// </summary>
        public static string SoftwareDocumentPath = MyDocuments;
        /// <summary>
        /// 本软件的文件夹名称
        /// </summary>
        public static string GameCenter = "GameCenter";
        public static string KleiDocumentPath = @"\Klei";
        public static string GameDocumentName = "DoNotStarveTogether";
        /// <summary>
        /// config_version.txt 应保存的配置版本
        /// </summary>
        public static string ConfigVersion = "1.0.0";
        public static string ServerBasePath = "";
        public static string ClientBasePath = "";
        public static string Version = "";
        public static string CertificatePassword = "";
        public static string ClusterToken = "";
        public static string VersionNO = "";
        /// <summary>
        /// 是否启用Mod设置（modoverrides.lua 的 --@ 行）
        /// </summary>
        public static bool UseModSet;

        /// <summary>
        /// 获取存档文件夹名称
        /// </summary>
        /// <param name="GameNo">存档编号</param>
        public static string GetGameClusterName(int GameNo)
        {
            return "Cluster_" + GameNo;
        }
    }
}
