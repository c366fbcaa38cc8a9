/*
 * Code-behind for the welcome page: it starts new projects, opens existing .vrfx projects, shows
 * help and manages the recent-file list. A project can be opened three ways: a file dialog, a
 * double-click in the history list, or a pending path flagged in WelcomeModel.SaveDocPath that is
 * checked when the page loads. Each way calls ProjectContainerHelpr.OpenProject, copies the
 * project's area into three shared user-info objects, reloads preferences, warns on an AHU kit
 * exception, switches to imperial calculation for North American projects, and then navigates by
 * the project's design mode. Navigation and flow state live in static PageConst members shared
 * with the rest of the application.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFDataBase;

using VRFCommon;
using VRFProject;
using System.Windows.Threading;
using System.IO;
using System.Diagnostics;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.Common;

namespace VRFSelector.View
{
    public partial class PageWelcome : Page
    {
        VRFCommon.OEMConfigManager.ConfigInfo configInfo;
        /// <summary>
        /// Singleton view model shared with other users of VmWecome; the tab handlers reassign it
        /// as DataContext.
        /// </summary>
        VmWecome vm = VmWecome.GetInstance();
        SoftwareHelper sfhelp = SoftwareHelper.GetInstance();
        /// <summary>
        /// Area is written here first after a project opens, then copied into
        /// PageConst.PreferenceUnitsModel.vmLogin and PageConst.UserInfoModel.
        /// </summary>
        public VmLogin vmLogin = new VmLogin();

        private void PageWecome_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Backspace handled stops it bubbling further up, such as to a hosting frame's
            // back navigation.
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        public PageWelcome()
        {
            // Set before InitializeComponent so elements created from XAML format values with the
            // current culture.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            // Runs after InitializeComponent because it needs the page's elements to exist.
            LanguageHelper.GetElement(this);
            configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
            this.KeyDown += PageWecome_KeyDown;
            this.DataContext = vm;
        }

        private void BtnNewProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Process and Canvas are the two design modes; the second button differs only in
            // passing Canvas.
            WinProjectSetting win = new WinProjectSetting(SelectionDesignMode.Process,false);
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
            e.Handled = true;
        }

        private void BtnNewProject2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            WinProjectSetting win = new WinProjectSetting(SelectionDesignMode.Canvas,false);
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
            e.Handled = true;
        }

        /// <summary>
        /// On success the flow is chosen by changFollow-style rules before the design-mode switch,
        /// and the switch here does not overwrite CurrentFlow.
        /// </summary>
        private void BtnOpenProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ProjectContainerHelpr projHelper = ProjectContainerHelpr.GetInstance();
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.Filter = "VRFX (*.vrfx)|*.vrfx";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // OpenThread is called only after a file is chosen; the catch block and the
                    // default switch branch call ThreadManager.IsClose.
                    ThreadManager.OpenThread();
                    string projPath = dialog.FileName;
                    // The chosen path is recorded before SaveHistoryList and OpenProject are
                    // called.
                    VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath = dialog.FileName;
                    VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.SaveHistoryList(FileType.Normal, "");
                    projHelper.OpenProject(projPath);
                    // Keeps the previous area when no project is current; otherwise takes the
                    // project's area as an int.
                    vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                    PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                    PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                    if (projHelper.CheckAHUKITException())
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                    }
                    WinPreference win = new WinPreference();
                    win.ReloadSetting();
                    // A project with systems resumes at piping; one with only unconnected indoor
                    // units resumes at outdoor units; otherwise CurrentFlow is unchanged.
                    if (projHelper.GetCurrProject().m_ProjectSystem.Count() > 0)
                    {
                        PageConst.CurrentFlow = "BtnPiping";
                    }
                    else if (projHelper.GetCurrProject().m_ProjectIDUUnConnected.Count() > 0)
                    {
                        PageConst.CurrentFlow = "BtnOutdoorUnits";
                    }
                    if (projHelper.GetCurrProject().m_ProjectContext.m_Area == VRFModel.Enum.Area.North_American)
                    {
                        PageConst.UpdateImperialCalcType();
                    }
                    // Canvas mode overrides this highlight with BtnDrawing below.
                    PageConst.CurrentFlowSetColor = "BtnBuilding";
                    PageConst.CurrentSelectionDesignMode = projHelper.GetCurrProject().m_SelectionDesignMode;
                    switch (PageConst.CurrentSelectionDesignMode)
                    {
                        case SelectionDesignMode.Process:
                            // Both branches show the indoor-units page; the frame is refreshed
                            // only when the main page already shows some page other than the
                            // welcome page.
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
                            break;
                        case SelectionDesignMode.Canvas:
                            PageCommon.ShowPage("BtnDrawing");
                            PageConst.CurrentFlowSetColor = "BtnDrawing";
                            PageConst.ProjectDesignMode = SelectionDesignMode.Canvas;
                            break;
                        default:
                            ThreadManager.IsClose();
                            break;
                    }
                    PageDrawing pageDrawing = PageDrawing.CreateInstance(true);

                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("G10002"));
                }
            }
            catch (Exception ex)
            {
                ThreadManager.IsClose();
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        private void BtnHelp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The user's Language value is used as an index into the key order of
                // languageList; a value outside that range throws, and the catch block reports
                // it.
                var helpName = LanguageHelper.languageList.Keys.ToList()[PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language];
                switch (helpName)
                {
                    case "English":
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + "Resourse\\HelpDoc\\VRFSelectorHelp-en.pdf");
                        break;
                    case "中文":
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + "Resourse\\HelpDoc\\VRFSelectorHelp-ch.pdf");
                        break;
                    default:
                        // Any other language key X opens Resourse\HelpDoc\X.pdf under the
                        // application base directory.
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + "Resourse\\HelpDoc\\" + helpName + ".pdf");
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        private void ListBoxDbClickItem(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var listBox = sender as ListBox;
                // A double-click with no selected row does nothing.
                if (listBox.SelectedItem == null)
                    return;

                PathModel item = (PathModel)listBox.SelectedItem;

                var projHelper = ProjectContainerHelpr.GetInstance();
                // The path is recorded even when the file is missing; that case then returns
                // before OpenThread, so no IsClose call is needed.
                VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath = item.FilePath;
                if (!File.Exists(item.FilePath))
                    return;
                ThreadManager.OpenThread();
                projHelper.OpenProject(item.FilePath);
                vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                // Unlike the dialog path, preferences are reloaded before the AHU kit check here.
                WinPreference win = new WinPreference();
                win.ReloadSetting();
                if (projHelper.CheckAHUKITException())
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                }
                if (projHelper.GetCurrProject().m_ProjectContext.m_Area == VRFModel.Enum.Area.North_American)
                {
                    PageConst.UpdateImperialCalcType();
                }
                // Shown once unconditionally, then again or replaced by the design-mode switch.
                PageCommon.ShowPage("BtnIndoorUnits");
                PageConst.CurrentSelectionDesignMode = projHelper.GetCurrProject().m_SelectionDesignMode;
                switch (PageConst.CurrentSelectionDesignMode)
                {
                    case SelectionDesignMode.Process:
                        PageCommon.ShowPage("BtnIndoorUnits");
                        PageConst.CurrentFlow = "BtnIndoorUnits";
                        PageConst.ProjectDesignMode = SelectionDesignMode.Process;
                        break;
                    case SelectionDesignMode.Canvas:
                        PageCommon.ShowPage("BtnDrawing");
                        PageConst.CurrentFlow = "BtnDrawing";
                        PageConst.ProjectDesignMode = SelectionDesignMode.Canvas;
                        break;
                    default:
                        ThreadManager.IsClose();
                        break;
                }
                // Called after the switch so a project with systems or unconnected indoor units
                // overrides the CurrentFlow the switch just set.
                changFollow(projHelper);
                PageDrawing pageDrawing = PageDrawing.CreateInstance(true);
            }
            catch (Exception ex)
            {
                ThreadManager.IsClose();
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        /// <summary>
        /// Acts on the row that MouseMove last selected, so hovering a row and clicking its delete
        /// control removes that row.
        /// </summary>
        private void Delete_Click(object sender, MouseButtonEventArgs e)
        {
            PathModel selObj = histroyList.SelectedItem as PathModel;
            vm.RemoveFiles(selObj);
        }

        private void MouseMove(object sender, MouseEventArgs e)
        {
            // Hovering a TextBlock or Image in a history row selects that row's bound item; any
            // other sender is treated as an Image.
            if (sender is TextBlock)
            {
                TextBlock tbx = sender as TextBlock;
                histroyList.SelectedItem = tbx.DataContext;
            }
            else
            {
                Image img = sender as Image;
                histroyList.SelectedItem = img.DataContext;
            }
        }
        /// <summary>
        /// 双击XML文件打开项目
        /// </summary>
        private void DclkFileOpenProj()
        {
            try
            {
                // Set elsewhere when a project file is opened by double-click outside the
                // application; Page_Loaded is where it is consumed.
                if (VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.IfClickOpenFile)
                {
                    //选择标记复位
                    VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.IfClickOpenFile = false;
                    var projHelper = ProjectContainerHelpr.GetInstance();
                    string projPath = VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.OpenProjFilePath;
                    ThreadManager.OpenThread();
                    projHelper.OpenProject(projPath);
                    vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                    PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                    PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                    WinPreference win = new WinPreference();
                    win.ReloadSetting();
                    if (projHelper.CheckAHUKITException())
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                    }
                    if (projHelper.GetCurrProject().m_ProjectContext.m_Area == VRFModel.Enum.Area.North_American)
                    {
                        PageConst.UpdateImperialCalcType();
                    }
                    // Same sequence as ListBoxDbClickItem, reading the path from OpenProjFilePath
                    // instead of a list row.
                    PageCommon.ShowPage("BtnIndoorUnits");
                    PageConst.CurrentSelectionDesignMode = projHelper.GetCurrProject().m_SelectionDesignMode;
                    switch (PageConst.CurrentSelectionDesignMode)
                    {
                        case SelectionDesignMode.Process:
                            PageCommon.ShowPage("BtnIndoorUnits");
                            PageConst.CurrentFlow = "BtnIndoorUnits";
                            PageConst.ProjectDesignMode = SelectionDesignMode.Process;
                            break;
                        case SelectionDesignMode.Canvas:
                            PageCommon.ShowPage("BtnDrawing");
                            PageConst.CurrentFlow = "BtnDrawing";
                            PageConst.ProjectDesignMode = SelectionDesignMode.Canvas;
                            break;
                        default:
                            ThreadManager.IsClose();
                            break;
                    }
                    changFollow(projHelper);
                    PageDrawing pageDrawing = PageDrawing.CreateInstance(true);
                }
            }
            catch (Exception ex)
            {
                ThreadManager.IsClose();
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Every load of the page checks for a pending file open.
            DclkFileOpenProj();
        }

        /// <summary>
        ///  右边跟随左边的流程
        /// </summary>
        private void changFollow(ProjectContainerHelpr projHelper)
        {
            // Example: a project with 2 systems and 3 unconnected indoor units gets BtnPiping; 0
            // systems and 3 unconnected gets BtnOutdoorUnits; 0 and 0 leaves CurrentFlow as the
            // caller set it.
            if (projHelper.GetCurrProject().m_ProjectSystem.Count() > 0)
            {
                PageConst.CurrentFlow = "BtnPiping";
            }
            else if (projHelper.GetCurrProject().m_ProjectIDUUnConnected.Count() > 0)
            {
                PageConst.CurrentFlow = "BtnOutdoorUnits";
            }
        }

        private void VRF_Select_MouseDown(object sender, RoutedEventArgs e)
        {
            // Each tab handler selects its tab and rebinds the same singleton view model.
            VRFtab.IsSelected = true;
            this.DataContext = vm;
        }

        private void UMatch_Select_MouseDown(object sender, RoutedEventArgs e)
        {
            Umatchtab.IsSelected = true;
            this.DataContext = vm;
        }

        private void UMatch_Select_MouseDown11(object sender, RoutedEventArgs e)
        {
        }
        private void RoofTop_Select_MouseDown(object sender, RoutedEventArgs e)
        {
            RoofTop.IsSelected = true;
            this.DataContext = vm;
        }
    }
}
