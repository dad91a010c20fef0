/*
 * A server log entry, shaped like ServerChatInfo: a name and its content.
 */
namespace Model
{
    /// <summary>
    /// 服务器日志实体
    /// </summary>
    public class ServerInfo
    {
        public string Name { get; set; }
        public string Content { get; set; }
    }
}
