/* 类似Resource Files的Xml文件操作类
 * 本类需要和语言包、程序集Guid结合使用
 * 对使用语言包的要求、格式如下
 * 
<?xml version='1.0' encoding='utf-8'?>
<Languages>
  <Language value="SIMPLIFIED_CHINESE">
    <Resource key="title">
      <Resource key="Key1" value="Self Activation" />
      <Resource key="Key2" value="Activation actCode From Registration Code" />
      <Resource key="Key3" value="Registration Code" />
    </Resource>
  </Language>
  <Language value="TRUDITIONAL_CHINESE">
    <Resource key="title">
      <Resource key="Key1" value="Self Activation" />
      <Resource key="Key2" value="Activation actCode From Registration Code" />
      <Resource key="Key3" value="Registration Code" />
    </Resource>
  </Language>
  <Language value="with_English">
    <Resource key="title">
      <Resource key="Key1" value="Self Activation" />
      <Resource key="Key2" value="Activation actCode From Registration Code" />
      <Resource key="Key3" value="Registration Code" />
    </Resource>
  </Language>
</Languages>
 * 
 */


using System;
using System.Xml;
using System.Reflection;

namespace RegisterDll.BLL
{
    /// <summary>
    /// Reads localized strings from RES\Language.xml under the application base directory. Every
    /// call reloads the file from disk, so edits to it take effect without a restart.
    /// </summary>
    public static class ReadLagXml
    {
        #region 获取语言包
        /// <summary>
        /// The first Language element in document order is the active language, so reordering the
        /// Language elements changes what GetString returns. This throws if there is no Language
        /// element or it has no value attribute.
        /// </summary>
        public static string GetLanguagePackage()
        {
            try
            {
                XmlElement root = GetXmlRoot();
                XmlNodeList lagNodeList = root.GetElementsByTagName("Language");
                return lagNodeList[0].Attributes["value"].Value;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        #endregion //GetLanguagePackage 获取语言包

        #region 用key获取包内字符


        public static string GetString(string key)
        {
            try
            {
                XmlElement root = GetXmlRoot();
                string lan = GetLanguagePackage();//获取默认语言
                // The active language is matched against the value attribute of each Language
                // element; its entries are the Resource elements nested in its Resource groups.
                XmlNodeList lagNodeList = root.GetElementsByTagName("Language");//获取所有语言包列表
                //枚举所有语言包
                foreach (XmlNode node in lagNodeList)
                {
                    // Every Language node must carry a value attribute, or this throws.
                    string lanType = node.Attributes["value"].Value;
                    if (lanType == lan)
                    {
                        //查找key值
                        XmlNodeList resList = node.SelectNodes("Resource/Resource");

                        foreach (XmlNode resNode in resList)
                        {
                            // Each entry of a matching group must carry a key attribute.
                            string resKey = resNode.Attributes["key"].Value;
                            if (resKey == key)
                            {
                                return resNode.Attributes["value"].Value;
                            }
                        }
                    }
                }
                // An unknown key, or no group keyed by the active language, yields an empty string
                // rather than an error.
                return string.Empty; ;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion //GetString 用key获取包内字符

        #region 获取程序集Guid
        /// <summary>
        /// 获取UUID
        /// </summary>
        /// <returns></returns>
        public static string GetUUID()
        {
            try
            {
                // Requires the executing assembly to carry a GuidAttribute. Without one the cast
                // gives null and reading Value throws.
                Attribute guidAttribute = Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(System.Runtime.InteropServices.GuidAttribute));
                string uuid = ((System.Runtime.InteropServices.GuidAttribute)guidAttribute).Value;
                return uuid;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion //获取程序集Guid

        #region 获取XML文件根
        /// <summary>
        /// 获取XML文件根
        /// </summary>
        /// <returns></returns>
        private static XmlElement GetXmlRoot()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(GetXmlPath());
                XmlElement root = doc.DocumentElement;
                return root;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion //GetXmlRoot 获取XML文件根

        #region 获取xml路径
        private static string GetXmlPath()
        {
            string basePath = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory normally ends with a backslash, so plain concatenation forms the path.
            // The file is located relative to the host application.
            return basePath + @"RES\Language.xml";
        }
        #endregion //GetXmlPath 获取xml路径
    }
}
