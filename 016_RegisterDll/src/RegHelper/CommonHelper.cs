/*
 * Provides the same byte/hex conversions and '/' to '-' swap as RegisterDll.CommonHelper in a
 * separate namespace, plus SubString for taking a fixed-length prefix. Code inside namespace
 * RegisterDll, such as MyActivation, resolves the bare name CommonHelper to the other class, not
 * this one. All methods are static and keep no state.
 */
using System;
using System.Linq;
using System.Text;

namespace RegisterDll.RegHelper
{
    public class CommonHelper
    {
        #region 子字符串
        /// <summary>
        /// 截取指定长度的子字符串
        /// </summary>
        /// <param name="input"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string SubString(string input, int length)
        {
            try
            {
                // Returns null, not an empty string, for null or empty input.
                if (string.IsNullOrEmpty(input))
                {
                    return null;
                }
                // A too-short input also gives null rather than a shorter prefix: ("abcdef", 3)
                // gives "abc", ("ab", 3) gives null. A negative length passes this check and makes
                // Substring throw, which is rethrown.
                if (input.Length < length)
                {
                    return null;
                }
                return input.Substring(0, length);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion //子字符串

        #region ToHexString
        /// <summary>
        /// byte[]=>16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToHexString(byte[] bytes)
        {
            try
            {
                string hexString = string.Empty;
                // Null yields an empty string; each byte becomes two uppercase digits, e.g. {0x01,
                // 0xAB} gives "01AB".
                if (bytes != null)
                {
                    StringBuilder strB = new StringBuilder();
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        strB.Append(bytes[i].ToString("X2"));
                    }
                    hexString = strB.ToString();
                }
                return hexString;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        #endregion

        #region GetBytes
        /// <summary>
        /// 16进制字符串=>byte[]
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] GetBytes(string hexString)
        {
            try
            {
                // Spaces are dropped before parsing; a null string throws here.
                hexString = hexString.Replace(" ", "");
                // Odd-length text is padded with a space so that Length / 2 covers every digit,
                // e.g. 5 digits give 3 bytes with the space in the last pair.
                if ((hexString.Length % 2) != 0)
                    hexString += " ";
                byte[] returnBytes = new byte[hexString.Length / 2];
                for (int i = 0; i < returnBytes.Length; i++)
                    returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
                return returnBytes;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        #endregion

        #region Base64Convert
        /// <summary>
        /// 封装将普通字符串置换成符合网址命名规则的字符串
        /// 用以在命名文件时候解决非法字符问题
        /// 解析字符串时需与Base64Restore配合解决
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string Base64Convert(string input)
        {
            try
            {
                string output = string.Empty;
                // Null or empty input gives an empty string, unlike SubString's null.
                if (string.IsNullOrEmpty(input))
                {
                    return output;
                }
                output = input.Replace("/", "-");//置换
                return output;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Base64Restore
        /// <summary>
        /// Convert字符串还原
        ///用以在命名文件时候解决非法字符问题
        ///解析字符串时使用
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string Base64Restore(string input)
        {
            try
            {
                string output = string.Empty;
                if (string.IsNullOrEmpty(input))
                {
                    return output;
                }
                // Every '-' becomes '/', including any that were in the text before Base64Convert,
                // so the round trip only holds for input without '-'.
                output = input.Replace("-", "/"); ;//置换
                return output;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
