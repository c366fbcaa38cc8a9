/*
 * Starts the application. It sets up the data directories and the service provider, picks the
 * login language from the UI culture, remembers a project file passed on the command line, and
 * shows the login window. SaveProjectToOtherApp writes saved-project details to a text file for
 * another program.
 */
using System.Globalization;
using System.IO;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon.Helper;
using VRFDataBase;
using VRFSelector.View.Dialog;

namespace VRF_Selector
{
    /// <summary>
    /// 程序入口：初始化数据目录和数据库服务，选定语言，打开登录窗体；登录后打开主窗体。
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 登录界面首次加载时自动选择的语言（"lang_zh" 或 "lang_en"），VmLogin 读取
        /// </summary>
        public static string Language { get; set; }

        /// <summary>
        /// 启动参数中的工程文件（由其他程序传入），主窗体加载后打开
        /// </summary>
        public static string StartFile { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            AppDataPathHelper.Initialize();
            AppServices.Provider = new ServiceCollection().AddVrfInfrastructure("SQLite").AddVrfHelpers().BuildServiceProvider().WarmUpVrfHelpers();

            // Any Chinese UI culture, such as zh-CN or zh-TW, gives lang_zh; every other culture
            // gives lang_en.
            Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? "lang_zh" : "lang_en";
            // Only an existing file in the first argument is taken; otherwise StartFile stays
            // null.
            if (e.Args.Length > 0 && File.Exists(e.Args[0]))
            {
                StartFile = e.Args[0];
            }

            WinLoginnew login = new WinLoginnew();
            login.Show();
        }

        /// <summary>
        /// 把保存后的工程（路径、名称、地点）告知调用本程序的其他程序：写入用户配置目录的 OtherAppProject.txt
        /// </summary>
        public static void SaveProjectToOtherApp(string path, string name, string location)
        {
            // Each call overwrites the file with three lines, in the order path, name, location.
            File.WriteAllLines(AppDataPathHelper.GetUserConfigFilePath("OtherAppProject.txt"), new[] { path, name, location });
        }
    }
}
