/*
 * Static entry points that read OEM configuration values through the shared ConfigInfo instance,
 * adding logging and a fallback. Each call first gets the instance, which loads the XML file on
 * its first successful use. The ConfigInfo readers called here all catch their own errors and
 * return defaults, so the catch blocks here mainly see a failed file load. On that failure, the
 * version, server, executable and unrar getters log and return an empty string or false, while the
 * language, Langform and CAD getters log and rethrow.
 */
using System;
using System.Xml.XPath;
using VRFCommon.Helper;

namespace VRFCommon.OEMConfigManager
{
    public class ConfigHelper
    {
        /// <summary>
        /// 判断是否软件自动更新
        /// 如果为false，则手动更新
        /// </summary>
        /// <returns></returns>
        public static bool GetSorftUpdate()
        {
            // Both paths return false whatever the file holds; the call only makes sure the shared
            // instance exists, and a load failure is logged rather than thrown.
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                return false;
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetPriceUpdate()配置文件出问题:");
                return false;
            }
        }

        /// <summary>
        /// 返回本地版本文件
        /// </summary>
        /// <returns></returns>
        public static string GetLocalVersionFileName()
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                // Gives the application base directory joined with the configured name, or an
                // empty string if the element is missing.
                return info.LocalVersionFileName();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetLocalVersionFileName()配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取服务器路径
        /// </summary>
        /// <returns></returns>
        public static string GetServerUri()
        {
            try
            {
                // The value comes back as stored, with no trimming or check of its form.
                ConfigInfo info = ConfigInfo.GetInstance();
                return info.ServerUri();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetServerUri()配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 返回使用更新的版本文件
        /// </summary>
        /// <returns></returns>
        public static string GetServerVersionFileName()
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                return info.ServerVersionFileName();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetServerVersionFileName()配置文件出问题:");
                return string.Empty;
            }
        }


        /// <summary>
        /// 获取OEM系统可运行的EXE名称
        /// </summary>
        /// <returns></returns>
        public static string GetMainExeName()
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                return info.MainExeName();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetMainExeName()配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取OEM系统可配置的语种解压文件夹
        /// </summary>
        /// <param name="languageIndex"></param>
        /// <returns></returns>
        public static string GetUpdateLanguageStr(string languageIndex)
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                // A missing Language entry does not throw here, because ConfigInfo returns
                // "lang-en" instead. This rethrow is reached only when loading the file fails.
                return info.UpdateLanguageStr(languageIndex);
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetUpdateLanguageStr()配置文件出问题:");
                throw;
            }
        }

        /// <summary>
        /// 获取系统可配置的Langform语种文件
        /// </summary>
        /// <returns></returns>
        public static string GetLangform()
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                return info.Langform();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetLangform()配置文件出问题:");
                throw;
            }
        }

        /// <summary>
        /// True only when the ShowUnrar text, trimmed and in any case, is TRUE. Any other text, a
        /// missing element, or a failed load gives false.
        /// </summary>
        public static bool GetShowUnrar()
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                return info.ShowUnrar();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetShowUnrar()配置文件出问题:");
                return false;
            }
        }

        /// <summary>
        /// 获取当前选择的cad文件名称
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentCAD()
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                // An absent CurrentCAD element gives an empty string from ConfigInfo, so the
                // caller sees an exception only from a failed load.
                return info.CurrentCAD();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "CurrentCAD()配置文件出问题:");
                throw;
            }
        }

        /// <summary>
        /// 获取cad路径
        /// </summary>
        /// <returns></returns>
        public static string GetCADPath()
        {
            try
            {
                ConfigInfo info = ConfigInfo.GetInstance();
                // Reads the CadPath element. As with GetCurrentCAD, only a load failure reaches
                // the caller.
                return info.CADPath();
            }
            catch(Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "GetCADPath()配置文件出问题:");
                throw;
            }
        }
    }
}
