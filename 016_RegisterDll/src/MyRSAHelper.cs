/*
 * Wraps RSACryptoServiceProvider to generate key pairs and to encrypt and decrypt UTF-8 text. Keys
 * are passed as RSAKeyValue XML strings and ciphertext as Base64. Each call builds a fresh
 * provider, loads the given key and disposes the provider, and no key is kept in a key container.
 * Text that RSAEncrypt encrypts with a public key can be read back by RSADecrypt only with the
 * matching private key.
 */
using System;
using System.Text;

using System.Security.Cryptography;

namespace RegisterDll
{
    /// <summary>
    /// RSA算法的帮助类
    /// 密钥为.NET RSAKeyValue XML字符串,密文为Base64
    /// </summary>
    public class MyRSAHelper
    {
        #region RSAKey 生成密钥对
        /// <summary>
        /// 生成密钥对
        /// </summary>
        /// <param name="xmlPrivateKey">私钥</param>
        /// <param name="xmlPublicKey">公钥</param>
        /// <param name="keySize">密钥长度,支持1024 2048</param>
        public static void RSAKey(out string xmlPrivateKey, out string xmlPublicKey, int keySize)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize))
                {
                    // Keeps the generated key out of the Windows key container store, so nothing
                    // persists after disposal.
                    rsa.PersistKeyInCsp = false;
                    // Passing true also exports the private parameters; passing false gives only
                    // the modulus and exponent, which is the public key.
                    xmlPrivateKey = rsa.ToXmlString(true);
                    xmlPublicKey = rsa.ToXmlString(false);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion //RSAKey

        #region RSAEncrypt RSA加密
        /// <summary>
        /// RSA加密
        /// </summary>
        /// <param name="xmlKey">公钥(或私钥)</param>
        /// <param name="plain">待加密内容</param>
        /// <returns>Base64密文</returns>
        public static string RSAEncrypt(string xmlKey, string plain)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.PersistKeyInCsp = false;
                    rsa.FromXmlString(xmlKey);
                    // Passing false selects PKCS#1 v1.5 padding, which limits input to the key
                    // size in bytes minus 11. A 1024-bit key takes at most 117 UTF-8 bytes, and
                    // longer text throws CryptographicException. The ciphertext is as long as the
                    // key in bytes.
                    byte[] cipherBytes = rsa.Encrypt(Encoding.UTF8.GetBytes(plain), false);
                    return Convert.ToBase64String(cipherBytes);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion //RSAEncrypt

        #region RSADecrypt RSA解密
        /// <summary>
        /// RSA解密
        /// </summary>
        /// <param name="xmlPrivateKey">私钥</param>
        /// <param name="base64">Base64密文</param>
        /// <returns></returns>
        public static string RSADecrypt(string xmlPrivateKey, string base64)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.PersistKeyInCsp = false;
                    // A key with only public parameters still loads, but Decrypt then fails
                    // because it needs the private parameters.
                    rsa.FromXmlString(xmlPrivateKey);
                    byte[] plainBytes = rsa.Decrypt(Convert.FromBase64String(base64), false);
                    return Encoding.UTF8.GetString(plainBytes);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion //RSADecrypt
    }
}
