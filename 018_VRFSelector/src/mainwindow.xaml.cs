/*
 * Drives the application's main window: custom window chrome (minimize, an emulated maximize,
 * close, edge resize and title-bar double-click), navigation buttons whose Tag holds an outline
 * sized to their text, and the project file commands. Navigation calls PageCommon.ShowPage with a
 * button's name, and static PageConst events raised elsewhere recolor, enable and show or hide
 * those buttons. Project state sits in shared singletons (ProjectContainerHelpr, PageConst,
 * SaveDocPath). A non-empty SaveDocPath.CurrentOpenFilePath lets a save skip the file dialog, and
 * the close paths share isSaveConfirmed so the user is asked once. The Loaded handler starts
 * autosave and opens any file given at startup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;
using VRFSelector.Common;
using VRFCommon;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using System.Windows.Input;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using VRFSelector.ViewModel.Model.WelcomeModel;
using System.Runtime.InteropServices;
using System.IO;
using VRF_Selector;
using System.ComponentModel;
using AHUSelectorPlatform;
using VRFSelector.View;
using VRFSelector.View.Dialog;
using System.Windows.Controls.Primitives;
using System.Diagnostics;
using VRFCommon.OEMConfigManager;
using VRFCommon.Helper;

namespace VRFSelector
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Three flags passed, in order, to AppDataPathHelper.ScheduleResetAndRestart when the
        /// window closes; null means no reset is pending. ExecutePendingResetTask reads indexes 0
        /// to 2, so a non-null array must have at least three elements.
        /// </summary>
        public static bool[] PendingResetTask { get; set; }
        private static MainWindow Instance;
        /// <summary>
        /// Creates the window on the first call and returns that same object on later calls. Both
        /// constructors are public, and a window built directly with either of them is not stored
        /// in Instance, so GetInstance would still create its own.
        /// </summary>
        public static MainWindow GetInstance()
        {
            if (Instance == null)
            {
                Instance = new MainWindow();
            }
            return Instance;
        }
        #region 变量

        VmMain vm = new ViewModel.VmMain();
        /// <summary>
        /// Last navigation button clicked through MenuPage_Click, or null before the first click.
        /// PageConst_ChangeSelectionDesignMode reads its Name to decide whether the current page
        /// can stay when the design mode flips.
        /// </summary>
        ButtonBase currentPage = null;
        /// <summary>
        /// Tracks the emulated maximize separately from WPF's WindowState, which stays Normal even
        /// while the window fills the work area. ResizeWinButton_Click toggles on this value and
        /// WinMain_StateChanged sets it.
        /// </summary>
        WindowStateEnum currentState = WindowStateEnum.Maximized;
        /// <summary>
        /// Bounds saved just before an emulated maximize and applied again when
        /// ResizeWinButton_Click restores. The constructor's first toggle fills it with the bounds
        /// the window had right after InitializeComponent.
        /// </summary>
        Rect RestoreRect;
        /// <summary>
        /// Autosave timer. InitSavingTimer sets its interval and enables or disables it, and the
        /// constructor routes each tick onto the dispatcher.
        /// </summary>
        private System.Timers.Timer m_SavingTimer = new System.Timers.Timer();
        /// <summary>
        /// Login view model whose userInfo.Area is overwritten with the opened project's area by
        /// OpenNewProj and OtherAppOpenProject.
        /// </summary>
        public ViewModel.VmLogin vmLogin = new ViewModel.VmLogin();
        /// <summary>
        /// Thread handed in by the second constructor; CloseWinButton_Click aborts it once the user
        /// has answered the save prompt. It is null when the parameterless constructor was used.
        /// </summary>
        private Thread updateThread = null;
        private bool IsCanvasModel = false;
        /// <summary>
        /// Set by CloseWinButton_Click after its own save prompt, so WinMain_Closing does not ask a
        /// second time and only runs the pending reset. It stays false when the close button
        /// skipped the prompt because HeadMenu had zero height.
        /// </summary>
        private bool isSaveConfirmed = false;

        /// <summary>
        /// 0x112 is 274 in decimal; ResizeWindow sends it with a wParam that depends on the
        /// direction.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// Filled in SourceInitialized once the native window exists. ResizeWindow dereferences it,
        /// so resizing depends on that event having run.
        /// </summary>
        private HwndSource _HwndSource;

        public MainWindow()
        {
            // WPF formats bound numbers and dates by an element's Language, which otherwise
            // defaults to en-US whatever the user's settings are; taking it from CurrentCulture
            // makes the UI follow the system culture.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();

            //更改界面显示
            this.WinMain.Title = GetSoftName();
            PageCommon.InitApplication();

            // Forcing Normal makes the toggle below take its maximize branch, so the window opens
            // filling the work area and RestoreRect keeps the size that came from the XAML.
            currentState = WindowStateEnum.Normal;
            this.ResizeWinButton_Click(this, null);
            // Runs before the Tag outlines are built below, because each outline measures the
            // button's current Content; BtuSize repeats the same two steps in the same order.
            LanguageHelper.GetElement(this);

            // Publishes this window and its message text block through static PageConst members.
            // OtherAppOpenProject reads PageConst.MainPage.winFrame, and the handlers here write
            // PageConst.TxtMsg.Text for the G10005 message.
            PageConst.MainPage = this;
            PageConst.TxtMsg = this.TxtMsg;

            //加载完成后获取WindowHandle
            this.SourceInitialized += (sender, e) =>
            {
                // sender is this window, so the cast yields the HwndSource whose Handle
                // ResizeWindow passes to SendMessage.
                _HwndSource = PresentationSource.FromVisual((Visual)sender) as HwndSource;
            };

            // MouseMove puts the cursor back after the resize edges changed it. PreviewMouseDown
            // tunnels, so MainWindow_MouseDown runs for every press in the window before any child
            // control can handle it.
            MouseMove += Window_MouseMove;
            //注册主页面鼠标按下事件
            PreviewMouseDown += MainWindow_MouseDown;
            // Backspace is swallowed at window level; see MainWindow_KeyDown.
            KeyDown += MainWindow_KeyDown;
            // The first step gets the outline without a left notch; every later step uses
            // AddNavigate, whose left edge is indented to meet the previous button's tip.
            BtnBuilding.Tag = AddFirstNavigate(BtnBuilding);
            BtnIndoorUnits.Tag = AddNavigate(BtnIndoorUnits);
            BtnOutdoorUnits.Tag = AddNavigate(BtnOutdoorUnits);

            //获取项目名称并显示
            InitProjectName();
            SoftName.Text = GetSoftName();

            BtnPiping.Tag = AddNavigate(BtnPiping);
            BtnDrawing.Tag = AddNavigate(BtnDrawing);
            // The drawing step starts hidden; PageConst_ChangeSelectionDesignMode shows it only in
            // Canvas mode.
            BtnDrawing.Visibility = Visibility.Hidden;
            BtnWring.Tag = AddNavigate(BtnWring);
            BtnCentralizedController.Tag = AddNavigate(BtnCentralizedController);
            BtnPreview.Tag = AddNavigate(BtnPreview);
            BtnReport.Tag = AddNavigate(BtnReport);
            // The mode switch button uses the outline with a flat right edge and wider padding.
            BtnChange.Tag = AddNavigateModelChange(BtnChange);
            //开启自动保存
            // The timer fires on a pool thread; the save runs on the UI thread, and a failure is
            // logged rather than left to end the program.
            m_SavingTimer.Elapsed += (s, args) => Dispatcher.BeginInvoke((Action)(() =>
            {
                try
                {
                    m_SavingTimer_Elapsed(s, args);
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Error, ex);
                }
            }));
            // Note the pairing: the Changedstr event is handled by FlowChange, and ChangeColor by
            // PageConst_Changedstr. These events are reached through the PageConst type, so the
            // handlers keep this window referenced for as long as PageConst holds them.
            PageConst.Changedstr += FlowChange;
            PageConst.ChangeColor += PageConst_Changedstr;
            PageConst.changeSelectionDesignMode += PageConst_ChangeSelectionDesignMode;
            PageConst.changeDesignMode += PageConst_ChangeDesignMode;
        }

        /// <summary>
        /// Runs the full parameterless setup first, then keeps the thread so the close button can
        /// stop it.
        /// </summary>
        public MainWindow(Thread _updateThread) : this()
        {
            this.updateThread = _updateThread;
        }

        /// <summary>
        /// Subscribes to the container's PropertyChanged so the header follows the current project.
        /// Each call adds another subscription, so calling it twice would refresh the name twice
        /// per change.
        /// </summary>
        public void InitProjectName()
        {
            //项目名称修改的时候同时修改成主页面的项目名称
            VRFProject.ProjectContainerHelpr projHelper = VRFProject.ProjectContainerHelpr.GetInstance();
            projHelper.PropertyChanged += ProjHelper_PropertyChanged;
        }

        /// <summary>
        /// When the container replaces its project (property "m_Project"), this hooks the new
        /// project's PropertyChanged so later context swaps also refresh the header, then refreshes
        /// it at once. A null project still goes through GetProjectName, which then shows the
        /// W60007 text.
        /// </summary>
        private void ProjHelper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is compared as a plain string, so it must match exactly the name
            // the container raises.
            if (e.PropertyName == "m_Project")
            {
                VRFProject.ProjectContainerHelpr projHelper = VRFProject.ProjectContainerHelpr.GetInstance();
                VRFProject.Project.Project proj = projHelper.GetCurrProject();
                if (proj != null)
                {
                    proj.PropertyChanged += Project_PropertyChanged;
                }
                GetProjectName();
            }
        }

        /// <summary>
        /// Only a PropertyChanged named m_ProjectContext refreshes the header; every other property
        /// name raised by the project is ignored.
        /// </summary>
        void Project_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "m_ProjectContext")
            {
                GetProjectName();
            }
        }

        /// <summary>
        /// Chooses the header text in three cases. A project whose m_ProjectInfo has a non-blank
        /// name shows that name. A missing project, context or info, or a name that is empty or
        /// whitespace, shows the localized W60007 text. An exception is logged, the text is
        /// cleared, and both the name and its separator are hidden.
        /// </summary>
        public void GetProjectName()
        {
            try
            {
                VRFProject.ProjectContainerHelpr projHelper = VRFProject.ProjectContainerHelpr.GetInstance();
                VRFProject.Project.Project proj = projHelper.GetCurrProject();
                if (proj != null && proj.m_ProjectContext != null && proj.m_ProjectContext.m_ProjectInfo != null)
                {
                    if (string.IsNullOrWhiteSpace(proj.m_ProjectContext.m_ProjectInfo.m_ProjectName))
                    {
                        this.ProjectName.Text = LanguageHelper.GetControlLanguage("W60007");
                    }
                    else
                    {
                        this.ProjectName.Text = proj.m_ProjectContext.m_ProjectInfo.m_ProjectName;
                    }
                }
                else
                {
                    this.ProjectName.Text = LanguageHelper.GetControlLanguage("W60007");
                }
                // Both the real name and the W60007 fallback make the name and its separator
                // visible again after an earlier failure hid them.
                this.ProjectName.Visibility = System.Windows.Visibility.Visible;
                this.ProjectNameSplit.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception exe)
            {
                VRFHelper.Logger.Log(LogType.Error, exe);
                this.ProjectName.Text = string.Empty;
                this.ProjectName.Visibility = System.Windows.Visibility.Hidden;
                this.ProjectNameSplit.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        #region 方法
        /// <summary>
        /// Static, so it can be used before a window exists. Any exception from the OEM
        /// configuration is logged and turned into an empty string, so the title and the SoftName
        /// text become empty instead of startup failing.
        /// </summary>
        public static string GetSoftName()
        {
            try
            {
                ConfigInfo configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
                return configInfo.SoftName();
            }
            catch (Exception exe)
            {
                VRFHelper.Logger.Log(LogType.Error, exe);
                return string.Empty;
            }
        }

        /// <summary>
        /// 自动保存初始化
        /// </summary>
        public void InitSavingTimer()
        {
            // Runs once from MainWindow_load. With BackUp on and TimeSpan above zero, the interval
            // is minutes converted to milliseconds: TimeSpan 5 gives 5*60*1000 = 300000 ms. With
            // BackUp on but TimeSpan zero or below, the timer is left as it was, yet the immediate
            // save below still runs.
            if (PageConst.PreferenceUnitsModel.PreferenceInfo.Views.BackUp)
            {

                if (PageConst.PreferenceUnitsModel.PreferenceInfo.Views.TimeSpan > 0)
                {
                    m_SavingTimer.Interval = PageConst.PreferenceUnitsModel.PreferenceInfo.Views.TimeSpan * 60 * 1000;
                    m_SavingTimer.Enabled = true;
                }   //执行一次立即保存
                // This direct call runs on the calling thread without the try/catch that wraps
                // timer ticks, so an error here reaches MainWindow_load and the Loaded handler.
                // Both arguments are null, and the method never reads them.
                m_SavingTimer_Elapsed(null, null);
            }
            else
            {
                // Turning BackUp off stops a timer that an earlier call may have started.
                m_SavingTimer.Enabled = false;
            }
        }

        /// <summary>
        /// 自动保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SavingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            #region 自动保存
            // Each tick does nothing without a current project. Otherwise it flushes the canvas UI
            // settings if they are not yet initialized, makes sure the preference SavePath folder
            // exists, and writes the project to PageConst.SavingPath if that is set. Unlike
            // SaveProj, this flush does not set IsInit, so it repeats on every tick until
            // something else sets the flag.
            VRFProject.ProjectContainerHelpr proj = VRFProject.ProjectContainerHelpr.GetInstance();
            if (proj.GetCurrProject() == null) { return; }
            if (!proj.GetCurrProject().m_CanvasUISettingModel.IsInit)
            {
                VmCanvasUISetting vm = VmCanvasUISetting.GetInstance();
                vm.Save(true);
            }
            // The folder created here is Views.SavePath, while the project is written to
            // PageConst.SavingPath, a separate value. ConfirmSaveProject clears SavingPath
            // whenever the user answers yes or no, and after that this method writes nothing until
            // SavingPath is set again. DirectoryInfo.Create also creates any missing parent
            // folders.
            if (!Directory.Exists(PageConst.PreferenceUnitsModel.PreferenceInfo.Views.SavePath))
            {
                DirectoryInfo directory = new DirectoryInfo(PageConst.PreferenceUnitsModel.PreferenceInfo.Views.SavePath);
                if (!directory.Exists)
                {
                    directory.Create();
                }
            }

            //保存路径不为空
            if (!string.IsNullOrWhiteSpace(PageConst.SavingPath))
            {
                //保存文件
                proj.SaveProject(PageConst.SavingPath);
            }
            #endregion
        }

        #region 切换常用语言

        /// <summary>
        /// Redoes the localization pass and then rebuilds every navigation outline, because each
        /// width depends on the button's text in the new language. Unlike the constructor it does
        /// not hide BtnDrawing, so visibility stays as the mode handlers left it.
        /// </summary>
        public void BtuSize()
        {
            LanguageHelper.GetElement(this);
            BtnBuilding.Tag = AddFirstNavigate(BtnBuilding);
            BtnIndoorUnits.Tag = AddNavigate(BtnIndoorUnits);
            BtnOutdoorUnits.Tag = AddNavigate(BtnOutdoorUnits);
            BtnPiping.Tag = AddNavigate(BtnPiping);
            BtnWring.Tag = AddNavigate(BtnWring);
            BtnCentralizedController.Tag = AddNavigate(BtnCentralizedController);
            BtnDrawing.Tag = AddNavigate(BtnDrawing);
            BtnPreview.Tag = AddNavigate(BtnPreview);
            BtnReport.Tag = AddNavigate(BtnReport);
            BtnChange.Tag = AddNavigateModelChange(BtnChange);
        }

        #endregion 切换常用语言

        #endregion 方法

        /// <summary>
        /// Wired to PreviewMouseDown: each press anywhere in the window first sends a new, empty
        /// Mes to PageCommon.ShowMsg, before the clicked control reacts.
        /// </summary>
        private void MainWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PageCommon.ShowMsg(new VRFModel.Common.Mes());
        }

        /// <summary>
        /// 避免界面加载卡屏问题，延迟初始化
        /// </summary>
        public void MainWindow_load()
        {
            // Called from WinMain_Loaded after the welcome page is shown. Localization therefore
            // runs again over the window as it stands at that point, and autosave starts only
            // after loading instead of in the constructor.
            LanguageHelper.GetElement(this);
            InitSavingTimer();
        }

        #endregion 变量

        /// <summary>
        /// Backspace KeyDown events that reach the window are marked handled, so nothing further
        /// along the route reacts to them; every other key passes untouched.
        /// </summary>
        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        #region 自定义控件事件

        /// <summary>
        /// 窗体移动鼠标样式改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Only while the left button is up: moving over any FrameworkElement whose Name lacks
            // "Resize" puts the arrow cursor back, undoing the edge cursor set by ResizePressed.
            // This includes unnamed elements, whose Name is empty. Sources that are not
            // FrameworkElements leave the cursor unchanged.
            if (System.Windows.Input.Mouse.LeftButton != MouseButtonState.Pressed)
            {
                FrameworkElement element = e.OriginalSource as FrameworkElement;
                if (element != null && !element.Name.Contains("Resize"))
                    this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 窗体缩放事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResizePressed(object sender, MouseEventArgs e)
        {
            // The edge element's name picks the direction: "ResizeLeftTop" minus "Resize" is
            // "LeftTop", parsed to ResizeDirection.LeftTop (4). A name that does not reduce to a
            // member throws from Enum.Parse. The cursor changes on every call; resizing starts
            // only while the left button is pressed, and the event is then marked handled.
            FrameworkElement element = sender as FrameworkElement;
            ResizeDirection direction = (ResizeDirection)Enum.Parse(typeof(ResizeDirection), element.Name.Replace("Resize", ""));
            Cursor = cursors[direction];
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ResizeWindow(direction);
                e.Handled = true;
            }
        }

        /// <summary>
        /// 窗体缩放
        /// </summary>
        /// <param name="direction">缩放方向</param>
        private void ResizeWindow(ResizeDirection direction)
        {
            // wParam is 61440 plus the direction value: Top (3) gives 61443 and RightBottom (8)
            // gives 61448. SendMessage waits until the window procedure has handled the message
            // before it returns.
            SendMessage(_HwndSource.Handle, WM_SYSCOMMAND, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
        }

        /// <summary>
        /// One cursor per direction member, so the indexer in ResizePressed never misses. Vertical
        /// edges get SizeNS and horizontal edges SizeWE, the LeftTop/RightBottom diagonal gets
        /// SizeNWSE, the RightTop/LeftBottom diagonal gets SizeNESW, and WinMenu gets the plain
        /// arrow.
        /// </summary>
        private Dictionary<ResizeDirection, Cursor> cursors = new Dictionary<ResizeDirection, Cursor>()
        {
            { ResizeDirection.Top,Cursors.SizeNS},
            { ResizeDirection.Right,Cursors.SizeWE},
            { ResizeDirection.Left,Cursors.SizeWE},
            { ResizeDirection.Bottom,Cursors.SizeNS},
            { ResizeDirection.RightBottom,Cursors.SizeNWSE},
            { ResizeDirection.LeftBottom,Cursors.SizeNESW},
            { ResizeDirection.RightTop,Cursors.SizeNESW},
            { ResizeDirection.LeftTop,Cursors.SizeNWSE},
            { ResizeDirection.WinMenu,Cursors.Arrow}
        };

        /// <summary>
        /// ResizeWindow adds these numbers to 61440, so each value matters, and they are not in
        /// declaration order: Left 1, Right 2, Top 3, LeftTop 4, RightTop 5, Bottom 6, LeftBottom
        /// 7, RightBottom 8, WinMenu 9. Member names must also match the XAML element names once
        /// "Resize" is removed.
        /// </summary>
        private enum ResizeDirection
        {
            Top = 3,
            Right = 2,
            Left = 1,
            Bottom = 6,
            RightBottom = 8,
            LeftBottom = 7,
            RightTop = 5,
            LeftTop = 4,
            WinMenu = 9
        }

        /// <summary>
        /// Win32 SendMessage from user32. The int constant WM_SYSCOMMAND converts to the UInt32
        /// parameter implicitly because it is a non-negative constant.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 窗体最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MinWinButton_Click(object sender, RoutedEventArgs e)
        {
            // A real minimize through WindowState. WinMain_StateChanged only intervenes for
            // Maximized, so it leaves this alone, and the emulated currentState is kept for when
            // the window comes back.
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWinButton_Click(object sender, RoutedEventArgs e)
        {
            // With HeadMenu laid out, the user is asked to save, and Cancel returns with nothing
            // changed. Yes calls SaveProj; a false result (no project, or the file dialog
            // cancelled) keeps the program running. No leaves isSave true. Past the prompt the
            // update thread is aborted whatever was chosen, and Shutdown runs only when isSave is
            // true. When HeadMenu has zero height, no prompt appears here.
            bool isSave = true; ;
            if (HeadMenu.ActualHeight > 0)
            {
                bool? confirm = ConfirmSaveProject();
                if (confirm == null)
                {
                    return;
                }
                else
                {
                    if (confirm == true)
                    {
                        isSave = SaveProj();
                    }
                    // Records the outcome so WinMain_Closing, if it runs during the shutdown
                    // below, skips its own prompt. A failed save stores false, which leaves the
                    // next close attempt to prompt again.
                    isSaveConfirmed = isSave;
                }
            }

            if (updateThread != null)
            {
                updateThread.Abort();
            }

            if (isSave)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Wraps the three-way prompt under key G10000. true and false are the two answers, and
        /// every caller treats null as cancel. Any answer other than null clears
        /// PageConst.SavingPath, which stops the autosave from writing until that path is set
        /// again.
        /// </summary>
        private bool? ConfirmSaveProject()
        {
            bool? result = PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("G10000"));
            if (result != null)
            {
                PageConst.SavingPath = null;
            }
            return result;
        }

        /// <summary>
        /// 窗体最大化，最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResizeWinButton_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the emulated maximize. Restoring applies RestoreRect's size and then its
            // position. Maximizing first stores the current bounds, then moves to (0,0) and takes
            // the size of SystemParameters.WorkArea, the primary display's work area. The button's
            // style is swapped to match the new state. sender and e are ignored, which is why the
            // constructor and WinMenu_MouseDown can call it directly.
            if (currentState == WindowStateEnum.Maximized)
            {
                this.Width = RestoreRect.Width;
                this.Height = RestoreRect.Height;
                Left = RestoreRect.Left;
                Top = RestoreRect.Top;
                this.ResizeWinButton.Style = (Style)this.Resources["WinResizeBtnStyle_Min"];
                currentState = WindowStateEnum.Normal;
            }
            else
            {
                RestoreRect = new Rect(Left, Top, this.Width, this.Height);
                Rect SystemRect = SystemParameters.WorkArea;
                Top = 0;
                Left = 0;
                this.Width = SystemRect.Width;
                this.Height = SystemRect.Height;
                this.ResizeWinButton.Style = (Style)this.Resources["WinResizeBtnStyle"];
                currentState = WindowStateEnum.Maximized;
            }
        }

        /// <summary>
        /// 导航菜单按钮点击事件
        /// 切换按钮状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuPage_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush brushMenu = (SolidColorBrush)this.TryFindResource("BtnMenuBrush");
            SolidColorBrush brushMenuClick = (SolidColorBrush)this.TryFindResource("BtnMenuClickBrush");
            ButtonBase btn = (ButtonBase)sender;
            // The piping designer's scroll position is reset to the top-left when leaving
            // BtnPiping or when going to BtnWring, whatever the other end is. Piping to Report
            // resets, Report to Wring resets, and Report to Piping does not. Nothing resets on the
            // first click, while currentPage is null.
            if (currentPage != null)
            {
                ButtonBase preBtn = currentPage;  //上一次切换的按钮
                if (preBtn.Name == "BtnPiping" || btn.Name == "BtnWring")//由管路选配切换拓扑图，管路设计，重置滚动条到开始位置
                {
                    PagePiping pre = PagePiping.CreateInstance();
                    pre.DesignerScrollViewer.ScrollToTop();
                    pre.DesignerScrollViewer.ScrollToLeftEnd();
                    pre.DesignerScrollViewer.UpdateLayout();
                }
            }
            // The button's Name is the page key for PageCommon.ShowPage, so renaming a navigation
            // button in XAML changes which page it opens.
            currentPage = btn;
            PageCommon.ShowPage(btn.Name);
        }

        /// <summary>
        /// 触发使用模式切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnChange_Click(object sender, RoutedEventArgs e)
        {
            // Only writes the shared PageConst mode, flipping Canvas and Process and leaving any
            // other value unchanged; it touches no control itself. Errors are logged and rethrown.
            // BtnChange_MouseDown has the same logic for the mouse-down wiring.
            try
            {
                switch (PageConst.CurrentSelectionDesignMode)
                {
                    case SelectionDesignMode.Canvas:
                        PageConst.CurrentSelectionDesignMode = SelectionDesignMode.Process;
                        break;
                    case SelectionDesignMode.Process:
                        PageConst.CurrentSelectionDesignMode = SelectionDesignMode.Canvas;
                        break;
                }
            }
            catch (Exception exe)
            {
                VRFHelper.Logger.Log(LogType.Error, exe);
                throw;
            }
        }

        #endregion 自定义控件事件




        private void WinMenu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the title area toggles the emulated maximize, as a native caption
            // would. The hit test finds the visual under the pointer, and no hit (null) means
            // there is nothing to act on.
            Point MousePoint = e.GetPosition(this.WinMenu);
            System.Windows.Media.HitTestResult hit = VisualTreeHelper.HitTest(WinMenu, MousePoint);
            if (hit == null) return;

            //如果单击的控件是Image，不继续往下执行
            System.Windows.Controls.Image image = Utils.FindVisualParent<System.Windows.Controls.Image>(hit.VisualHit);
            // A press on or inside an Image, found by Utils.FindVisualParent from the hit visual,
            // is ignored here, so a double-click on an image never toggles the window size.
            if (image != null) return;

            // Single clicks do nothing. ClickCount 2 toggles the size and marks the event handled.
            if (e.ClickCount == 2)
            {
                this.ResizeWinButton_Click(sender, e);
                e.Handled = true;
            }
        }

        private void WinMain_Loaded(object sender, RoutedEventArgs e)
        {
            // 登录后主窗体成为程序主窗体，关闭即退出；显示欢迎页，延迟初始化，再打开启动参数中的工程
            Application.Current.MainWindow = this;
            PageCommon.ShowPage("pageWelcome");
            MainWindow_load();
            // StartFile is read and cleared before the project is opened, so the file opens at
            // most once even if Loaded runs again; a null or empty value opens nothing.
            string startFile = App.StartFile;
            App.StartFile = null;
            if (!string.IsNullOrEmpty(startFile))
            {
                OtherAppOpenProject(startFile);
            }
        }

        /// <summary>
        /// 事件，当Widow状态属性StateChanged发生改变时触发的事件
        /// </summary>
        /// <param name="sender">事件源引用</param>
        /// <param name="e">StateChanged事件的事件数据</param>
        private void WinMain_StateChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Wired with SizeChangedEventArgs, so it checks the state on size changes. A native
            // maximize becomes the emulated one: the window goes back to Normal, its bounds are
            // saved to RestoreRect, and it is stretched over the work area from (0,0). Unlike
            // ResizeWinButton_Click, it leaves the button style unchanged. Any other state is
            // ignored.
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
                RestoreRect = new System.Windows.Rect(Left, Top, this.Width, this.Height);
                Rect SystemRect = SystemParameters.WorkArea;
                Top = 0;
                Left = 0;
                this.Width = SystemRect.Width;
                this.Height = SystemRect.Height;
                currentState = WindowStateEnum.Maximized;
            }
        }
        #region 处理按钮点击事件

        /// <summary>
        /// Emulated maximize state held in currentState; WPF's WindowState is not used for it.
        /// </summary>
        enum WindowStateEnum
        {
            Maximized,
            Normal
        }

        /// <summary>
        /// The cached report view models and report view info are reset first, even if the user
        /// then cancels. While HeadMenu is laid out, the user is asked to save. Yes saves and shows
        /// the welcome page, which appears even if SaveProj returned false. No just shows it, and
        /// any answer except Cancel also closes PageConst.tempDoc. Otherwise the project settings
        /// dialog opens for a new project, or the W40010 message appears when IsfunctionUsefull is
        /// false.
        /// </summary>
        private void BtnNewProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.Model.ReportModel.V1_0.VmReport.instance = null;
            ViewModel.VmReport.instance = null;
            PageConst.ReportViewInfoInfo = new ViewModel.Model.ReportViewInfo();
            if (HeadMenu.ActualHeight > 0)
            {
                bool? confirm = ConfirmSaveProject();
                if (confirm == true)
                {
                    this.SaveProj();
                    PageCommon.ShowPage("pageWelcome");
                }
                else if (confirm == false)
                {
                    PageCommon.ShowPage("pageWelcome");
                }
                if (confirm != null)
                {
                    if (PageConst.tempDoc != null)
                    {
                        PageConst.tempDoc.Close();
                        PageConst.tempDoc = null;
                    }
                }
            }
            else
            {
                // Passes false as the second argument, where BtnEditProject_MouseDown passes true.
                WinProjectSetting win = new WinProjectSetting(PageConst.CurrentSelectionDesignMode, false);
                if (!win.IsfunctionUsefull)
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W40010"));
                    // Returning here skips e.Handled.
                    return;
                }
                // Window.GetWindow(this) returns this window itself, so the dialog is owned by the
                // main window and stays in front of it.
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);

            }
            e.Handled = true;
        }

        /// <summary>
        /// 打开项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same report reset as BtnNewProject_MouseDown. After any answer except Cancel, the
            // temporary document is closed before the optional save, the reverse of the order in
            // the New handler. The SaveProj result is not checked, so opening continues even when
            // that save was cancelled. The welcome page is shown before OpenNewProj's file dialog,
            // so cancelling that dialog leaves the welcome page up.
            ViewModel.Model.ReportModel.V1_0.VmReport.instance = null;
            ViewModel.VmReport.instance = null;
            PageConst.ReportViewInfoInfo = new ViewModel.Model.ReportViewInfo();
            if (HeadMenu.ActualHeight > 0)
            {
                bool? confirm = ConfirmSaveProject();
                if (confirm == null)
                {
                    return;
                }
                else
                {
                    if (PageConst.tempDoc != null)
                    {
                        PageConst.tempDoc.Close();
                        PageConst.tempDoc = null;
                    }

                    if (confirm == true)
                    {
                        this.SaveProj();
                    }
                }
            }
            PageCommon.ShowPage("pageWelcome");
            this.OpenNewProj();
        }

        /// <summary>
        /// 解析AHU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenAHU_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Reads an .ahudata file into a parameter list and adds each entry as an indoor unit
            // through a fresh VmIndoor. That VmIndoor is set to the first AhuKit series (null if
            // there is none) and the first design condition. The busy indicator opens only after a
            // file is chosen and closes in finally. Any exception is shown through
            // GetControlLanguage(ex.Message), so its message is used as a language key.
            try
            {
                AHUFileParameterHelper ahuFileParameterHelper = AHUFileParameterHelper.GetInstance();
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog
                {
                    Filter = "AHUDATA (*.ahudata)|*.ahudata"
                };
                System.Windows.Forms.DialogResult result = openFileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    ThreadManager.OpenThread();
                    try
                    {
                        string filename = openFileDialog.FileName;
                        //解析AHU，导入为项目的 AHU KIT 室内机（第一个 AHU KIT 系列、第一个室内设计工况）
                        var parameters = ahuFileParameterHelper.ReadAhuDataFile(filename);
                        VmIndoor vmIndoor = new VmIndoor();
                        vmIndoor.CurrentSelectIndoor.IduSeries = vmIndoor.IndoorUnitSeriesCollection.FirstOrDefault(item => item.IndoorSeriesType == VRFSelector.Model.IndoorSeriesTypeEnum.AhuKit);
                        vmIndoor.SetIdrDgnCnd(vmIndoor.vmIdrDgnCnd.m_ObIdrDgnCnd.FirstOrDefault());
                        // The second argument is true only for the last entry: three parameters
                        // give the calls false, false, true. An empty list adds nothing.
                        for (int i = 0; i < parameters.Count; i++)
                        {
                            vmIndoor.AddAHUIndoorUnitCollection(false, i == parameters.Count - 1, parameters[i]);
                        }
                    }
                    finally
                    {
                        ThreadManager.IsClose();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        /// <summary>
        /// 编辑项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEditProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Needs a current project. The settings dialog opens with true as its second argument,
            // and e.Handled is set only on this path. Without a project, TxtMsg shows the G10005
            // text instead.
            if (PageConst.ProjectHelper.GetCurrProject() != null)
            {
                WinProjectSetting win = new WinProjectSetting(PageConst.CurrentSelectionDesignMode, true);
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
                e.Handled = true;
            }
            else
            {
                PageConst.TxtMsg.Text = LanguageHelper.GetControlLanguage("G10005");
            }
        }

        /// <summary>
        /// 项目另存为
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSaveAsProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Always asks for a target, even when a file is already open. On OK the chosen path
            // becomes SaveDocPath.CurrentOpenFilePath, so later plain saves write there without a
            // dialog. The canvas UI settings are flushed once and flagged IsInit before the write.
            // The project is then saved, and its path, name and m_Loaction are sent to
            // App.SaveProjectToOtherApp.
            if (PageConst.ProjectHelper.GetCurrProject() != null)
            {
                try
                {
                    System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                    {
                        Filter =  "VRFX (*.vrfx)|*.vrfx"
                    };
                    System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        ThreadManager.OpenThread();
                        SaveDocPath.CurrentOpenFilePath = saveFileDialog.FileName;
                        SaveDocPath.SaveHistoryList(FileType.Normal, "");
                        if (!PageConst.ProjectHelper.GetCurrProject().m_CanvasUISettingModel.IsInit)
                        {
                            VmCanvasUISetting vm = VmCanvasUISetting.GetInstance();
                            vm.Save(true);
                            PageConst.ProjectHelper.GetCurrProject().m_CanvasUISettingModel.IsInit = true;
                        }
                        PageConst.ProjectHelper.SaveProject(SaveDocPath.CurrentOpenFilePath);
                        if (!string.IsNullOrEmpty(SaveDocPath.CurrentOpenFilePath))
                        {
                            var proj = PageConst.ProjectHelper.GetCurrProject();
                            App.SaveProjectToOtherApp(SaveDocPath.CurrentOpenFilePath, proj.m_ProjectContext.m_ProjectInfo.m_ProjectName, proj.m_ProjectContext.m_ProjectInfo.m_Loaction);
                        }
                    }
                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("G10001"));
                }
                catch (Exception exe)
                {
                    throw exe;
                }
                finally
                {
                    ThreadManager.IsClose();
                }
            }
            else
            {
                PageConst.TxtMsg.Text = LanguageHelper.GetControlLanguage("G10005");
            }
        }

        /// <summary>
        /// 项目保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSaveProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Delegates to SaveProj and ignores its result. Without a project, only the G10005
            // text appears in TxtMsg.
            if (PageConst.ProjectHelper.GetCurrProject() != null)
            {
                SaveProj();
            }
            else
            {
                PageConst.TxtMsg.Text = LanguageHelper.GetControlLanguage("G10005");
            }
        }

        private void BtnSettingProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Preferences open only when there is a current project; the dialog is owned by this
            // window.
            if (PageConst.ProjectHelper.GetCurrProject() != null)
            {
                WinPreference win = new WinPreference();
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
            }
            else
            {
                PageConst.TxtMsg.Text = LanguageHelper.GetControlLanguage("G10005");
            }
        }

        /// <summary>
        /// 关于页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAboutProject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Needs no project, unlike the other menu dialogs here.
            WinAbout win = new WinAbout();
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
        }

        /// <summary>
        /// 导航菜单按钮形状初始化
        /// </summary>
        /// <param name="btn"></param>
        private PointCollection AddFirstNavigate(Button btn)
        {
            // Measures the label at size 16 in the button's font family, left to right with the
            // invariant culture, then pads it by 25 with a floor of 115. A 70-wide label gives 95,
            // raised to 115; a 120-wide label gives 145. The five points trace a box 30 high whose
            // right side ends in a tip 10 past the width at mid-height, (width+10, 15).
            var text = new FormattedText(btn.Content.ToString(),
            CultureInfo.InvariantCulture,
            System.Windows.FlowDirection.LeftToRight,
            new Typeface(btn.FontFamily.ToString()),
            16,
            Brushes.White
            );
            double width = text.WidthIncludingTrailingWhitespace + 25;
            if (width < 115)
            {
                width = 115;
            }

            var startPoint = new Point(0, 0);
            var secondPoint = new Point(width, 0);
            var threePoint = new Point(width + 10, 15);
            var fourPoint = new Point(width, 30);
            var fivePoint = new Point(0, 30);

            var pointCollection = new PointCollection();
            pointCollection.Add(startPoint);
            pointCollection.Add(secondPoint);
            pointCollection.Add(threePoint);
            pointCollection.Add(fourPoint);
            pointCollection.Add(fivePoint);
            return pointCollection;
        }

        /// <summary>
        /// 导航菜单按钮形状初始化
        /// </summary>
        /// <param name="btn"></param>
        private PointCollection AddNavigate(Button btn)
        {
            // Same width rule and points as AddFirstNavigate, plus a sixth point (10,15) between
            // the bottom-left corner and the start, which indents the left edge by 10 at
            // mid-height, as deep as the right tip. For a 120-wide label the points are (0,0),
            // (145,0), (155,15), (145,30), (0,30), (10,15).
            var text = new FormattedText(btn.Content.ToString(),
            CultureInfo.InvariantCulture,
            System.Windows.FlowDirection.LeftToRight,
            new Typeface(btn.FontFamily.ToString()),
            16,
            Brushes.White
            );
            double width = text.WidthIncludingTrailingWhitespace + 25;
            if (width < 115)
            {
                width = 115;
            }

            var startPoint = new Point(0, 0);
            var secondPoint = new Point(width, 0);
            var threePoint = new Point(width + 10, 15);
            var fourPoint = new Point(width, 30);
            var fivePoint = new Point(0, 30);
            var LastPoint = new Point(10, 15);

            var pointCollection = new PointCollection();
            pointCollection.Add(startPoint);
            pointCollection.Add(secondPoint);
            pointCollection.Add(threePoint);
            pointCollection.Add(fourPoint);
            pointCollection.Add(fivePoint);
            pointCollection.Add(LastPoint);
            return pointCollection;
        }

        /// <summary>
        /// 导航菜单按钮形状初始化
        /// </summary>
        /// <param name="btn"></param>
        private PointCollection AddNavigateModelChange(Button btn)
        {
            // Pads by 25 * 2.4 = 60 instead of 25: a 50-wide label gives 110, raised to 115, and
            // an 80-wide label gives 140. The right tip is left out, so the shape has a flat right
            // edge while keeping the left indent at (10,15).
            var text = new FormattedText(btn.Content.ToString(),
            CultureInfo.InvariantCulture,
            System.Windows.FlowDirection.LeftToRight,
            new Typeface(btn.FontFamily.ToString()),
            16,
            Brushes.White
            );
            double width = text.WidthIncludingTrailingWhitespace + 25 * 2.4;
            if (width < 115)
            {
                width = 115;
            }

            var startPoint = new Point(0, 0);
            var secondPoint = new Point(width, 0);
            var fourPoint = new Point(width, 30);
            var fivePoint = new Point(0, 30);
            var LastPoint = new Point(10, 15);

            var pointCollection = new PointCollection();
            pointCollection.Add(startPoint);
            pointCollection.Add(secondPoint);
            pointCollection.Add(fourPoint);
            pointCollection.Add(fivePoint);
            pointCollection.Add(LastPoint);
            return pointCollection;
        }

        /// <summary>
        /// 保存工程
        /// </summary>
        public bool SaveProj()
        {
            // Returns true once the project is written, and false when there is no project or the
            // file dialog is cancelled; CloseWinButton_Click and WinMain_Closing decide on
            // shutdown from that value. The canvas UI settings are flushed once and flagged IsInit
            // first. On both write paths, the path, name and m_Loaction go to
            // App.SaveProjectToOtherApp and the G10001 text is shown.
            try
            {
                //判断当前是否有工程
                if (PageConst.ProjectHelper.GetCurrProject() == null)
                {
                    return false;
                }

                if (!PageConst.ProjectHelper.GetCurrProject().m_CanvasUISettingModel.IsInit)
                {
                    VmCanvasUISetting vm = VmCanvasUISetting.GetInstance();
                    vm.Save(true);
                    PageConst.ProjectHelper.GetCurrProject().m_CanvasUISettingModel.IsInit = true;
                }
                // An empty CurrentOpenFilePath is what brings up the file dialog. OpenNewProj,
                // OtherAppOpenProject and BtnSaveAsProject_MouseDown set it, and so does the
                // dialog branch below, so later saves write directly.
                if (string.IsNullOrEmpty(SaveDocPath.CurrentOpenFilePath))
                {
                    System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                    {
                        Filter = "VRFX (*.vrfx)|*.vrfx",
                    };
                    System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        ThreadManager.OpenThread();
                        SaveDocPath.CurrentOpenFilePath = saveFileDialog.FileName;
                        SaveDocPath.SaveHistoryList(FileType.Normal, "");
                        PageConst.ProjectHelper.SaveProject(SaveDocPath.CurrentOpenFilePath);
                        if (!string.IsNullOrEmpty(SaveDocPath.CurrentOpenFilePath))
                        {
                            var proj = PageConst.ProjectHelper.GetCurrProject();
                            App.SaveProjectToOtherApp(SaveDocPath.CurrentOpenFilePath, proj.m_ProjectContext.m_ProjectInfo.m_ProjectName, proj.m_ProjectContext.m_ProjectInfo.m_Loaction);
                        }
                        PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("G10001"));
                        return true;
                    }
                    return false;
                }
                ThreadManager.OpenThread();
                PageConst.ProjectHelper.SaveProject(SaveDocPath.CurrentOpenFilePath);
                if (!string.IsNullOrEmpty(SaveDocPath.CurrentOpenFilePath))
                {
                    var proj = PageConst.ProjectHelper.GetCurrProject();
                    App.SaveProjectToOtherApp(SaveDocPath.CurrentOpenFilePath, proj.m_ProjectContext.m_ProjectInfo.m_ProjectName, proj.m_ProjectContext.m_ProjectInfo.m_Loaction);
                }
                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("G10001"));
                return true;
            }
            catch (Exception exe)
            {
                // Exceptions are logged at Debug level and rethrown to the caller. The finally
                // block closes the busy indicator on every path, including the early returns.
                VRFHelper.Logger.Log(LogType.Debug, exe);
                throw;
            }
            finally
            {
                ThreadManager.IsClose();
            }
        }

        /// <summary>
        /// 打开已保存工程
        /// </summary>
        private void OpenNewProj()
        {
            // After a file is chosen, the history is recorded, the file is loaded through the
            // container, and only then is the path stored, so a load that throws leaves
            // CurrentOpenFilePath as it was. The project's area is copied into three user models,
            // and the previous area is kept if no project came back. A failed AHU KIT check shows
            // P30002, and preferences are reloaded through a new WinPreference that is never
            // shown. Errors close the busy indicator and show exe.Message through
            // GetControlLanguage.
            try
            {
                VRFProject.ProjectContainerHelpr proj = VRFProject.ProjectContainerHelpr.GetInstance();
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog
                {
                    Filter = "VRFX (*.vrfx)|*.vrfx"
                };
                System.Windows.Forms.DialogResult result = openFileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    #region 告诉鼠标正在执行程序过程
                    ThreadManager.OpenThread();
                    #endregion
                    string filename = openFileDialog.FileName;
                    SaveDocPath.SaveHistoryList(FileType.Normal, filename);
                    proj.OpenProject(filename);
                    SaveDocPath.CurrentOpenFilePath = filename;
                    vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                    PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                    PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                    if (proj.CheckAHUKITException())
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                    }

                    WinPreference win = new WinPreference();
                    win.ReloadSetting();
                    // The starting flow step follows the project's content. Any system means
                    // BtnPiping; otherwise any unconnected indoor unit means BtnOutdoorUnits. A
                    // project with neither keeps the previous CurrentFlow.
                    if (proj.GetCurrProject().m_ProjectSystem.Count() > 0)
                    {
                        PageConst.CurrentFlow = "BtnPiping";
                    }
                    else if (proj.GetCurrProject().m_ProjectIDUUnConnected.Count() > 0)
                    {
                        PageConst.CurrentFlow = "BtnOutdoorUnits";
                    }
                    // North American projects switch the shared calculation type to imperial
                    // before any page is shown.
                    if (proj.GetCurrProject().m_ProjectContext.m_Area == VRFModel.Enum.Area.North_American)
                    {
                        PageConst.UpdateImperialCalcType();
                    }
                    // BtnBuilding is a first value that each mode case below overwrites; only the
                    // default case keeps it.
                    PageConst.CurrentFlowSetColor = "BtnBuilding";
                    PageConst.CurrentSelectionDesignMode = proj.GetCurrProject().m_SelectionDesignMode;
                    // Process shows the indoor page now and builds the drawing page later at
                    // Background priority, so the indoor page can appear first; an error there is
                    // only logged. Canvas shows the drawing page and builds it at once. Any other
                    // mode only closes the busy indicator.
                    switch (PageConst.CurrentSelectionDesignMode)
                    {
                        case SelectionDesignMode.Process:
                            PageConst.CurrentFlowSetColor = "BtnIndoorUnits";
                            PageCommon.ShowPage("BtnIndoorUnits");
                            PageConst.ProjectDesignMode = SelectionDesignMode.Process;
                            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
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
                            PageDrawing.CreateInstance(true);
                            break;

                        default:
                            ThreadManager.IsClose();
                            break;
                    }

                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("G10002"));
                }
            }
            catch (Exception exe)
            {
                #region 告诉鼠标正在执行程序过程
                ThreadManager.IsClose();
                #endregion
                MessageBox.Show(LanguageHelper.GetControlLanguage(exe.Message));
            }
        }

        /// <summary>
        /// Opens a known path with the same steps as OpenNewProj but without a dialog;
        /// WinMain_Loaded uses it for App.StartFile. The busy indicator closes in finally on every
        /// path. In Process mode CurrentFlowSetColor stays BtnBuilding. In Canvas mode the
        /// BtnBuilding page is shown while BtnDrawing is the one colored. There is no default
        /// branch.
        /// </summary>
        public void OtherAppOpenProject(string filePath)
        {
            try
            {
                VRFProject.ProjectContainerHelpr proj = VRFProject.ProjectContainerHelpr.GetInstance();
                #region 告诉鼠标正在执行程序过程
                ThreadManager.OpenThread();
                #endregion
                string filename = filePath;
                SaveDocPath.SaveHistoryList(FileType.Normal, filename);
                proj.OpenProject(filename);
                SaveDocPath.CurrentOpenFilePath = filename;
                vmLogin.userInfo.Area = PageConst.ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)PageConst.ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = vmLogin.userInfo.Area;
                PageConst.UserInfoModel.Area = vmLogin.userInfo.Area;
                if (proj.CheckAHUKITException())
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("P30002"));
                }

                WinPreference win = new WinPreference();
                win.ReloadSetting();
                if (proj.GetCurrProject().m_ProjectSystem.Count() > 0)
                {
                    PageConst.CurrentFlow = "BtnPiping";
                }
                else if (proj.GetCurrProject().m_ProjectIDUUnConnected.Count() > 0)
                {
                    PageConst.CurrentFlow = "BtnOutdoorUnits";
                }
                if (proj.GetCurrProject().m_ProjectContext.m_Area == VRFModel.Enum.Area.North_American)
                {
                    PageConst.UpdateImperialCalcType();
                }
                PageConst.CurrentFlowSetColor = "BtnBuilding";
                PageConst.CurrentSelectionDesignMode = proj.GetCurrProject().m_SelectionDesignMode;
                switch (PageConst.CurrentSelectionDesignMode)
                {
                    case SelectionDesignMode.Process:
                        // A null MainPage short-circuits before winFrame is read. Both branches
                        // request the indoor page; only when the frame's source is not the welcome
                        // page is the frame also refreshed, reloading a page that may already be
                        // on screen.
                        if (PageConst.MainPage == null || PageConst.MainPage.winFrame.Source.ToString().Contains("PageWelcome"))
                        { PageCommon.ShowPage("BtnIndoorUnits"); }
                        else
                        {
                            PageCommon.ShowPage("BtnIndoorUnits");
                            PageConst.MainPage.winFrame.Refresh();
                        }

                        PageConst.ProjectDesignMode = SelectionDesignMode.Process;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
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
                        PageCommon.ShowPage("BtnBuilding");
                        PageConst.CurrentFlowSetColor = "BtnDrawing";
                        PageConst.ProjectDesignMode = SelectionDesignMode.Canvas;
                        PageDrawing.CreateInstance(true);
                        break;
                }

                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("G10002"));
            }
            catch (Exception exe)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(exe.Message));
            }
            finally
            {
                #region 告诉鼠标正在执行程序过程
                ThreadManager.IsClose();
                #endregion
            }
        }

        /// <summary>
        ///  模块化项目中切换页面
        /// </summary>
        /// <param name=""></param>
        private void BtnOutdoorUnits_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 流程改变
        /// </summary>
        /// <param name="sender"></param>
        private void FlowChange(string sender)
        {
            // Colors and enables the navigation buttons for the flow step that has been reached.
            // Building and IndoorUnits lock every step from OutdoorUnits on with the stop brush.
            // Drawing does the same but enables itself. OutdoorUnits enables itself and locks the
            // later steps. Piping and every later step unlock everything, though the Piping case
            // leaves BtnDrawing's color alone. Unknown values change nothing, and BtnBuilding and
            // BtnIndoorUnits are never disabled here.
            SolidColorBrush brushStop = (SolidColorBrush)this.TryFindResource("BtnMenuStopBrush");
            SolidColorBrush brushMenu = (SolidColorBrush)this.TryFindResource("BtnMenuBrush");
            switch (sender)
            {
                case "BtnBuilding":
                case "BtnIndoorUnits":
                    this.BtnBuilding.Background = brushMenu;
                    this.BtnIndoorUnits.Background = brushMenu;
                    this.BtnOutdoorUnits.Background = brushStop;
                    this.BtnPiping.Background = brushStop;
                    this.BtnWring.Background = brushStop;
                    this.BtnCentralizedController.Background = brushStop;
                    this.BtnPreview.Background = brushStop;
                    this.BtnReport.Background = brushStop;
                    BtnOutdoorUnits.IsEnabled = false;
                    BtnPiping.IsEnabled = false;
                    BtnWring.IsEnabled = false;
                    BtnCentralizedController.IsEnabled = false;
                    BtnReport.IsEnabled = false;
                    BtnPreview.IsEnabled = false;
                    break;

                case "BtnDrawing":
                    this.BtnBuilding.Background = brushMenu;
                    this.BtnIndoorUnits.Background = brushMenu;
                    this.BtnDrawing.Background = brushMenu;
                    this.BtnOutdoorUnits.Background = brushStop;
                    this.BtnPiping.Background = brushStop;
                    this.BtnWring.Background = brushStop;
                    this.BtnCentralizedController.Background = brushStop;
                    this.BtnPreview.Background = brushStop;
                    this.BtnReport.Background = brushStop;
                    BtnDrawing.IsEnabled = true;
                    BtnOutdoorUnits.IsEnabled = false;
                    BtnPiping.IsEnabled = false;
                    BtnWring.IsEnabled = false;
                    BtnCentralizedController.IsEnabled = false;
                    BtnReport.IsEnabled = false;
                    BtnPreview.IsEnabled = false;
                    break;

                case "BtnOutdoorUnits":
                    this.BtnOutdoorUnits.Background = brushMenu;
                    this.BtnPiping.Background = brushStop;
                    this.BtnWring.Background = brushStop;
                    this.BtnCentralizedController.Background = brushStop;
                    this.BtnPreview.Background = brushStop;
                    this.BtnReport.Background = brushStop;
                    BtnOutdoorUnits.IsEnabled = true;
                    BtnPiping.IsEnabled = false;
                    BtnWring.IsEnabled = false;
                    BtnCentralizedController.IsEnabled = false;
                    BtnReport.IsEnabled = false;
                    BtnPreview.IsEnabled = false;

                    break;

                case "BtnPiping":
                    this.BtnOutdoorUnits.Background = brushMenu;
                    this.BtnPiping.Background = brushMenu;
                    this.BtnWring.Background = brushMenu;
                    this.BtnCentralizedController.Background = brushMenu;
                    this.BtnPreview.Background = brushMenu;
                    this.BtnReport.Background = brushMenu;
                    BtnDrawing.IsEnabled = true;
                    BtnOutdoorUnits.IsEnabled = true;
                    BtnPiping.IsEnabled = true;
                    BtnWring.IsEnabled = true;
                    BtnCentralizedController.IsEnabled = true;
                    BtnReport.IsEnabled = true;
                    BtnPreview.IsEnabled = true;
                    break;

                case "BtnWring":
                case "BtnCentralizedController":
                case "BtnReport":
                case "BtnPreview":
                    this.BtnDrawing.Background = brushMenu;
                    this.BtnOutdoorUnits.Background = brushMenu;
                    this.BtnPiping.Background = brushMenu;
                    this.BtnWring.Background = brushMenu;
                    this.BtnCentralizedController.Background = brushMenu;
                    this.BtnPreview.Background = brushMenu;
                    this.BtnReport.Background = brushMenu;
                    BtnDrawing.IsEnabled = true;
                    BtnOutdoorUnits.IsEnabled = true;
                    BtnPiping.IsEnabled = true;
                    BtnWring.IsEnabled = true;
                    BtnCentralizedController.IsEnabled = true;
                    BtnReport.IsEnabled = true;
                    BtnPreview.IsEnabled = true;
                    break;
            }
            // The self-assignment runs PageConst.CurrentFlowSetColor's setter again after the
            // backgrounds above were overwritten. Whether the current tab's highlight comes back
            // depends on what that setter does with an unchanged value.
            PageConst.CurrentFlowSetColor = PageConst.CurrentFlowSetColor;
        }

        /// <summary>
        /// 页签改变
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private void PageConst_Changedstr(string oldValue, string newValue)
        {
            // Handler for PageConst.ChangeColor. The old tab gets the plain menu brush, even if
            // FlowChange had given it the stop brush, and then the new tab gets the click brush.
            // Because the new tab is painted second, equal old and new values leave it
            // highlighted. Names outside the nine buttons are ignored in both switches.
            SolidColorBrush brushStop = (SolidColorBrush)this.TryFindResource("BtnMenuStopBrush");
            SolidColorBrush brushMenu = (SolidColorBrush)this.TryFindResource("BtnMenuBrush");
            SolidColorBrush brushMenuClick = (SolidColorBrush)this.TryFindResource("BtnMenuClickBrush");
            switch (oldValue)
            {
                case "BtnBuilding":
                    this.BtnBuilding.Background = brushMenu;
                    break;

                case "BtnIndoorUnits":
                    this.BtnIndoorUnits.Background = brushMenu;
                    break;

                case "BtnOutdoorUnits":
                    this.BtnOutdoorUnits.Background = brushMenu;
                    break;

                case "BtnPiping":
                    this.BtnPiping.Background = brushMenu;
                    break;

                case "BtnDrawing":
                    this.BtnDrawing.Background = brushMenu;
                    break;

                case "BtnWring":
                    this.BtnWring.Background = brushMenu;
                    break;

                case "BtnCentralizedController":
                    this.BtnCentralizedController.Background = brushMenu;
                    break;

                case "BtnPreview":
                    this.BtnPreview.Background = brushMenu;
                    break;

                case "BtnReport":
                    this.BtnReport.Background = brushMenu;
                    break;
            }
            switch (newValue)
            {
                case "BtnBuilding":
                    this.BtnBuilding.Background = brushMenuClick;
                    break;

                case "BtnIndoorUnits":
                    this.BtnIndoorUnits.Background = brushMenuClick;
                    break;

                case "BtnOutdoorUnits":
                    this.BtnOutdoorUnits.Background = brushMenuClick;
                    break;

                case "BtnPiping":
                    this.BtnPiping.Background = brushMenuClick;
                    break;

                case "BtnDrawing":
                    this.BtnDrawing.Background = brushMenuClick;
                    break;

                case "BtnWring":
                    this.BtnWring.Background = brushMenuClick;
                    break;

                case "BtnCentralizedController":
                    this.BtnCentralizedController.Background = brushMenuClick;
                    break;

                case "BtnPreview":
                    this.BtnPreview.Background = brushMenuClick;
                    break;

                case "BtnReport":
                    this.BtnReport.Background = brushMenuClick;
                    break;
            }
        }

        /// <summary>
        /// 选型模式切换
        /// </summary>
        /// <param name="sender"></param>
        private void PageConst_ChangeSelectionDesignMode(SelectionDesignMode sender)
        {
            // Process shows the indoor, outdoor and piping steps and hides drawing; Canvas does
            // the reverse. The current page stays when it exists in the new mode, so BtnReport
            // stays in both; otherwise the mode's entry page opens (BtnIndoorUnits or BtnDrawing).
            // currentPage itself is not updated, so after a fallback it still names the button
            // last clicked. Other mode values change nothing.
            switch (sender)
            {
                case SelectionDesignMode.Process:
                    BtnIndoorUnits.Visibility = Visibility.Visible;
                    BtnOutdoorUnits.Visibility = Visibility.Visible;
                    BtnPiping.Visibility = Visibility.Visible;
                    BtnDrawing.Visibility = Visibility.Hidden;
                    if (currentPage != null && currentPage.Name != "BtnDrawing")
                    {
                        PageCommon.ShowPage(currentPage.Name);
                        PageConst.CurrentFlowSetColor = currentPage.Name;
                    }
                    else
                    {
                        PageCommon.ShowPage("BtnIndoorUnits");
                        PageConst.CurrentFlowSetColor = "BtnIndoorUnits";
                    }

                    break;

                case SelectionDesignMode.Canvas:
                    BtnIndoorUnits.Visibility = Visibility.Hidden;
                    BtnOutdoorUnits.Visibility = Visibility.Hidden;
                    BtnPiping.Visibility = Visibility.Hidden;
                    BtnDrawing.Visibility = Visibility.Visible;
                    if (currentPage != null && (currentPage.Name != "BtnIndoorUnits" && currentPage.Name != "BtnOutdoorUnits" && currentPage.Name != "BtnPiping"))
                    {
                        PageCommon.ShowPage(currentPage.Name);
                        PageConst.CurrentFlowSetColor = currentPage.Name;
                    }
                    else
                    {
                        PageCommon.ShowPage("BtnDrawing");
                        PageConst.CurrentFlowSetColor = "BtnDrawing";
                    }

                    break;
            }
        }

        private void PageConst_ChangeDesignMode(SelectionDesignMode sender)
        {
            // The mode switch button is visible only when the design mode is Canvas; Process hides
            // it, and any other value leaves it as it is.
            switch (sender)
            {
                case SelectionDesignMode.Process:
                    BtnChange.Visibility = Visibility.Hidden;
                    break;

                case SelectionDesignMode.Canvas:
                    BtnChange.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// 切换整时类型按钮名称
        /// </summary>
        /// <param name="type"></param>
        private void ChangeSelectionType(SelectorType type)
        {
            // VRF and Umatch show every step and use the W60001 label on the indoor button.
            // RoofTop hides the outdoor and piping steps and uses W70008. BtnDrawing is not
            // touched, and other selector types change nothing.
            switch (type)
            {
                case SelectorType.VRF:
                case SelectorType.Umatch:
                    BtnIndoorUnits.Visibility = Visibility.Visible;
                    BtnOutdoorUnits.Visibility = Visibility.Visible;
                    BtnPiping.Visibility = Visibility.Visible;
                    BtnWring.Visibility = Visibility.Visible;
                    BtnCentralizedController.Visibility = Visibility.Visible;
                    BtnReport.Visibility = Visibility.Visible;
                    BtnPreview.Visibility = Visibility.Visible;
                    BtnIndoorUnits.Content = LanguageHelper.GetControlLanguage("W60001");
                    break;

                case SelectorType.RoofTop:
                    BtnIndoorUnits.Visibility = Visibility.Visible;
                    BtnOutdoorUnits.Visibility = Visibility.Hidden;
                    BtnPiping.Visibility = Visibility.Hidden;
                    BtnWring.Visibility = Visibility.Visible;
                    BtnCentralizedController.Visibility = Visibility.Visible;
                    BtnReport.Visibility = Visibility.Visible;
                    BtnPreview.Visibility = Visibility.Visible;
                    BtnIndoorUnits.Content = LanguageHelper.GetControlLanguage("W70008");
                    break;
            }
        }

        /// <summary>
        /// 选择语言
        /// </summary>
        /// <param name="lang"></param>
        private void ChangeLanguage(int lang)
        {
        }

        /// <summary>
        /// 打开帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHelp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Chooses the help PDF from the user's language index into
            // LanguageHelper.languageList's keys. "English" and "中文" map to fixed file names, and
            // any other key K opens Resourse\HelpDoc\K.pdf under the program folder. A missing
            // file or a failed start is caught, and its message is shown through
            // GetControlLanguage.
            try
            {
                // An index outside the key list throws ArgumentOutOfRangeException, which the
                // catch block reports.
                string Language = LanguageHelper.languageList.Keys.ToList()[PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language];
                switch (Language)
                {
                    case "English":
                        Process.Start($"{AppDomain.CurrentDomain.BaseDirectory}Resourse\\HelpDoc\\VRFSelectorHelp-en.pdf");
                        break;

                    case "中文":
                        Process.Start($"{AppDomain.CurrentDomain.BaseDirectory}Resourse\\HelpDoc\\VRFSelectorHelp-ch.pdf");
                        break;

                    default:
                        Process.Start($"{AppDomain.CurrentDomain.BaseDirectory}Resourse\\HelpDoc\\{Language}.pdf");
                        break;
                }
            }
            catch (Exception exe)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(exe.Message));
            }
        }

        /// <summary>
        /// 关闭对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WinMain_Closing(object sender, CancelEventArgs e)
        {
            // Decides whether the window may close. After the close button's confirmed prompt, it
            // only runs the pending reset. Otherwise, with a current project, Yes followed by a
            // successful save, or No, runs the reset and shuts down; Cancel, or Yes followed by a
            // cancelled file dialog, sets e.Cancel. With no project, the close goes ahead after
            // the reset. Example: Alt+F4 with a project, answer Yes, cancel the dialog: SaveProj
            // returns false, isSave is false, and e.Cancel becomes true.
            if (isSaveConfirmed)
            {
                ExecutePendingResetTask();
                return;
            }
            bool isSave = true;
            VRFProject.Project.Project _Project = PageConst.ProjectHelper.GetCurrProject();
            if (_Project != null)
            {
                bool? confirm = ConfirmSaveProject();
                if (confirm == true)
                {
                    isSave = SaveProj();
                    if (isSave)
                    {
                        ExecutePendingResetTask();
                        Application.Current.Shutdown();
                        return;
                    }
                }
                else if (confirm == false)
                {
                    ExecutePendingResetTask();
                    Application.Current.Shutdown();
                    return;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            if (!isSave) e.Cancel = true;
            else ExecutePendingResetTask();
        }

        /// <summary>
        /// 关闭程序后在进程死亡前的清理阶段启动清空配置重启程序
        /// （进程死亡后直接启动新进程会导致新进程使用旧锁文件，清空配置无效）
        /// </summary>
        private void ExecutePendingResetTask()
        {
            // The array is taken and the static field cleared before scheduling, so later Closing
            // runs in the same process find null and schedule nothing more. Indexes 0 to 2 are
            // passed by position.
            if (PendingResetTask == null) return;
            var task = PendingResetTask;
            PendingResetTask = null;
            AppDataPathHelper.ScheduleResetAndRestart(task[0], task[1], task[2]);
        }

        /// <summary>
        /// 反馈点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFeedBack_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Shows WinLogin as a dialog; any error is logged and rethrown.
            try
            {
                WinLogin win = new WinLogin();
                PageCommon.ShowDialog(win);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }
        }

        #endregion 处理按钮点击事件

        #region 快捷键处理

        /// <summary>
        /// 快捷键处理-新建项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNewProject_QT(object sender, ExecutedRoutedEventArgs e)
        {
            // Command-binding twin of BtnNewProject_MouseDown, with the same steps and outcomes
            // for each answer.
            ViewModel.Model.ReportModel.V1_0.VmReport.instance = null;
            ViewModel.VmReport.instance = null;
            PageConst.ReportViewInfoInfo = new ViewModel.Model.ReportViewInfo();
            if (HeadMenu.ActualHeight > 0)
            {
                bool? confirm = ConfirmSaveProject();
                if (confirm == true)
                {
                    this.SaveProj();
                    PageCommon.ShowPage("pageWelcome");
                }
                else if (confirm == false)
                {
                    PageCommon.ShowPage("pageWelcome");
                }
                if (confirm != null)
                {
                    if (PageConst.tempDoc != null)
                    {
                        PageConst.tempDoc.Close();
                        PageConst.tempDoc = null;
                    }
                }
            }
            else
            {
                WinProjectSetting win = new WinProjectSetting(PageConst.CurrentSelectionDesignMode, false);

                if (!win.IsfunctionUsefull)
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W40010"));
                    return;
                }
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
            }
            e.Handled = true;
        }

        /// <summary>
        /// 快捷键处理-打开项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOpenProject_QT(object sender, ExecutedRoutedEventArgs e)
        {
            // Command-binding twin of BtnOpenProject_MouseDown, in the same order: close the
            // temporary document, optionally save, show the welcome page, then open.
            ViewModel.Model.ReportModel.V1_0.VmReport.instance = null;
            ViewModel.VmReport.instance = null;
            PageConst.ReportViewInfoInfo = new ViewModel.Model.ReportViewInfo();
            if (HeadMenu.ActualHeight > 0)
            {
                bool? confirm = ConfirmSaveProject();
                if (confirm == null)
                {
                    return;
                }
                else
                {
                    if (PageConst.tempDoc != null)
                    {
                        PageConst.tempDoc.Close();
                        PageConst.tempDoc = null;
                    }

                    if (confirm == true)
                    {
                        this.SaveProj();
                    }
                }
            }
            PageCommon.ShowPage("pageWelcome");
            this.OpenNewProj();
        }

        /// <summary>
        /// 快捷键处理-编辑项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEditProject_QT(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike BtnEditProject_MouseDown, this path sets no Owner on the dialog.
            if (PageConst.ProjectHelper.GetCurrProject() != null)
            {
                WinProjectSetting win = new WinProjectSetting(PageConst.CurrentSelectionDesignMode, true);
                PageCommon.ShowDialog(win);
                e.Handled = true;
            }
            else
            {
                PageConst.TxtMsg.Text = LanguageHelper.GetControlLanguage("G10005");
            }
        }

        /// <summary>
        /// 快捷键处理-保存项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSaveProject_QT(object sender, ExecutedRoutedEventArgs e)
        {
            // Same as BtnSaveProject_MouseDown for the keyboard command; the SaveProj result is
            // ignored.
            if (PageConst.ProjectHelper.GetCurrProject() != null)
            {
                SaveProj();
            }
            else
            {
                PageConst.TxtMsg.Text = LanguageHelper.GetControlLanguage("G10005");
            }
        }

        /// <summary>
        /// 切换设计模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnChange_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same Canvas/Process flip as BtnChange_Click, for a mouse-down wiring; errors are
            // logged and rethrown.
            try
            {
                switch (PageConst.CurrentSelectionDesignMode)
                {
                    case SelectionDesignMode.Canvas:
                        PageConst.CurrentSelectionDesignMode = SelectionDesignMode.Process;
                        break;
                    case SelectionDesignMode.Process:
                        PageConst.CurrentSelectionDesignMode = SelectionDesignMode.Canvas;
                        break;
                }
            }
            catch (Exception exe)
            {
                VRFHelper.Logger.Log(LogType.Error, exe);
                throw;
            }
        }

        #endregion 快捷键处理

        private void ImgHome_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens WinRoomDevManagement owned by this window; unlike most menu dialogs here, it
            // does not check for a current project.
            WinRoomDevManagement win = new WinRoomDevManagement();
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
        }
    }
}
