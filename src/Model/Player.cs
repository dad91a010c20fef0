/*
 * A player's id, name and role as strings, with IsOnLine printed by Program as online or offline.
 */
namespace Model
{
    /// <summary>
    /// 玩家实体
    /// </summary>
    public class Player
    {
        public string KleiId { get; set; }
        public string UserName { get; set; }
        public string Role { get; set; }
        public bool IsOnLine { get; set; }
    }
}
