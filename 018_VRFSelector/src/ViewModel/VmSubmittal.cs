/*
 * Finds submittal PDFs for equipment models and either opens them or copies them into an export
 * folder. A static list of every file path under the configured submittal folder is filled by
 * TraversalSearch and shared by all methods. CheckResource fills it when it is empty or holds no
 * path containing VALVAFEN_Submittal, and returns a W code when the folder is missing, empty or
 * lacks such files. Preview and export match each model to the first listed path containing it and
 * collect unmatched models in the caller's LackModel, so the list must be filled before they run.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static VRFSelector.Common.PageConst;

namespace VRFSelector.ViewModel
{
    [Serializable]
    class VmSubmittal : BaseViewModel
    {
        /// <summary>
        /// Static, so one scan serves every instance and every later call until it is rescanned;
        /// SubmittalClear empties it, which makes the next check rescan.
        /// </summary>
        private static List<string> submittalList;

        public VmSubmittal()
        {
        }

        public static bool PreviewSubmittal(string type, List<string> Model, List<string> LackModel ,out string mes)
        {
            if (CheckResource(out mes))
            {
                // Preview is reached only when the check passes; otherwise mes carries
                // CheckResource's code.
                return Preview(type, Model, LackModel, out mes);
            }
            else
            {
                return false;

            }
        }

        //检查资料是否存在
        public static bool CheckResource(out string mes)
        {
            string tPath = PreferenceUnitsModel.PreferenceInfo.Views.SubmittalPath;
            //文件夹是否存在
            if (Directory.Exists(tPath))
            {
                //文件夹内是否有他文件夹或文件
                if (Directory.GetDirectories(tPath).Count() > 0 || Directory.GetFiles(tPath).Count() > 0)
                {
                    //是否有Submittal的文件
                    if (submittalList == null || submittalList.Count(p => p.Contains("VALVAFEN_Submittal")) == 0)
                    {
                        // A rescan happens only when the cached list is missing or holds no
                        // submittal path; once one is found, files added later are not seen until
                        // the list is cleared.
                        TraversalSearch(tPath);
                        if (submittalList.Count(p => p.Contains("VALVAFEN_Submittal")) == 0)
                        {
                            mes = "W40007";
                            return false;
                        }
                    }
                    mes = "";
                    return true;
                }
                else
                {
                    mes = "W40005";
                    return false;
                }
            }
            else
            {
                mes = "W40004";
                return false;
            }
        }

        public static void SubmittalClear()
        {
            if(submittalList != null)
            {
                submittalList.Clear();
            }
        }

        //遍历检查 
        public static void TraversalSearch(string Path)
        {
            //文件名数组
            List<string> filter = new List<string>();
            //文件夹信息
            DirectoryInfo dicrectoryInfo = new DirectoryInfo(Path);
            //文件信息
            FileInfo[] files = dicrectoryInfo.GetFiles("*.*", SearchOption.TopDirectoryOnly);
            // Top-level files are taken here, and every file at any depth below each subfolder is
            // taken in the loop below, so the list covers the whole tree as full paths.
            foreach (FileInfo fileInfo in files)//遍历其中的文件  
            {
                filter.Add(fileInfo.FullName);
            }
            //文件夹遍历
            DirectoryInfo[] childdic = dicrectoryInfo.GetDirectories();
            //遍历文件
            foreach (DirectoryInfo subdic in childdic)//遍历录的子目录和文件
            {
                FileInfo[] subfiles = subdic.GetFiles("*.*", SearchOption.AllDirectories);
                foreach (FileInfo fileInfo in subfiles)
                {
                    filter.Add(fileInfo.FullName);
                }
            }
            // The new list replaces the shared one rather than adding to it.
            submittalList = filter;
        }

        //預覽方法負責部分
        public static bool Preview(string type, List<string> Model, List<string> LackModel , out string mes)
        {
            try
            {

                bool res = false;
                // Only IDU and ODU open anything; any other type leaves res false and reports
                // W40006, as does any model without a file.
                switch (type)
                {
                    case "IDU":
                    case "ODU":
                        res = OpenSubmittal(Model, LackModel);
                        break;
                    default:
                        break;
                }
                if (res)
                {
                    mes = "";
                }
                else
                {
                    mes = "W40006";
                }
                return res;
            }
            catch (Exception e)
            {
                // An exception, such as one raised while opening a file, becomes its message in
                // mes and a false result.
                mes = e.Message;
                return false;
            }
        }

        //打開submittal
        public static bool OpenSubmittal(List<string> Model,List<string> LackModel)
        {
            bool res = true;
            foreach (string m in Model)
            {
                // Slashes are dropped before matching; for example, AB/12 is looked for as AB12
                // anywhere in a full path, and the first hit in list order wins.
                string m1 = m.Replace("/", "");
                m1 = submittalList.Find(p => p.Contains(m1));
                if (m1 != null)
                {
                    System.Diagnostics.Process.Start(m1);
                }
                else
                {
                    // Each unmatched model is added to LackModel and makes the result false, but
                    // the remaining models are still opened.
                    LackModel.Add(m);
                    res = false;
                }
            }
            return res;
        }

        //導出submittal
        public static bool OutputSubmittal(Model.ReportModel.V1_0.ReportSys repsys, string DirPath, List<string> LackModel)
        {
            try
            {
                //取回PDF型號
                string Dir = DirPath + "\\" + repsys.m_SystemName;
                // Files go into a folder named after the system under DirPath; the call does
                // nothing if the folder already exists.
                Directory.CreateDirectory(Dir);

                List<string> Model = new List<string>();
                // Outdoor models from m_DictODAC are collected without repeats.
                foreach (var item in repsys.m_SysProposal.m_DictODAC)
                {
                    if (!Model.Contains(item.m_Model))
                    {
                        Model.Add(item.m_Model);
                    }
                }
                foreach (var item in repsys.m_SysProposal.m_Accessories)
                {
                    // An accessory counts when its description contains Controller or matches
                    // ^[M]-[1,2,4,8]$, for example M-4; its m_Item is the name looked up.
                    if (item.m_Describe.Contains("Controller") || new System.Text.RegularExpressions.Regex("^[M]-[1,2,4,8]$").Match(item.m_Describe).Success)
                    {
                        // Accessory items are checked for repeats, as a second copy of one
                        // item would make File.Copy fail because the target file already exists.
                        if (!Model.Contains(item.m_Item))
                        {
                            Model.Add(item.m_Item);
                        }
                    }
                }
                    return CopySubmittal(Model, LackModel, Dir);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //複製submittal資料
        public static bool CopySubmittal(List<string> Model, List<string> LackModel, string Path)
        {
            bool res = true;

            foreach (var m in Model)
            {
                // The full-width colon is removed as well, and the cleaned name also names the
                // copy; for example, AB/12 is copied to AB12.pdf in Path.
                string m1 = m.Replace("/", "").Replace("：", "");
                string path = submittalList.Find(p => p.Contains(m1));
                if (path != null)
                {
                    // File.Copy here does not overwrite, so an existing target file makes it
                    // throw, which ends the loop for the remaining models.
                    File.Copy(path, Path + "\\" + m1 + ".pdf");
                }
                else
                {
                    LackModel.Add(m);
                    res = false;
                }
            }
            return res;
        }

        //指定資料夾打包成zip
        public static void DirToZip(string Path, string fName = "")
        {
            FastZip fastZip = new FastZip();
            // Zips the folder's whole tree into the sibling file Path.zip, then deletes the folder
            // and all its contents.
            fastZip.CreateZip(Path + ".zip", Path, true, ".*");
            Directory.Delete(Path, true);
        }

        //导出提示语
        public static string OutputTips(Dictionary<string,string> ListTip)
        {
            string m1 = "Submittal";
            foreach (var m in ListTip)
            {
                // Each value is a format string filled with its key as {0} and appended after two
                // newlines; for example, key AB12 with value Missing {0} gives Submittal, a blank
                // line, then Missing AB12.
                m1 = m1 + "\n\n" + string.Format(m.Value, m.Key);
            }
            return m1;
        }

    }
}
