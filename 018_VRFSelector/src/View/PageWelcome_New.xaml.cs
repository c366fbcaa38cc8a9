/*
 * Code-behind for the welcome page: it creates new projects, opens existing .vrfx projects and
 * manages the list of recent files. A new project opens the settings dialog in Process or Canvas
 * mode. An existing project can be opened from a file dialog, by double-clicking a history entry,
 * or on page load from a path stored in WelcomeModel.SaveDocPath. Each open follows the same
 * order: ThreadManager.OpenThread, OpenProject, copy the project's area into three user-info
 * holders, reload preferences, run the AHU kit check, switch to imperial calculation for North
 * American projects, then pick the page from the project's SelectionDesignMode. Shared state lives
 * in static PageConst, the VmWecome singleton used as DataContext, and the IsDeleteMouseDown flag
 * that connects the delete and double-click handlers.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFProject;
using VRFCommon;
using System.Windows;
using VRFCommon.OEMConfigManager;
using System.Windows.Threading;
using System.IO;
using VRFSelector.ViewModel.Model;
using VRFModel.Enum;
using System.Windows.Controls.Primitives;

namespace VRFSelector.View
{ 
    public partial class PageWelcome_New : Page
    {
        // 欢迎界面当前文件夹的类型变量
        private VmWecome vm = VmWecome.GetInstance();

        SoftwareHelper sfhelp = SoftwareHelper.GetInstance();

        // OEM配置
        private ConfigInfo configInfo;

        // 文件删除按钮是否鼠标按下
        private Boolean IsDeleteMouseDown = false;

        /// <summary>
        /// Receives the area of each opened project and is then copied into PageConst's preference
        /// and user-info models, so all three agree on the area.
        /// </summary>
        public VmLogin vmLogin = new VmLogin();


        /// <summary>
        /// Sets the page language from the current culture before InitializeComponent, so bindings
        /// format numbers and dates for that culture.
        /// </summary>
        public PageWelcome_New()
        {
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            // Runs after InitializeComponent because the named elements it localizes only exist
            // once the XAML has loaded.
            LanguageHelper.GetElement(this);
            SoftName.Text = GetSoftName();
            configInfo = ConfigInfo.GetInstance();
            this.KeyDown += PageWecome_KeyDown;
            this.DataContext = vm;
        }
        // 获取软件选型APP名称
        public static string GetSoftName()
        {
            // If reading the OEM configuration throws, the error is logged and an empty name is
            // returned, so a bad configuration leaves the title blank instead of failing the page
            // constructor.
            try
            {
                ConfigInfo configInfo = ConfigInfo.GetInstance();
                return configInfo.SoftName();
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
                return string.Empty;
            }
        }
        #region 事件

        /// <summary>
        /// Marks Backspace as handled so it does not reach the hosting frame, where WPF treats it
        /// as browse-back navigation.
        /// </summary>
        void PageWecome_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        // 点击新建项目
        private void BtnNewProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //tips:点击新建项目
            WinProjectSetting setting = new WinProjectSetting(SelectionDesignMode.Process, false);
            // Setting Owner makes the dialog modal over the main window; this handler opens it in
            // Process mode, and BtnNewProject2_MouseDown does the same in Canvas mode.
            setting.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(setting);
            e.Handled = true;
        }

        private void BtnNewProject2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //tips:点击新建项目
            WinProjectSetting setting = new WinProjectSetting(SelectionDesignMode.Canvas, false);
            setting.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(setting);
            e.Handled = true;
        }

        // 点击打开项目
        private void BtnOpenProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //tips:点击打开项目
            try
            {
                // The WinForms dialog accepts only *.vrfx; cancelling does nothing, and any
                // exception after OK closes the thread state and shows a localized message.
                ProjectContainerHelpr projHelper = ProjectContainerHelpr.GetInstance();
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.Filter = "VRFX (*.vrfx)|*.vrfx";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ThreadManager.OpenThread();
                    string url = dialog.FileName;
                    // The path is added to the history before OpenProject, so a file that fails to
                    // open still appears in the recent list.
                    VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.SaveHistoryList(VRFSelector.ViewModel.FileType.Normal, url);
                    projHelper.OpenProject(url);
                    VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath = url;
                    // Keeps the current area when no project is loaded; otherwise it casts the
                    // project's area enum to int.
                    vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                    PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                    PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                    // A failed AHU kit check only shows message P30002; loading continues.
                    if (projHelper.CheckAHUKITException())
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                    }

                    #region 优先使用历史偏好+项目选型模式
                    WinPreference pre = new WinPreference();
                    pre.ReloadSetting();
                    // Systems take priority: a project with 2 systems goes to "BtnPiping" whatever
                    // its unconnected units. One with 0 systems and 3 unconnected indoor units
                    // goes to "BtnOutdoorUnits". If both counts are 0, CurrentFlow is left
                    // unchanged.
                    if (projHelper.GetCurrProject().m_ProjectSystem.Count() > 0)
                    {
                        PageConst.CurrentFlow = "BtnPiping";
                    }
                    else if (projHelper.GetCurrProject().m_ProjectIDUUnConnected.Count() > 0)
                    {
                        PageConst.CurrentFlow = "BtnOutdoorUnits";
                    }
                    if (projHelper.GetCurrProject().m_ProjectContext.m_Area == Area.North_American)
                    {
                        PageConst.UpdateImperialCalcType();
                    }
                    #endregion

                    #region 页面跳转
                    // "BtnBuilding" is the default highlight, and only the Canvas branch replaces
                    // it with "BtnDrawing".
                    PageConst.CurrentFlowSetColor = "BtnBuilding";
                    PageConst.CurrentSelectionDesignMode = projHelper.GetCurrProject().m_SelectionDesignMode;
                    switch (PageConst.CurrentSelectionDesignMode)
                    {
                        case SelectionDesignMode.Process:
                            // Both branches show the indoor-units page. The second also refreshes
                            // the frame when the main page is already showing something other than
                            // the welcome page. The null check comes first and short-circuits
                            // before winFrame is read.
                            if (PageConst.MainPage == null || PageConst.MainPage.winFrame.Source.ToString().Contains("PageWelcome.xaml"))
                            {
                                PageCommon.ShowPage("BtnIndoorUnits");
                            }
                            else
                            {
                                PageCommon.ShowPage("BtnIndoorUnits");
                                PageConst.MainPage.winFrame.Refresh();
                            }
                            PageConst.ProjectDesignMode = SelectionDesignMode.Process;

                            // In Process mode the drawing page is built later, at Background
                            // priority, after the indoor page has rendered. Any failure there is
                            // only logged, so the open still counts as a success.
                            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                            {
                                try
                                {
                                    PageDrawing.CreateInstance(true);
                                }
                                catch (Exception ex)
                                {
                                    VRFHelper.Logger.Log(LogType.Error, ex);
                                }
                            }), DispatcherPriority.Background);
                            break;
                        case SelectionDesignMode.Canvas:
                            PageCommon.ShowPage("BtnDrawing");
                            PageConst.CurrentFlowSetColor = "BtnDrawing";
                            PageConst.ProjectDesignMode = SelectionDesignMode.Canvas;
                            // In Canvas mode the drawing page is the target, so it is created at
                            // once, and an exception falls through to the outer catch.
                            PageDrawing.CreateInstance(true);
                            break;
                        default:
                            // An unrecognised mode shows no page but still reaches the G10002
                            // message below.
                            ThreadManager.IsClose();
                            break;
                    }

                    #endregion
                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("G10002"));
                }
            }
            catch (Exception err)
            {
                // The exception message is used as a language key, so localized text appears only
                // when the thrower passed a known key.
                ThreadManager.IsClose();
                MessageBox.Show(LanguageHelper.GetControlLanguage(err.Message));
            }
        }

        private void BtnHelp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The stored language number indexes the keys of languageList in their enumeration
                // order. An index out of range throws and is reported through the catch. English
                // and 中文 use fixed file names; any other language opens a PDF named after its key.
                string lan = LanguageHelper.languageList.Keys.ToList()[PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language];
                switch (lan)
                {
                    case "English":
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Resourse\HelpDoc\VRFSelectorHelp-en.pdf");
                        break;
                    case "中文":
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Resourse\HelpDoc\VRFSelectorHelp-ch.pdf");
                        break;
                    default:
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"Resourse\HelpDoc\" + lan + ".pdf");
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        /// <summary>
        /// Opens the double-clicked history entry unless a delete click is in progress, which is
        /// what IsDeleteMouseDown signals.
        /// </summary>
        private void ListBoxDbClickItem(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (IsDeleteMouseDown)
                {
                    return;
                }
                ListBox list = sender as ListBox;
                if (list.SelectedItem == null)
                {
                    return;
                }
                PathModel item = (PathModel)list.SelectedItem;
                ProjectContainerHelpr projHelper = ProjectContainerHelpr.GetInstance();

                // For a missing file, RemoveFiles runs twice, the second time with
                // IsDeleteMouseDown set, and the page then shows warning W20063 without opening
                // anything.
                if (!File.Exists(item.FilePath))
                {
                    //tips:文件不存在，先从数据库删除再删除已打开文档列表
                    vm.RemoveFiles(item);
                    IsDeleteMouseDown = true;
                    vm.RemoveFiles(item);
                    IsDeleteMouseDown = false;
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W20063"));
                    return;
                }
                // Unlike the file-dialog path, this path does not update the history list, and it
                // runs ReloadSetting before the AHU kit check.
                ThreadManager.OpenThread();
                projHelper.OpenProject(item.FilePath);
                VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath = item.FilePath;
                vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                #region 优先使用历史偏好+项目选型模式
                WinPreference pre = new WinPreference();
                pre.ReloadSetting();
                if (projHelper.CheckAHUKITException())
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                }
                if (projHelper.GetCurrProject().m_ProjectContext.m_Area == Area.North_American)
                {
                    PageConst.UpdateImperialCalcType();
                }

                #endregion
                PageConst.CurrentSelectionDesignMode = projHelper.GetCurrProject().m_SelectionDesignMode;

                #region 页面跳转

                switch (PageConst.CurrentSelectionDesignMode)
                {
                    case SelectionDesignMode.Process:
                        PageCommon.ShowPage("BtnIndoorUnits");
                        // Here CurrentFlow follows the design mode ("BtnIndoorUnits" or
                        // "BtnDrawing") rather than the project's systems and unconnected units.
                        PageConst.CurrentFlow = "BtnIndoorUnits";
                        PageConst.ProjectDesignMode = SelectionDesignMode.Process;
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                PageDrawing.CreateInstance(true);
                            }
                            catch (Exception ex)
                            {
                                VRFHelper.Logger.Log(LogType.Error, ex);
                            }
                        }), DispatcherPriority.Background);

                        break;
                    case SelectionDesignMode.Canvas:
                        PageCommon.ShowPage("BtnDrawing");
                        PageConst.CurrentFlow = "BtnDrawing";
                        PageConst.ProjectDesignMode = SelectionDesignMode.Canvas;
                        PageDrawing.CreateInstance(true);
                        break;
                    default:
                        ThreadManager.IsClose();
                        break;
                }
                #endregion

            }
            catch (Exception err)
            {
                ThreadManager.IsClose();
                MessageBox.Show(LanguageHelper.GetControlLanguage(err.Message));
            }
        }

        #endregion

        /// <summary>
        /// Holding IsDeleteMouseDown true around RemoveFiles makes ListBoxDbClickItem ignore the
        /// clicks on the delete icon. The item comes from histroyList's selection, which MouseMove
        /// keeps on the row under the pointer.
        /// </summary>
        private void Delete_Click(object sender, MouseButtonEventArgs e)
        {
            IsDeleteMouseDown = true;
            PathModel item = histroyList.SelectedItem as PathModel;
            vm.RemoveFiles(item);
            IsDeleteMouseDown = false;
        }

        // 将点击位置的选中项改为鼠标当前位置的文件项
        private void MouseMove(object sender, MouseEventArgs e)
        {
            // Selects the row whose TextBlock or Image is under the pointer, so a later delete
            // click acts on that row and not on an earlier selection.
            if (sender is TextBlock)
            {
                TextBlock tb = sender as TextBlock;
                histroyList.SelectedItem = tb.DataContext;
            }
            else
            {
                Image img = sender as Image;
                histroyList.SelectedItem = img.DataContext;
            }
        }

        //双击打开项目文档    
        private void DclkFileOpenProj()
        {
            // Runs only when another part of the program has set IfClickOpenFile. The flag is
            // cleared first, so each request opens the file once even if the page loads again.
            try
            {
                if (VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.IfClickOpenFile)
                {
                    VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.IfClickOpenFile = false;

                    ProjectContainerHelpr projHelper = ProjectContainerHelpr.GetInstance();
                    var filename = "";
                    filename = VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.OpenProjFilePath;
                    ThreadManager.OpenThread();
                    projHelper.OpenProject(filename);
                    vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                    PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                    PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                    #region 优先使用历史偏好+项目选型模式
                    WinPreference pre = new WinPreference();
                    pre.ReloadSetting();
                    if (projHelper.CheckAHUKITException())
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                    }
                    if (projHelper.GetCurrProject().m_ProjectContext.m_Area == Area.North_American)
                    {
                        PageConst.UpdateImperialCalcType();
                    }
                    // The indoor-units page is shown before the mode switch, and Process mode
                    // shows it a second time below.
                    PageCommon.ShowPage("BtnIndoorUnits");

                    #endregion
                    PageConst.CurrentSelectionDesignMode = projHelper.GetCurrProject().m_SelectionDesignMode;
                    #region 页面跳转

                    switch (PageConst.CurrentSelectionDesignMode)
                    {
                        case SelectionDesignMode.Process:
                            PageCommon.ShowPage("BtnIndoorUnits");
                            PageConst.CurrentFlow = "BtnIndoorUnits";
                            PageConst.ProjectDesignMode = SelectionDesignMode.Process;
                            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                            {
                                try
                                {
                                    PageDrawing.CreateInstance(true);
                                }
                                catch (Exception ex)
                                {
                                    VRFHelper.Logger.Log(LogType.Error, ex);
                                }
                            }), DispatcherPriority.Background);
                            break;
                        case SelectionDesignMode.Canvas:
                            PageCommon.ShowPage("BtnDrawing");
                            PageConst.CurrentFlow = "BtnDrawing";
                            PageConst.ProjectDesignMode = SelectionDesignMode.Canvas;
                            PageDrawing.CreateInstance(true);
                            break;
                        default:
                            ThreadManager.IsClose();
                            break;
                    }
                    #endregion

                    // Applied after the switch, so a project with systems or unconnected indoor
                    // units has the CurrentFlow set by the switch overwritten. For example, 1
                    // system in Canvas mode ends at "BtnPiping" rather than "BtnDrawing".
                    changFollow(projHelper);
                }

            }
            catch (Exception err)
            {
                ThreadManager.IsClose();
                MessageBox.Show(LanguageHelper.GetControlLanguage(err.Message));
            }
        }

        /// <summary>
        /// Clearing the current project first means a pending open starts from an empty container.
        /// The history is then re-checked so entries whose files have vanished are marked.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            PageConst.ProjectHelper.ClearProject();
            DclkFileOpenProj();
            vm.ReLoadFileIsExists();
        }

        /// <summary>
        /// 改变主界面步骤
        /// </summary>
        /// <param name="projHelper"></param>
        private void changFollow(ProjectContainerHelpr projHelper)
        {
            // Same priority as the open-file handler: "BtnPiping" when any system exists,
            // otherwise "BtnOutdoorUnits" when unconnected indoor units exist. If both counts are
            // 0, the caller's value is kept.
            if (projHelper.GetCurrProject().m_ProjectSystem.Count() > 0)
            {
                PageConst.CurrentFlow = "BtnPiping";
            }
            else if (projHelper.GetCurrProject().m_ProjectIDUUnConnected.Count() > 0)
            {
                PageConst.CurrentFlow = "BtnOutdoorUnits";
            }
        }
    }
}
