/*
 * Loads and saves DataSet XML files kept in the application's config folder and reads version
 * entries from SoftwareVersion.xml. The static methods keep no state; the instance methods share
 * the DataSet and full path from the last ReadXML call, so ReadXML must run before
 * WriteXML(string), SelectData or WriteData. Those work on the first row of the first table, and
 * edits stay in memory until WriteXML saves them.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VRFCommon.Helper;
using VRFSelector.ViewModel.Model;
using SoftwareVersionInfoModel = VRFSelector.ViewModel.Model.SoftwareVersionInfoModel;

namespace VRFSelector.Common
{
    public class XmlHelper
    {
        /// <summary>
        /// Built once with a trailing backslash; file names are appended to it by plain
        /// concatenation.
        /// </summary>
        private static string basePath = AppDataPathHelper.GetConfigFolder() + "\\";

        private DataSet ds = null;

        private string path;

        /// <summary>
        /// 读取XML
        /// </summary>
        /// <param name="name">AppDataPathHelper.GetConfigFolder()里面的名称</param>
        /// <returns>dataset</returns>
        public DataSet ReadXML(string name)
        {
            path = basePath + name;
            ds = new DataSet();
            // A missing file gives an empty DataSet with no tables rather than an error.
            if (File.Exists(path))
            {
                ds.ReadXml(path);
            }

            return ds;
        }

        /// <summary>
        /// 读取XML
        /// </summary>
        /// <param name="name">AppDataPathHelper.GetConfigFolder()里面的名称</param>
        /// <returns>dataset</returns>
        public static DataSet ReadStaticXML(string name)
        {
            string path = basePath + name;
            DataSet ds = new DataSet();
            if (File.Exists(path))
            {
                ds.ReadXml(path);
            }

            return ds;
        }

        /// <summary>
        /// Saves to the path remembered by the last ReadXML; does nothing if ReadXML never ran.
        /// </summary>
        public void WriteXML(string name)
        {
            if (ds != null)
            {
                ds.WriteXml(path);
            }
        }

        public static void WriteXML(DataSet ds, string name)
        {
            string path = basePath + name;
            if (ds != null)
            {
                ds.WriteXml(path);
            }
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public string SelectData(string nodeName)
        {
            // Needs at least one table; returns the named column of the first row, or an empty
            // string when that table has no rows.
            DataRow[] drows = ds.Tables[0].Select();
            if (drows != null && drows.Count() > 0)
            {
                return drows[0][nodeName].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void WriteData(string name, object value)
        {
            // Needs a first row that has this column; the change stays in memory until WriteXML.
            ds.Tables[0].Rows[0][name] = value;
        }

        /// <summary>
        /// 获取配置文件（SoftwareVersion.xml 的版本信息）
        /// </summary>
        /// <returns>版本信息列表</returns>
        public static ObservableCollection<SoftwareVersionInfoModel.VersionInfo> GetSoftwareVersion()
        {
            ObservableCollection<SoftwareVersionInfoModel.VersionInfo> versionInfoList = new ObservableCollection<SoftwareVersionInfoModel.VersionInfo>();
            string path = Path.Combine(AppDataPathHelper.GetConfigFolder(), "SoftwareVersion.xml");
            if (File.Exists(path))
            {
                XElement version = XElement.Load(path);
                foreach (var item in version.Elements("Item"))
                {
                    // A missing attribute yields null; the Key is also passed to LanguageHelper to
                    // get the translated text.
                    string versionNo = (string)item.Attribute("Version");
                    string key = (string)item.Attribute("Key");
                    string branches = VRFSelector.Common.LanguageHelper.GetControlLanguage(key);
                    SoftwareVersionInfoModel.VersionInfo versionInfo = new SoftwareVersionInfoModel.VersionInfo(versionNo, key, branches);
                    versionInfoList.Add(versionInfo);
                }
            }
            return versionInfoList;
        }
    }
}
