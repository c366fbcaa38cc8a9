// Stand-in for the WCF update service client (VRFWCFService.dll, namespace GMVWCFService): the
// update server can't be reached from here. It answers that no update package is published,
// so the program never finds a newer version; it connects to nothing.
using System;
using System.Data;
using System.IO;

namespace GMVWCFService
{
    public static class NetManager
    {
        /// <summary>Address of the update server, set by the caller from its settings.</summary>
        public static string M_ServerUri { get; set; }
    }

    public static class Sys_Path
    {
        /// <summary>Path of a file or folder in the program folder.</summary>
        public static string ToAppPath(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        public static string ToAppPath(string[] names)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string name in names)
            {
                path = Path.Combine(path, name);
            }
            return path;
        }
    }

    public static class ServiceFacade
    {
        public static class ServiceBase
        {
            public static readonly UpdateService Face = new UpdateService();
        }

        public static class UserBase
        {
            public static readonly ServiceUser User = new ServiceUser();
        }
    }

    public class ServiceUser
    {
        public string UserName { get; set; }
    }

    public class UpdateService
    {
        /// <summary>No upload folder: nothing is published.</summary>
        public string GetUploadFolder()
        {
            return string.Empty;
        }

        /// <summary>No published version: an empty version and no package file.</summary>
        public string GetLastVersionCode(string softName, ref string fileNameOrg, ref string fileName, ref bool findFile)
        {
            fileNameOrg = string.Empty;
            fileName = string.Empty;
            findFile = false;
            return string.Empty;
        }

        /// <summary>No role-to-menu rights are published.</summary>
        public DataTable GetRolePCMenumMap()
        {
            return new DataTable();
        }

        public void SetUserUpdatePriceTime(string userName, DateTime time)
        {
        }
    }
}
