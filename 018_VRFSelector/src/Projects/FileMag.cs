/*
 * Stores the user permission DataTable in a per-user config file as DES-encrypted XML. Saving
 * serializes the table with XmlSerializer through Set, then EncryptFile rewrites the file as the
 * Base64 of the DES ciphertext. Loading reads the file through DecryptFileToString, which returns
 * plain XML unchanged and decrypts anything else, and Get then deserializes the result. Both
 * directions derive the key with CreateBsKey and use the same fixed IV array. Public methods log
 * failures: saving swallows them, and loading returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using System.Data;
using VRFCommon;
using VRFCommon.Helper;

namespace VRFSelector.Projects
{
    /// <summary>
    /// 文件处理类
    /// </summary>
    public class FileMag
    {
        #region 文件序列化反序列化、加解密

        /// <summary>
        /// Serializes an object to a file.
        /// </summary>
        private static bool Set<T>(string path, T entity)
        {
            // This throw sits outside the try, so it reaches the caller instead of becoming false.
            // SaveUserPermission catches and logs it.
            if (entity == null)
                throw new Exception("Parameter humanResource is null!");

            FileStream fw = null;
            try
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(T));
                // FileMode.Create truncates any existing file before writing. Any serialization or
                // IO error closes the stream, is logged, and yields false.
                fw = new FileStream(path, FileMode.Create, FileAccess.Write);
                xmlSer.Serialize(fw, entity);
                fw.Close();
                return true;
            }
            catch
            {
                if (fw != null)
                    fw.Close();

                VRFHelper.Logger.Log(LogType.Warn, "FileMag类中,序列化文件时出现问题,bool Set<T>().");
                return false;
            }
        }

        /// <summary>
        /// Deserializes an object from an xml string.
        /// </summary>
        private static T Get<T>(string source)
        {
            // Deserializes from a string, not a file. Any failure, including a null source from a
            // failed decrypt, is logged and rethrown as a generic exception.
            var result = default(T);
            StringReader reader = null;
            try
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(T));
                reader = new StringReader(source);
                result = (T)xmlSer.Deserialize(reader);
                reader.Close();
                return result;
            }
            catch (Exception ex)
            {
                if (reader != null)
                    reader.Close();

                VRFHelper.Logger.Log(LogType.Warn, "FileMag类中,序列化文件时出现问题,T Get<T>()." + ex.Message);
                throw new Exception("Xml deserialization failed!");
            }
        }

        private static string SecretKey = "SECRET_KEY_PLACEHOLDER";//加密密钥
        /// <summary>
        /// 加密文件
        /// </summary>
        private static bool EncryptFile(string sInputFilename, string sKey)
        {
            // If the file is missing, the StreamReader throws outside the inner try, so the
            // exception reaches the caller instead of returning false.
            using (StreamReader reader = new StreamReader(sInputFilename))
            {
                try
                {
                    string fileStreamContent = reader.ReadToEnd();
                    // The reader is closed before the same path is reopened for writing, so the
                    // read handle does not block the write.
                    reader.Close();

                    FileStream fw = new FileStream(sInputFilename, FileMode.OpenOrCreate, FileAccess.Write);

                    byte[] bt = Encoding.UTF8.GetBytes(DesEncrypt(sKey, fileStreamContent));
                    fw.Write(bt, 0, bt.Length);

                    fw.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Warn, "FileMag类中,加密文件时出现问题,EncryptFile()." + ex.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// 解密文件
        /// </summary>
        private static string DecryptFileToString(string sInputFilename, string sKey)
        {
            // As in EncryptFile, a missing file throws here, outside the try. OpenUserPermission
            // catches it and returns null.
            using (StreamReader reader = new StreamReader(sInputFilename))
            {
                try
                {
                    StringBuilder strfile = new StringBuilder();
                    strfile.Append(reader.ReadToEnd());
                    reader.Close();
                    string result = strfile.ToString();
                    // Content starting with the XML declaration is treated as unencrypted and
                    // returned as-is. A file whose encryption step failed after Set therefore
                    // still loads.
                    if (result.StartsWith("<?xml version="))//如果是普通的xml文件  不含加密信息
                    {
                        return result;
                    }
                    else
                    {
                        // A failure here, such as invalid Base64 or a failed DES final block, is
                        // caught below and turned into null.
                        return DesDecrypt(sKey, strfile);
                    }

                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Warn, "FileMag类中,解密文件字符串时出现问题,DecryptFileToString()." + ex.ToString());
                    return null;
                }
            }
        }
        /// <summary>
        /// 创建加密用的key,主要是解决秘钥不够问题
        /// </summary>
        /// <param name="key"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private static byte[] CreateBsKey(string key, int len)
        {
            // Builds a key of exactly len characters. A longer key is cut to its first len
            // characters. A shorter key repeats its UTF-8 bytes cyclically, so "abc" with len 8
            // gives the bytes a b c a b c a b.
            byte[] bs = new byte[len];
            if (key.Length >= len)//秘钥长度 大于 默认长度
            {
                bs = Encoding.UTF8.GetBytes(key.Substring(0, len));
            }
            else//秘钥长度  小于 默认长度  需要额外生成
            {
                byte[] bskey = Encoding.UTF8.GetBytes(key);
                int index = 0;
                for (int i = 0; i < len; i++)
                {
                    bs[i] = bskey[index];
                    index++;
                    if (index >= bskey.Length)
                    {
                        index = 0;
                    }
                }
            }
            return bs;
        }

        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="key"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        private static string DesEncrypt(string key, string source)
        {
            //指定密钥 与init向量 确保两个值与加密时用到的一致  
            byte[] Keys = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            //DES加密的key必须是 8位的   
            byte[] bskey = CreateBsKey(key, Keys.Length);
            // DESCryptoServiceProvider defaults to CBC mode with PKCS7 padding. The same
            // CreateBsKey key and IV array must be used again in DesDecrypt.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] bssource = Encoding.UTF8.GetBytes(source);
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(bskey, Keys), CryptoStreamMode.Write);
            cStream.Write(bssource, 0, bssource.Length);
            // FlushFinalBlock writes the last padded block, and the ciphertext is incomplete
            // without it.
            cStream.FlushFinalBlock();
            StringBuilder sb = new StringBuilder();
            sb.Append(Convert.ToBase64String(mStream.ToArray()));
            //修复Base64加密的问题  将源码中的Base64加密 引出的“==” 或“=”符号处理掉  
            int i = sb.Length % 4;
            if (i != 0)
            {
                for (int j = 0; j < i; j++)
                {
                    sb.Append("=");
                }
            }

            mStream.Close();
            return sb.ToString();
        }
        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="key"></param>
        /// <param name="destring"></param>
        /// <returns></returns>
        private static string DesDecrypt(string key, StringBuilder destring)
        {
            byte[] Keys = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            //DES加密的key必须是 8位的   
            byte[] bskey = CreateBsKey(key, Keys.Length);

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            //修复Base64加密的问题  将源码中的Base64加密 引出的“==” 或“=”符号处理掉  
            int i = destring.Length % 4;
            if (i != 0)
            {
                for (int j = 0; j < (4 - i); j++)
                {
                    destring.Append("=");
                }
            }
            byte[] bs = Convert.FromBase64String(destring.ToString());
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(bskey, Keys), CryptoStreamMode.Write);
            cStream.Write(bs, 0, bs.Length);
            // FlushFinalBlock checks and removes the padding, so a wrong key can raise a
            // CryptographicException here.
            cStream.FlushFinalBlock();
            System.Text.Encoding utf = new System.Text.UTF8Encoding();
            string destr = utf.GetString(mStream.ToArray());
            mStream.Close();
            return destr;
        }
        #endregion

        #region 读取指定目录下指定扩展名的文件列表
        /// <summary>
        /// 读取指定目录下指定扩展名的文件列表
        /// </summary>
        /// <param name="directory"></param>文件路径
        /// <param name="pattern"></param>文件扩射名
        /// <returns></returns>
        private static List<string> GetFiles(DirectoryInfo directory, string pattern)
        {
            // Returns bare file names with no paths, searching subfolders recursively, so the same
            // name found in two folders appears twice. A missing directory or a blank pattern
            // gives an empty list.
            List<string> strList = new List<string>();
            if (directory.Exists && pattern.Trim() != string.Empty)
            {
                foreach (FileInfo file in directory.GetFiles(pattern))
                {
                    strList.Add(file.Name.ToString());
                }

                foreach (DirectoryInfo subDir in directory.GetDirectories())
                {
                    strList.AddRange(GetFiles(subDir, pattern));
                }
            }
            return strList;
        }
        #endregion

        #region 用户权限
        /// <summary>
        /// 将用户权限保存到本地
        /// </summary>
        /// <returns></returns>
        public static void SaveUserPermission(DataTable dt)
        {
            try
            {
                String strfilepath = AppDataPathHelper.GetUserConfigFilePath("UserPermission.xml");
                // Encryption runs only after serialization succeeds. If it fails, the file stays
                // as plain XML, which DecryptFileToString still accepts.
                if (Set<DataTable>(strfilepath, dt))
                    EncryptFile(strfilepath, SecretKey);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Warn, "FileMag类中,保存文件时出现问题,SaveUserPermission()." + ex.ToString());
            }
        }
        /// <summary>
        /// 读取本地文件中的用户权限
        /// </summary>
        /// <returns></returns>
        public static DataTable OpenUserPermission()
        {
            try
            {
                String strfilepath = AppDataPathHelper.GetUserConfigFilePath("UserPermission.xml");
                // Any failure in the read, decrypt or deserialize steps ends up in the catch
                // below, so callers get null instead of an exception.
                String strfile = DecryptFileToString(strfilepath, SecretKey);
                DataTable dt = Get<DataTable>(strfile);

                return dt;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Warn, "FileMag类中,打开文件时出现问题,OpenUserPermission()." + ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 本地是否能找到
        /// </summary>
        /// <returns></returns>
        public static bool IsExistUserPermissionFile()
        {
            String strfilepath = AppDataPathHelper.GetUserConfigFilePath("UserPermission.xml");
            // Checks only that the file exists, not whether it can be decrypted or deserialized.
            return File.Exists(strfilepath);
        }
        #endregion
    }
}
