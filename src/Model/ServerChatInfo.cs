/*
 * A chat log entry: a name and its content, both strings.
 */
namespace Model
{
    /// <summary>
    /// 服务器聊天日志实体
    /// </summary>
    public class ServerChatInfo
    {
        public string Name { get; set; }
        public string Content { get; set; }
    }
}
