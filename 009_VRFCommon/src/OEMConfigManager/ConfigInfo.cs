/*
 * Holds the OEM configuration XML, loaded once from the user config folder, and offers typed
 * readers for the children of its root element, plus one writer that changes a value and saves the
 * file. Every reader works on the in-memory document, so edits made to the file by others after
 * loading are not seen; SetPath updates memory first and then saves. Readers up to SoftName log
 * and return a default (false, an empty string, or "lang-en"); those from isKatar on log and
 * rethrow. Boolean flags are parsed by three different rules, noted at each method.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Xml.XPath;
using VRFCommon.Helper;
using VRFCommon;

namespace VRFCommon.OEMConfigManager
{
    public class ConfigInfo
    {
        /// <summary>
        /// Parsed document shared by every reader; set in the constructor and changed in place only
        /// by SetPath.
        /// </summary>
        private XDocument _xDoc;

        private static ConfigInfo _instance;

        /// <summary>
        /// Field initializers run before the constructor body, so the path is already set when
        /// _initialize loads it.
        /// </summary>
        private string _filePath = AppDataPathHelper.GetUserConfigFilePath("OEMConfig.xml");

        /// <summary>
        /// Makes the instance on first use; if the load throws, _instance stays null and the next
        /// call tries the file again. The constructor is also public, so new ConfigInfo() gives a
        /// separate object with its own loaded document.
        /// </summary>
        public static ConfigInfo GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ConfigInfo();
            }
            return _instance;
        }

        /// <summary>
        /// Loads the file at once, so any constructed instance has a parsed document.
        /// </summary>
        public ConfigInfo()
        {
            _initialize();
        }

        private void _initialize()
        {
            // A missing or malformed file throws out of the constructor; nothing here catches it.
            _xDoc = XDocument.Load(_filePath);
        }

        /// <summary>
        /// 是否强制自动软件更新
        /// </summary>
        /// <returns></returns>
        public bool IsSorftUpdate()
        {
            // Starts as false so the catch path can return it unchanged.
            bool result = false;
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("SorftUpdate").Value;
                // Case-insensitive after trimming: " True " becomes "TRUE" and gives true. Any
                // other text gives false, and a missing SorftUpdate element is caught and also
                // gives false.
                if ((!string.IsNullOrEmpty(config)) && config.ToUpper().Trim().Equals("TRUE"))
                {
                    result = true;
                }
                else result = false;
                return result;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "IsSorftUpdate()配置文件出问题:");
                return result;
            }
        }

        /// <summary>
        /// 本地版本文件
        /// </summary>
        /// <returns></returns>
        public string LocalVersionFileName()
        {
            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element("LocalVersionFileName").Value;

                // Plain string joining with no separator added, so the configured name is taken
                // relative to the base directory: base "C:\App\" and "ver.xml" give
                // "C:\App\ver.xml".
                return AppDomain.CurrentDomain.BaseDirectory + config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "LocalVersionFileName()配置文件出问题:");
                return string.Empty;
            }
        }


        /// <summary>
        /// 返回使用更新的版本文件
        /// </summary>
        /// <returns></returns>
        public string ServerVersionFileName()
        {
            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element("ServerVersionFileName").Value;

                // Returned as stored. A missing element makes .Value throw on null, which is
                // caught and gives an empty string.
                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "ServerVersionFileName()配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 返回服务器路径
        /// </summary>
        /// <returns></returns>
        public string ServerUri()
        {
            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element("ServerUri").Value;

                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "ServerUri()配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 为OEM系统指定可执行
        /// </summary>
        /// <returns></returns>
        public string MainExeName()
        {
            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element("MainExeName").Value;

                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "MainExeName()配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 默认语种文件夹
        /// </summary>
        /// <param name="languageIndex"></param>
        /// <returns></returns>
        public string UpdateLanguageStr(string languageIndex)
        {
            try
            {
                XElement root = _xDoc.Element("root");

                // The path is relative, so it matches a Language element directly under root.
                // A quote in languageIndex breaks the query.
                string config = root.XPathSelectElement(string.Format("Language[@key='{0}']", languageIndex)).Value;

                // A missing matching Language element makes XPathSelectElement return null and the
                // .Value access throw, so the catch returns "lang-en".
                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "UpdateLanguageStr()配置文件出问题:");
                return "lang-en";
            }
        }

        /// <summary>
        /// 默认语种文件
        /// </summary>
        /// <returns></returns>
        public string Langform()
        {
            try
            {
                XElement root = _xDoc.Element("root");

                // A missing Langform element is caught here and gives an empty string, so
                // ConfigHelper.GetLangform rethrows only on a failed load.
                string config = root.Element("Langform").Value;

                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "Langform()配置文件出问题:");
                return string.Empty;
            }
        }

        public bool ShowUnrar()
        {
            bool result = false;

            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element("ShowUnrar").Value;

                // Same rule as IsSorftUpdate: trimmed, case-insensitive TRUE only.
                if ((!string.IsNullOrEmpty(config)) && config.ToUpper().Trim().Equals("TRUE"))
                {
                    result = true;
                }
                else result = false;
                return result;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "ShowUnrar()配置文件出问题:");
                return result;
            }
        }

        public string CurrentCAD()
        {

            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element("CurrentCAD").Value;

                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "CurrentCAD()配置文件出问题:");
                return string.Empty;
            }

        }

        public string CADPath()
        {
            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element("CadPath").Value;

                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "CADPath()配置文件出问题:");
                return string.Empty;
            }
        }


        /// <summary>
        /// Reads any root child by name and returns its text. A missing element or an invalid name
        /// is logged and gives an empty string.
        /// </summary>
        public string GetPath(string paramters)
        {
            try
            {
                XElement root = _xDoc.Element("root");

                string config = root.Element(paramters).Value;

                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, paramters + "配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 设置路径
        /// </summary>
        /// <param name="key"></param>
        public void SetPath(string key , string Value)
        {
            // Changes the in-memory document first, then writes the whole root element back to the
            // same file, so later reads see the new value even if saving fails. A missing key
            // element throws before any change and nothing is saved; the log line then carries the
            // value, not the key.
            try
            {
                XElement root = _xDoc.Element("root");

                root.Element(key).SetValue(Value);
                root.Save(_filePath);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, Value + "配置文件出问题:");
            }
        }

        /// <summary>
        /// 系统显示软件名称
        /// </summary>
        /// <returns></returns>
        public string SoftName()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("SoftName").Value;//SoftName
                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "SoftName()配置文件出问题:");
                return string.Empty;
            }
        }

        /// <summary>
        /// 是否使用了卡塔尔版本
        /// </summary>
        /// <returns></returns>
        public string isKatar()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                // Returns the raw text with no conversion. Unlike the readers above, a missing
                // element is logged and rethrown.
                string config = root.Element("Katar").Value;
                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "isKatar()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// g来控制高低温温度参数页面显示
        /// </summary>
        /// <returns></returns>
        public bool isShowLowTemp()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("LowTempShow").Value;
                // Exact, case-sensitive match: "true" gives true, but "True" or " true" gives
                // false. getShowWireDiameter and the Show readers below use the same test.
                return (config.Equals("true"));
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "isShowLowTemp()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// DBCU室内机最大连接数模式
        /// </summary>
        /// <returns></returns>
        public string getODUMaxIDUConnCountType()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                // Raw text returned unparsed; a missing element is logged and rethrown.
                string config = root.Element("ODUMaxIDUConnCountType").Value;
                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "getODUMaxIDUConnCountType()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 冷媒管径默认可见或不可见
        /// </summary>
        /// <returns></returns>
        public bool getShowWireDiameter()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("ShowWireDiameter").Value;
                return (config.Equals("true"));
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "getShowWireDiameter()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 显示系统选型区域VRF的可见无可见
        /// </summary>
        /// <returns></returns>
        public bool getShow_VRF()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("Show_VRF").Value;
                return (config.Equals("true"));
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "Show_VRF()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 显示系统选型区域Umatch的可见无可见
        /// </summary>
        /// <returns></returns>
        public bool getShow_Umatch()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("Show_Umatch").Value;
                return (config.Equals("true"));
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "Show_Umatch()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 显示系统选型区域Rooftop的可见无可见
        /// </summary>
        /// <returns></returns>
        public bool getShow_Rooftop()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("Show_Rooftop").Value;
                return (config.Equals("true"));
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "Show_Rooftop()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 显示系统的Submittal的可见无可见
        /// </summary>
        /// <returns></returns>
        public bool getShowSubmittal()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("ShowSubmittal").Value;
                return (config.Equals("true"));
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "ShowSubmittal()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 显示的系统选型区域，VRF Umatch  RoofTop选择哪些，从0开始，按顺序0 是VRF  1是Umatch  2是RoofTop
        /// </summary>
        /// <returns></returns>
        public List<SelectorType> getSelectorTypeList()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("SelectorTypeList").Value;
                // Split on ';' with each piece parsed as an integer, so "0;2" gives VRF and
                // RoofTop in that order. A trailing ';' leaves an empty piece that int.Parse
                // rejects. The cast does not check range, so "5" gives an undefined SelectorType
                // value.
                string[] arr = config.Split(';');
                List<SelectorType> ls = new List<SelectorType>();
                foreach (var str in arr)
                {
                    ls.Add((SelectorType)int.Parse(str));
                }
                return ls;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "isShowUmatch()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 主页面右下角的显示内容
        /// </summary>
        /// <returns></returns>
        public string showFooter()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("ShowFooter").Value;
                return config;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "showFooter()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// word   excel 开头logo 长宽
        /// </summary>
        /// <returns></returns>
        public int[] picLogo_WH()
        {
            try
            {
                // Starting values only. Both are overwritten before return, and any failure
                // rethrows, so the method returns only the configured sizes.
                int[] WH = { 113, 20 };
                XElement root = _xDoc.Element("root");
                // Width and height sit one level down, under ReportBrandPic, unlike the other
                // settings, which are direct children of root.
                root = root.Element("ReportBrandPic");
                string config_w = root.Element("BrandPicwidth").Value;
                string config_h = root.Element("BrandPicheight").Value;
                // Convert.ToInt32 on text such as "120" gives 120; non-numeric text throws
                // FormatException, which is logged and rethrown.
                int width = Convert.ToInt32(config_w);//logo width;
                int height = Convert.ToInt32(config_h);//logo height;
                WH[0] = width;
                WH[1] = height;
                return WH;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "picLogo_WH()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 是否按区域过滤地区
        /// </summary>
        /// <returns></returns>
        public bool AreaOEM()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("AreaOEM").Value;
                // bool.Parse accepts "true" or "false" in any case with surrounding spaces, but
                // "1" or "yes" throws and is rethrown. This is a third flag rule, beside the
                // trimmed TRUE test and the exact "true" test.
                return bool.Parse(config);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "AreaOEM()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 控制区域   当areaOEM  true时，这个才有效。
        /// </summary>
        /// <param name="currArea"></param>
        /// <returns></returns>
        public bool OEMArea(int currArea)
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("OEMArea").Value;
                // A comma-separated integer list: with "1,3,5", currArea 3 gives true and 4 gives
                // false. An empty element yields one empty piece, so int.Parse throws and the
                // error is rethrown.
                string[] arr = config.Split(',');
                List<int> ls = new List<int>();
                foreach (var str in arr)
                {
                    ls.Add(int.Parse(str));
                }
                // Contains checks against every listed number, so duplicates in the list change
                // nothing.
                if (ls.Contains(currArea))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "OEMArea()配置文件出问题:");
                throw;
            }
        }
        /// <summary>
        /// 是否显示价格，模块 列表
        /// </summary>
        /// <returns></returns>
        public bool IsShowPrice()
        {
            try
            {
                XElement root = _xDoc.Element("root");
                string config = root.Element("IsShowPrice").Value;
                // Same bool.Parse rule as AreaOEM.
                return bool.Parse(config);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, "AreaOEM()配置文件出问题:");
                throw;
            }
        }
    }
}
