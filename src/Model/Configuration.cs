/*
 * One mod setting: its name, label, hover text, default value and default text, plus the choices
 * in OptionList, each null until set.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// Mod配置项实体
    /// </summary>
    public class Configuration
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Hover { get; set; }
        public string Default { get; set; }
        public string DefaultDescription { get; set; }
        public List<Option> OptionList { get; set; }
    }
}
