/*
 * Derives a machine identifier from CPU and hard-disk ID strings, and provides helpers that
 * validate and reformat Guid strings. GetMachineGUID hashes the two IDs with MyMD5Helper, passes
 * the digest through CommonHelper.SubString, checks that it parses as a Guid and then formats it.
 * The same two IDs always give the same result. The other helpers parse with the Guid constructor,
 * which accepts the N, D, B, P and X text forms, and then print in a chosen form.
 */
using System;

namespace RegisterDll.RegHelper
{
    /// <summary>
    /// GUID的帮助类
    /// </summary>
    public class MyGUIDHelper
    {
        /// <summary>
        /// 生成机器唯一的GUID,返回标准格式
        /// </summary>
        /// <param name="cpuID"></param>
        /// <param name="harddiskID"></param>
        public static string GetMachineGUID(string cpuID, string harddiskID)
        {
            try
            {
                // The two IDs are joined with no separator, so "AB"+"C" and "A"+"BC" hash alike;
                // if both are null or empty, GetMD5Hash returns null.
                string md5 = MyMD5Helper.GetMD5Hash(cpuID + harddiskID);
                string subString = CommonHelper.SubString(md5, 32);
                // A null or unparsable result makes the method return null instead of throwing.
                if (IsGUIDFormat(subString))
                {
                    // E.g. "0123456789abcdef0123456789abcdef" becomes
                    // "01234567-89AB-CDEF-0123-456789ABCDEF".
                    return ChangeToGUID(subString);//转换成标准形式的GUID
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 生成机器唯一的GUID,返回未转换格式的字符串
        /// </summary>
        /// <param name="cpuID"></param>
        /// <param name="harddiskID"></param>
        /// <param name="isNormal">未使用</param>
        /// <returns></returns>
        public static string GetMachineGUID(string cpuID, string harddiskID, bool isNormal)
        {
            try
            {
                string md5 = MyMD5Helper.GetMD5Hash(cpuID + harddiskID);
                string subString = CommonHelper.SubString(md5, 32);
                // Returns the validated digits unchanged instead of converting them to D form;
                // isNormal does not affect the result.
                return IsGUIDFormat(subString) ? subString : null;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 检测GUID格式
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsGUIDFormat(string input)
        {
            try
            {
                if (string.IsNullOrEmpty(input)) return false;
                // The constructor throws FormatException on bad text, which the catch turns into
                // false.
                Guid validator = new Guid(input);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 转换成标准格式的GUID "D" Format = 00000000-0000-0000-0000-000000000000
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ChangeToGUID(string input)
        {
            try
            {
                if (string.IsNullOrEmpty(input)) return null;
                Guid guid = new Guid(input);
                return guid.ToString("D").ToUpper();
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// 转换成标准格式的GUID
        /// </summary>
        /// <param name="input"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string ChangeToGUID(string input, string format)
        {
            try
            {
                if (string.IsNullOrEmpty(input)) return null;
                Guid guid = new Guid(input);
                // An unsupported format string throws FormatException, as does input that is not a
                // Guid.
                return guid.ToString(format);
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// GUID转换为字符串,格式：N
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static string GUIDToString(string guid)
        {
            try
            {
                if (string.IsNullOrEmpty(guid)) return null;
                Guid guidValidation = new Guid(guid);
                // "N" gives 32 lowercase hex digits with no hyphens, the reverse of ChangeToGUID.
                return guidValidation.ToString("N");
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }
    }
}
