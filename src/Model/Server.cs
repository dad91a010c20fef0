/*
 * The server.ini settings, with ports and id as ints and is_master as a bool, unlike the
 * string-only Cluster.
 */
namespace Model
{
    /// <summary>
    /// 服务器配置（server.ini）实体
    /// </summary>
    public class Server
    {
        public int server_port { get; set; }
        public bool is_master { get; set; }
        public string name { get; set; }
        public int id { get; set; }
        public int master_server_port { get; set; }
        public int authentication_port { get; set; }
    }
}
