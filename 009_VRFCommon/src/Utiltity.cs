/*
 * Static helpers for three runtime checks: whether the OS is 64-bit, whether a named process is
 * running with a visible main window, and how many bytes an object takes when binary-serialised.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using VRFCommon;
using VRFCommon.Helper;
using VRFCommon.Units.Enum;
using System.Diagnostics;

namespace VRFCommon
{
    public class Utiltity
    {
        /// <summary>
        /// 判断是否是64位操作系统
        /// </summary>
        /// <returns></returns>
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// 判断某个程序是否开启
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool IsProcessStarted(string processName)
        {
            Process[] temp = Process.GetProcessesByName(processName);
            // True only when at least one process has that name and the first one found has a
            // non-blank main window title. A windowless process counts as not started. Process
            // names are passed without the ".exe" extension.
            if (temp.Length > 0 && !string.IsNullOrWhiteSpace(temp[0].MainWindowTitle))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Measures the length of BinaryFormatter output, not memory use. The object graph must be
        /// serializable, otherwise the serializer's exception is rethrown.
        /// </summary>
        public static long GetInstancsSize<T>(object obj)
        {
            try
            {
                long size = 0;
                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryFormatter mBf = new BinaryFormatter();
                    mBf.Serialize(ms, obj);
                    ms.Position = 0;
                    size = ms.Length;
                }
                return size;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
