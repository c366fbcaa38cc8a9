/*
 * Provides the code-behind of a WPF page that edits the piping layout, on a canvas, of whichever
 * outdoor piping system is selected in a tree. Selecting a tree node runs Init. Init rebinds the
 * three palette list boxes and the tips panel to that system's view model, subscribes to its group
 * collections and property changes, and rebuilds the canvas from the indoor groups, the outdoor
 * groups and the main pipe. Palette items reach the canvas by drag-and-drop or by command
 * shortcuts, each going through the view model and then QuickReplacedXDev. The mouse handlers
 * share ptStart, ltMovingGroup, ltHitResults and IsTranslationMode to pan, rubber-band select,
 * move groups and swap placeholder devices, while the key handlers delete selections and toggle
 * pan mode. A single page instance is reused, and the static Index remembers the selected system
 * between loads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;



using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Piping.Helper;

using VRFSelector.Common;
using VRFSelector.View.PipingCompoent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.DragDropStyle;
using VRFSelector.View.Dialog;
using VRFSelector.View.ErrorPrompt;
using VRFSelector.ViewModel.PipingModel;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.PipingModel;

using VRFModel.Enum;
using VRFModel;

using VRFDataBase;


namespace VRFSelector.View
{
    public partial class PagePiping : Page
    {
        /// <summary>
        /// Anchor point of the drag in progress, with null meaning no drag. The pan paths store it
        /// in screen coordinates through PointToScreen, while a plain left press stores it in
        /// canvas coordinates. Each mouse-move path compares against the same kind of point it
        /// stored, and returns early when it has no value.
        /// </summary>
        private Point? ptStart;

        /// <summary>
        /// 类实例
        /// </summary>       
        public VmPagePiping vmPagePiping;

        /// <summary>
        /// 当前管道设计界面绑定类
        /// </summary>
        public BaseVmPiping currVmPiping;
        /// <summary>
        /// Outdoor system last picked in the tree. The R32 check and the shut-off valve and sound
        /// alarm solutions read its project system's piping data. It is set to null when the tree
        /// selection is cleared.
        /// </summary>
        private OutdoorPipingSys currOdrSys;

        /// <summary>
        /// 三联供管道界面绑定类
        /// </summary>
        public VmPipingHWHR vmPipingHWHR = null;

        /// <summary>
        /// 拖动组件时的装饰层
        /// </summary>
        private AdornerLayer mAdornerLayer;

        /// <summary>
        /// 当前界面主干管
        /// </summary>
        private VP_MainPipe VMainPipe;

        /// <summary>
        /// The single page returned by CreateInstance. Because the constructor is private, every
        /// caller shares this page along with its bindings and subscriptions.
        /// </summary>
        private static PagePiping instance = null;
        /// <summary>
        /// Position of the selected system in m_OutdoorPipingSystemCollection. It is static, so it
        /// survives page reloads. Page_Loaded resets it to 0 when it is out of range, and the drop
        /// and shortcut handlers index the collection with it to read IsMetric.
        /// </summary>
        private static int Index = 0;

        /// <summary>
        /// Dispatcher of the thread that built the page. The view model change handlers run their
        /// canvas edits through it with Invoke, which blocks the raising thread until the UI-thread
        /// work finishes.
        /// </summary>
        private Dispatcher CurrDispatcher;

        /// <summary>
        /// Set in TvOutdoor_Loaded from PageConst.ProjectDesignMode. When it is true, the
        /// left-button down and drag paths return early, so groups can't be selected or moved with
        /// the mouse in canvas design mode.
        /// </summary>
        private bool IsCanvasModel = false;

        private VmWecome vmwecome = VmWecome.GetInstance();

        /// <summary>
        /// 类实例创建
        /// </summary>
        public static PagePiping CreateInstance()
        {
            // Creates the page on the first call only. Later calls return the same object, so the
            // constructor's event registrations happen exactly once.
            if (instance == null)
            {
                instance = new PagePiping();
            }
            return instance;
        }

        private PagePiping()
        {
            // WPF formats bound numbers and dates with en-US unless Language is set. Taking the
            // current culture's IETF tag before InitializeComponent lets every element created
            // from the markup inherit the user's locale.
            this.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);

            InitializeComponent();

            // Captured on the constructing thread, the UI thread, so that collection and property
            // notifications raised elsewhere can be marshalled back before the canvas children are
            // touched.
            CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            vmPagePiping = VmPagePiping.GetInstance();

            // Binding the tree to the system collection lets a node selection raise
            // TvOutdoor_SelectedItemChanged, which is what drives Init.
            this.TvOutdoor.ItemsSource = vmPagePiping.m_OutdoorPipingSystemCollection;

            LanguageHelper.GetElement(this);

            //注册画布操作事件
            PipingCanvas.MouseLeftButtonDown += PipingCanvas_MouseLeftButtonDown;
            PipingCanvas.MouseMove += PipingCanvas_MouseMove;
            PipingCanvas.MouseLeftButtonUp += PipingCanvas_MouseLeftButtonUp;

            // The generic MouseDown and MouseUp handlers set and clear the screen-coordinate pan
            // anchor for middle-button panning. The left-button handlers above cover selection,
            // moving and pan mode.
            PipingCanvas.MouseDown += PipingCanvas_MouseDown;
            PipingCanvas.MouseUp += PipingCanvas_MouseUp;
            this.KeyDown += PagePiping_KeyDown;
            //监听全局区域的键盘事件
            Keyboard.AddKeyDownHandler(this, PipingCanvas_KeyDown);
            // Both key handlers are attached to the page itself, so Delete and LeftCtrl are seen
            // whichever child of the page has keyboard focus, not only the canvas.
            Keyboard.AddKeyUpHandler(this, PipingCanvas_KeyUp);
        }

        #region public method

        /// <summary>
        /// 初始化VRF系统，读取项目中的Model数据
        /// </summary>
        public void Init(OutdoorPipingSys PipingSys)
        {
            // The list boxes are detached first, so they never show the old system's collections
            // while the new view model is being bound.
            this.listBoxWaitingIDU.ItemsSource = null;
            this.listBoxWaitingHRGenerator.ItemsSource = null;
            this.listBoxConnComponent.ItemsSource = null;

            // Unsubscribing the previous view model keeps its later collection or main-pipe
            // changes from adding elements to this canvas. It also keeps handlers from stacking
            // when the same system is picked again.
            if (currVmPiping != null)
            {
                currVmPiping.m_obInrPipingGroup.CollectionChanged -= PipingGroup_CollectionChanged;
                currVmPiping.m_obOdrPipingGroup.CollectionChanged -= PipingGroup_CollectionChanged;
                currVmPiping.PropertyChanged -= currVmPiping_PropertyChanged;
                this.PipingTips.ReleaseDataSource();
            }

            // PipingSys and its m_VmPiping must be non-null from here on, because every later step
            // dereferences currVmPiping.
            currVmPiping = PipingSys.m_VmPiping;

            this.listBoxWaitingIDU.ItemsSource = currVmPiping.m_obWaitedIDU;
            this.listBoxWaitingHRGenerator.ItemsSource = currVmPiping.m_obWaitedHRGenerator;
            this.listBoxConnComponent.ItemsSource = currVmPiping.m_obConnComponent;
            this.PipingTips.SetDataSource(currVmPiping.m_Tips);

            // Both group collections feed one handler, which tells indoor and outdoor groups apart
            // only when it redraws on Reset.
            currVmPiping.m_obInrPipingGroup.CollectionChanged += PipingGroup_CollectionChanged;
            currVmPiping.m_obOdrPipingGroup.CollectionChanged += PipingGroup_CollectionChanged;
            currVmPiping.PropertyChanged += currVmPiping_PropertyChanged;

            // Drag state is reset so that a move or pan started on the previous system can't carry
            // over to the new one.
            ltMovingGroup = new List<PipingGroup>();
            this.ptStart = null;

            // Children are added in order: indoor groups, then outdoor groups, then the main pipe
            // with its diameter and length labels. In a Canvas with equal ZIndex, later children
            // draw on top, so the main pipe and its labels end up above the groups.
            this.PipingCanvas.Children.Clear();
            foreach (var item in currVmPiping.m_obInrPipingGroup)
            {
                PageCommon.AddPipingGroup(this.PipingCanvas, item);
            }
            foreach (var item in currVmPiping.m_obOdrPipingGroup)
            {
                PageCommon.AddPipingGroup(this.PipingCanvas, item);
            }
            // The main pipe is cached so the property handler can later remove exactly these three
            // elements when m_MainPipe is replaced.
            this.VMainPipe = currVmPiping.m_MainPipe;
            this.PipingCanvas.Children.Add(this.VMainPipe);
            this.PipingCanvas.Children.Add(this.VMainPipe.m_PipingDiameter);
            this.PipingCanvas.Children.Add(this.VMainPipe.m_PipingLengthAndElbow);
        }

        private void currVmPiping_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the "m_MainPipe" notification changes the canvas. It removes the cached pipe
            // and its two label elements, then adds the new pipe's three elements. Every other
            // property name falls through the switch with no effect.
            CurrDispatcher.Invoke((Action)(() =>
            {
                switch (e.PropertyName)
                {
                    case "m_MainPipe":
                        this.PipingCanvas.Children.Remove(this.VMainPipe);
                        this.PipingCanvas.Children.Remove(this.VMainPipe.m_PipingDiameter);
                        this.PipingCanvas.Children.Remove(this.VMainPipe.m_PipingLengthAndElbow);
                        this.VMainPipe = currVmPiping.m_MainPipe;
                        this.PipingCanvas.Children.Add(this.VMainPipe);
                        this.PipingCanvas.Children.Add(this.VMainPipe.m_PipingDiameter);
                        this.PipingCanvas.Children.Add(this.VMainPipe.m_PipingLengthAndElbow);
                        break;
                }
            }));
        }

        /// <summary>
        /// 报告页面切换室外机后更新管道页面状态
        /// </summary>
        public void TvOutdoorChangeForReport(OutdoorPipingSys outdoorPipingSys)
        {
            // The system is matched by m_SysId rather than by reference, so an object passed from
            // the report page still finds its entry as long as the ids match.
            OutdoorPipingSys outdoorPipingSys1 = vmPagePiping.m_OutdoorPipingSystemCollection.FirstOrDefault(p => p.m_SysId == outdoorPipingSys.m_SysId);

            int index1 = vmPagePiping.m_OutdoorPipingSystemCollection.IndexOf(outdoorPipingSys1);

            // The container is null when the tree hasn't generated that item, and then nothing is
            // selected. Setting IsSelected raises TvOutdoor_SelectedItemChanged, which rebinds the
            // canvas through Init.
            TreeViewItem item = TvOutdoor.ItemContainerGenerator.ContainerFromIndex(index1) as TreeViewItem;

            if (item != null)
            {
                item.IsSelected = true;
            }

        }

        #endregion

        //监听Treeview节点变化事件
        private void TvOutdoor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when the tree loses its selection. The page then drops every
            // binding and subscription, empties the canvas and hides the R32 button, so no system
            // is shown.
            if (e.NewValue == null)
            {
                //清空左侧PIPE绑定
                this.listBoxWaitingIDU.ItemsSource = null;
                this.listBoxWaitingHRGenerator.ItemsSource = null;
                this.listBoxConnComponent.ItemsSource = null;

                if (currVmPiping != null)
                {
                    currVmPiping.m_obInrPipingGroup.CollectionChanged -= PipingGroup_CollectionChanged;
                    currVmPiping.m_obOdrPipingGroup.CollectionChanged -= PipingGroup_CollectionChanged;
                    currVmPiping.PropertyChanged -= currVmPiping_PropertyChanged;
                }
                currVmPiping = null;
                currOdrSys = null;
                this.PipingCanvas.Children.Clear();

                this.btnR32Check.Visibility = Visibility.Collapsed;
            }
            else
            {
                var ltSys = e.NewValue as OutdoorPipingSys;

                this.currOdrSys = ltSys;

                // Index is recorded so that TvOutdoor_Loaded and Page_Loaded can restore this
                // selection when the page is shown again.
                PagePiping.Index = vmPagePiping.m_OutdoorPipingSystemCollection.IndexOf(ltSys);

                this.Init(ltSys);

                if (currVmPiping != null)
                {
                    // After Init binds the new system, its view model is refreshed and then
                    // PipingCommHandler runs, so the canvas and tips reflect the newly selected
                    // system.
                    currVmPiping.Refresh();
                    currVmPiping.PipingCommHandler();
                }

                //显示/隐藏R32核查
                this.btnR32Check.Visibility = ltSys != null
                    && ltSys.m_ProjectSystem.m_ODUInfo.m_ODUType.m_RefrigerantType == RefrigerantType.R32
                    ? Visibility.Visible : Visibility.Collapsed;
            }

            // Runs on every selection change, including the cleared case, because the connection
            // list's items have just been rebound or removed.
            LanguageHelper.GetElement(this.listBoxConnComponent);
        }

        //选中当前室外机树节点
        private void TvOutdoor_Loaded(object sender, EventArgs e)
        {
            // Re-selects the node at the remembered Index once the tree is loaded. If that
            // container isn't generated yet, the method returns before the design-mode branch,
            // leaving IsCanvasModel and the toolbar as they were.
            DependencyObject ds = TvOutdoor.ItemContainerGenerator.ContainerFromIndex(PagePiping.Index);
            TreeViewItem item = ds as TreeViewItem;
            if (item == null)
            {
                return;
            }
            item.IsSelected = true;
            item.BringIntoView();

            // Canvas design mode hides the toolbar and sets IsCanvasModel, which the mouse
            // handlers check to block editing.
            if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
            {
                this.IsCanvasModel = true;
                this.ToolBar.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.IsCanvasModel = false;
                this.ToolBar.Visibility = Visibility.Visible;
            }
        }

        private void TreeItem_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// 绑定集合元素变化事件
        /// </summary>
        private void PipingGroup_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Marshalled like the property handler. Reset clears the whole canvas and redraws
            // every group and the main pipe from the model.
            CurrDispatcher.Invoke((Action)(() =>
            {
                // Add and Remove act only on the PipingGroup items named in the event arguments.
                // Replace and Move notifications match no case and leave the canvas unchanged.
                switch (e.Action)
                {
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                        foreach (var item in e.NewItems)
                        {
                            if (item is PipingGroup)
                            {
                                PipingGroup VP_Group = item as PipingGroup;
                                PageCommon.AddPipingGroup(this.PipingCanvas, VP_Group);
                            }
                        }
                        break;
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                        foreach (var item in e.OldItems)
                        {
                            if (item is PipingGroup)
                            {
                                PipingGroup VP_Group = item as PipingGroup;
                                PageCommon.RemovePipingGroup(this.PipingCanvas, VP_Group);
                            }
                        }
                        break;
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                        this.PipingCanvas.Children.Clear();
                        foreach (var grp in currVmPiping.m_obInrPipingGroup)
                        {
                            PageCommon.AddPipingGroup(this.PipingCanvas, grp);
                        }
                        foreach (var grp in currVmPiping.m_obOdrPipingGroup)
                        {
                            PageCommon.AddPipingGroup(this.PipingCanvas, grp);
                        }
                        if (this.VMainPipe != null)
                        {
                            this.PipingCanvas.Children.Add(this.VMainPipe);
                            this.PipingCanvas.Children.Add(this.VMainPipe.m_PipingDiameter);
                            this.PipingCanvas.Children.Add(this.VMainPipe.m_PipingLengthAndElbow);
                        }
                        break;
                }

            }));
        }

        /// <summary>
        /// 管道画布拖放控制
        /// </summary>
        private void PipingCanvas_Drop(object sender, DragEventArgs e)
        {
            if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
            {
                //方案模式，管道页面禁止拖入组件
                return;
            }
            IDataObject data = new DataObject();
            data = e.Data;

            // The payload type picks the branch. A List<P_IDU> comes from the indoor list, a
            // List<P_HRGenerator> from the generator list, and a single ConnComponent from the
            // connection list, matching what each PreviewMouseMove handler passes to DoDragDrop.
            var ltIDU = data.GetData(typeof(List<P_IDU>));
            if (ltIDU != null)
            {
                var IDUCompoent = ltIDU as List<P_IDU>;
                // The canvas ActualWidth goes to the view model along with the drop point.
                // Afterwards, the first dropped unit is offered to QuickReplacedXDev, so landing
                // on a placeholder swaps that placeholder for the new unit.
                currVmPiping.AddIDUToCanvas(e.GetPosition(this.PipingCanvas), IDUCompoent, this.PipingCanvas.ActualWidth);
                //自动替换型号(IDU)
                QuickReplacedXDev(IDUCompoent[0]
                    , e.GetPosition(this.PipingCanvas));
            }
            else
            {
                var ltGenerator = data.GetData(typeof(List<P_HRGenerator>));
                if (ltGenerator != null)
                {
                    // Generator drops are placed through the VmPipingHWHR view model, and that
                    // reference is kept in the vmPipingHWHR field.
                    var GeneratorCompoent = ltGenerator as List<P_HRGenerator>;

                    //保证在界面上添加热源机
                    vmPipingHWHR = currVmPiping as VmPipingHWHR;
                    vmPipingHWHR.AddHRGeneratorToCanvas(e.GetPosition(this.PipingCanvas), GeneratorCompoent, this.PipingCanvas.ActualWidth);
                    //自动替换型号(HRGenerator)
                    QuickReplacedXDev(GeneratorCompoent[0], e.GetPosition(this.PipingCanvas));
                }
                else
                {
                    var ltConnComponent = data.GetData(typeof(ConnComponent));
                    if (ltConnComponent != null)
                    {
                        var ConnComponent = ltConnComponent as ConnComponent;

                        BaseModeCvert modeCvert = null;
                        // Each of the four mode converter types gets a fresh converter object of
                        // the matching class. Any other connection type leaves modeCvert null,
                        // skips the dialog and is added directly.
                        switch (ConnComponent.m_Type)
                        {
                            case PipingCompoent.Enum.PipingCompoentType.ModeCvert1:
                                modeCvert = new ModeCvert1();
                                break;
                            case PipingCompoent.Enum.PipingCompoentType.ModeCvert2:
                                modeCvert = new ModeCvert2();
                                break;
                            case PipingCompoent.Enum.PipingCompoentType.ModeCvert4:
                                modeCvert = new ModeCvert4();
                                break;
                            case PipingCompoent.Enum.PipingCompoentType.ModeCvert8:
                                modeCvert = new ModeCvert8();
                                break;
                            default:
                                break;
                        }

                        if (modeCvert != null)
                        {
                            // The edit dialog is modal and owned by the page's window. Only Result
                            // == true attaches the edited converter to the dragged component; any
                            // other result returns before anything is added, so the whole drop is
                            // abandoned.
                            WinModeCvertEdit winModeCvertEdit = new WinModeCvertEdit(modeCvert);
                            winModeCvertEdit.WindowStartupLocation = WindowStartupLocation.Manual;
                            Point pt = e.GetPosition(Window.GetWindow(this));
                            winModeCvertEdit.Left = pt.X;
                            winModeCvertEdit.Top = pt.Y;
                            winModeCvertEdit.Owner = Window.GetWindow(this);
                            winModeCvertEdit.ShowDialog();

                            //切换模式箱对话框点击确认后，使用此对话框生成切换模式箱组件
                            if (winModeCvertEdit.Result == true)
                            {
                                ConnComponent.m_ModeCvert = modeCvert;
                            }
                            else
                            {
                                //不进行添加
                                return;
                            }
                        }

                        // The unit system comes from the system at Index and defaults to metric
                        // when its project system is null. AddConnComponent returns the new
                        // device, which is then offered to QuickReplacedXDev at the drop point.
                        var currSys = this.vmPagePiping.m_OutdoorPipingSystemCollection[PagePiping.Index].m_ProjectSystem;
                        var isMetric = true;
                        if (currSys != null)
                        {
                            isMetric = currSys.m_ODUInfo.IsMetric;
                        }
                        BaseConnDev connDev = currVmPiping.AddConnComponent(e.GetPosition(this.PipingCanvas), ConnComponent, isMetric);
                        //自动替换型号(ConnComponent)
                        QuickReplacedXDev(connDev
                            , e.GetPosition(this.PipingCanvas));
                    }
                }
            }
        }

        private void listBoxWaitingIDU_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // WPF calls this repeatedly while DoDragDrop runs. Updating the stored adorner layer
            // re-renders the drag icon during the drag, and the null check covers calls after the
            // drag handler has already cleared the field.
            if (this.mAdornerLayer != null)
            {
                this.mAdornerLayer.Update();
            }
        }
        #region InputBinding

        private void BranchORModle_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                //方案模式下不允许操作
                if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
                {
                    return;
                }

                //快捷键添加连接组件
                Point pt = Mouse.GetPosition(this.PipingCanvas);
                // Only the lower bounds are tested. A pointer at X ≤ 0 or Y ≤ 0 relative to the
                // canvas cancels the shortcut, so it acts only when the pointer is right of and
                // below the canvas origin.
                if (pt.X <= 0 || pt.Y <= 0)
                {
                    return;
                }
                object connComponent = null;
                var ltConnComponent = (ObservableCollection<ConnComponent>)this.listBoxConnComponent.ItemsSource;
                // Parameters "1" to "5" pick the first five connection components by position; for
                // example, "3" takes ltConnComponent[2]. Any other parameter leaves connComponent
                // null and nothing is added. A list shorter than the chosen index throws, and the
                // surrounding catch ends the command with no change.
                switch (e.Parameter.ToString())
                {
                    case "1":
                        connComponent = ltConnComponent[0];
                        break;
                    case "2":
                        connComponent = ltConnComponent[1];
                        break;
                    case "3":
                        connComponent = ltConnComponent[2];
                        break;
                    case "4":
                        connComponent = ltConnComponent[3];
                        break;
                    case "5":
                        connComponent = ltConnComponent[4];
                        break;
                    default:
                        break;
                }
                if (connComponent != null)
                {
                    var ConnComponent = connComponent as ConnComponent;

                    #region 切换模式箱编辑显示

                    BaseModeCvert modeCvert = null;
                    switch (ConnComponent.m_Type)
                    {
                        case PipingCompoent.Enum.PipingCompoentType.ModeCvert1:
                            modeCvert = new ModeCvert1();
                            break;
                        case PipingCompoent.Enum.PipingCompoentType.ModeCvert2:
                            modeCvert = new ModeCvert2();
                            break;
                        case PipingCompoent.Enum.PipingCompoentType.ModeCvert4:
                            modeCvert = new ModeCvert4();
                            break;
                        case PipingCompoent.Enum.PipingCompoentType.ModeCvert8:
                            modeCvert = new ModeCvert8();
                            break;
                        default:
                            break;
                    }

                    //当前鼠标位置
                    Point pt1 = Mouse.GetPosition(Window.GetWindow(this));
                    Point pt2 = Mouse.GetPosition(this.PipingCanvas);
                    if (modeCvert != null)
                    {
                        WinModeCvertEdit winModeCvertEdit = new WinModeCvertEdit(modeCvert);
                        winModeCvertEdit.WindowStartupLocation = WindowStartupLocation.Manual;
                        winModeCvertEdit.Left = pt1.X;
                        winModeCvertEdit.Top = pt1.Y;
                        winModeCvertEdit.Owner = Window.GetWindow(this);
                        winModeCvertEdit.ShowDialog();

                        //切换模式箱对话框点击确认后，使用此对话框生成切换模式箱组件
                        if (winModeCvertEdit.Result == true)
                        {
                            ConnComponent.m_ModeCvert = modeCvert;
                        }
                        else
                        {
                            //不进行添加
                            return;
                        }
                    }
                    #endregion

                    var currSys = this.vmPagePiping.m_OutdoorPipingSystemCollection[PagePiping.Index].m_ProjectSystem;
                    var isMetric = true;
                    if (currSys != null)
                    {
                        isMetric = currSys.m_ODUInfo.IsMetric;
                    }
                    BaseConnDev connDev = currVmPiping.AddConnComponent(pt2, ConnComponent, isMetric);
                    //自动替换型号(ConnComponent)
                    QuickReplacedXDev(connDev
                        , pt2);
                }
                // Clears ctrlIsDown, the flag PipingCanvas_MouseWheel reads to decide whether the
                // wheel zooms.
                ctrlIsDown = false;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 添加室内机
        /// </summary>
        private void AddIndoor_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                //方案模式下不允许操作
                if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
                {
                    return;
                }

                //快捷键添加室内机
                ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_IDU> OBidu = (ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_IDU>)this.listBoxWaitingIDU.ItemsSource;
                List<VRFProject.Piping.PipingComponent.Device.P_IDU> IDUCompoent = new List<VRFProject.Piping.PipingComponent.Device.P_IDU>();
                IDUCompoent.Add(OBidu[0]);

                Point pt = Mouse.GetPosition(this.PipingCanvas);
                if (pt.X <= 0 || pt.Y <= 0)
                {
                    return;
                }
                // Placement follows the same path as a drop: the view model adds the unit at the
                // pointer, then QuickReplacedXDev swaps any placeholder under that point.
                currVmPiping.AddIDUToCanvas(pt, IDUCompoent, this.PipingCanvas.ActualWidth);

                //自动替换型号(IDU)
                QuickReplacedXDev(IDUCompoent[0]
                    , pt);

                ctrlIsDown = false;
            }
            catch (Exception)
            {
            }
        }


        private void SelectNextSys_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 添加热源机
        /// </summary>
        private void AddGenerator_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                //方案模式下不允许操作
                if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
                {
                    return;
                }

                //快捷键添加热源机
                ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_HRGenerator> OBgenerator = (ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_HRGenerator>)this.listBoxWaitingHRGenerator.ItemsSource;
                List<VRFProject.Piping.PipingComponent.Device.P_HRGenerator> GeneratorCompoent = new List<VRFProject.Piping.PipingComponent.Device.P_HRGenerator>();
                // Takes the first waiting generator. Unlike the indoor shortcut, no
                // QuickReplacedXDev call follows, so a placeholder under the pointer isn't
                // swapped.
                GeneratorCompoent.Add(OBgenerator[0]);

                vmPipingHWHR = currVmPiping as VmPipingHWHR;
                Point pt = Mouse.GetPosition(this.PipingCanvas);
                if (pt.X <= 0 || pt.Y <= 0)
                {
                    return;
                }
                // The view model cast a few lines above must be a VmPipingHWHR. The position is
                // read again from Mouse, which gives the same canvas-relative point that passed
                // the bounds check.
                vmPipingHWHR.AddHRGeneratorToCanvas(Mouse.GetPosition(this.PipingCanvas), GeneratorCompoent, this.PipingCanvas.ActualWidth);

                ctrlIsDown = false;
            }
            catch (Exception)
            {
            }
        }

        private void listBoxWaitingHRGenerator_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (this.mAdornerLayer != null)
            {
                this.mAdornerLayer.Update();
            }
        }
        #endregion

        #region 工具栏区域拖拽

        private void listBoxWaitingIDU_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            //方案模式下不允许操作
            if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
            {
                return;
            }
            // A drag starts on any mouse move while the left button is down, after the hit test
            // below confirms a list item is under the pointer.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            List<P_IDU> IDUCompoent = new List<P_IDU>();

            Point pt = e.GetPosition(this.listBoxWaitingIDU);
            // Hit-testing at the pointer and walking up to the ListBoxItem means that moves over
            // empty space or other list chrome between items start no drag.
            HitTestResult hr = VisualTreeHelper.HitTest(this.listBoxWaitingIDU, pt);

            if (hr == null)
                return;

            ListBoxItem draggedItem = Utils.FindVisualParent<ListBoxItem>(hr.VisualHit);
            if (draggedItem == null)
                return;

            //无选中项时不拖动
            if (this.listBoxWaitingIDU.SelectedIndex < 0)
            {
                return;
            }

            if (this.listBoxWaitingIDU.SelectedItems.Count < 1)
            {
                this.listBoxWaitingIDU.SelectedItem = draggedItem;
            }

            // Every selected P_IDU goes into the payload, so a multi-selection drags several
            // indoor units at once, while the adorner only pictures the item under the pointer.
            foreach (var item in this.listBoxWaitingIDU.SelectedItems)
            {
                var addItem = item as P_IDU;
                if (addItem != null)
                {
                    IDUCompoent.Add(addItem);
                }
            }

            // The adorner layer is kept in a field so the QueryContinueDrag handlers can update
            // it. DoDragDrop blocks until the drop finishes or is cancelled, after which the icon
            // is removed and the field is reset to null.
            DragDropAdorner dragDropIcon = new DragDropAdorner(draggedItem);
            this.mAdornerLayer = AdornerLayer.GetAdornerLayer(this.listBoxWaitingIDU);
            this.mAdornerLayer.Add(dragDropIcon);

            if (IDUCompoent.Count > 0)
            {
                DragDrop.DoDragDrop(this.listBoxWaitingIDU, IDUCompoent, DragDropEffects.Move);
                this.mAdornerLayer.Remove(dragDropIcon);
                this.mAdornerLayer = null;
            }

        }

        private void listBoxWaitingHRGenerator_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            //方案模式下不允许操作
            if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
            {
                return;
            }
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            List<P_HRGenerator> GeneratorCompoent = new List<P_HRGenerator>();

            Point pt = e.GetPosition(this.listBoxWaitingHRGenerator);
            HitTestResult hr = VisualTreeHelper.HitTest(this.listBoxWaitingHRGenerator, pt);

            if (hr == null)
                return;

            ListBoxItem draggedItem = Utils.FindVisualParent<ListBoxItem>(hr.VisualHit);
            if (draggedItem == null)
                return;

            //无选中项时不拖动
            if (this.listBoxWaitingHRGenerator.SelectedIndex < 0)
            {
                return;
            }

            // The generator list follows the same rules as the indoor list: a selection is
            // required, and every selected P_HRGenerator is dragged together.
            if (this.listBoxWaitingHRGenerator.SelectedItems.Count < 1)
            {
                this.listBoxWaitingHRGenerator.SelectedItem = draggedItem;
            }

            foreach (var item in this.listBoxWaitingHRGenerator.SelectedItems)
            {
                var addItem = item as P_HRGenerator;
                if (addItem != null)
                {
                    GeneratorCompoent.Add(addItem);
                }
            }


            DragDropAdorner dragDropIcon = new DragDropAdorner(draggedItem);
            this.mAdornerLayer = AdornerLayer.GetAdornerLayer(this.listBoxWaitingHRGenerator);
            this.mAdornerLayer.Add(dragDropIcon);

            if (GeneratorCompoent.Count > 0)
            {
                // The List<P_HRGenerator> payload selects the generator branch in
                // PipingCanvas_Drop. The adorner is removed only after DoDragDrop returns.
                DragDrop.DoDragDrop(this.listBoxWaitingHRGenerator, GeneratorCompoent, DragDropEffects.Move);
                this.mAdornerLayer.Remove(dragDropIcon);
                this.mAdornerLayer = null;
            }
        }

        private void listBoxConnComponent_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (this.mAdornerLayer != null)
            {
                this.mAdornerLayer.Update();
            }
        }

        private void listBoxConnComponent_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            //方案模式下不允许操作
            if (PageConst.ProjectDesignMode == VRFCommon.SelectionDesignMode.Canvas)
            {
                return;
            }
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            Point pt = e.GetPosition(this.listBoxConnComponent);
            HitTestResult hr = VisualTreeHelper.HitTest(this.listBoxConnComponent, pt);

            if (hr == null)
                return;

            ListBoxItem draggedItem = Utils.FindVisualParent<ListBoxItem>(hr.VisualHit);
            if (draggedItem == null)
                return;

            // Unlike the other two lists, the payload here is the DataContext of the item under
            // the pointer, so exactly one ConnComponent is dragged whatever else is selected.
            if (this.listBoxConnComponent.SelectedIndex < 0)
            {
                return;
            }

            DragDropAdorner dragDropIcon = new DragDropAdorner(draggedItem);
            this.mAdornerLayer = AdornerLayer.GetAdornerLayer(this.listBoxConnComponent);
            this.mAdornerLayer.Add(dragDropIcon);

            var dragComponent = draggedItem.DataContext as ConnComponent;

            // A bare ConnComponent, not a list, is what PipingCanvas_Drop checks for in its third
            // branch.
            DragDrop.DoDragDrop(this.listBoxConnComponent, dragComponent, DragDropEffects.Move);

            this.mAdornerLayer.Remove(dragDropIcon);
            this.mAdornerLayer = null;
        }

        #endregion


        #region 画布事件区域


        /// <summary>
        /// Groups being dragged in the current left-button gesture. The first drag move fills it
        /// from the selected indoor groups, the release consumes it through MoveEnd or a device
        /// swap, and then it is cleared.
        /// </summary>
        private System.Collections.Generic.List<PipingGroup> ltMovingGroup = new System.Collections.Generic.List<PipingGroup>();
        //移动模式开关
        private bool IsTranslationMode = false;

        /// <summary>
        /// Filled by MyHitTestFilter while exactly one group is being dragged. Entry 0 is the
        /// VP_XEle placeholder under the pointer, which the left-button release reads to swap that
        /// placeholder for the dragged group's root.
        /// </summary>
        private List<DependencyObject> ltHitResults = new List<DependencyObject>();
        private void PipingCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The anchor is cleared whenever the middle button is up, which covers most releases,
            // or whenever btnMove is enabled. For example, releasing the left button with the
            // middle button up always resets ptStart and restores the arrow cursor.
            if (e.MiddleButton == MouseButtonState.Released || btnMove.IsEnabled)
            {
                ptStart = null;
                this.PipingCanvas.Cursor = Cursors.Arrow;
            }
        }

        private void PipingCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // While btnMove is enabled, only a middle press starts a pan, with the anchor taken in
            // screen coordinates. When btnMove is disabled, any button press sets the anchor.
            if (e.MiddleButton == MouseButtonState.Pressed || !btnMove.IsEnabled)
            {
                ptStart = this.PointToScreen(e.GetPosition(this));
                this.PipingCanvas.Cursor = Cursors.SizeAll;
            }
        }

        private void PipingCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (this.currVmPiping == null)
            {
                return;
            }
            //移动画布
            if (IsTranslationMode)
            {
                ptStart = null;
                this.PipingCanvas.Cursor = Cursors.Arrow;
                return;
            }

            //更换组件件规格
            if (this.ltMovingGroup.Count == 1)
            {
                Point pt = e.GetPosition(PipingCanvas);
                if (this.ltHitResults.Count > 0)
                {
                    VP_XEle VP_ConnectXDev = this.ltHitResults[0] as VP_XEle;
                    if (VP_ConnectXDev.m_grpID != this.ltMovingGroup[0].m_grpID)
                    {
                        if (currVmPiping.ReplacedXDev(VP_ConnectXDev
                        , this.ltMovingGroup[0].m_Root))
                        {
                            this.ltMovingGroup.Clear();
                            currVmPiping.Refresh();
                        }
                        this.ltHitResults.Clear();
                    }
                }
            }

            // Each moved group gets MoveEnd once the button is released, to finish the position
            // changes applied incrementally by Moving during the drag.
            if (this.ltMovingGroup.Count > 0)
            {
                foreach (var item in this.ltMovingGroup)
                {
                    item.MoveEnd();
                }
                this.ltMovingGroup.Clear();
            }
            // A release whose source is the bare canvas, such as a click on empty space, clears
            // the selection flags on every indoor and outdoor group and on each of their elements.
            if (e.Source is DesignerCanvas)
            {
                foreach (var group in currVmPiping.m_obInrPipingGroup)
                {
                    group.m_IsSelected = false;
                    foreach (var Ele in group.m_EleColl)
                    {
                        Ele.m_IsSelected = false;
                    }
                }
                foreach (var group in currVmPiping.m_obOdrPipingGroup)
                {
                    group.m_IsSelected = false;
                    foreach (var Ele in group.m_EleColl)
                    {
                        Ele.m_IsSelected = false;
                    }
                }
            }
            ptStart = null;
            this.PipingCanvas.ChangeSize(true);
        }

        /// <summary>
        /// 快速替换型号
        /// </summary>
        private void QuickReplacedXDev(BaseConnDev Dev, Point pos)
        {
            if (Dev == null)
            {
                return;
            }
            // Nothing happens when Dev is null, such as when AddConnComponent returns no device,
            // or when nothing is under pos. Otherwise the hit is walked up to the enclosing
            // VP_XEle.
            var hit = System.Windows.Media.VisualTreeHelper.HitTest(this.PipingCanvas, pos);
            if (hit == null)
            {
                return;
            }
            VP_XEle VP_ConnectXDev = Utils.FindVisualParent<VP_XEle>(hit.VisualHit);
            if (VP_ConnectXDev != null && VP_ConnectXDev.DataContext is XDev)
            {
                XDev Connect = VP_ConnectXDev.DataContext as XDev;
                // A swap needs three things: the placeholder's DataContext is an XDev, the view
                // model allows this device in its place, and the factory has a visual element
                // registered for the device's m_GuidSelf.
                if (this.currVmPiping.IsXDevCanBeReplace(Connect, Dev) && PipingCompoentFactory.GetVPEle(Dev.m_GuidSelf) != null)
                {
                    this.currVmPiping.ReplacedXDev(VP_ConnectXDev
                        , PipingCompoentFactory.GetVPEle(Dev.m_GuidSelf));
                }
            }
        }


        private void PipingCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            //移动视角
            if ((IsTranslationMode && e.LeftButton == MouseButtonState.Pressed) || (e.MiddleButton == MouseButtonState.Pressed))
            {
                if (!ptStart.HasValue)
                    return;
                Point ptMove = this.PointToScreen(e.GetPosition(this));
                var tempX = this.DesignerScrollViewer.HorizontalOffset - (ptMove.X - ptStart.Value.X);
                var tempY = this.DesignerScrollViewer.VerticalOffset - (ptMove.Y - ptStart.Value.Y);
                this.DesignerScrollViewer.ScrollToHorizontalOffset(tempX);
                this.DesignerScrollViewer.ScrollToVerticalOffset(tempY);

                // Moving the anchor to the current point makes each event apply only the change
                // since the previous event, not the total since the press.
                ptStart = ptMove;

                return;
            }

            //左键按住拉选或移动组件
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // In canvas design mode left drags neither select nor move. The anchor check stops
                // the drag from acting until a left press has stored a canvas-relative start
                // point.
                if (IsCanvasModel) return;
                if (!ptStart.HasValue)
                    return;
                //拉选框
                if (e.Source is DesignerCanvas && this.ltMovingGroup.Count == 0)
                {
                    AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                    if (layer != null)
                    {
                        RubberbandAdorner adorner = new RubberbandAdorner(this.PipingCanvas, ptStart);
                        if (adorner != null)
                        {
                            layer.Add(adorner);
                        }
                    }
                }
                else
                {
                    Point ptMove = e.GetPosition(PipingCanvas);

                    // On the first move of a drag, the group under the pointer, found through a
                    // device or its group region, is marked selected. Then every indoor group that
                    // is selected or has a selected element becomes a moving group. Outdoor groups
                    // are never collected, so they can't be dragged.
                    if (this.ltMovingGroup.Count == 0)
                    {
                        if (e.Source is VP_BaseDevELe)
                        {
                            var VP_Ele = e.Source as VP_BaseDevELe;
                            var Group = this.currVmPiping.m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == VP_Ele.m_grpID);
                            if (Group != null)
                            {
                                Group.m_IsSelected = true;
                            }
                        }
                        else if (e.Source is VP_EleRegion)
                        {
                            var Region = e.Source as VP_EleRegion;
                            var Group = this.currVmPiping.m_obInrPipingGroup.FirstOrDefault(item => item.m_GroupRegion.m_grpID == Region.m_grpID);
                            if (Group != null)
                            {
                                Group.m_IsSelected = true;
                            }
                        }

                        this.ltMovingGroup = this.currVmPiping.m_obInrPipingGroup.Where(item => item.m_EleColl.Any(p => p.m_IsSelected == true) || item.m_IsSelected == true).ToList();
                    }

                    if (this.ltMovingGroup.Count > 0)
                    {
                        // The offset is measured from the previous event. For example, an anchor
                        // at (100,100) and a pointer at (104,97) move each group by (4,-3). Groups
                        // whose root hangs directly off the main pipe are skipped and stay where
                        // they are.
                        var MoveX = ptMove.X - ptStart.Value.X;
                        var MoveY = ptMove.Y - ptStart.Value.Y;

                        foreach (var item in this.ltMovingGroup)
                        {
                            if (item.m_Root.m_PipeDev.m_UpstreamDev is P_MainPipe)
                            {
                                continue;
                            }
                            item.Moving(MoveX, MoveY);
                        }
                    }
                    ptStart = ptMove;

                    // While a single group is dragged, the placeholder found by the previous event
                    // is kept in VP_ConnectXDev so its image can be reset once the pointer leaves
                    // it. The list is then refilled by a fresh hit test at the pointer.
                    if (this.ltMovingGroup.Count == 1)
                    {
                        VP_XEle VP_ConnectXDev = null;

                        if (this.ltHitResults.Count > 0)
                        {
                            VP_ConnectXDev = this.ltHitResults[0] as VP_XEle;
                        }

                        this.ltHitResults.Clear();
                        VisualTreeHelper.HitTest(this.PipingCanvas, MyHitTestFilter

                                                , MyHitTestResult, new PointHitTestParameters(ptMove));
                        if (this.ltHitResults.Count > 0)
                        {
                            VP_XEle ActiveXDev = this.ltHitResults[0] as VP_XEle;
                            // Hovering over another group's placeholder sets its image name to
                            // "XDev_True" or "XDev_False", depending on whether the view model
                            // allows the dragged root to replace it. Groups fed directly by the
                            // main pipe get no hint.
                            if (ActiveXDev.m_grpID != this.ltMovingGroup[0].m_grpID)
                            {
                                XDev Connect = ActiveXDev.DataContext as XDev;
                                if (Connect != null)
                                {
                                    if (!(this.ltMovingGroup[0].m_Root.m_PipeDev.m_UpstreamDev is P_MainPipe))
                                    {
                                        if (this.currVmPiping.IsXDevCanBeReplace(Connect, this.ltMovingGroup[0].m_Root.m_PipeDev))
                                        {
                                            Connect.m_strImgName = "XDev_True";
                                        }
                                        else
                                        {
                                            Connect.m_strImgName = "XDev_False";
                                        }
                                    }
                                }
                            }


                        }
                        else
                        {
                            // With no placeholder under the pointer, the one hovered in the
                            // previous event gets its plain "XDev" image back.
                            if (VP_ConnectXDev != null)
                            {
                                XDev srcItem = VP_ConnectXDev.DataContext as XDev;
                                srcItem.m_strImgName = "XDev";
                            }
                        }
                    }
                }
            }
            // The event is left unhandled so it keeps routing to other listeners after this
            // handler.
            e.Handled = false;
        }

        //碰撞选择
        public System.Windows.Media.HitTestFilterBehavior MyHitTestFilter(DependencyObject o)
        {
            // The exact type is compared, so only VP_XEle itself is recorded, not subclasses.
            // Returning Stop ends the whole hit test at the first one found, so a single test adds
            // at most one entry. Other visuals return ContinueSkipSelf, which keeps searching
            // their children without testing themselves.
            if (o.GetType() == typeof(VP_XEle))
            {
                //切换组件选择
                this.ltHitResults.Add(o as VP_XEle);
                return System.Windows.Media.HitTestFilterBehavior.Stop;
            }
            else
            {
                return System.Windows.Media.HitTestFilterBehavior.ContinueSkipSelf;
            }
        }

        public System.Windows.Media.HitTestResultBehavior MyHitTestResult(System.Windows.Media.HitTestResult result)
        {
            // The result callback always continues, because the filter above already does the
            // collecting.
            return System.Windows.Media.HitTestResultBehavior.Continue;
        }

        public List<VP_BasePipeEle> GetNullPipes()
        {
            // Whether the system's connections are complete is passed to GetPipesWithoutLength.
            // The double-click pipe editor uses the same two calls to build its list.
            bool isConnected = this.currVmPiping.IsPipingSysConnComplated();
            var NullPipes = this.currVmPiping.GetPipesWithoutLength(isConnected);
            return NullPipes;
        }
        //管道选择(单击)
        private void PipingCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (this.currVmPiping == null)
            {
                return;
            }

            //方案模式下不允许操作
            if (IsCanvasModel)
            {
                return;
            }
            VP_BaseDevELe currVP_Ele = null;

            //移动模式下
            if (IsTranslationMode)
            {
                // In pan mode, a left press only stores the screen-coordinate anchor and shows the
                // move cursor. Selection and editors are skipped.
                ptStart = this.PointToScreen(e.GetPosition(this));
                this.PipingCanvas.Cursor = Cursors.SizeAll;
                return;
            }
            // On a double-click the source is tested in order and the first match wins. VP_IDU,
            // VP_AHUKIT and VP_CombineKIT are checked before the general VP_BaseDevELe branch,
            // which only acts for the four mode converter types.
            if (e.ClickCount == 2)
            {
                if (e.Source is VP_BasePipeEle)
                {
                    VP_BasePipeEle currPipingEle = e.Source as VP_BasePipeEle;
                    var isConnected = this.currVmPiping.IsPipingSysConnComplated();
                    var ltNullPipe = this.currVmPiping.GetPipesWithoutLength(isConnected);
                    // The pipe editor receives the view model, the clicked pipe and the pipes
                    // still without a length. After it closes, PipingCommHandler runs.
                    WinPipeEdit winPipeEdit = new WinPipeEdit(this.currVmPiping, currPipingEle, ltNullPipe);
                    winPipeEdit.WindowStartupLocation = WindowStartupLocation.Manual;
                    Point pt = this.PointToScreen(e.GetPosition(this));
                    winPipeEdit.Left = pt.X;
                    winPipeEdit.Top = pt.Y;
                    winPipeEdit.Owner = Window.GetWindow(this);
                    winPipeEdit.ShowDialog();

                    DesignerScrollViewer.ScrollToHorizontalOffset(DesignerScrollViewer.HorizontalOffset);
                    DesignerScrollViewer.ScrollToVerticalOffset(DesignerScrollViewer.VerticalOffset);
                    this.currVmPiping.PipingCommHandler();

                }
                else if (e.Source is VP_IDU)
                {
                    var Vp_indoor = e.Source as VP_IDU;
                    var model = Vp_indoor.m_PipeIDU.m_IDU;
                    var winh_diffEdit = new Winh_DiffEdit(model);
                    winh_diffEdit.WindowStartupLocation = WindowStartupLocation.Manual;
                    var pt = this.PointToScreen(e.GetPosition(this));
                    // The dialog is centred horizontally above the click. For example, a click at
                    // screen (800,600) with a 300×200 dialog gives Left 650 and Top 380.
                    winh_diffEdit.Left = pt.X - winh_diffEdit.Width / 2;
                    winh_diffEdit.Top = pt.Y - winh_diffEdit.Height - 20;
                    winh_diffEdit.Owner = Window.GetWindow(this);
                    winh_diffEdit.ShowDialog();
                    this.currVmPiping.PipingCommHandler();
                }
                else if (e.Source is VP_AHUKIT)
                {
                    var Vp_indoor = e.Source as VP_AHUKIT;
                    var irderUnit = Vp_indoor.m_PipeKIT.m_IDU;
                    var winh_diffEdit = new Winh_DiffEdit(irderUnit);
                    winh_diffEdit.WindowStartupLocation = WindowStartupLocation.Manual;
                    var pt = this.PointToScreen(e.GetPosition(this));
                    winh_diffEdit.Left = pt.X - winh_diffEdit.Width / 2;
                    winh_diffEdit.Top = pt.Y - winh_diffEdit.Height - 20;
                    winh_diffEdit.Owner = Window.GetWindow(this);
                    winh_diffEdit.ShowDialog();
                    this.currVmPiping.PipingCommHandler();
                }
                else if (e.Source is VP_CombineKIT)
                {
                    var Vp_indoor = e.Source as VP_CombineKIT;
                    var radiator = Vp_indoor.m_PipeKIT.m_IDU;
                    var winh_diffEdit = new Winh_DiffEdit(radiator);
                    winh_diffEdit.WindowStartupLocation = WindowStartupLocation.Manual;
                    var pt = this.PointToScreen(e.GetPosition(this));
                    winh_diffEdit.Left = pt.X - winh_diffEdit.Width / 2;
                    winh_diffEdit.Top = pt.Y - winh_diffEdit.Height - 20;
                    winh_diffEdit.Owner = Window.GetWindow(this);
                    winh_diffEdit.ShowDialog();
                    this.currVmPiping.PipingCommHandler();
                }
                else if (e.Source is VP_BaseDevELe)
                {
                    var model = e.Source as VP_BaseDevELe;
                    if (model.m_Type == PipingCompoent.Enum.PipingCompoentType.ModeCvert1
                        || model.m_Type == PipingCompoent.Enum.PipingCompoentType.ModeCvert2
                        || model.m_Type == PipingCompoent.Enum.PipingCompoentType.ModeCvert4
                        || model.m_Type == PipingCompoent.Enum.PipingCompoentType.ModeCvert8)
                    {
                        var winModeCvertEdit = new WinModeCvertEdit(model, currVmPiping);
                        winModeCvertEdit.WindowStartupLocation = WindowStartupLocation.Manual;
                        var pt = this.PointToScreen(e.GetPosition(this));
                        // The converter dialog is clamped so it never goes above or left of the
                        // screen origin. For example, a click at (100,150) with a 300×200 dialog
                        // gives Left max(-50,0)=0 and Top max(-70,0)=0.
                        winModeCvertEdit.Left = Math.Max(pt.X - winModeCvertEdit.Width / 2, 0);
                        winModeCvertEdit.Top = Math.Max(pt.Y - winModeCvertEdit.Height - 20, 0);
                        winModeCvertEdit.Owner = Window.GetWindow(this);
                        winModeCvertEdit.ShowDialog();

                        //无P20027提示时才进行管道计算
                        if (!currVmPiping.m_Tips.Any(item => item.m_LangKey == "P20027"))
                        {
                            this.currVmPiping.PipingCommHandler();
                        }
                    }
                }
                // These refresh calls run after every double-click, whichever branch matched,
                // including one on a source with no editor.
                this.currVmPiping.RefreshIDU();
                this.currVmPiping.Refresh();
            }
            else
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // A single press stores a canvas-relative anchor, the same coordinate space
                    // MouseMove uses for rubber-banding and for moving groups.
                    ptStart = e.GetPosition(PipingCanvas);
                    if (Keyboard.IsKeyDown(Key.LeftCtrl))
                    {
                        //CTRL+点击为扩选
                        if (e.Source is VP_BaseDevELe)
                        {
                            var VP_Ele = e.Source as VP_BaseDevELe;
                            var Group = this.currVmPiping.m_obInrPipingGroup.FirstOrDefault(item => item.m_grpID == VP_Ele.m_grpID);
                            if (Group != null)
                            {
                                Group.m_IsSelected = !Group.m_IsSelected;
                            }
                            // After toggling the group, a Y branch whose upstream device is the
                            // ODU has its own selection flag cleared, so that branch element never
                            // stays selected.
                            VP_BranchY VP_BranchY = null;
                            if (e.Source is VP_BranchY)
                            {
                                VP_BranchY = e.Source as VP_BranchY;

                                if (VP_BranchY != null && VP_BranchY.m_PipeBranchY.m_UpstreamDev != null &&
                                    VP_BranchY.m_PipeBranchY.m_UpstreamDev.m_DevType ==
                                    VRFProject.Piping.Enum.DevType.ODU)
                                {
                                    VP_BranchY.m_IsSelected = false;
                                }
                            }

                        }
                        else if (e.Source is VP_EleRegion)
                        {
                            var Region = e.Source as VP_EleRegion;
                            var Group = this.currVmPiping.m_obInrPipingGroup.FirstOrDefault(item => item.m_GroupRegion.m_grpID == Region.m_grpID);
                            if (Group != null)
                            {
                                Group.m_IsSelected = !Group.m_IsSelected;
                            }
                        }
                    }
                    else
                    {
                        if (e.Source is VP_BaseDevELe)
                        {
                            currVP_Ele = e.Source as VP_BaseDevELe;
                            // Without Ctrl, a click toggles only the clicked element's selection,
                            // not its group's.
                            currVP_Ele.m_IsSelected = !currVP_Ele.m_IsSelected;
                        }
                    }
                }
            }

            // Runs after every left press that gets past the early returns, including presses on
            // empty canvas.
            this.currVmPiping.RefreshIDU();

        }


        #endregion


        #region 键盘事件
        private void PipingCanvas_KeyDown(object sender, KeyEventArgs e)
        {
            //删除操作
            if (e.Key == Key.Delete)
            {
                if (currVmPiping == null)
                {
                    return;
                }

                // Selected elements are grouped by m_grpID. For example, two selected elements in
                // group A and one in group B give {A: [e1, e2], B: [e3]}. Only indoor groups are
                // scanned.
                Dictionary<Guid, List<VP_BaseDevELe>> ltDelDev = new Dictionary<Guid, List<VP_BaseDevELe>>();

                foreach (var group in currVmPiping.m_obInrPipingGroup)
                {
                    foreach (VP_BaseDevELe poEle in group.m_EleColl)
                    {
                        VP_BranchY VP_BranchY = null;
                        if (poEle is VP_BranchY)
                        {
                            VP_BranchY = poEle as VP_BranchY;
                            // Y branches fed directly by the ODU are forced unselected before the
                            // selection check, so Delete never removes them.
                            if (VP_BranchY != null && VP_BranchY.m_PipeBranchY.m_UpstreamDev != null &&
                                VP_BranchY.m_PipeBranchY.m_UpstreamDev.m_DevType ==
                                VRFProject.Piping.Enum.DevType.ODU)
                            {
                                VP_BranchY.m_IsSelected = false;
                            }

                        }
                        if (poEle.m_IsSelected)
                        {
                            if (ltDelDev.Keys.Contains(poEle.m_grpID))
                            {
                                List<VP_BaseDevELe> ltEle = ltDelDev[poEle.m_grpID];
                                ltEle.Add(poEle);
                                ltDelDev[poEle.m_grpID] = ltEle;
                            }
                            else
                            {
                                ltDelDev.Add(poEle.m_grpID, new List<VP_BaseDevELe>() { poEle });
                            }
                        }
                    }
                }

                // DelDev is called even when nothing is selected, in which case it receives an
                // empty dictionary.
                currVmPiping.DelDev(ltDelDev);
            }
            else if (e.Key == Key.LeftCtrl)
            {
                // Holding LeftCtrl sets the wheel-zoom flag and switches to pan mode with the Move
                // button highlighted. KeyUp undoes all three, so the page returns to select mode
                // when Ctrl is released.
                ctrlIsDown = true;
                //切换显示
                BtnMoveAndSelectBackgroudChange(true);
                //激活移动功能
                IsTranslationMode = true;
            }
            else
            {

            }
        }

        private void PipingCanvas_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl)
            {
                ctrlIsDown = false;
                //切换显示
                BtnMoveAndSelectBackgroudChange(false);
                //失去移动功能
                IsTranslationMode = false;
            }
        }
        #endregion

        #region 旋转

        //Ctrl键为按下状态
        private bool ctrlIsDown = false;

        #endregion

        private void PipingCanvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {

            //ctrl+滚轮事件
            if (e.Delta != 0)
            {
                // With Ctrl held, a positive delta zooms in and a negative one zooms out by one
                // ResizeZoom step. Without Ctrl, this handler does nothing.
                if (ctrlIsDown)
                {
                    //Ctrl键为按下状态
                    if (e.Delta > 0)
                    {
                        this.zoomBox.ResizeZoom(true);
                    }
                    else
                    {
                        this.zoomBox.ResizeZoom(false);
                    }
                }
                else
                {
                    //默认滚轮事件
                }
            }
        }



        #region 页面按钮事件

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化窗体中的语言
            if (currVmPiping != null)
            {
                LanguageHelper.GetElement(this);
                this.PipingTips.Refresh();
            }

            PageConst.CurrentFlowSetColor = "BtnPiping";

            // The remembered Index is clamped when the collection has shrunk. For example, Index 3
            // with two systems becomes 0. With an empty collection, Init isn't called.
            if (PagePiping.Index >= this.vmPagePiping.m_OutdoorPipingSystemCollection.Count)
            {
                PagePiping.Index = 0;
            }

            var ltOutdoorPipingSys = this.vmPagePiping.m_OutdoorPipingSystemCollection;
            if (ltOutdoorPipingSys.Count > 0)
            {
                //初始化页面数据
                this.Init(ltOutdoorPipingSys[PagePiping.Index]);
            }


            // Each load starts in select mode with Ctrl cleared, so a Ctrl press still pending
            // when the page was left doesn't leave pan mode active.
            BtnMoveAndSelectBackgroudChange(false);
            IsTranslationMode = false;
            ctrlIsDown = false;

            this.TvOutdoor.ItemsSource = vmPagePiping.m_OutdoorPipingSystemCollection;

            if (currVmPiping != null)
            {
                currVmPiping.Refresh();
            }

        }

        /// <summary>
        /// 页面全局禁用Back键（包含文本框中捕获按键事件）
        /// </summary>
        private void PagePiping_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
                e.Handled = true;
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            // The two buttons and LeftCtrl all drive the same IsTranslationMode flag. Releasing
            // Ctrl therefore switches back to select mode even after the Move button was clicked.
            BtnMoveAndSelectBackgroudChange(false);
            IsTranslationMode = false;
        }
        private void btnMove_Click(object sender, RoutedEventArgs e)
        {
            BtnMoveAndSelectBackgroudChange(true);
            IsTranslationMode = true;
        }




        /// <summary>
        /// The two brushes are swapped between the buttons by resource key. TryFindResource returns
        /// null for a missing key, which leaves that button without a background brush.
        /// </summary>
        private void BtnMoveAndSelectBackgroudChange(bool IsMoveClick)
        {
            if (IsMoveClick)
            {
                this.btnSelect.Background = (System.Windows.Media.SolidColorBrush)this.TryFindResource("BtnUnSelected");
                this.btnMove.Background = (System.Windows.Media.SolidColorBrush)this.TryFindResource("BtnSelected");
            }
            else
            {
                this.btnSelect.Background = (System.Windows.Media.SolidColorBrush)this.TryFindResource("BtnSelected");
                this.btnMove.Background = (System.Windows.Media.SolidColorBrush)this.TryFindResource("BtnUnSelected");
            }
        }


        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            if (this.currVmPiping == null)
            {
                return;
            }

            // Only an explicit true from the confirmation dialog proceeds. A null result, meaning
            // the dialog was closed, cancels just like false.
            var result = PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("M30010"));
            if (result == null || result == false)
            {
                return;
            }
            if (result == true)
            {
                currVmPiping.InitConnection();
            }

        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            if (this.currVmPiping == null)
            {
                return;
            }
            // Reset uses the same confirmation text and the same rule as the connect button: only
            // true proceeds.
            var result = PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("M30010"));
            if (result == null || result == false)
            {
                return;
            }
            if (result == true)
            {
                currVmPiping.Reset();
            }

        }

        /// <summary>
        /// 弹出说明框
        /// </summary>
        private void btnExplain_Click(object sender, RoutedEventArgs e)
        {

            if (this.currVmPiping == null)
            {
                return;
            }
            WinGraphic winGraphic = new WinGraphic();
            winGraphic.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winGraphic);
            e.Handled = true;
        }

        /// <summary>
        /// 弹出视图按钮
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            WinPreference winPreference = new WinPreference();
            // Opens the preferences window with the tab named "TcView" preselected.
            var tabItem = winPreference.TCSetting.FindName("TcView") as TabItem;
            winPreference.TCSetting.SelectedItem = tabItem;
            PageCommon.ShowDialog(winPreference);
        }

        private void btnTeach_Click(object sender, RoutedEventArgs e)
        {
            if (this.currVmPiping == null)
            {
                return;
            }
            var win = new VRFSelector.View.Dialog.WinPipeDirect();
            win.Owner = Window.GetWindow(this);

            PageCommon.ShowDialog(win);
            e.Handled = true;
        }

        /// <summary>
        /// R32规则核查
        /// </summary>
        private void btnR32Check_Click(object sender, RoutedEventArgs e)
        {
            if (this.currVmPiping == null)
            {
                return;
            }

            //更新提示
            currVmPiping.CheckSafetyOfRefrigerant();

            // The null-conditional chain yields null when no system is picked or its piping data
            // is missing. In that case no window appears at all, although the refrigerant check
            // above has already run.
            var releaseDevCount = this.currOdrSys?.m_ProjectSystem?.m_PipingSys?.m_ReleaseRefrigerantDeviceCount;
            if (releaseDevCount != null)
            {
                List<BindingError> errors = new List<BindingError>();
                List<SolutionOption> solutions = new List<SolutionOption>();

                //报错
                foreach (var item in currVmPiping.m_Tips)
                {
                    //过滤掉不是制冷剂提示的
                    if (item.m_LangKey == null || !item.m_LangKey.StartsWith("P4"))
                    {
                        // Only tips whose language key starts with "P4" are shown here. Tips with
                        // a null key are skipped as well.
                        continue;
                    }

                    // The key is replaced by its localized text when the dictionary has it,
                    // otherwise the raw key is shown. Parameters are filled in with string.Format,
                    // and a malformed format string keeps the unformatted text instead of failing.
                    string str = item.m_LangKey;
                    if (LanguageHelper.dicLanguage.ContainsKey(item.m_LangKey))
                    {
                        str = LanguageHelper.dicLanguage[item.m_LangKey];
                        if (item.m_Paramters != null && item.m_Paramters.Length > 0)
                        {
                            try
                            {
                                str = string.Format(str, item.m_Paramters);
                            }
                            catch
                            {
                            }
                        }
                    }

                    // MesType.Error maps to "Error"; every other message type is shown as
                    // "Warning".
                    string sverityLevel = item.m_MesType == VRFModel.Enum.MesType.Error ? "Error" : "Warning";

                    errors.Add(new BindingError(str, sverityLevel));
                }

                //若无不合格项目，给出提示
                if (errors.Count == 0)
                {
                    // With no failing items, a single P40000 message is shown and no solution
                    // buttons are offered.
                    errors.Add(new BindingError(LanguageHelper.GetControlLanguage("P40000"), "P40000"));
                }
                else
                {
                    //按钮
                    if (releaseDevCount.DeviceNotSetRoomInfo.Count > 0)
                    {
                        // Each non-empty device list adds one solution button, in this order:
                        // P40001S, P40003S, P40004S, P40005S, P40002S. The ids must match the
                        // cases in the SolutionClicked switch below.
                        solutions.Add(new SolutionOption(LanguageHelper.GetControlLanguage("P40001S"), "P40001S"));
                    }

                    if (releaseDevCount.DeviceNeedSSV.Count > 0)
                    {
                        solutions.Add(new SolutionOption(LanguageHelper.GetControlLanguage("P40003S"), "P40003S"));
                    }

                    if (releaseDevCount.DeviceNeedSA.Count > 0)
                    {
                        solutions.Add(new SolutionOption(LanguageHelper.GetControlLanguage("P40004S"), "P40004S"));
                    }

                    if (releaseDevCount.RoomNeedMV.Count > 0)
                    {
                        solutions.Add(new SolutionOption(LanguageHelper.GetControlLanguage("P40005S"), "P40005S"));
                    }

                    if (releaseDevCount.DeviceReleaseRefExceedLimit.Count > 0)
                    {
                        solutions.Add(new SolutionOption(LanguageHelper.GetControlLanguage("P40002S"), "P40002S"));
                    }
                }

                var win = new ErrorPromptWindow(errors, solutions);
                win.Owner = Window.GetWindow(this);

                // The handler is attached before ShowDialog, because solution clicks arrive while
                // the modal window is open. Ids with no matching case are ignored.
                win.SolutionClicked += (object s, SolutionOption sol) =>
                {
                    switch (sol.Id)
                    {
                        case "P40001S": OnSolutionAssignRoomToDevice(); break;//分配房间至设备
                        case "P40002S": OnSolutionRedesignRefrigerant(); break;//重新设计制冷剂管道
                        case "P40003S": OnSolutionAddShutoffValve(); break;//添加截止阀
                        case "P40004S": OnSolutionAddSoundAlarm(); break;//添加声光音响
                        case "P40005S": OnSolutionDesignMechanicalVentilation(); break;//设计机械通风
                        default: break;
                    }
                };
                win.ShowDialog();

                // Runs once the prompt closes, so any changes made by the chosen solutions feed
                // into the piping calculation.
                currVmPiping.PipingCommHandler();

                e.Handled = true;
            }
        }

        /// <summary>
        /// （解决方案）分配房间至设备
        /// </summary>
        private void OnSolutionAssignRoomToDevice()
        {
            // Navigates to the building page, where rooms are assigned to devices.
            PageCommon.ShowPage("BtnBuilding");
        }

        /// <summary>
        /// （解决方案）重新设计制冷剂管道
        /// </summary>
        private void OnSolutionRedesignRefrigerant()
        {
            // 制冷剂释放量超限：回到室外机页面重新设计系统
            PageCommon.ShowPage("BtnOutdoorUnits");
        }

        /// <summary>
        /// （解决方案）添加截至阀
        /// </summary>
        private void OnSolutionAddShutoffValve()
        {
            // A main pipe and a known ODU type are both required. Without either, or without a
            // matching valve record in the database, nothing changes.
            var pipingSys = this.currOdrSys?.m_ProjectSystem?.m_PipingSys;
            var mainPipe = pipingSys?.GetMainPipe();
            var odutype = this.currOdrSys?.m_ProjectSystem?.m_ODUInfo?.m_ODUType;
            if (mainPipe == null || !odutype.HasValue)
                return;

            var dbBlockValve = DBBlockValvePlanHelper.GetInstance();
            var blockValve = dbBlockValve.GetBlockValve(odutype.Value);//odutype还未指定的话将会返回null
            if (blockValve == null) return;//未找到截止阀信息不会添加

            // The new valve replaces any existing m_BlockValve1 on the main pipe. Because
            // m_IsUseSSV is also set, repeating this solution leaves a single valve.
            var newBlockValve = new BlockValve1(false);
            newBlockValve.m_BlockValve = blockValve;
            mainPipe.m_BlockValve1 = newBlockValve;
            mainPipe.m_IsUseSSV = true;

            // The main pipe is repositioned and the view model refreshed so the canvas shows the
            // added valve.
            this.currVmPiping.UpdateMainPipePosition();
            this.currVmPiping.Refresh();
        }

        /// <summary>
        /// （解决方案）添加声光音响
        /// </summary>
        private void OnSolutionAddSoundAlarm()
        {
            var releaseDevCount = this.currOdrSys?.m_ProjectSystem?.m_PipingSys?.m_ReleaseRefrigerantDeviceCount;
            if (releaseDevCount == null)
                return;

            // Only devices that are P_IDU get an alarm, chosen by their series type. An alarm is
            // added only if none with the same m_ID is already present, so clicking the solution
            // again adds no duplicates.
            DBSafetyAlarmsHelper dbAlarm = DBSafetyAlarmsHelper.GetInstance();
            foreach (var device in releaseDevCount.DeviceNeedSA)
            {
                var idu = device as P_IDU;
                if (idu != null)
                {
                    var type = idu.m_IDU.m_IDUInfo.m_IDUSeriesType;
                    var sa = dbAlarm.GetSafetyAlarms(type);
                    if (sa != null && !idu.m_IDU.m_obSafetyAlarms.Any(s => s.m_ID == sa.m_ID))
                    {
                        idu.m_IDU.m_obSafetyAlarms.Add(sa);
                    }
                }
            }
        }

        /// <summary>
        /// （解决方案）添加机械通风
        /// </summary>
        private void OnSolutionDesignMechanicalVentilation()
        {
            // 机械通风属于房间设计：回到建筑页面
            PageCommon.ShowPage("BtnBuilding");
        }

        #endregion

        private void btnConnect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Swaps the button icon using a siteoforigin pack URI, so the image is read from the
            // application's launch folder, not from embedded resources.
            this.ImgConnect.Source = new BitmapImage(new Uri("Pack://SiteofOrigin:,,,/Resourse/Image/ico/Connect_Click.png"));
        }

        private void listBoxConnComponent_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this.listBoxConnComponent);
        }

        private void BtnMove_RightDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            //清除操作
            Dictionary<Guid, List<VP_BaseDevELe>> ltDelDev = new Dictionary<Guid, List<VP_BaseDevELe>>();

            if (currVmPiping != null)
            {
                // For each indoor group, an IDU-rooted group contributes its first element. A
                // group rooted at a branch or mode converter contributes its last element, but
                // only when Isdelete finds no other device ahead of it.
                foreach (var group in currVmPiping.m_obInrPipingGroup)
                {
                    //多个室内机连接到同一个根节点
                    if (group.m_Root is VP_IDU)
                    {
                        ltDelDev.Add(group.m_EleColl[0].m_grpID, new List<VP_BaseDevELe>() { group.m_EleColl[0] });
                    }
                    if (group.m_Root is VP_BranchY || group.m_Root is VP_BranchT4
                        || group.m_Root is VP_BranchT8
                        || group.m_Root is VP_ModeCvert1
                        || group.m_Root is VP_ModeCvert2
                        || group.m_Root is VP_ModeCvert4
                         || group.m_Root is VP_ModeCvert8)
                    {

                        if (Isdelete(group))
                        {
                            ltDelDev.Add(group.m_EleColl[group.m_EleColl.Count - 1].m_grpID, new List<VP_BaseDevELe>() { group.m_EleColl[group.m_EleColl.Count - 1] });
                        }
                    }

                }
                // Clearing is done through a single DelDev call with the collected map, the same
                // path that Delete-key removal uses.
                currVmPiping.DelDev(ltDelDev);
            }
        }

        public bool Isdelete(PipingGroup grp)
        {
            // Every element except the last is checked, and the first branch, converter, IDU or
            // generator found returns false. For example, a group of [other, other, BranchY]
            // returns true. A one-element group runs no loop and also returns true.
            for (int i = 0; i < grp.m_EleColl.Count - 1; i++)
            {
                if (grp.m_EleColl[i] is VP_BranchY || grp.m_EleColl[i] is VP_BranchT4 ||
                    grp.m_EleColl[i] is VP_BranchT8 || grp.m_EleColl[i] is VP_ModeCvert1 ||
                    grp.m_EleColl[i] is VP_ModeCvert2 || grp.m_EleColl[i] is VP_ModeCvert4 ||
                    grp.m_EleColl[i] is VP_ModeCvert8 || grp.m_EleColl[i] is VP_IDU ||
                    grp.m_EleColl[i] is VP_HRGenerator)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 定位到画布中心
        /// </summary>
        public void SetCenterOFCanvas(Point px)
        {
            //当前缩放率
            DesignerScrollViewer.ScrollToHorizontalOffset(px.X * (zoomBox.GetValue() / 100) - (DesignerScrollViewer.ViewportWidth / 2));
            // The point is scaled by the zoom percentage and half the viewport is subtracted,
            // centring it on screen. For example, X = 1000 at zoom 200 with an 800-wide viewport
            // gives 2000 − 400 = 1600.
            DesignerScrollViewer.ScrollToVerticalOffset(px.Y * (zoomBox.GetValue() / 100) - (DesignerScrollViewer.ViewportHeight / 2));
        }

        /// <summary>
        /// 外部通知当前设置的数差进行更新计算
        /// </summary>
        public void RefreshPipingCommHandler()
        {
            // Does nothing when no system is selected, so callers don't need to check for one.
            if (this.currVmPiping != null)
            {
                currVmPiping.PipingCommHandler();
            }
        }

        public ObservableCollection<OutdoorPipingSys> SysFilter(ObservableCollection<OutdoorPipingSys> sysList)
        {
            var result = new ObservableCollection<OutdoorPipingSys>();
            // Returns a new collection that holds the same system objects in their original order,
            // minus those whose selector type is RoofTop. The input collection itself is left
            // unchanged.
            foreach (var item in sysList)
            {
                if (item.m_ProjectSystem.m_SelectorType != VRFCommon.SelectorType.RoofTop)
                {
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
