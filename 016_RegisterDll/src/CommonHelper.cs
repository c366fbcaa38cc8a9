/*
 * Converts byte arrays to uppercase hex text and back, and swaps '/' with '-' in a string and
 * back. Base64Convert and Base64Restore undo each other only when the input has no '-' of its own;
 * standard Base64 text uses '/' but never '-', so it round-trips. MyActivation wraps its RSA
 * results with this pair. The class keeps no state.
 */
using System;
using System.Linq;
using System.Text;

namespace RegisterDll
{
    public class CommonHelper
    {
        #region ToHexString
        /// <summary>
        /// 将byte[]改为16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToHexString(byte[] bytes)
        {
            try
            {
                string hexString = string.Empty;
                // A null array yields an empty string instead of throwing; each byte adds exactly
                // two digits, so {0x0A, 0xFF} gives "0AFF".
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
        #endregion //ToHexString

        #region GetBytes
        /// <summary>
        /// 将16进制字符串改为byte[]
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] GetBytes(string hexString)
        {
            try
            {
                // Spaces are removed first, so "0A FF" parses like "0AFF"; a null argument throws
                // here.
                hexString = hexString.Replace(" ", "");
                // An odd digit count gets a trailing space so the length divides by two; that
                // space then ends up in the last pair.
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
        #endregion //GetBytes

        #region Base64Convert
        /// <summary>
        /// 用于converte普通字符串使其符合网址格式要求
        /// "/"置换成"-"
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string Base64Convert(string input)
        {
            try
            {
                string output = string.Empty;
                // Null or empty input returns an empty string, never null.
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
        #endregion //Base64Convert

        #region Base64Restore
        /// <summary>
        /// 用于Restore Convert之后的字符串为原始字符串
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
                // Reverses Base64Convert: "ab-c" becomes "ab/c".
                output = input.Replace("-", "/"); ;//置换
                return output;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion //Base64Restore
    }
}
