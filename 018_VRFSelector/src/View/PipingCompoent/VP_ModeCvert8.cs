/*
 * Draws an eight-branch mode-converter element on a piping canvas and keeps its copper pipe views,
 * collector fittings and name label in step with the ModeCvert8 model it wraps. The constructor
 * stores the model, subscribes to its PropertyChanged and calls Init. Init lays out one of two
 * shapes: a horizontal row of eight downward pipes (Parallel), or a vertical column of eight
 * rightward pipes plus an extension pipe (Series). It then positions the element, writes the label
 * and refreshes downstream AHU kits. Routed pipe shapes end at entrance points fetched from
 * PipingCompoentFactory.GetEleEntrancePoisition, so downstream elements must be resolvable there
 * when this element is built. Later moves go through SetActualPosition, Moving, MovingOffset and
 * Align, which reposition pipes, label and collectors and write the grid position back into the
 * model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// Serializable view element whose geometry is split between inherited state (m_Offset,
    /// m_ActualPosition, m_OffsetRootReferencePt, m_Type) and the pipe, collector and label
    /// properties below, all of which are filled while the constructor runs.
    /// </summary>
    [Serializable]
    public class VP_ModeCvert8 : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the thread that built the element, captured once in the constructor;
        /// InitBranchMark marshals label text onto it. Dispatcher.FromThread gives null for a
        /// thread that has no dispatcher, so the element has to be created on a UI thread.
        /// </summary>
        System.Windows.Threading.Dispatcher CurrDispatcher;
        /// <summary>
        /// Backing field for m_PipeModeCvert8.
        /// </summary>
        VRFProject.Piping.PipingComponent.ModeCvert8 _PipeModeCvert8;
        #region 构造函数
        /// <summary>
        /// Order matters here: the label must exist before Init, because Init ends with
        /// InitBranchMark, which writes its text, and SetActualPosition, which places it on the
        /// canvas.
        /// </summary>
        public VP_ModeCvert8(VRFProject.Piping.PipingComponent.ModeCvert8 ModeCvert8, Point OffsetRootPt)
            : base(ModeCvert8)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.ModeCvert8;
            m_PipeModeCvert8 = ModeCvert8;
            // Bindings on this element resolve against the model itself, not against this view
            // object.
            this.DataContext = m_PipeModeCvert8;

            // Position of the element in root-relative grid units; in this element only
            // GetEleRegion reads it, scaling it by 120 by 70.
            m_OffsetRootReferencePt = OffsetRootPt;
            // Canvas.SetLeft and SetTop, used on this label later, only take effect while the
            // label is a child of a Canvas.
            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 9;
            // TryFindResource walks the element's resource lookup and returns null when no
            // resource has that key; the label then keeps the default TextBlock style.
            object resource = this.TryFindResource("TextBlockAnimated");
            if (resource != null)
            {
                m_BranchNameAndModel.Style = (Style)resource;
            }

            // Subscribed before Init, so any later change to one of the label-related model
            // properties rebuilds the text through InitBranchMark.
            m_PipeModeCvert8.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_PipeModeCvert8_PropertyChanged);
            // Init relies on m_PipeModeCvert8 and the label set above; it builds the pipe views
            // first and only then positions them.
            Init();
        }

        #endregion

        #region 字段属性
        /// <summary>
        /// Model this view draws. The setter does not move the PropertyChanged subscription made in
        /// the constructor, which stays on the instance passed there.
        /// </summary>
        public VRFProject.Piping.PipingComponent.ModeCvert8 m_PipeModeCvert8
        {
            get { return _PipeModeCvert8; }
            protected set { _PipeModeCvert8 = value; }
        }


        #region 文本元素
        /// <summary>
        /// 户外机机支路名称和型号说明容器:参照当前元件的参考坐标
        /// </summary>
        public TextBlock m_BranchNameAndModel { get; set; }

        /// <summary>
        /// 户外机机支路名称和型号说明容器 横向、纵向偏移
        /// </summary>
        public Point m_BranchNameAndModelOffset { get; set; }
        #endregion

        #region 配管元素
        /// <summary>
        /// Views of the model's eight branch pipes, matched by index to m_PipeModeCvert8.m_Pipe1 to
        /// m_Pipe8. Both layout methods assign all eight, and SetActualPosition and Moving use them
        /// directly, so they must be built before any positioning call.
        /// </summary>
        public VP_CuPipe m_Pipe1 { get; set; }
        public VP_CuPipe m_Pipe2 { get; set; }
        public VP_CuPipe m_Pipe3 { get; set; }
        public VP_CuPipe m_Pipe4 { get; set; }
        public VP_CuPipe m_Pipe5 { get; set; }
        public VP_CuPipe m_Pipe6 { get; set; }
        public VP_CuPipe m_Pipe7 { get; set; }
        public VP_CuPipe m_Pipe8 { get; set; }
        /// <summary>
        /// Extension pipe toward the next element; only IntiPipe_SC builds it, so it stays null for
        /// Parallel layouts and every user checks it first.
        /// </summary>
        public VP_CuPipe m_Pipe_Next { get; set; }

        #endregion

        #region 集流管元素
        /// <summary>
        /// Collector views, one per pipe pair: C1 for pipes 1 and 2, C2 for 3 and 4, C3 for 5 and
        /// 6, C4 for 7 and 8. Each is created only when the odd pipe of its pair feeds a
        /// BranchCombined; null means that pair goes straight to its downstream elements.
        /// </summary>
        public VP_BranchCombined m_BranchC1 { get; set; }
        /// <summary>
        /// Offset given to the VP_BranchCombined constructor. Parallel uses (42, 0) for the first
        /// pair and (20, 0) for the rest; Series uses (65, 60), (65, 30), (65, 0) and (65, 40).
        /// </summary>
        public Point m_BranchCOffset1 { get; set; }

        public VP_BranchCombined m_BranchC2 { get; set; }
        public Point m_BranchCOffset2 { get; set; }

        public VP_BranchCombined m_BranchC3 { get; set; }
        public Point m_BranchCOffset3 { get; set; }

        public VP_BranchCombined m_BranchC4 { get; set; }
        public Point m_BranchCOffset4 { get; set; }
        #endregion

        #endregion

        #region Handle事件
        /// <summary>
        /// Only changes to m_ModeConverter, m_DevName or m_strModelCustomer rebuild the label;
        /// every other property name is ignored. The strings have to match the names the model
        /// raises exactly, or the label stops refreshing.
        /// </summary>
        private void m_PipeModeCvert8_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_ModeConverter":
                case "m_DevName":
                case "m_strModelCustomer":
                    {
                        InitBranchMark();
                    }
                    break;
            }
        }
        #endregion
        #region 设置分歧管，支路现有配管，包括，分歧管位置，分歧管管径，分歧管配管管径、配管长度、弯头 
        /// <summary>
        /// Both layout types use the same element offset (10, 15) from the grid root; only the pipe
        /// geometry differs. For any other m_ModeCvertType no pipe view is built and m_Offset keeps
        /// its previous value.
        /// </summary>
        void Init()
        {
            switch (m_PipeModeCvert8.m_ModeCvertType)
            {
                // Parallel: pipes fan out downward from a horizontal row.
                case ModeCvertType.Parallel:
                    m_Offset = new Point(10, 15);
                    IntiPipe();
                    break;
                // Series: pipes run right from a vertical column; this is the only path that
                // builds m_Pipe_Next.
                case ModeCvertType.Series:
                    m_Offset = new Point(10, 15);
                    IntiPipe_SC();
                    break;
            }

            // Pipe views must exist before InitPosition because SetActualPosition moves them, and
            // the collectors created during layout are aligned by the Align call inside
            // InitPosition.
            InitPosition();
            InitBranchMark();
            // Runs last, so the pipe views it reads already exist.
            InitDownstreamAHUKIT();
        }

        /// <summary>
        /// For every branch whose downstream device is a P_AHUKIT or BranchYCombinedKIT, asks the
        /// factory to refresh that device's gas pipe, passing the kit's guid and this element.
        /// Branches are tested independently, so several kits cause several refreshes; m_Pipe_Next
        /// is not tested.
        /// </summary>
        private void InitDownstreamAHUKIT()
        {
            if (m_Pipe1.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe1.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe1.m_Pipe.m_NextDev.m_GuidSelf, this);
            }

            if (m_Pipe2.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe2.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe2.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (m_Pipe3.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe3.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe3.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (m_Pipe4.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe4.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe4.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (m_Pipe5.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe5.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe5.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (m_Pipe6.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe6.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe6.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (m_Pipe7.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe7.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe7.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (m_Pipe8.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe8.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe8.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
        }
        /// <summary>
        /// Parallel layout. Branch pipes start in one row at Y 25 of the element, at X 42, 140 and
        /// then every 120 up to 860, and run downward. Each point list is relative to its own pipe
        /// start, so the absolute start (grid root + m_Offset + pipe offset) is subtracted from
        /// absolute targets before points are added.
        /// </summary>
        private void IntiPipe()
        {
            Point Pipe1PositionOfOffset = new Point(42, 25);
            Point Pipe2PositionOfOffset = new Point(140, 25);

            Point Pipe3PositionOfOffset = new Point(260, 25);
            Point Pipe4PositionOfOffset = new Point(380, 25);

            Point Pipe5PositionOfOffset = new Point(500, 25);
            Point Pipe6PositionOfOffset = new Point(620, 25);

            Point Pipe7PositionOfOffset = new Point(740, 25);
            Point Pipe8PositionOfOffset = new Point(860, 25);

            // Becomes true when any branch feeds a BranchY, P_HRGenerator or P_AHUKIT, or an odd
            // branch feeds a BranchCombined. The double negation reads as "not (no branch has any
            // of these)". One qualifying branch switches every pair to routed shapes, including
            // pairs whose own devices would not qualify; otherwise the fixed stub shapes are
            // drawn.
            bool IsHRCR_Scenario = false;
            if (!(!(m_PipeModeCvert8.m_Pipe1.m_NextDev is BranchY)
                    && !(m_PipeModeCvert8.m_Pipe2.m_NextDev is BranchY)
                    && !(m_PipeModeCvert8.m_Pipe3.m_NextDev is BranchY)
                    && !(m_PipeModeCvert8.m_Pipe4.m_NextDev is BranchY)
                    && !(m_PipeModeCvert8.m_Pipe5.m_NextDev is BranchY)
                    && !(m_PipeModeCvert8.m_Pipe6.m_NextDev is BranchY)
                    && !(m_PipeModeCvert8.m_Pipe7.m_NextDev is BranchY)
                    && !(m_PipeModeCvert8.m_Pipe8.m_NextDev is BranchY)

                    && !(m_PipeModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
                    && !(m_PipeModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
                    && !(m_PipeModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
                    && !(m_PipeModeCvert8.m_Pipe7.m_NextDev is BranchCombined)

                    && !(m_PipeModeCvert8.m_Pipe1.m_NextDev is P_HRGenerator)
                    && !(m_PipeModeCvert8.m_Pipe2.m_NextDev is P_HRGenerator)
                    && !(m_PipeModeCvert8.m_Pipe3.m_NextDev is P_HRGenerator)
                    && !(m_PipeModeCvert8.m_Pipe4.m_NextDev is P_HRGenerator)
                    && !(m_PipeModeCvert8.m_Pipe5.m_NextDev is P_HRGenerator)
                    && !(m_PipeModeCvert8.m_Pipe6.m_NextDev is P_HRGenerator)
                    && !(m_PipeModeCvert8.m_Pipe7.m_NextDev is P_HRGenerator)
                    && !(m_PipeModeCvert8.m_Pipe8.m_NextDev is P_HRGenerator)

                    && !(m_PipeModeCvert8.m_Pipe1.m_NextDev is P_AHUKIT)
                    && !(m_PipeModeCvert8.m_Pipe2.m_NextDev is P_AHUKIT)
                    && !(m_PipeModeCvert8.m_Pipe3.m_NextDev is P_AHUKIT)
                    && !(m_PipeModeCvert8.m_Pipe4.m_NextDev is P_AHUKIT)
                    && !(m_PipeModeCvert8.m_Pipe5.m_NextDev is P_AHUKIT)
                    && !(m_PipeModeCvert8.m_Pipe6.m_NextDev is P_AHUKIT)
                    && !(m_PipeModeCvert8.m_Pipe7.m_NextDev is P_AHUKIT)))
            {
                IsHRCR_Scenario = true;
            }
            else if (m_PipeModeCvert8.m_Pipe8.m_NextDev is P_AHUKIT)
            {
                // Pipe 8 feeding a P_AHUKIT is tested on its own here, with the same outcome as
                // the combined test above.
                IsHRCR_Scenario = true;
            }

            PointCollection pc1;
            PointCollection pc2;
            PointCollection pc3;
            PointCollection pc4;
            PointCollection pc5;
            PointCollection pc6;
            PointCollection pc7;
            PointCollection pc8;
            // Grid root in canvas coordinates; each absolute pipe start below is RootPosition +
            // m_Offset + that pipe's offset, so pipe 1 starts at root + (52, 40).
            Point RootPosition = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);
            pc1 = new PointCollection();
            pc2 = new PointCollection();
            // Pipe 1 feeds a collector: pipe 1 drops straight 30, and pipe 2 is bent to end 6
            // right of pipe 1's end. With the starts 98 apart on the same row, pipe 2's points are
            // (0,0), (0,20), (-92,20), (-92,30): down 20, left 92, then down the last 10 into the
            // collector.
            if (m_PipeModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe1.m_NextDev as BranchCombined;
                m_BranchCOffset1 = new Point(42, 0);
                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe1PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe1PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X, BranchStartPoisition0.Y + 30);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe2PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe2PositionOfOffset.Y);
                // Target sits 6 right of pipe 1's end at the same height, so pipe 2 finishes
                // beside pipe 1, not on top of it.
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X + 6, BranchEndPoisition0.Y);

                pc1 = new PointCollection();
                pc1.Add(new Point(0, 0));
                pc1.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc2 = new PointCollection();
                pc2.Add(new Point(0, 0));
                // The 10 held back here becomes the final vertical drop into the collector.
                pc2.Add(new Point(0, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc2.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc2.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));

                // Direction Down matches the downward pipes; the view is created with the offset
                // set above and placed later by Align.
                m_BranchC1 = new VP_BranchCombined(BC, BranchYDirection.Down, m_BranchCOffset1);
            }
            else
            {
                // No collector on this pair. When routed, each pipe goes straight down to the
                // downstream entrance's Y and then across to its X, an L shape.
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe1PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe1PositionOfOffset.Y);
                    // Entrance of the downstream element, looked up by guid through the factory;
                    // m_NextDev has to be set, since its m_GuidSelf is read.
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe1.m_NextDev.m_GuidSelf);

                    // Example: an entrance at start + (30, 120) gives (0,0), (0,120), (30,120).
                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(0, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc1.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    // Fixed stub for pipe 1 when no branch needs routing: down 75, then right 100.
                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(0, 75));
                    pc1.Add(new Point(100, 75));
                }


                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe2PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe2PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe2.m_NextDev.m_GuidSelf);

                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(0, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc2.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    // Fixed five-point stub shared by every even pipe and by odd pipes 3, 5 and 7:
                    // down 28, right 90, down to 75, then right to 120; only pipe 1 uses the
                    // shorter three-point shape.
                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(0, 28));
                    pc2.Add(new Point(90, 28));
                    pc2.Add(new Point(90, 75));
                    pc2.Add(new Point(120, 75));
                }
            }

            pc3 = new PointCollection();
            pc4 = new PointCollection();
            // Pair 3/4 repeats the pair 1/2 logic with collector C2 at offset (20, 0); pipe 4
            // starts 120 right of pipe 3, so its cross run is 266 - 380 = -114, giving (0,0),
            // (0,20), (-114,20), (-114,30).
            if (m_PipeModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe3.m_NextDev as BranchCombined;
                m_BranchCOffset2 = new Point(20, 0);

                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe3PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe3PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X, BranchStartPoisition0.Y + 30);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe4PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe4PositionOfOffset.Y);
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X + 6, BranchEndPoisition0.Y);

                pc3 = new PointCollection();
                pc3.Add(new Point(0, 0));
                pc3.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc4 = new PointCollection();
                pc4.Add(new Point(0, 0));
                pc4.Add(new Point(0, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc4.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc4.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));

                // Created only in the collector branch, so m_BranchC2 stays null when pipe 3 feeds
                // anything else.
                m_BranchC2 = new VP_BranchCombined(BC, BranchYDirection.Down, m_BranchCOffset2);
            }
            else
            {
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe3PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe3PositionOfOffset.Y);
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe3.m_NextDev.m_GuidSelf);

                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(0, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc3.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(0, 28));
                    pc3.Add(new Point(90, 28));
                    pc3.Add(new Point(90, 75));
                    pc3.Add(new Point(120, 75));
                }

                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe4PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe4PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe4.m_NextDev.m_GuidSelf);

                    pc4.Add(new Point(0, 0));
                    pc4.Add(new Point(0, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc4.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    pc4.Add(new Point(0, 0));
                    pc4.Add(new Point(0, 28));
                    pc4.Add(new Point(90, 28));
                    pc4.Add(new Point(90, 75));
                    pc4.Add(new Point(120, 75));
                }
            }

            pc5 = new PointCollection();
            pc6 = new PointCollection();
            // Pair 5/6 with collector C3, same shapes; the cross run is 506 - 620 = -114 as for
            // pair 3/4.
            if (m_PipeModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe5.m_NextDev as BranchCombined;
                m_BranchCOffset3 = new Point(20, 0);

                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe5PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe5PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X, BranchStartPoisition0.Y + 30);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe6PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe6PositionOfOffset.Y);
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X + 6, BranchEndPoisition0.Y);

                pc5 = new PointCollection();
                pc5.Add(new Point(0, 0));
                pc5.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc6 = new PointCollection();
                pc6.Add(new Point(0, 0));
                pc6.Add(new Point(0, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc6.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc6.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));

                m_BranchC3 = new VP_BranchCombined(BC, BranchYDirection.Down, m_BranchCOffset3);
            }
            else
            {
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe5PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe5PositionOfOffset.Y);
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe5.m_NextDev.m_GuidSelf);

                    pc5.Add(new Point(0, 0));
                    pc5.Add(new Point(0, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc5.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    pc5.Add(new Point(0, 0));
                    pc5.Add(new Point(0, 28));
                    pc5.Add(new Point(90, 28));
                    pc5.Add(new Point(90, 75));
                    pc5.Add(new Point(120, 75));
                }

                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe6PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe6PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe6.m_NextDev.m_GuidSelf);

                    pc6.Add(new Point(0, 0));
                    pc6.Add(new Point(0, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc6.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    pc6.Add(new Point(0, 0));
                    pc6.Add(new Point(0, 28));
                    pc6.Add(new Point(90, 28));
                    pc6.Add(new Point(90, 75));
                    pc6.Add(new Point(120, 75));
                }
            }

            pc7 = new PointCollection();
            pc8 = new PointCollection();
            // Pair 7/8 with collector C4, same shapes; pipe 8's cross run is 746 - 860 = -114.
            if (m_PipeModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe7.m_NextDev as BranchCombined;
                m_BranchCOffset4 = new Point(20, 0);

                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe7PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe7PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X, BranchStartPoisition0.Y + 30);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe8PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe8PositionOfOffset.Y);
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X + 6, BranchEndPoisition0.Y);

                pc7 = new PointCollection();
                pc7.Add(new Point(0, 0));
                pc7.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc8 = new PointCollection();
                pc8.Add(new Point(0, 0));
                pc8.Add(new Point(0, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc8.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y - 10));
                pc8.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));

                m_BranchC4 = new VP_BranchCombined(BC, BranchYDirection.Down, m_BranchCOffset4);
            }
            else
            {
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe7PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe7PositionOfOffset.Y);
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe7.m_NextDev.m_GuidSelf);

                    pc7.Add(new Point(0, 0));
                    pc7.Add(new Point(0, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc7.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    pc7.Add(new Point(0, 0));
                    pc7.Add(new Point(0, 28));
                    pc7.Add(new Point(90, 28));
                    pc7.Add(new Point(90, 75));
                    pc7.Add(new Point(120, 75));
                }

                pc8 = new PointCollection();
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe8PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe8PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe8.m_NextDev.m_GuidSelf);

                    pc8.Add(new Point(0, 0));
                    pc8.Add(new Point(0, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc8.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    pc8.Add(new Point(0, 0));
                    pc8.Add(new Point(0, 28));
                    pc8.Add(new Point(90, 28));
                    pc8.Add(new Point(90, 75));
                    pc8.Add(new Point(120, 75));
                }
            }

            // Pipe views are built only after every point list is finished; they pair with model
            // pipes by index, so pc1 goes with m_Pipe1 and the offset Pipe1PositionOfOffset, and
            // so on.
            m_Pipe1 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe1, pc1, Pipe1PositionOfOffset);
            m_Pipe2 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe2, pc2, Pipe2PositionOfOffset);

            m_Pipe3 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe3, pc3, Pipe3PositionOfOffset);
            m_Pipe4 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe4, pc4, Pipe4PositionOfOffset);

            m_Pipe5 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe5, pc5, Pipe5PositionOfOffset);
            m_Pipe6 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe6, pc6, Pipe6PositionOfOffset);

            m_Pipe7 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe7, pc7, Pipe7PositionOfOffset);
            m_Pipe8 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe8, pc8, Pipe8PositionOfOffset);

            // Label sits 10 left of and 17 above the element's actual position; SetActualPosition
            // and Moving apply this offset.
            m_BranchNameAndModelOffset = new Point(-10, -17);

            // Diameter text goes 5 right of each pipe start, and length-and-elbow text 10 below
            // that; for pipe 1 that is (47, 25) and (47, 35) relative to the element.
            m_Pipe1.m_PipingDiameterOffset = new Point(Pipe1PositionOfOffset.X + 5, Pipe1PositionOfOffset.Y);
            m_Pipe1.m_PipingLengthAndElbowOffset = new Point(Pipe1PositionOfOffset.X + 5, Pipe1PositionOfOffset.Y + 10);

            m_Pipe2.m_PipingDiameterOffset = new Point(Pipe2PositionOfOffset.X + 5, Pipe2PositionOfOffset.Y);
            m_Pipe2.m_PipingLengthAndElbowOffset = new Point(Pipe2PositionOfOffset.X + 5, Pipe2PositionOfOffset.Y + 10);

            m_Pipe3.m_PipingDiameterOffset = new Point(Pipe3PositionOfOffset.X + 5, Pipe3PositionOfOffset.Y);
            m_Pipe3.m_PipingLengthAndElbowOffset = new Point(Pipe3PositionOfOffset.X + 5, Pipe3PositionOfOffset.Y + 10);

            m_Pipe4.m_PipingDiameterOffset = new Point(Pipe4PositionOfOffset.X + 5, Pipe4PositionOfOffset.Y);
            m_Pipe4.m_PipingLengthAndElbowOffset = new Point(Pipe4PositionOfOffset.X + 5, Pipe4PositionOfOffset.Y + 10);

            m_Pipe5.m_PipingDiameterOffset = new Point(Pipe5PositionOfOffset.X + 5, Pipe5PositionOfOffset.Y);
            m_Pipe5.m_PipingLengthAndElbowOffset = new Point(Pipe5PositionOfOffset.X + 5, Pipe5PositionOfOffset.Y + 10);

            m_Pipe6.m_PipingDiameterOffset = new Point(Pipe6PositionOfOffset.X + 5, Pipe6PositionOfOffset.Y);
            m_Pipe6.m_PipingLengthAndElbowOffset = new Point(Pipe6PositionOfOffset.X + 5, Pipe6PositionOfOffset.Y + 10);

            m_Pipe7.m_PipingDiameterOffset = new Point(Pipe7PositionOfOffset.X + 5, Pipe7PositionOfOffset.Y);
            m_Pipe7.m_PipingLengthAndElbowOffset = new Point(Pipe7PositionOfOffset.X + 5, Pipe7PositionOfOffset.Y + 10);

            m_Pipe8.m_PipingDiameterOffset = new Point(Pipe8PositionOfOffset.X + 5, Pipe8PositionOfOffset.Y);
            m_Pipe8.m_PipingLengthAndElbowOffset = new Point(Pipe8PositionOfOffset.X + 5, Pipe8PositionOfOffset.Y + 10);
        }

        /// <summary>
        /// Series layout. Branch pipes start in one column at X 25, Y 55 to 195 in steps of 20, and
        /// run right. The pair-and-collector scheme is that of IntiPipe turned sideways, followed
        /// by the extension pipe m_Pipe_Next to the next element.
        /// </summary>
        private void IntiPipe_SC()
        {
            Point Pipe1PositionOfOffset = new Point(25, 55);
            Point Pipe2PositionOfOffset = new Point(25, 75);

            Point Pipe3PositionOfOffset = new Point(25, 95);
            Point Pipe4PositionOfOffset = new Point(25, 115);

            Point Pipe5PositionOfOffset = new Point(25, 135);
            Point Pipe6PositionOfOffset = new Point(25, 155);

            Point Pipe7PositionOfOffset = new Point(25, 175);
            Point Pipe8PositionOfOffset = new Point(25, 195);

            // Fixed to true, so every branch without a collector is shaped from its downstream
            // entrance.
            bool IsHRCR_Scenario = true;


            PointCollection pc1;
            PointCollection pc2;
            PointCollection pc3;
            PointCollection pc4;
            PointCollection pc5;
            PointCollection pc6;
            PointCollection pc7;
            PointCollection pc8;
            Point RootPosition = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);
            pc1 = new PointCollection();
            pc2 = new PointCollection();
            // Collector on pair 1/2: pipe 1 runs 30 right. Pipe 2 starts 20 lower and runs right
            // 20, up 14, then right 10, ending 6 below pipe 1's end: (0,0), (20,0), (20,-14),
            // (30,-14). C1 is created before these points, which does not affect them since they
            // come only from local positions.
            if (m_PipeModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe1.m_NextDev as BranchCombined;
                // Collector offsets put the collectors right of the column, and direction Right
                // matches the rightward pipes.
                m_BranchCOffset1 = new Point(65, 60);
                m_BranchC1 = new VP_BranchCombined(BC, BranchYDirection.Right, m_BranchCOffset1);

                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe1PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe1PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X + 30, BranchStartPoisition0.Y);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe2PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe2PositionOfOffset.Y);
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X, BranchEndPoisition0.Y + 6);

                pc1 = new PointCollection();
                pc1.Add(new Point(0, 0));
                pc1.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc2 = new PointCollection();
                pc2.Add(new Point(0, 0));
                // The 10 held back here becomes the final horizontal run into the collector.
                pc2.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, 0));
                pc2.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, BranchMidPoisition1.Y - BranchStartPoisition1.Y));
                pc2.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));


            }
            else
            {
                // Routed branch: right to 30 short of the entrance X, vertically to its Y, then
                // the last 30 into it. Example: an entrance at start + (200, -40) gives (0,0),
                // (170,0), (170,-40), (200,-40).
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe1PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe1PositionOfOffset.Y);
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe1.m_NextDev.m_GuidSelf);

                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, 0));
                    pc1.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc1.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(90, 0));
                    pc1.Add(new Point(90, -35));
                    pc1.Add(new Point(90 + 15, -35));
                }

                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe2PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe2PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe2.m_NextDev.m_GuidSelf);

                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, 0));
                    pc2.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc2.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(330, 0));
                    pc2.Add(new Point(330, -55));
                    pc2.Add(new Point(330 + 15, -55));
                }
            }

            pc3 = new PointCollection();
            pc4 = new PointCollection();
            // Pair 3/4 with C2 at (65, 30); its points match pair 1/2 because the column spacing
            // is the same 20.
            if (m_PipeModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe3.m_NextDev as BranchCombined;
                m_BranchCOffset2 = new Point(65, 30);

                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe3PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe3PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X + 30, BranchStartPoisition0.Y);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe4PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe4PositionOfOffset.Y);
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X, BranchEndPoisition0.Y + 6);

                pc3 = new PointCollection();
                pc3.Add(new Point(0, 0));
                pc3.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc4 = new PointCollection();
                pc4.Add(new Point(0, 0));
                pc4.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, 0));
                pc4.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, BranchMidPoisition1.Y - BranchStartPoisition1.Y));
                pc4.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));

                m_BranchC2 = new VP_BranchCombined(BC, BranchYDirection.Right, m_BranchCOffset2);
            }
            else
            {
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe3PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe3PositionOfOffset.Y);
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe3.m_NextDev.m_GuidSelf);

                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, 0));
                    pc3.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc3.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(570, 0));
                    pc3.Add(new Point(570, -75));
                    pc3.Add(new Point(570 + 15, -75));
                }

                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe4PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe4PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe4.m_NextDev.m_GuidSelf);

                    pc4.Add(new Point(0, 0));
                    pc4.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, 0));
                    pc4.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc4.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    pc4.Add(new Point(0, 0));
                    pc4.Add(new Point(810, 0));
                    pc4.Add(new Point(810, -95));
                    pc4.Add(new Point(810 + 15, -95));
                }
            }

            pc5 = new PointCollection();
            pc6 = new PointCollection();
            // Pair 5/6 with C3 at (65, 0), same shapes as the pairs above.
            if (m_PipeModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe5.m_NextDev as BranchCombined;
                m_BranchCOffset3 = new Point(65, 0);

                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe5PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe5PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X + 30, BranchStartPoisition0.Y);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe6PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe6PositionOfOffset.Y);
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X, BranchEndPoisition0.Y + 6);

                pc5 = new PointCollection();
                pc5.Add(new Point(0, 0));
                pc5.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc6 = new PointCollection();
                pc6.Add(new Point(0, 0));
                pc6.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, 0));
                pc6.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, BranchMidPoisition1.Y - BranchStartPoisition1.Y));
                pc6.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));

                m_BranchC3 = new VP_BranchCombined(BC, BranchYDirection.Right, m_BranchCOffset3);
            }
            else
            {
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe5PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe5PositionOfOffset.Y);
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe5.m_NextDev.m_GuidSelf);

                    pc5.Add(new Point(0, 0));
                    pc5.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, 0));
                    pc5.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc5.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    pc5.Add(new Point(0, 0));
                    pc5.Add(new Point(810, 0));
                    pc5.Add(new Point(810, 95));
                    pc5.Add(new Point(810 + 15, 95));
                }

                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe6PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe6PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe6.m_NextDev.m_GuidSelf);

                    pc6.Add(new Point(0, 0));
                    pc6.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, 0));
                    pc6.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc6.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    pc6.Add(new Point(0, 0));
                    pc6.Add(new Point(570, 0));
                    pc6.Add(new Point(570, 75));
                    pc6.Add(new Point(570 + 15, 75));
                }
            }

            pc7 = new PointCollection();
            pc8 = new PointCollection();
            // Pair 7/8 with C4 at (65, 40), same shapes again.
            if (m_PipeModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
            {
                BranchCombined BC = m_PipeModeCvert8.m_Pipe7.m_NextDev as BranchCombined;
                m_BranchCOffset4 = new Point(65, 40);

                Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe7PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe7PositionOfOffset.Y);
                Point BranchEndPoisition0 = new Point(BranchStartPoisition0.X + 30, BranchStartPoisition0.Y);

                Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe8PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe8PositionOfOffset.Y);
                Point BranchMidPoisition1 = new Point(BranchEndPoisition0.X, BranchEndPoisition0.Y + 6);

                pc7 = new PointCollection();
                pc7.Add(new Point(0, 0));
                pc7.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));

                pc8 = new PointCollection();
                pc8.Add(new Point(0, 0));
                pc8.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, 0));
                pc8.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X - 10, BranchMidPoisition1.Y - BranchStartPoisition1.Y));
                pc8.Add(new Point(BranchMidPoisition1.X - BranchStartPoisition1.X, BranchMidPoisition1.Y - BranchStartPoisition1.Y));

                m_BranchC4 = new VP_BranchCombined(BC, BranchYDirection.Right, m_BranchCOffset4);
            }
            else
            {
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition0 = new Point(RootPosition.X + m_Offset.X + Pipe7PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe7PositionOfOffset.Y);
                    Point BranchEndPoisition0 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe7.m_NextDev.m_GuidSelf);

                    pc7.Add(new Point(0, 0));
                    pc7.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, 0));
                    pc7.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X - 30, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                    pc7.Add(new Point(BranchEndPoisition0.X - BranchStartPoisition0.X, BranchEndPoisition0.Y - BranchStartPoisition0.Y));
                }
                else
                {
                    pc7.Add(new Point(0, 0));
                    pc7.Add(new Point(330, 0));
                    pc7.Add(new Point(330, 55));
                    pc7.Add(new Point(330 + 15, 55));
                }


                pc8 = new PointCollection();
                if (IsHRCR_Scenario)
                {
                    Point BranchStartPoisition1 = new Point(RootPosition.X + m_Offset.X + Pipe8PositionOfOffset.X, RootPosition.Y + m_Offset.Y + Pipe8PositionOfOffset.Y);
                    Point BranchEndPoisition1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe8.m_NextDev.m_GuidSelf);

                    pc8.Add(new Point(0, 0));
                    pc8.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, 0));
                    pc8.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X - 30, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                    pc8.Add(new Point(BranchEndPoisition1.X - BranchStartPoisition1.X, BranchEndPoisition1.Y - BranchStartPoisition1.Y));
                }
                else
                {
                    pc8.Add(new Point(0, 0));
                    pc8.Add(new Point(90, 0));
                    pc8.Add(new Point(90, 35));
                    pc8.Add(new Point(90 + 15, 35));
                }
            }

            // Same index pairing of model pipe, point list and start offset as in the Parallel
            // layout.
            m_Pipe1 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe1, pc1, Pipe1PositionOfOffset);
            m_Pipe2 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe2, pc2, Pipe2PositionOfOffset);

            m_Pipe3 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe3, pc3, Pipe3PositionOfOffset);
            m_Pipe4 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe4, pc4, Pipe4PositionOfOffset);

            m_Pipe5 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe5, pc5, Pipe5PositionOfOffset);
            m_Pipe6 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe6, pc6, Pipe6PositionOfOffset);

            m_Pipe7 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe7, pc7, Pipe7PositionOfOffset);
            m_Pipe8 = new VP_CuPipe(m_PipeModeCvert8.m_Pipe8, pc8, Pipe8PositionOfOffset);

            // Same label offset (-10, -17) as the Parallel layout.
            m_BranchNameAndModelOffset = new Point(-10, -17);

            // Labels sit above each horizontal pipe: diameter 15 right and 14 up, length-and-elbow
            // 5 right and 10 up; for pipe 1 that is (40, 41) and (30, 45).
            m_Pipe1.m_PipingDiameterOffset = new Point(Pipe1PositionOfOffset.X + 15, Pipe1PositionOfOffset.Y - 14);
            m_Pipe1.m_PipingLengthAndElbowOffset = new Point(Pipe1PositionOfOffset.X + 5, Pipe1PositionOfOffset.Y - 10);

            m_Pipe2.m_PipingDiameterOffset = new Point(Pipe2PositionOfOffset.X + 15, Pipe2PositionOfOffset.Y - 14);
            m_Pipe2.m_PipingLengthAndElbowOffset = new Point(Pipe2PositionOfOffset.X + 5, Pipe2PositionOfOffset.Y - 10);

            m_Pipe3.m_PipingDiameterOffset = new Point(Pipe3PositionOfOffset.X + 15, Pipe3PositionOfOffset.Y - 14);
            m_Pipe3.m_PipingLengthAndElbowOffset = new Point(Pipe3PositionOfOffset.X + 5, Pipe3PositionOfOffset.Y - 10);

            m_Pipe4.m_PipingDiameterOffset = new Point(Pipe4PositionOfOffset.X + 15, Pipe4PositionOfOffset.Y - 14);
            m_Pipe4.m_PipingLengthAndElbowOffset = new Point(Pipe4PositionOfOffset.X + 5, Pipe4PositionOfOffset.Y - 10);

            m_Pipe5.m_PipingDiameterOffset = new Point(Pipe5PositionOfOffset.X + 15, Pipe5PositionOfOffset.Y - 14);
            m_Pipe5.m_PipingLengthAndElbowOffset = new Point(Pipe5PositionOfOffset.X + 5, Pipe5PositionOfOffset.Y - 10);

            m_Pipe6.m_PipingDiameterOffset = new Point(Pipe6PositionOfOffset.X + 15, Pipe6PositionOfOffset.Y - 14);
            m_Pipe6.m_PipingLengthAndElbowOffset = new Point(Pipe6PositionOfOffset.X + 5, Pipe6PositionOfOffset.Y - 10);

            m_Pipe7.m_PipingDiameterOffset = new Point(Pipe7PositionOfOffset.X + 15, Pipe7PositionOfOffset.Y - 14);
            m_Pipe7.m_PipingLengthAndElbowOffset = new Point(Pipe7PositionOfOffset.X + 5, Pipe7PositionOfOffset.Y - 10);

            m_Pipe8.m_PipingDiameterOffset = new Point(Pipe8PositionOfOffset.X + 15, Pipe8PositionOfOffset.Y - 14);
            m_Pipe8.m_PipingLengthAndElbowOffset = new Point(Pipe8PositionOfOffset.X + 5, Pipe8PositionOfOffset.Y - 10);


            //扩展配管
            Point PpeNextPoisitionOfOffset = new Point(40, 40);
            // Vertical shift for the extension pipe's labels; it is set only for downstream types
            // whose route ends on a raised horizontal run, and stays 0 otherwise.
            double DiplayOffsetY = 0;
            // Recomputed from the model's grid position, the same source used at the top of the
            // method.
            RootPosition = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);
            // The extension pipe's start offset is (40, 40), so its absolute start is root + (50,
            // 55).
            Point BranchStartPoisition = new Point(RootPosition.X + m_Offset.X + PpeNextPoisitionOfOffset.X, RootPosition.Y + m_Offset.Y + PpeNextPoisitionOfOffset.Y);
            // m_Pipe_Next.m_NextDev is read without a check, so a Series converter needs a
            // downstream element on its extension pipe.
            Point BranchEndPoisition = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe_Next.m_NextDev.m_GuidSelf);
            PointCollection pc_next = new PointCollection();
            // The route begins at (-20, 180), not at (0,0), so the drawn extension starts 20 left
            // of and 180 below its start offset.
            pc_next.Add(new Point(-20, 180));
            // The as cast gives null for any device that is not a BaseModeCvert; such devices take
            // the first switch, together with Parallel converters.
            var m_pipeModel = m_PipeModeCvert8.m_Pipe_Next.m_NextDev as BaseModeCvert;
            // Example for this branch: with the entrance at start + (300, 500) and a ModeCvert4,
            // the points are (-20,180), (-20,428), (-20,500), (300,500).
            if (m_pipeModel == null || m_pipeModel.m_ModeCvertType == ModeCvertType.Parallel)
                switch (m_PipeModeCvert8.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    // Each device type gets its own drop before the final vertical leg: 115 for a
                    // ModeCvert2, 72 for a ModeCvert4 or ModeCvert8, and 80 for anything else. The route then
                    // ends straight at the entrance.
                    case DevType.ModeCvert2:
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 115));
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        break;
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 72));
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        break;
                    default:
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 80));
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        break;
                }
            else if (m_pipeModel.m_ModeCvertType == ModeCvertType.Series)
                switch (m_PipeModeCvert8.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    // Series converter downstream: the route ends 20 right of the entrance X and
                    // comes in from above. For a ModeCvert2 the horizontal run lies at dy - 55 and
                    // drops 5 at the end, so DiplayOffsetY -55 lifts the labels to that run.
                    case DevType.ModeCvert2:
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 80));
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 55));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X + 20, BranchEndPoisition.Y - BranchStartPoisition.Y - 55));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X + 20, BranchEndPoisition.Y - BranchStartPoisition.Y - 50));

                        DiplayOffsetY = -55;
                        break;
                    // ModeCvert4 or ModeCvert8: the horizontal run is at the entrance Y and drops
                    // 15 further, and the labels keep DiplayOffsetY 0.
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 45));
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X + 20, BranchEndPoisition.Y - BranchStartPoisition.Y));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X + 20, BranchEndPoisition.Y - BranchStartPoisition.Y + 15));
                        break;
                    // Other series devices: run at dy - 20 with a final 5 drop, labels shifted by
                    // -20 to follow it.
                    default:
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 45));
                        pc_next.Add(new Point(-20, BranchEndPoisition.Y - BranchStartPoisition.Y - 20));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X + 20, BranchEndPoisition.Y - BranchStartPoisition.Y - 20));
                        pc_next.Add(new Point(BranchEndPoisition.X - BranchStartPoisition.X + 20, BranchEndPoisition.Y - BranchStartPoisition.Y - 15));

                        DiplayOffsetY = -20;
                        break;
                }
            // Built only once the route and DiplayOffsetY are settled, because the label offsets
            // below use both.
            m_Pipe_Next = new VP_CuPipe(m_PipeModeCvert8.m_Pipe_Next, pc_next, PpeNextPoisitionOfOffset);
            // Diameter label at X 25 and length label at X 30, both following the horizontal run:
            // Y is 45 or 36 plus dy plus DiplayOffsetY. Example: dy 500 with a series ModeCvert2
            // puts the diameter label at (25, 490).
            m_Pipe_Next.m_PipingDiameterOffset = new Point(PpeNextPoisitionOfOffset.X - 15, PpeNextPoisitionOfOffset.Y + 5 + BranchEndPoisition.Y - BranchStartPoisition.Y + DiplayOffsetY);
            m_Pipe_Next.m_PipingLengthAndElbowOffset = new Point(PpeNextPoisitionOfOffset.X - 10, PpeNextPoisitionOfOffset.Y - 4 + BranchEndPoisition.Y - BranchStartPoisition.Y + DiplayOffsetY);
        }
        #endregion

        #region 公共方法／实现

        /// <summary>
        /// Places the element at the canvas point of its grid position, then Align re-places it
        /// with m_Offset applied and aligns the collectors.
        /// </summary>
        void InitPosition()
        {
            Point ActualPt = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);
            SetActualPosition(ActualPt);

            Align();
        }
        /// <summary>
        ///  使元件对齐网格
        /// </summary>
        public override void Align()
        {
            // Snaps the element to root + m_Offset, where root comes from the model's grid
            // position. SetActualPosition writes the grid position back into the model, so the
            // collector alignment below reads the refreshed value.
            Point RootPosition = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);
            Point ActualPt = new Point(RootPosition.X + m_Offset.X, RootPosition.Y + m_Offset.Y);
            SetActualPosition(ActualPt);

            #region 集流管对齐
            // Collectors are aligned in grid cells, not pixels: in Series they sit in column X at
            // rows Y, Y+1, Y+2 and Y+2; in Parallel they share row Y+1 at columns X, X+2, X+4 and
            // X+6. Null collectors are skipped.
            if (m_PipeModeCvert8.m_ModeCvertType == ModeCvertType.Series)
            {
                if (m_BranchC1 != null)
                {
                    m_BranchC1.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X, m_PipeModeCvert8.m_ReferPoisiton.Y);
                }
                if (m_BranchC2 != null)
                {
                    m_BranchC2.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X, m_PipeModeCvert8.m_ReferPoisiton.Y + 1);
                }

                if (m_BranchC3 != null)
                {
                    m_BranchC3.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X, m_PipeModeCvert8.m_ReferPoisiton.Y + 2);
                }
                if (m_BranchC4 != null)
                {
                    m_BranchC4.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X, m_PipeModeCvert8.m_ReferPoisiton.Y + 2);
                }
            }
            else
            {
                if (m_BranchC1 != null)
                {
                    m_BranchC1.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X, m_PipeModeCvert8.m_ReferPoisiton.Y + 1);
                }
                if (m_BranchC2 != null)
                {
                    m_BranchC2.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X+2, m_PipeModeCvert8.m_ReferPoisiton.Y + 1);
                }
                if (m_BranchC3 != null)
                {
                    m_BranchC3.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X+4, m_PipeModeCvert8.m_ReferPoisiton.Y + 1);
                }
                if (m_BranchC4 != null)
                {
                    m_BranchC4.MovingReferPoisitonAlign(m_PipeModeCvert8.m_ReferPoisiton.X+6, m_PipeModeCvert8.m_ReferPoisiton.Y + 1);
                }
            }
            #endregion 
        }

        /// <summary>
        /// Places the element, moves every pipe view and the label to match, then stores the grid
        /// cell of the new position in the model. Collector views are not moved here; Align and
        /// MovingOffset handle them.
        /// </summary>
        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);

            // All pipe views get the same position; they differ only by the start offsets and
            // point lists they were built with.
            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);
            m_Pipe3.SetPosition(m_ActualPosition);
            m_Pipe4.SetPosition(m_ActualPosition);
            m_Pipe5.SetPosition(m_ActualPosition);
            m_Pipe6.SetPosition(m_ActualPosition);
            m_Pipe7.SetPosition(m_ActualPosition);
            m_Pipe8.SetPosition(m_ActualPosition);
            // m_Pipe_Next exists only for Series layouts, hence the check.
            if (m_Pipe_Next != null)
            {
                m_Pipe_Next.SetPosition(m_ActualPosition);
            }

            // Label follows the element at the fixed m_BranchNameAndModelOffset set during layout.
            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            // Converts back from canvas to grid units. Apart from SetReferencePosition, this is
            // the only place in the element that updates the model's grid position after a move.
            m_PipeModeCvert8.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }
        public override Point GetEntrancePosition()
        {
            // The entrance point is the same for both layout types; with m_Offset (10, 15) it
            // lands at root + (10, 26).
            Point RootPosition = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);

            Point EntrancePoint = new Point(RootPosition.X + m_Offset.X, RootPosition.Y + m_Offset.Y + 11); //m_Offset.Y为15 11为支路分支点的Y坐标

            return EntrancePoint;
        }

        /// <summary>
        /// Builds the pipe route from this element to DownstreamDev, expressed from the downstream
        /// end back. It resets m_Offset to (10, 15) and recomputes each branch start from the
        /// layout offsets. It either hands the call to a collector view, when the device sits on
        /// that collector's m_ToIDU pipe, or records the route of the branch whose m_NextDev is the
        /// device.
        /// </summary>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            ExportPosition retPt = new ExportPosition();
            // Collects the route in branch-relative coordinates, with (0,0) at the branch start.
            PointCollection AllBroDependPathsPoint = new PointCollection();


            //自身位置偏移(坐标系：相对于室内机)
            m_Offset = new Point(10, 15);


            switch (m_PipeModeCvert8.m_ModeCvertType)
            {
                #region Cuplug
                case ModeCvertType.Parallel:
                    {

                    //自身每一支路的各个配管相对于自身位置的偏移

                    Point Pipe1PositionOfOffset = new Point(42, 25);
                    Point Pipe2PositionOfOffset = new Point(140, 25);

                    Point Pipe3PositionOfOffset = new Point(260, 25);
                    Point Pipe4PositionOfOffset = new Point(380, 25);

                    Point Pipe5PositionOfOffset = new Point(500, 25);
                    Point Pipe6PositionOfOffset = new Point(620, 25);

                    Point Pipe7PositionOfOffset = new Point(740, 25);
                    Point Pipe8PositionOfOffset = new Point(860, 25);

                    // A is the grid root in canvas coordinates; below, p1 is a branch's absolute
                    // start and p2 the downstream entrance.
                    Point A = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);
                    // When this pair has a collector, only a device on the collector's m_ToIDU
                    // pipe is resolved, by delegating to that collector view; otherwise both pipes
                    // of the pair are compared with DownstreamDev by reference.
                    if (m_BranchC1 != null && m_PipeModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B1 = m_PipeModeCvert8.m_Pipe1.m_NextDev as BranchCombined;
                        if (m_B1.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            // Returns at once with the collector's result, so later pairs are not
                            // examined.
                            return m_BranchC1.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe1.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe1PositionOfOffset.X, A.Y + m_Offset.Y + Pipe1PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe1.m_NextDev.m_GuidSelf);
                            // Same L route as the layout, but the horizontal leg stops 16 short of
                            // the entrance X. Example: p2 - p1 = (100, 60) gives (0,0), (0,60),
                            // (84,60).
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }

                        if (m_PipeModeCvert8.m_Pipe2.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe2PositionOfOffset.X, A.Y + m_Offset.Y + Pipe2PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe2.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));

                        }
                        #endregion
                    }

                    // Pairs 3/4, 5/6 and 7/8 follow the same pattern with C2, C3 and C4.
                    if (m_BranchC2 != null && m_PipeModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B2 = m_PipeModeCvert8.m_Pipe3.m_NextDev as BranchCombined;
                        if (m_B2.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            return m_BranchC2.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe3.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe3PositionOfOffset.X, A.Y + m_Offset.Y + Pipe3PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe3.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));

                        }
                        if (m_PipeModeCvert8.m_Pipe4.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe4PositionOfOffset.X, A.Y + m_Offset.Y + Pipe4PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe4.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }
                        #endregion
                    }

                    if (m_BranchC3 != null && m_PipeModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B3 = m_PipeModeCvert8.m_Pipe5.m_NextDev as BranchCombined;
                        if (m_B3.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            return m_BranchC3.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe5.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe5PositionOfOffset.X, A.Y + m_Offset.Y + Pipe5PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe5.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }

                        if (m_PipeModeCvert8.m_Pipe6.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe6PositionOfOffset.X, A.Y + m_Offset.Y + Pipe6PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe6.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }
                        #endregion
                    }

                    if (m_BranchC4 != null && m_PipeModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B4 = m_PipeModeCvert8.m_Pipe7.m_NextDev as BranchCombined;
                        if (m_B4.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            return m_BranchC4.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe7.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe7PositionOfOffset.X, A.Y + m_Offset.Y + Pipe7PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe7.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }

                        if (m_PipeModeCvert8.m_Pipe8.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(A.X + m_Offset.X + Pipe8PositionOfOffset.X, A.Y + m_Offset.Y + Pipe8PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe8.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(0, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }
                        #endregion
                    }

                    break;
                    }
                #endregion
                #region 十字型
                case ModeCvertType.Series:
                    {
                    //自身每一支路的各个配管相对于自身位置的偏移

                    Point Pipe1PositionOfOffset = new Point(35, 55);
                    Point Pipe2PositionOfOffset = new Point(35, 75);

                    Point Pipe3PositionOfOffset = new Point(35, 95);
                    Point Pipe4PositionOfOffset = new Point(35, 115);

                    Point Pipe5PositionOfOffset = new Point(35, 135);
                    Point Pipe6PositionOfOffset = new Point(35, 155);

                    Point Pipe7PositionOfOffset = new Point(35, 175);
                    Point Pipe8PositionOfOffset = new Point(35, 195);



                    // B is the grid root in canvas coordinates for the Series case.
                    Point B = GridHelper.GetActualPosition(m_PipeModeCvert8.m_ReferPoisiton);
                    if (m_BranchC1 != null && m_PipeModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B1 = m_PipeModeCvert8.m_Pipe1.m_NextDev as BranchCombined;
                        if (m_B1.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            return m_BranchC1.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe1.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe1PositionOfOffset.X, B.Y + m_Offset.Y + Pipe1PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe1.m_NextDev.m_GuidSelf);
                            // Series route: right to 30 short of the entrance X, vertically to its
                            // Y, then on to 16 short of it. Example: p2 - p1 = (200, -40) gives
                            // (0,0), (170,0), (170,-40), (184,-40).
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }

                        if (m_PipeModeCvert8.m_Pipe2.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe2PositionOfOffset.X, B.Y + m_Offset.Y + Pipe2PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe2.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));

                        }
                        #endregion
                    }

                    if (m_BranchC2 != null && m_PipeModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B2 = m_PipeModeCvert8.m_Pipe3.m_NextDev as BranchCombined;
                        if (m_B2.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            return m_BranchC2.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe3.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe3PositionOfOffset.X, B.Y + m_Offset.Y + Pipe3PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe3.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));

                        }
                        if (m_PipeModeCvert8.m_Pipe4.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe4PositionOfOffset.X, B.Y + m_Offset.Y + Pipe4PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe4.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }
                        #endregion
                    }

                    if (m_BranchC3 != null && m_PipeModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B3 = m_PipeModeCvert8.m_Pipe5.m_NextDev as BranchCombined;
                        if (m_B3.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            return m_BranchC3.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe5.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe5PositionOfOffset.X, B.Y + m_Offset.Y + Pipe5PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe5.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }

                        if (m_PipeModeCvert8.m_Pipe6.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe6PositionOfOffset.X, B.Y + m_Offset.Y + Pipe6PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe6.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }
                        #endregion
                    }

                    if (m_BranchC4 != null && m_PipeModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
                    {

                        BranchCombined m_B4 = m_PipeModeCvert8.m_Pipe7.m_NextDev as BranchCombined;
                        if (m_B4.m_ToIDU.m_NextDev == DownstreamDev) //管件出口后边接了集流管，所有集流管管件出口后边的设备
                        {
                            return m_BranchC4.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }

                    }
                    else
                    {
                        #region
                        if (m_PipeModeCvert8.m_Pipe7.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe7PositionOfOffset.X, B.Y + m_Offset.Y + Pipe7PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe7.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }

                        if (m_PipeModeCvert8.m_Pipe8.m_NextDev == DownstreamDev)
                        {
                            Point p1 = new Point(B.X + m_Offset.X + Pipe8PositionOfOffset.X, B.Y + m_Offset.Y + Pipe8PositionOfOffset.Y);
                            Point p2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert8.m_Pipe8.m_NextDev.m_GuidSelf);
                            AllBroDependPathsPoint.Add(new Point(0, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, 0));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 30, p2.Y - p1.Y));
                            AllBroDependPathsPoint.Add(new Point(p2.X - p1.X - 16, p2.Y - p1.Y));
                        }
                        #endregion
                    }
                    break;
                    }
                    #endregion
            }


            // Reverses the route and makes it relative to its last point, so export points start
            // at (0,0) at the downstream end and lead back to this element; (0,0), (0,60), (84,60)
            // becomes (0,0), (-84,0), (-84,-60). If no branch matched, nothing is added. If
            // several matched, their points are joined and all taken relative to the final one.
            foreach (Point item in AllBroDependPathsPoint.Reverse())
            {
                Point tmp = new Point(item.X - AllBroDependPathsPoint.Last().X, item.Y - AllBroDependPathsPoint.Last().Y);
                retPt.ExportPoints.Add(tmp); //将X,Y坐标反一下，就是管路的另一头往过走了
            }
            return retPt;
        }

        /// <summary>
        /// Drag-time move: repositions pipes and label like SetActualPosition, but leaves the
        /// model's grid position unchanged until a later SetActualPosition or SetReferencePosition.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);

            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);
            m_Pipe3.SetPosition(m_ActualPosition);
            m_Pipe4.SetPosition(m_ActualPosition);
            m_Pipe5.SetPosition(m_ActualPosition);
            m_Pipe6.SetPosition(m_ActualPosition);
            m_Pipe7.SetPosition(m_ActualPosition);
            m_Pipe8.SetPosition(m_ActualPosition);
            if (m_Pipe_Next != null)
            {
                m_Pipe_Next.SetPosition(m_ActualPosition);
            }

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);
        }

        /// <summary>
        /// Shifts the element through the base and applies the same delta to each existing
        /// collector view, since SetActualPosition and Moving do not move collectors.
        /// </summary>
        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);

            if (m_BranchC1 != null)
            {
                m_BranchC1.MovingOffset(offsetX, offsetY);
            }
            if (m_BranchC2 != null)
            {
                m_BranchC2.MovingOffset(offsetX, offsetY);
            }
            if (m_BranchC3 != null)
            {
                m_BranchC3.MovingOffset(offsetX, offsetY);
            }
            if (m_BranchC4 != null)
            {
                m_BranchC4.MovingOffset(offsetX, offsetY);
            }
        }
        /// <summary>
        /// Writes the grid position straight to the model without moving anything on the canvas;
        /// GetReferencePosition reads the same value back.
        /// </summary>
        public override void SetReferencePosition(Point ReferPt)
        {
            m_PipeModeCvert8.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return m_PipeModeCvert8.m_ReferPoisiton;
        }
        /// <summary>
        /// Occupied area as two 70-high bands: 960 wide at the root grid point scaled by 120 by 70,
        /// and 1080 wide directly below it. Example: m_OffsetRootReferencePt (2, 1) gives
        /// rectangles (240, 70, 960, 70) and (240, 140, 1080, 70). A CombinedGeometry left at its
        /// default mode unites the two.
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry retCG = new CombinedGeometry();
            #region 2块区域
            Point p1 = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);

            RectangleGeometry rg1 = new RectangleGeometry(new Rect(p1, new Size(960, 70)));
            RectangleGeometry rg2 = new RectangleGeometry(new Rect(new Point(p1.X, p1.Y + 70), new Size(1080, 70)));

            retCG.Geometry1 = rg1;
            retCG.Geometry2 = rg2;
            #endregion

            return retCG;
        }

        #endregion

        #region 通用方法

        /// <summary>
        /// Builds "name : model" from m_DevName and m_ModeConverter.m_ModeCvertModelCustomer, so
        /// m_ModeConverter must be set. Invoke then runs synchronously on CurrDispatcher's thread,
        /// so the TextBlock is written on the thread that owns it even when the model raises
        /// PropertyChanged from another thread.
        /// </summary>
        public void InitBranchMark()
        {
            string strBranchNameAndModel = string.Format("{0} : {1}", m_PipeModeCvert8.m_DevName, m_PipeModeCvert8.m_ModeConverter.m_ModeCvertModelCustomer);

            CurrDispatcher.Invoke(new Action(() =>
            {
                m_BranchNameAndModel.Text = strBranchNameAndModel;
            }));
        }
        #endregion
    }
}
