/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the 16-byte digest as 32 lowercase hex
 * characters. MyGUIDHelper uses it to build the machine identifier.
 */
using System;
using System.Linq;
using System.Text;

using System.Security.Cryptography;

namespace RegisterDll.RegHelper
{
    /// <summary>
    /// MD5的帮助类
    /// </summary>
    public class MyMD5Helper
    {
        //MD5 128bit的摘要算法。

        static string _version = "V1.0";

        /// <summary>
        /// 版本号
        /// </summary>
        public static string Version
        {
            get { return _version; }
        }

        /// <summary>
        /// 取得Hash值
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string GetMD5Hash(string input)
        {
            try
            {
                // Null or empty input returns null rather than the hash of an empty string, so
                // callers must handle null.
                if (string.IsNullOrEmpty(input))
                    return null;

                MD5 md5 = MD5.Create();
                byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder sb = new StringBuilder();

                //x2：两个字符宽度，不足两位时补0。
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Each byte becomes exactly two characters, e.g. 10 gives "0a", so 16 bytes
                    // always give 32 characters.
                    sb.Append(bytes[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
