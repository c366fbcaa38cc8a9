/*
 * Checks and reformats hyphenated UUID strings and creates new random ones with Guid.NewGuid.
 * Unlike the machine identifier in MyGUIDHelper, each GetSoftwareUUID call returns a different
 * value.
 */
using System;
using System.Text.RegularExpressions;

namespace RegisterDll.RegHelper
{
    /// <summary>
    /// UUID的帮助类，取得随机UUID方法。
    /// </summary>
    public class MyUUIDHelper
    {
        /// <summary>
        /// UUID检测格式
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsUUIDFormat(string input)
        {
            try
            {
                if (string.IsNullOrEmpty(input)) return false;
                // Anchored and case-insensitive, it accepts only the 8-4-4-4-12 hyphenated hex
                // form; braced or 32-digit forms return false.
                Match match = Regex.Match(input, @"^[a-f0-9]{8}(-[a-f0-9]{4}){3}-[a-f0-9]{12}$", RegexOptions.IgnoreCase);
                return match.Success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 转换为标准字符串格式
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ChangeToFormat(string input)
        {
            try
            {
                string result = string.Empty;
                if (string.IsNullOrEmpty(input)) return result;
                // Removes every hyphen without checking the format, so a 36-character D string
                // becomes 32 characters; empty input gives an empty string, not null.
                result = input.Replace("-", "");
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 生成新的UUID字符串.
        /// 每调用一次换一次.
        /// </summary>
        /// <returns></returns>
        public static string GetSoftwareUUID()
        {
            try
            {
                // "D" gives 36 lowercase characters with hyphens.
                return Guid.NewGuid().ToString("D");
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 按指定格式生成新的UUID字符串.
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string GetSoftwareUUID(string format)
        {
            try
            {
                // Accepts N, D, B, P or X; null or empty also gives D, and any other format throws
                // FormatException.
                return Guid.NewGuid().ToString(format);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
