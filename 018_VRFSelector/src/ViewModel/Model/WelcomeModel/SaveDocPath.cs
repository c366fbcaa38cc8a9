/*
 * Keeps the recently-opened-files list in an XML file under the user config folder, along with
 * static state about the file currently open. GetHistoryList reads the History elements and drops
 * blank paths and case-insensitive duplicates. SaveHistoryList puts a path at the front and
 * rewrites the file with at most HistoryCount entries, and RemovePath rewrites it without one
 * path. All state is static and shared by the whole process, and the XML file must already exist
 * with a root element, since every method loads it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VRFCommon.Helper;

namespace VRFSelector.ViewModel.Model.WelcomeModel
{
    [Serializable]
    public class SaveDocPath
    {
  
        /// <summary>
        /// Resolved once when the class is first used; every method reads and writes this same
        /// file.
        /// </summary>
        private static string path = AppDataPathHelper.GetUserConfigFilePath("OpenFileHistoryList.xml");
        public static bool IfClickOpenFile { get; set; }

        public static string CurrentOpenFilePath { get; set; }

        /// <summary>
        /// 打开的项目文件路径（由多份文档组成的选型案）
        /// </summary>
        public static string OpenProjFilePath { get; set; }


        /// <summary>
        /// Upper bound on saved entries. SaveHistoryList trims to it, but RemovePath and
        /// GetHistoryList do not apply it.
        /// </summary>
        public static int HistoryCount
        {
            get { return 20; }
        }

        public static void SaveHistoryList(FileType flieType = FileType.Normal, string filePath = "")
        {
            try
            {
                // With no argument, the currently open file is recorded. If that is also null or
                // blank, nothing is added and the call just rewrites the existing list.
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    filePath = CurrentOpenFilePath;
                }

                List<HistroyInfo> HistoryList = GetHistoryList();
                List<HistroyInfo> newHistoryList = new List<HistroyInfo>();

                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    HistroyInfo histroyInfo = new HistroyInfo();
                    histroyInfo.Path = filePath;
                    histroyInfo.FlieType = flieType;
                    newHistoryList.Add(histroyInfo);
                }

                // Path comparison here is exact and case-sensitive. For example, with 20 stored
                // entries and a new path not among them, the new path goes first, the first 19 old
                // ones follow, and the last is dropped. With 5 stored entries, the list becomes 6.
                if (HistoryList.Count() < HistoryCount)
                {
                    for (int i = 0; i < HistoryList.Count(); i++)
                    {
                        if (HistoryList[i].Path == filePath)
                        {
                            continue;
                        }
                        newHistoryList.Add(HistoryList[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < HistoryList.Count() && newHistoryList.Count() < HistoryCount; i++)
                    {
                        if (HistoryList[i].Path == filePath)
                        {
                            continue;
                        }
                        newHistoryList.Add(HistoryList[i]);
                    }
                }
                XmlDocument xd = new XmlDocument();
                xd.Load(path);
                XmlElement root = xd.DocumentElement;
                // RemoveAll clears both the child History elements and the root's attributes, so
                // count is set again right after.
                root.RemoveAll();
                root.SetAttribute("count", newHistoryList.Count().ToString());
                for (int i = 0; i < newHistoryList.Count(); i++)
                {
                    XmlNode node = xd.CreateNode("element", "History", "");
                    XmlElement xe = (XmlElement)node;
                    // key is the position in the new list; GetHistoryList ignores key and count
                    // and relies on element order.
                    xe.SetAttribute("key", i.ToString());
                    xe.SetAttribute("value", newHistoryList[i].Path);
                    // FileType is stored as its integer value and cast back to the enum on read.
                    xe.SetAttribute("Type", ((int)newHistoryList[i].FlieType).ToString());
                    root.AppendChild(xe);
                }
                xd.Save(path);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static List<HistroyInfo> GetHistoryList()
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(path);

                XmlElement root = xd.DocumentElement;

                XmlNodeList nodelist = root.SelectNodes("./History");

                List<HistroyInfo> HistoryList = new List<HistroyInfo>();
                // Case-insensitive, so A.vrf and a.vrf in the same folder count as one entry, and
                // the one appearing first in the file is kept.
                HashSet<string> seenPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                foreach (XmlNode node in nodelist)
                {
                    HistroyInfo histroyInfo = new HistroyInfo();
                    XmlElement xe = (XmlElement)node;
                    histroyInfo.Path = xe.GetAttribute("value");
                    // A missing or non-numeric Type attribute makes Convert.ToInt32 throw, and the
                    // exception ends the whole read rather than skipping that entry.
                    histroyInfo.FlieType = (FileType)Convert.ToInt32(xe.GetAttribute("Type"));

                    if (string.IsNullOrWhiteSpace(histroyInfo.Path))
                    {
                        continue;
                    }

                    if (seenPaths.Add(histroyInfo.Path))
                    {
                        HistoryList.Add(histroyInfo);
                    }
                }

                return HistoryList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites the file the same way as SaveHistoryList, but without the matching entry. The
        /// match is exact and case-sensitive, and an unknown path just rewrites the list as read.
        /// </summary>
        public static void RemovePath(string pathfile)
        {
            try
            {
                var HistoryList = GetHistoryList();
                List<HistroyInfo> newHistoryList = new List<HistroyInfo>();
                for (int i = 0; i < HistoryList.Count(); i++)
                {
                    if (HistoryList[i].Path == pathfile)
                    {
                        continue;
                    }
                    newHistoryList.Add(HistoryList[i]);
                }
                XmlDocument xd = new XmlDocument();
                xd.Load(path);
                XmlElement root = xd.DocumentElement;
                root.RemoveAll();
                root.SetAttribute("count", newHistoryList.Count().ToString());
                for (int i = 0; i < newHistoryList.Count(); i++)
                {
                    XmlNode node = xd.CreateNode("element", "History", "");
                    XmlElement xe = (XmlElement)node;
                    xe.SetAttribute("key", i.ToString());
                    xe.SetAttribute("value", newHistoryList[i].Path);
                    xe.SetAttribute("Type", ((int)newHistoryList[i].FlieType).ToString());
                    root.AppendChild(xe);
                }
                xd.Save(path);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
