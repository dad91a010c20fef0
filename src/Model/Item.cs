/*
 * A value paired with a display name, both plain strings.
 */
namespace Model
{
    /// <summary>
    /// 物品实体
    /// </summary>
    public class Item
    {
        public string Value { get; set; }
        public string Name { get; set; }
    }
}
