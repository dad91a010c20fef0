/*
 * One choice of a mod setting: its Description, Data and Hover text, all strings.
 */
namespace Model
{
    /// <summary>
    /// Mod配置项的选项实体
    /// </summary>
    public class Option
    {
        public string Description { get; set; }
        public string Data { get; set; }
        public string Hover { get; set; }
    }
}
