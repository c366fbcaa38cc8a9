/*
 * Turns a registration code into an activation code and back with RSA through MyRSAHelper, using
 * either a key passed in or the built-in key pair. Generation encrypts and then runs
 * CommonHelper.Base64Convert ('/' to '-'); analysis runs Base64Restore before decrypting, so the
 * two steps must stay paired in reverse order. The keys live in static fields shared by every
 * caller, and ResetKey may replace them. Null or empty input returns null rather than throwing.
 */
using System;
using System.Security.Cryptography;

namespace RegisterDll
{
    public class MyActivation
    {
        #region 变量
        /// <summary>
        /// Public key in .NET RSA XML form (Modulus and Exponent in Base64);
        /// GetActivationCode(string) encrypts with it.
        /// </summary>
        static string _xmlPublicKey = "<RSAKeyValue><Modulus>x2wFUbicePuwimH3NI4fJtnNgEHRY8AFSlZY8DhBvOdXq15vA0/UFz6vbO3tnDQxGqehzOwhaYd6e6Z+ZmN9kUnuIqTxFlsKxpDYvXfZjuwM+kfpJBrx6TxFEACOspdXqeYzAZDdGThu2CqTsgjo8ZY0EJClVK1n29RcnD6THtGAiIAwUWWhu+RhXYQ0822RxQwDIGphAqnnyJwpjmllsQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// Private key XML for AnalyzeActivationCode(string); it must belong to the same pair as
        /// the public key for codes made here to decrypt.
        /// </summary>
        static string _xmlPrivateKey = "YOUR_RSA_PRIVATE_KEY_XML";
        private static string _version = "V1.0";
        #endregion //变量

        #region 属性

        public static string Version
        {
            get { return _version; }
        }

        public static string XmlPublicKey
        {
            get { return _xmlPublicKey; }
        }

        public static string XmlPrivateKey
        {
            get { return _xmlPrivateKey; }
        }
        #endregion //属性

        #region ResetKey，重新生成密钥对
        /// <summary>
        /// 重新生成密钥对
        /// </summary>
        /// <param name="keySize">密钥方式，支持1024 2048</param>
        /// <returns></returns>
        public bool ResetKey(int keySize)
        {
            try
            {
                // A new pair of keySize bits is generated only while the public key is empty;
                // otherwise nothing changes and true is still returned. The fields are static, so
                // a reset affects every caller.
                if (string.IsNullOrEmpty(_xmlPublicKey))
                {
                    MyRSAHelper.RSAKey(out _xmlPrivateKey, out _xmlPublicKey, keySize);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion //ResetKey

        #region GetActivationCode 获取激活码
        /// <summary>
        /// 根据注册码获取激活码
        /// 指定密钥
        /// </summary>
        /// <param name="regCode"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetActivationCode(string regCode, string key)
        {
            try
            {
                if (string.IsNullOrEmpty(regCode))
                {
                    return null;
                }
                // The caller's key goes straight to RSAEncrypt; the result then has '/' replaced
                // with '-' to match AnalyzeActivationCode.
                string actCode_rsa = MyRSAHelper.RSAEncrypt(key, regCode);
                string actCode = CommonHelper.Base64Convert(actCode_rsa);
                return actCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 根据注册码获取激活码
        /// 使用内部密钥
        /// </summary>
        /// <param name="regCode"></param>
        /// <returns></returns>
        public static string GetActivationCode(string regCode)
        {
            try
            {
                if (string.IsNullOrEmpty(regCode))
                {
                    return null;
                }

                // Uses the built-in public key; only AnalyzeActivationCode with the matching
                // private key reverses this.
                string actCode_rsa = MyRSAHelper.RSAEncrypt(XmlPublicKey, regCode);
                string actCode = CommonHelper.Base64Convert(actCode_rsa);

                return actCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion //根据注册码获取激活码

        #region AnalyzeActivationCode 解析激活码
        /// <summary>
        /// 解析激活码
        /// 指定密钥
        /// </summary>
        /// <param name="actCode"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AnalyzeActivationCode(string actCode, string key)
        {
            try
            {
                if (string.IsNullOrEmpty(actCode))
                {
                    return null;
                }

                // Restoring must precede decryption: "ab-c" becomes "ab/c" before RSADecrypt sees
                // it.
                string actCode_restore = CommonHelper.Base64Restore(actCode);
                string regCode = MyRSAHelper.RSADecrypt(key, actCode_restore);
                return regCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 解析激活码
        /// 使用内部密钥
        /// </summary>
        /// <param name="actCode"></param>
        /// <returns></returns>
        public static string AnalyzeActivationCode(string actCode)
        {
            try
            {
                if (string.IsNullOrEmpty(actCode))
                {
                    return null;
                }
                string actCode_restore = CommonHelper.Base64Restore(actCode);
                // Decrypts with the built-in private key field.
                string regCode = MyRSAHelper.RSADecrypt(XmlPrivateKey, actCode_restore);
                return regCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion //AnalyzeActivationCode 
    }
}
