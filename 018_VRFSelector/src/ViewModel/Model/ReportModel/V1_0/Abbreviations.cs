/*
 * Builds an abbreviation lookup from the user's Abbreviation.xml, keyed by the name attribute of
 * each V_2.0/Abbr element, with the element text passed through LanguageHelper.GetControlLanguage.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using VRFCommon.Helper;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public class Abbreviations
    {
        public static Dictionary<string,string> getAbbreviations()
        {
            Dictionary<string, string> l_result = new Dictionary<string, string>();

            string l_sysConfigFilePath = AppDataPathHelper.GetUserConfigFilePath(@"Abbreviation.xml");
          
            XDocument xmlDocument = XDocument.Load(l_sysConfigFilePath);
            XElement root = xmlDocument.Root;
            IEnumerable<XElement> l_V_20_node = root.Elements("V_2.0").Elements("Abbr");
            foreach (XElement Abbr in l_V_20_node)
            {
                // Attribute.ToString() yields text like name="ODU", so Split('"')[1] keeps the
                // bare value ODU. A repeated name makes Dictionary.Add throw.
                string l_strAbbrCategory = Abbr.Attribute("name").ToString();
                //根据语言获取内容；
                l_result.Add(l_strAbbrCategory.Split('"')[1], VRFSelector.Common.LanguageHelper.GetControlLanguage(Abbr.Value));
            }
            return l_result;
        }
    }
}
