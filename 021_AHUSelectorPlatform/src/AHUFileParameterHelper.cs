/*
 * Reads a saved AHU data file back into a list of ExportParameter records through SerializeHelper,
 * behind one shared instance. Callers get the instance from GetInstance, then pass a file path to
 * ReadAhuDataFile.
 */
using System;
using System.Collections.Generic;
using FileUtility;
using AHUSelectorPlatform.Model;
using System.IO;

namespace AHUSelectorPlatform
{
    /// <summary>
    /// AHU数据文件读取类
    /// </summary>
    public class AHUFileParameterHelper
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        private AHUFileParameterHelper() { }

        /// <summary>
        /// 采用单利模式
        /// </summary>
        private static AHUFileParameterHelper Instance { get; set; }

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static AHUFileParameterHelper GetInstance()
        {
            // The instance is created on the first request and reused by every later call.
            if (Instance == null)
            {
                Instance = new AHUFileParameterHelper();
            }

            return Instance;
        }

        /// <summary>
        /// 解析文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        public List<ExportParameter> ReadAhuDataFile(string path)
        {
            FileInfo fileInfo = new FileInfo(path);
            try
            {
                // The whole file at path is deserialized as one List<ExportParameter>; any failure
                // reaches the caller as an exception.
                return SerializeHelper.DeserizlizeObj<List<ExportParameter>>(path);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
