/*
 * Checks a remote WCF service for a newer program version and hands the update to a separate
 * updater process. Each public method builds an UpdateSetting and points NetManager.M_ServerUri at
 * its server URI before calling the service facade. IfHasNewVer compares the server's version code
 * with the local version file through HasNewVersion. StartAutoUpdate copies the updater, its
 * libraries and the ini and Resourse folders into a subfolder. It then starts the updater with a
 * packed argument string, kills processes named after the main executable, and waits for the
 * updater. Most failures are logged and turned into false or a quiet return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using GMVWCFService;
using System.Data;
using System.Diagnostics;
using VRFCommon;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using VRFSelector.View.UserControls;
using VRFCommon.Helper;
using VRFCommon.OEMConfigManager;
using VRFCommon.Units;
using Utiltity = VRFCommon.Units.Utiltity;

namespace VRFSelector.Projects
{
    /// <summary>
    /// 自动更新类
    /// </summary>
    public static class AutoUpdate
    {
        /// <summary>
        /// 获取本地版本号内容
        /// </summary>
        public static string LocalVersionCode
        {
            // Reads the whole version file on every access. If the file is missing or the read
            // fails, the getter returns the last value cached in mstrLocalVersionCode, which
            // starts empty. Encoding.Default is the system's ANSI code page.
            get
            {
                try
                {
                    UpdateSetting us = new UpdateSetting();
                    if (System.IO.File.Exists(us.LocalVersionFileName))
                    {
                        mstrLocalVersionCode = File.ReadAllText(us.LocalVersionFileName, Encoding.Default);
                    }
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Debug, ex);
                }
                return mstrLocalVersionCode;
            }
        }
    
        /// <summary>
        /// 检测WCF连接是否可用
        /// </summary>
        /// <returns></returns>
        public static bool CheckWCF()
        {
            // The returned upload folder is discarded, because the call serves only as a probe.
            // Any exception from setting the URI or from the call counts as "not available".
            bool bOk = true;
            try
            {
                UpdateSetting us = new UpdateSetting();
                NetManager.M_ServerUri = us.ServerUri;

                GMVWCFService.ServiceFacade.ServiceBase.Face.GetUploadFolder();
            }
            catch (Exception ex)
            {
                bOk = false;
                VRFHelper.Logger.Log(LogType.Warn, "自动更新-CheckWCF()." + ex.ToString());
            }
            return bOk;
        }
        /// <summary>
        /// 检测有无最新软件版本
        /// </summary>
        /// <param name="bIsHandle"></param>
        public static bool IfHasNewVer(bool bIsHandle)
        {
            try
            {
                // When the configuration turns updates off, the method returns false without
                // contacting the server. The message box appears only for a check the user started
                // by hand.
                bool bok = ConfigHelper.GetSorftUpdate();
                if (!bok)
                {
                    if (bIsHandle)
                    {
                        MessageBox.Show("配置文件没有启用wcf服务");
                    }
                    return false;
                }
                UpdateSetting us = new UpdateSetting();
                NetManager.M_ServerUri = us.ServerUri;
                string filenameOrg = "";
                string fileName = "";
                bool bFindFile = false;
                // GetLastVersionCode also fills filenameOrg with the package name, fileName with
                // the server-side path, and bFindFile with whether the package file was found.
                string strNewestVer = GMVWCFService.ServiceFacade.ServiceBase.Face.GetLastVersionCode("", ref filenameOrg, ref fileName, ref bFindFile);

                string strLocalVer = LocalVersionCode;

                // All four conditions must hold. HasNewVersion returns true when the local version
                // is empty, so the last test keeps a missing or empty local version file from ever
                // reporting an update.
                if (HasNewVersion(strNewestVer, strLocalVer) && filenameOrg != "" && bFindFile && !String.IsNullOrEmpty(strLocalVer))
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Warn, "检测更新失败-IfHasNewVer().");
                VRFHelper.Logger.Log(LogType.Debug, ex);
                return false;
            }
        }
        /// <summary>
        /// 开始自动更新
        /// </summary>
        /// <param name="bIsHandle">是否是手动调用的自动更新</param>
        public static void StartAutoUpdate(bool bIsHandle, UCMessgaeBoxLoading FrmWel = null)
        {
            //设置语言
            int Language = Common.PageConst.UserInfoModel.Language;

            // Queries the server again without reusing IfHasNewVer. This method never compares
            // versions itself, so callers must check first.
            UpdateSetting us = new UpdateSetting();
            NetManager.M_ServerUri = us.ServerUri;

            string filenameOrg = "";
            string fileName = "";
            bool bFindFile = false;
            string strNewestVer = GMVWCFService.ServiceFacade.ServiceBase.Face.GetLastVersionCode("", ref filenameOrg, ref fileName, ref bFindFile);

            //将当前路径  复制一份
            string currentDir = GetAppPath();
            // The updater and its dependencies are run from copies in this subfolder of the
            // application folder, not from the application folder itself.
            string copyFileDir = "UpdaterExeFloder";
            List<string> fileList = new List<string>();
            //更新批处理
            fileList.Add("VRFAutoUpdater.exe");
            //压缩解压批处理
            fileList.Add("Rar.exe");
            fileList.Add("WinRar.exe");
            //wcf
            fileList.Add("VRFWCFService.dll");
            //日志
            fileList.Add("log4net.dll");
            fileList.Add("VRFCommon.dll");
            //静默安装
            fileList.Add("ISSetupRun.exe");
            //生成路径
            if (!System.IO.Directory.Exists(currentDir + copyFileDir))
            {
                Directory.CreateDirectory(currentDir + copyFileDir);
            }
            //复制文件
            foreach (string fileName2 in fileList)
            {
                string to2 = currentDir + copyFileDir + "\\" + fileName2;
                // These names are relative paths, so the existence check and the copy resolve them
                // against the process's current directory, not currentDir. Files not found there
                // are skipped without notice.
                if (System.IO.File.Exists(fileName2))
                {
                    System.IO.File.Copy(fileName2, to2, true);
                }
            }
            //复制ini文件夹
            string filePath = Sys_Path.ToAppPath("ini");
            string path2 = Sys_Path.ToAppPath(new string[]
            {
                copyFileDir,
                "ini"
            });
            // CopyDir logs and then rethrows, and nothing here catches it. A failed folder copy
            // therefore ends StartAutoUpdate with an exception before the updater starts.
            CopyDir(filePath, path2);
            //复制Resourse文件夹
            filePath = Sys_Path.ToAppPath("Resourse");
            string path3 = Sys_Path.ToAppPath(new string[]
            {
                copyFileDir,
                "Resourse"
            });
            CopyDir(filePath, path3);
            string exeFileFullPath = currentDir + copyFileDir + "\\" + "VRFAutoUpdater.exe";
            // The waiting UI is shut down in exactly the case that reaches the launch branch
            // below: a package name is present and the file was found.
            if (!string.IsNullOrEmpty(filenameOrg) && bFindFile)
            {
                if (FrmWel != null)
                {
                    FrmWel.ShutDown();
                }
            }

            //begin auto update
            if (filenameOrg == "")
            {
                // Both messages appear only for a manual update. An automatic check stops without
                // notice.
                if (bIsHandle) MessageBox.Show("服务器没有上传更新包");
            }
            else if (!bFindFile)
            {
                if (bIsHandle) MessageBox.Show("服务器找不到具体的更新包");
            }
            else
            {
                DataTable dt = GMVWCFService.ServiceFacade.ServiceBase.Face.GetRolePCMenumMap();
                string filenameWithoutEx = "";
                // Drops the last four characters to get a process name, so "App.exe" becomes
                // "App". This assumes a four-character extension such as ".exe".
                filenameWithoutEx = us.MainExeName.Substring(0, us.MainExeName.Length - 4);
                if (filenameOrg.Contains(" "))
                {
                    // Wraps a name containing spaces in quotes so it stays a single token, so a
                    // b.zip becomes "a b.zip".
                    filenameOrg = string.Format("\"{0}\"", filenameOrg);
                }
                // Builds key=value pairs joined by ";+;". Convert.ToByte turns IsHandle into 1 or
                // 0, and LangIndex is the language read at the top, giving for example
                // "...;+;IsHandle=1;+;LangIndex=0".
                string arguments = "ServerUri=" + us.ServerUri + ";+;"
                    + "FileNameOrg=" + filenameOrg + ";+;"
                    + "ServerVersion=" + strNewestVer + ";+;"
                    + "ServerFileFullPath=" + fileName + ";+;"
                    + "IsHandle=" + Convert.ToByte(bIsHandle) + ";+;"
                    + "LangIndex=" + Language;
                //如果文件后缀为.vshost，则不会删除进程
                string processName = Process.GetCurrentProcess().ProcessName;
                // When the process name contains ".vshost", that full name becomes the kill target
                // instead of the name taken from the configuration.
                if (processName.Contains(".vshost"))
                {
                    filenameWithoutEx = processName;
                }

                //set用户修改价格时间
                GMVWCFService.ServiceFacade.ServiceBase.Face.SetUserUpdatePriceTime(GMVWCFService.ServiceFacade.UserBase.User.UserName, new DateTime(2000, 1, 1));

                try
                {
                    ProcessStartInfo info = new ProcessStartInfo(exeFileFullPath, arguments);
                    info.WindowStyle = ProcessWindowStyle.Normal;
                    Process pro = new Process();
                    pro.StartInfo = info;
                    // The updater is started before the kill loop. If the current process has the
                    // target name, it is killed too, so WaitForExit is reached only when it is
                    // not.
                    pro.Start();
                    try
                    {
                        Process[] myprocess;
                        //软件初始时间+正式程序占用时间小于AutoUpdate时间，软件状态仍没有切换(DM读取时间会变)
                        myprocess = Process.GetProcessesByName(filenameWithoutEx);
                        //强制结释放程序占用
                        foreach (Process p in myprocess)
                        {
                            p.Kill();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed kill is only logged. Execution still goes on to wait for the
                        // updater.
                        VRFHelper.Logger.Log(LogType.Warn, "StartAutoUpdate强制结束指定进程出问题." + filenameWithoutEx + "  " + ex.ToString() + Environment.NewLine + ex.StackTrace);
                    }
                    //等待补丁软件结束
                    pro.WaitForExit();
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Warn, "AutoUpdate自动调用子软件While内时出错,Process.Start()." + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 判断是否能Ping通指定的ip地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        private static bool Ping(string ip)
        {
            // Strips anything from the first colon onward, so "host:8080" pings "host". It waits
            // at most 1000 ms and treats any exception or non-success status as unreachable.
            Ping pingSender = new Ping();
            PingOptions options = new PingOptions();
            options.DontFragment = true;
            string data = "Test Data!";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            int timeout = 1000;
            PingReply reply;
            if (ip.Contains(":"))
            {
                int port = ip.IndexOf(':');
                ip = ip.Substring(0, port);
            }
            try
            {
                reply = pingSender.Send(ip, timeout, buffer, options);
            }
            catch
            {
                return false;
            }
            if (reply.Status == IPStatus.Success) return true;
            else return false;
        }
        /// <summary>
        /// 获取前台exe的路径
        /// </summary>
        /// <returns></returns>
        private static string GetAppPath()
        {
            // Ensures a trailing backslash so that plain concatenations such as currentDir +
            // copyFileDir form a valid path.
            if (Application.StartupPath.EndsWith("\\"))
                return Application.StartupPath;
            else
                return Application.StartupPath + "\\";
        }
        /// <summary>
        /// 版本号比较，是否需要自动更新
        /// </summary>
        /// <param name="ServerVer">服务器上的最新版本{V5.3 A39}</param>
        /// <param name="localVer">本地的版本号{V5.3 A38}</param>
        /// <returns></returns>
        private static bool HasNewVersion(string ServerVer, string localVer)
        {
            // Compares dot-separated parts numerically from the left and stops at the first
            // difference. Missing local parts count as 0, so "5.3.1" against "5.3" returns true.
            // Extra local parts are never read, so "5.3" against "5.3.1" returns false. Equal
            // versions return false, and "5.3.39" against "5.3.38" returns true at the third part.
            if (String.IsNullOrEmpty(ServerVer))
            {
                return false;
            }
            else if (String.IsNullOrEmpty(localVer))
            {
                return true;
            }
            //如果服务器的大于本地版本
            string[] serVer = ServerVer.Trim().Split('.');
            string[] strlvs = localVer.Trim().Split('.');
            for (int i = 0; i < serVer.Length; i++)
            {
                int serverVerNumber = Utiltity.ConvertInt(serVer[i]);
                int localVerNumber = i < strlvs.Length ? Utiltity.ConvertInt(strlvs[i]) : 0;

                if (serverVerNumber == localVerNumber)
                {
                    continue;
                }
                else
                {
                    if (serverVerNumber > localVerNumber)
                        return true;
                    else if (serverVerNumber < localVerNumber)
                        return false;
                }
            }
            return false;
        }

        #region 文件操作
        /// <summary>
        /// 复制文件夹，及文件夹下所有子文件夹和文件
        /// </summary>
        /// <param name="srcStr">待复制的文件夹路径</param>
        /// <param name="desStr">目标路径</param>
        /// <returns>void</returns>
        static void CopyDir(string srcStr, string desStr)
        {
            // Copies recursively and overwrites existing files, skipping any Thumbs.db. A missing
            // source folder or any copy error is logged and rethrown, so files already copied stay
            // in place.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcStr);
                DirectoryInfo dirInfo = new DirectoryInfo(desStr);
                if (!dirInfo.Exists) dirInfo.Create();
                FileSystemInfo[] fileArray = dir.GetFileSystemInfos();
                foreach (FileSystemInfo file in fileArray)
                {
                    if (file is DirectoryInfo)
                    {
                        if (!Directory.Exists(dirInfo.FullName + @"\" + file.Name))
                        {
                            Directory.CreateDirectory(dirInfo.FullName + @"\" + file.Name);
                        }
                        CopyDir(file.FullName, dirInfo.FullName + @"\" + file.Name);
                    }
                    else
                    {
                        if (file.Name == "Thumbs.db")
                        {
                            continue;
                        }
                        File.Copy(file.FullName, dirInfo.FullName + @"\" + file.Name, true);
                    }
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(VRFCommon.LogType.Warn, e);
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Cache behind LocalVersionCode. It holds the last successfully read value and starts
        /// empty.
        /// </summary>
        static String mstrLocalVersionCode = "";
    }
}
