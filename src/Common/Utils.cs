/*
 * Two string tests. JudgeString checks a trimmed prefix using ordinal comparison. IsNumeric
 * accepts an optional sign, digits and an optional fraction, so "1e3", ".5" and "5." all fail.
 */
using System;
using System.Text.RegularExpressions;

namespace Common
{
    public static class Utils
    {
        /// <summary>
        /// 判断去掉首尾空白的字符串是否以指定字符串开头
        /// </summary>
        public static bool JudgeString(string text, string start)
        {
            return text.Trim().StartsWith(start, StringComparison.Ordinal);
        }

        /// <summary>
        /// 判断字符串是否为数字，如 10、-1、0.5
        /// </summary>
        public static bool IsNumeric(string value)
        {
            return Regex.IsMatch(value, @"^[+-]?\d+(\.\d+)?$");
        }
    }
}
