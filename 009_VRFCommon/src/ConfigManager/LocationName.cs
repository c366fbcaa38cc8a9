/*
 * Reads the location XML file from the user config folder and returns the display names of its
 * level-2 records in the requested language, through one lazily created shared instance. The file
 * is parsed again on every call, so edits to it show up on the next call, and any read or parse
 * failure reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using VRFCommon.Helper;

namespace VRFCommon.ConfigManager
{
    public class LocationName
    {
        private static LocationName _instance;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call;
        /// the private constructor stops other code from making more.
        /// </summary>
        public static LocationName GetInstance()
        {
            if (_instance == null)
            {
                _instance = new LocationName();
            }
            return _instance;
        }

        /// <summary>
        /// Resolved when the instance is built, so the path stays fixed for the life of the shared
        /// instance.
        /// </summary>
        private string _filePath = AppDataPathHelper.GetUserConfigFilePath("ht_location.xml");

        private LocationName()
        {
        }

        /// <summary>
        /// GRID的显示内容
        /// </summary>
        /// <param name="languageInt"></param>
        /// <returns></returns>
        public List<string> GetControyList(int languageInt)
        {
            try
            {
                List<string> ls = new List<string>();
                var xDoc = XDocument.Load(_filePath);
                var root = xDoc.Element("RECORDS");
                var records = root.Elements("RECORD");
                // Language 1 reads the name attribute; 0 and every other value read name_en, so 2
                // gives the same list as 0. Names keep file order, duplicates are kept, and with
                // no level-2 records the list is empty.
                switch (languageInt)
                {
                    case 0:
                        {
                            foreach (XElement record in records)
                            {
                                // A record with no level attribute, or a level-2 record with no
                                // chosen name attribute, causes a null dereference that is
                                // rethrown.
                                if (record.Attribute("level").Value == "2")
                                {
                                    var englishName = record.Attribute("name_en");
                                    ls.Add(englishName.Value);
                                }
                            }
                            break;
                        }
                    case 1:
                        {
                            foreach (XElement record in records)
                            {
                                if (record.Attribute("level").Value == "2")
                                {
                                    var englishName = record.Attribute("name");
                                    ls.Add(englishName.Value);
                                }
                            }
                            break;
                        }
                    default:
                        {
                            foreach (XElement record in records)
                            {
                                if (record.Attribute("level").Value == "2")
                                {
                                    var englishName = record.Attribute("name_en");
                                    ls.Add(englishName.Value);
                                }
                            }
                            break;
                        }
                }
                return ls;
            }
            catch (Exception ex)
            {
                // Rethrows the original exception unchanged, with its stack trace.
                throw;
            }
        }
    }
}
