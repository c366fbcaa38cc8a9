/*
 * Turns a machine's unique code into a registration code and back. GetRegisterCode encrypts with
 * the two-argument ECB MyAESHelper.AESEncrypt and then applies CommonHelper.Base64Convert.
 * AnalyzeRegisterCode applies CommonHelper.Base64Restore and then AESDecrypt. The one-argument
 * overloads use the static AESKey and the others take a caller key, so a code only decodes with
 * the same key it was made with. GUIDplusUUID builds the 32-character unique code from a GUID and
 * a UUID string.
 */
using System;
using System.Linq;
using System.Text;

namespace RegisterDll.RegHelper
{
    /// <summary>
    /// 注册算法类
    /// </summary>
    public class MyRegister
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        private static string _aesKey = "YOUR_AES_KEY";
        private static string _version = "V1.0";

        /// <summary>
        /// 版本号
        /// </summary>
        public static string Version
        {
            get { return _version; }
        }

        /// <summary>
        /// The key used by the one-argument GetRegisterCode and AnalyzeRegisterCode overloads.
        /// </summary>
        public static string AESKey
        {
            get { return _aesKey; }
        }

        /// <summary>
        /// 生成本机最长的GUID所用的算法(GUID+UUID)
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static string GUIDplusUUID(string guid, string uuid)
        {
            try
            {
                string result = string.Empty;
                // Both strings must be longer than 16 characters; with D-form input,
                // "01234567-89AB-CDEF-…" contributes "01234567-89AB-CD", hyphens included.
                // Otherwise the first 32 characters of guid are used, which throws
                // ArgumentOutOfRangeException if guid is shorter than 32, and a null argument
                // throws as well.
                if (guid.Length > 16 && uuid.Length > 16)
                {
                    string guid16 = guid.Substring(0, 16);
                    string uuid16 = uuid.Substring(0, 16);
                    StringBuilder sb = new StringBuilder();
                    sb.Append(guid16);
                    sb.Append(uuid16);
                    result = sb.ToString();
                }
                else
                {
                    result = guid.Substring(0, 32);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 生成正品验证码(key自定义)
        /// </summary>
        /// <param name="uniqueCode"></param>
        /// <param name="key">自定义key</param>
        /// <returns></returns>
        public static string GetRegisterCode(string uniqueCode,string key)
        {
            try
            {
                if (string.IsNullOrEmpty(uniqueCode)) return null;
                // Because ECB uses no vector, the same uniqueCode and key always produce the same
                // registration code.
                string aesValue = MyAESHelper.AESEncrypt(uniqueCode, key);
                return CommonHelper.Base64Convert(aesValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }
        /// <summary>
        /// 生成正品验证码
        /// </summary>
        /// <param name="uniqueCode"></param>
        /// <returns></returns>
        public static string GetRegisterCode(string uniqueCode)
        {
            try
            {
                if (string.IsNullOrEmpty(uniqueCode)) return null;
                string aesValue = MyAESHelper.AESEncrypt(uniqueCode, AESKey);
                string code = CommonHelper.Base64Convert(aesValue);
                return code;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 解析正品验证码(key自定义)
        /// </summary>
        /// <param name="regCode"></param>
        /// <returns></returns>
        public static string AnalyzeRegisterCode(string regCode,string key)
        {
            try
            {
                if (string.IsNullOrEmpty(regCode)) return null;
                // Base64Restore is applied before decrypting, the reverse of the order in
                // GetRegisterCode; a code made with a different key usually fails with
                // CryptographicException.
                string _regCode = CommonHelper.Base64Restore(regCode);
                string result = MyAESHelper.AESDecrypt(_regCode, key);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 解析正品验证码(key为本类的Key静态)
        /// </summary>
        /// <param name="regCode"></param>
        /// <returns></returns>
        public static string AnalyzeRegisterCode(string regCode)
        {
            try
            {
                if (string.IsNullOrEmpty(regCode)) return null;
                string _regCode = CommonHelper.Base64Restore(regCode);
                string result = MyAESHelper.AESDecrypt(_regCode, AESKey);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

    }
}
