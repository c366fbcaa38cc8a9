/*
 * Login window that prepares the language, the user preferences and the shared PageConst state,
 * then opens the main window. The constructor loads the dictionary for the stored language before
 * building the XAML, binds VmLogin as DataContext, starts an update check and records the user and
 * preference models in PageConst. Logging in, from the button or the Enter key, saves the last
 * login time, builds an autosave path from the current project name and a timestamp, starts the
 * main page's save timer, checks for updates again and shows the main window. When an update is
 * found, the user is asked on the UI thread; if they agree, the current project is saved before
 * the updater starts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using VRFSelector.ViewModel;
using VRFSelector.Common;
using Microsoft.Win32;
using VRFSelector.ViewModel.Model;
using System.Threading;
using System.Runtime.CompilerServices;
using VRFCommon.OEMConfigManager;
using VRFCommon;
using NPOI.SS.Formula.Functions;
using System.Windows.Markup;
using VRFSelector.Projects;
using VRFProject;
using VRFDataBase;
using VRFProject.Project;
using System.IO;
using System.Windows.Controls.Primitives;
using VRFSelector.View.SelectionCanvasControls.ViewModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinLoginnew.xaml 的交互逻辑
    /// </summary>
    public partial class WinLoginnew : Window
    {
        /// <summary>
        /// Serves as both the DataContext and the source of the selected language index used to
        /// pick the dictionary.
        /// </summary>
        public VmLogin vmLogin = new VmLogin();
        public WinLoginnew()
        {
            // The dictionary is loaded before the XAML is built, so WaterInfo can read the
            // localized texts from it right after InitializeComponent.
            LanguageHelper.GetLanguageDic(vmLogin.LanguageList[vmLogin.userInfo.Language].ToString(), false);

            InitializeComponent();
            WaterInfo();
            this.DataContext = vmLogin;

            //登录前更新软件
            UpdateSoft();

            this.Visibility = Visibility.Hidden;

            // 记录当前登陆用户localization
            PageConst.UserInfoModel = vmLogin.userInfo;
            PageConst.PreferenceUnitsModel = new VmPreference();
            // Applies the unit settings from the preference model created on the line above, so
            // that model must exist first.
            PageConst.UpdateUnitsSetting();
            Wintitle.MouseDown += OnMouseDown_Click;
        }
        /// <summary>
        /// The password is copied by hand because PasswordBox.Password is not a dependency property
        /// and can't be data-bound.
        /// </summary>
        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            //设置密码
            vmLogin.userInfo.Password = TxtPassword.Password;

            //校验登录信息
            bool login = true;
            if (login == true)
            {
                //激活授权校验
                bool expireVal = true;
                if (expireVal == true)
                {
                    vmLogin.SaveLastTime();

                    this.Visibility = Visibility.Hidden;

                    // 记录当前登陆用户localization

                    PageConst.UserInfoModel = vmLogin.userInfo;
                    PageConst.PreferenceUnitsModel = new VmPreference();

                    // If there is no current project, the conditional chain yields null and the
                    // project part of the name is empty. For a project named Office, the file
                    // becomes Autosave-[Office]-[<14-digit timestamp>].vrfx.
                    var project = PageConst.ProjectHelper.GetCurrProject();

                    var name = string.Format("Autosave-[{0}]-[{1}].vrfx",
                    project?.m_ProjectContext.m_ProjectInfo.m_ProjectName,
                    DateTime.Now.ToString("yyyyMMddHHmmss"));

                    //缓存文件保存的默认路径
                    PageConst.SavingPath = System.IO.Path.Combine(PageConst.PreferenceUnitsModel.PreferenceInfo.Views.SavePath, name);
                    // The main window is obtained before the save timer is started on
                    // PageConst.MainPage.
                    MainWindow mainWindow = MainWindow.GetInstance();
                    PageConst.MainPage.InitSavingTimer();

                    // Each login starts another update check in addition to the one begun in the
                    // constructor.
                    UpdateSoft();

                    PageCommon.Show(mainWindow);

                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reloads the dictionary for the newly selected language, then refreshes the placeholder
        /// texts and the localized element texts so the open window switches language at once.
        /// </summary>
        private void CbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LanguageHelper.GetLanguageDic(vmLogin.LanguageList[vmLogin.userInfo.Language].ToString(), false);
            WaterInfo();
            LanguageHelper.GetElement(this);
        }

        /// <summary>
        /// Fills the placeholder and tooltip texts bound on the view model; it must run after
        /// GetLanguageDic, or it reads the previous language.
        /// </summary>
        private void WaterInfo()
        {
            vmLogin.WaterTbName = LanguageHelper.GetControlLanguage("W10014");
            vmLogin.WaterTbPassWord = LanguageHelper.GetControlLanguage("W10015");
            vmLogin.WaterLang = LanguageHelper.GetControlLanguage("W10016");
            vmLogin.ToolTipContent = LanguageHelper.GetControlLanguage("W10012");
        }


        private void Win_Login_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                BtnLogin_Click(sender, e);
            }
        }

        /// <summary>
        /// DragMove is called only while the left button is down, because WPF throws if it is
        /// called in any other state.
        /// </summary>
        private void OnMouseDown_Click(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        /// <summary>
        /// Shuts down the whole application, not just this window.
        /// </summary>
        private void CloseWinButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void MinWinButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        #region  主窗体回车事件

        private void Win_LoginNew_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.BtnLogin_Click(sender, e);
            }
        }
        #endregion
        #region 更新设置
        /// <summary>
        /// 保存工程
        /// </summary>
        public void SaveProj()
        {
            var projectHelper = ProjectContainerHelpr.GetInstance();
            if (projectHelper.GetCurrProject() == null)
            { return; }
            {
                if (PageConst.ProjectHelper.GetCurrProject().m_CanvasUISettingModel.IsInit == false)
                {
                    var canvasUISetting = VmCanvasUISetting.GetInstance();
                    canvasUISetting.Save(true);
                    PageConst.ProjectHelper.GetCurrProject().m_CanvasUISettingModel.IsInit = true;
                }

                if (string.IsNullOrEmpty(VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath))
                {
                    System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    saveFileDialog.Filter = "VRFX (*.vrfx)|*.vrfx";
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath = saveFileDialog.FileName;
                        VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.SaveHistoryList(VRFSelector.ViewModel.FileType.Normal);
                        projectHelper.SaveProject(VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath);
                    }
                }
                else
                {
                    projectHelper.SaveProject(VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath);
                    PageCommon.ShowDialogAbout(LanguageHelper.GetControlLanguage("G10001"));
                }
            }
        }

        /// <summary>
        /// 当发现应用更新时在后台下载
        /// </summary>
        public void UpdateSoft()
        {
            try
            {
                // 检查更新信息
                if (ConfigHelper.GetSorftUpdate())
                {
                    try
                    {
                        // The version check runs on a new thread so the window isn't blocked; the
                        // prompt is sent back through the Dispatcher because WPF dialogs must be
                        // created on the UI thread.
                        Thread thread = new Thread(() =>
                        {
                            bool hasVer = AutoUpdate.IfHasNewVer(false);
                            if (hasVer)
                            {
                                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    #region 有新版本
                                    var result = PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("G10003"));
                                    if (result == true)
                                    {
                                        //点击确认则保存当前屏，并开始升级
                                        SaveProj();
                                        AutoUpdate.StartAutoUpdate(false);
                                    }
                                    #endregion
                                }));
                            }
                        });
                        thread.Start();
                    }
                    catch (Exception ex)
                    {
                        // This handler covers only creating and starting the thread; the version
                        // check itself runs later on that thread.
                        VRFHelper.Logger.Log(LogType.Error, LanguageHelper.GetControlLanguage("G10004") + ex.ToString() + ex.StackTrace);
                        return;
                    }

                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
