/*
 * Encrypts and decrypts UTF-8 strings with AES through the Rijndael classes, always giving and
 * taking Base64 text. There are two pairs: the three-argument pair uses the default mode of
 * Rijndael.Create (CBC) with a caller-given vector, and the two-argument pair switches to ECB with
 * PKCS7 padding and takes no vector. All four turn the key string into exactly 32 bytes the same
 * way, so a value only decrypts with the matching overload and the same key string (and vector).
 */
using System;
using System.Linq;
using System.Text;

using System.Security.Cryptography;
using System.IO;

namespace RegisterDll.RegHelper
{
    /// <summary>
    /// 加密算法的帮助类
    /// </summary>
    public class MyAESHelper
    {
        /// <summary>
        /// 编码算法解释：Base64：Base64是一种基于64个可打印字符来表示二进制数据的方法。
        /// 64个字符（A-Z,a-z,0-9,+,/)
        /// Base64实际上就是把3个字节的二进制数据编码成4个可打印的字符。
        /// 
        /// AES加密算法的特点
        /// CBC:需要向量 ECB:无需向量,不安全
        /// </summary>

        private static string _version = "V1.0";

        /// <summary>
        /// 版本号
        /// </summary>
        public static string Version
        {
            get { return _version; }
        }

        #region AESEncrypt AES加密
        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="data">待加密内容</param>
        /// <param name="key">密钥</param>
        /// <param name="vector">向量</param>
        /// <returns></returns>
        public static string AESEncrypt(string data, string key, string vector)
        {
            try
            {
                // Null data throws here; an empty string still encrypts to one full padding block,
                // i.e. 16 bytes or 24 Base64 characters. The key below is space-padded to 32
                // characters, then its first 32 UTF-8 bytes are kept: "abc" becomes "abc" plus 29
                // spaces, while a key of 32 Chinese characters gives 96 bytes, of which only the
                // first 32 are used.
                byte[] plainBytes = Encoding.UTF8.GetBytes(data);//UTF8待加密的字符串转换为byte数组
                // Set private key
                byte[] keyBytes = new byte[32];

                //取密钥值Key字符串转换为序列Byte
                Array.Copy(Encoding.UTF8.GetBytes(key.PadRight(keyBytes.Length)), keyBytes, keyBytes.Length);

                //为避免抛出异常BlockSize必须为256\192\128
                //向量长度应为128/8=16字节。 128= BlockSize
                byte[] ivBytes = new byte[16];

                //向量转换为序列byte
                Array.Copy(Encoding.UTF8.GetBytes(vector.PadRight(ivBytes.Length)), ivBytes, ivBytes.Length);

                byte[] encryptBytes= null;

                // The default BlockSize is 128 bits, which is why the vector is exactly 16 bytes;
                // the vector is also space-padded and cut the same way.
                Rijndael rijndael = Rijndael.Create();
                using (MemoryStream ms = new MemoryStream())
                {
                    // A 32-byte key makes this AES-256.
                    using (CryptoStream cs = new CryptoStream(ms, rijndael.CreateEncryptor(keyBytes, ivBytes), CryptoStreamMode.Write))
                    {
                        cs.Write(plainBytes, 0, plainBytes.Length);
                        // FlushFinalBlock writes the last padded block; without it the stream
                        // would lack the final bytes and decryption would fail.
                        cs.FlushFinalBlock();
                        encryptBytes = ms.ToArray();
                    }
                }
                // A 20-byte input pads to 32 cipher bytes, which Base64 turns into 44 characters.
                return Convert.ToBase64String(encryptBytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region AESDecrypt AES解密
        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="data">待解密内容</param>
        /// <param name="key">密钥</param>
        /// <param name="vector">向量</param>
        /// <returns></returns>
        public static string AESDecrypt(string data, string key, string vector)
        {
            try
            {
                // Text that is not valid Base64 throws FormatException here, before any key work.
                byte[] encryptedBytes = Convert.FromBase64String(data);
                byte[] keyBytes = new byte[32];

                // Key and vector are derived exactly as in the encrypting overload; any difference
                // in either string changes the bytes.
                Array.Copy(Encoding.UTF8.GetBytes(key.PadRight(keyBytes.Length)), keyBytes, keyBytes.Length);

                byte[] ivBytes = new byte[16];

                Array.Copy(Encoding.UTF8.GetBytes(vector.PadRight(ivBytes.Length)), ivBytes, ivBytes.Length);

                byte[] decryptByte = null;

                Rijndael rijndael = Rijndael.Create();
                using (MemoryStream ms = new MemoryStream(encryptedBytes))
                {
                    using (CryptoStream cs = new CryptoStream(ms, rijndael.CreateDecryptor(keyBytes, ivBytes), CryptoStreamMode.Read))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            byte[] buffer = new byte[1024];
                            int length;
                            // Reads 1024-byte chunks until Read returns 0, so plaintext of any
                            // length is collected. A wrong key usually fails the padding check and
                            // throws CryptographicException; a wrong vector in CBC only garbles
                            // the first 16 bytes.
                            while ((length = cs.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                memoryStream.Write(buffer, 0, length);
                            }
                            decryptByte = memoryStream.ToArray();
                        }
                    }
                }

                // The bytes are read back as UTF-8, mirroring the encoding used when encrypting.
                return Encoding.UTF8.GetString(decryptByte);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// 正常模式加密
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AESEncrypt(string data, string key)
        {
            // The stream and cipher are created outside the try so the finally block can close and
            // clear them on both success and failure.
            MemoryStream ms = new MemoryStream();
            RijndaelManaged rm = new RijndaelManaged();
            try
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(data);
                // Set private key
                byte[] keyBytes = new byte[32];
                Array.Copy(Encoding.UTF8.GetBytes(key.PadRight(keyBytes.Length)), keyBytes, keyBytes.Length);

                // ECB uses no vector, so equal plaintext and key always give equal ciphertext.
                rm.Mode = CipherMode.ECB;
                rm.Padding = PaddingMode.PKCS7;
                rm.KeySize = 128;
                // Assigning Key resets KeySize to the key's length, so the 32-byte key makes the
                // effective key 256 bits despite the line above.
                rm.Key = keyBytes;

                using (CryptoStream cs = new CryptoStream(ms, rm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(plainBytes, 0, plainBytes.Length);
                    cs.FlushFinalBlock();
                    // The Base64 result is computed before the finally block runs, so closing ms
                    // afterwards does not affect it.
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ms.Close();
                rm.Clear();
            }
        }

        /// <summary>
        /// 正常模式解密
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AESDecrypt(string data, string key)
        {
            // Invalid Base64 throws FormatException here, before the stream and cipher exist.
            byte[] encryptedBytes = Convert.FromBase64String(data);
            MemoryStream ms = new MemoryStream(encryptedBytes);
            RijndaelManaged rm = new RijndaelManaged();
            try
            {
                byte[] keyBytes = new byte[32];
                Array.Copy(Encoding.UTF8.GetBytes(key.PadRight(keyBytes.Length)), keyBytes, keyBytes.Length);

                rm.Mode = CipherMode.ECB;
                rm.Padding = PaddingMode.PKCS7;
                rm.KeySize = 128;
                rm.Key = keyBytes;

                using (CryptoStream cs = new CryptoStream(ms, rm.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    // Plaintext is never longer than its ciphertext, so this buffer always has
                    // room; e.g. 32 cipher bytes give a 64-byte buffer.
                    byte[] tmpBytes = new byte[encryptedBytes.Length + 32];
                    // len is the count of plaintext bytes returned with padding already removed,
                    // e.g. 20 for a 20-byte original, and only those bytes are copied out.
                    int len = cs.Read(tmpBytes, 0, encryptedBytes.Length + 32);
                    byte[] ret = new byte[len];
                    Array.Copy(tmpBytes, 0, ret, 0, len);
                    return Encoding.UTF8.GetString(ret);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ms.Close();
                rm.Clear();
            }
        }
    }
}
