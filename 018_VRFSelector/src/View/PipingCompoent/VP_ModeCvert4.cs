/*
 * Draws a four-outlet mode converter on a WPF canvas and keeps its outlet pipes, combined-branch
 * children and name label in step with the ModeCvert4 model it wraps. The constructor binds to the
 * model, subscribes to its property changes and calls Init. Init picks the parallel or series
 * layout to build the four outlet polylines, and in series also the outgoing pipe to the next
 * device. It then positions the element, fills the label and refreshes downstream AHU kit gas
 * pipes. The positioning overrides move every child pipe with the element and write the grid
 * reference position back to the model. GetEleBranchExportPositionOfDownStream recomputes one
 * outlet route for a given downstream device, handing off to a combined-branch child when that
 * device hangs off it.
 */
using System.Linq;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// Visual element for a four-outlet converter; all route geometry is worked out in pixels from
    /// the model's grid reference position plus m_Offset.
    /// </summary>
    [Serializable]
    public class VP_ModeCvert4 : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the thread that built the element, captured so InitBranchMark can set the
        /// label text on that thread even when the model raises PropertyChanged from elsewhere;
        /// Dispatcher.FromThread returns null for a thread without a dispatcher, so construction
        /// must happen on a UI thread.
        /// </summary>
        System.Windows.Threading.Dispatcher CurrDispatcher;
        /// <summary>
        /// OffsetRootPt is kept in grid cells and used only by GetEleRegion, which scales it by 120
        /// x 70 pixels per cell.
        /// </summary>
        public VP_ModeCvert4(ModeCvert4 ModeCvert4, Point OffsetRootPt)
            : base(ModeCvert4)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.ModeCvert4;
            m_PipeModeCvert4 = ModeCvert4;
            // The model becomes the DataContext, so bindings in the base template read its
            // properties directly.
            this.DataContext = m_PipeModeCvert4;
            m_OffsetRootReferencePt = OffsetRootPt;

            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 9;
            // TryFindResource returns null when no style of that key is in scope; the label then
            // keeps default styling with font size 9.
            object obj = this.TryFindResource("TextBlockAnimated");
            if (null != obj)
            {
                m_BranchNameAndModel.Style = obj as Style;
            }

            // The handler is attached before Init, but Init also calls InitBranchMark itself, so
            // the label is filled even if no property ever changes.
            m_PipeModeCvert4.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_PipeModeCvert4_PropertyChanged);
            // Init must run after m_PipeModeCvert4 is set, because every layout step reads the
            // model's outlets and reference position.
            Init();
        }

        ModeCvert4 _PipeModeCvert4;
        /// <summary>
        /// Model behind this view; the setter is protected so only this class or subclasses can
        /// swap the wrapped converter.
        /// </summary>
        public ModeCvert4 m_PipeModeCvert4
        {
            get
            {
                return _PipeModeCvert4;
            }
            protected set
            {
                _PipeModeCvert4 = value;
            }
        }

        /// <summary>
        /// Label showing "device name : customer model", placed at m_ActualPosition plus
        /// m_BranchNameAndModelOffset whenever the element moves.
        /// </summary>
        public TextBlock m_BranchNameAndModel { get; set; }
        /// <summary>
        /// Offset of the label from the element's actual position; both layouts set it to (-10,
        /// -17), i.e. just above and left of the body.
        /// </summary>
        public Point m_BranchNameAndModelOffset { get; set; }
        #region Pipe
        /// <summary>
        /// Outlet pipe views 1 to 4 are created by IntiPipe or IntiPipe_SC, and every positioning
        /// method dereferences them, so they must exist before any move.
        /// </summary>
        public VP_CuPipe m_Pipe1 { get; set; }
        public VP_CuPipe m_Pipe2 { get; set; }
        public VP_CuPipe m_Pipe3 { get; set; }
        public VP_CuPipe m_Pipe4 { get; set; }
        /// <summary>
        /// Outgoing pipe to the next device; only the series layout creates it, so it stays null
        /// for parallel converters and callers null-check it.
        /// </summary>
        public VP_CuPipe m_Pipe_Next { get; set; }
        #endregion

        #region BranchCombined
        /// <summary>
        /// Combined-branch view fed by outlets 1 and 2; created only when outlet 1's next device is
        /// a BranchCombined, otherwise null.
        /// </summary>
        public VP_BranchCombined m_BranchC1 { get; set; }
        public Point m_BranchCOffset1 { get; set; }
        /// <summary>
        /// Combined-branch view fed by outlets 3 and 4; created only when outlet 3's next device is
        /// a BranchCombined, otherwise null.
        /// </summary>
        public VP_BranchCombined m_BranchC2 { get; set; }
        public Point m_BranchCOffset2 { get; set; }
        #endregion

        /// <summary>
        /// Rebuilds the label when the device name, converter or customer model changes; any other
        /// property name is ignored, so route geometry is not redrawn here.
        /// </summary>
        void m_PipeModeCvert4_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_ModeConverter":
                case "m_DevName":
                case "m_strModelCustomer":
                    InitBranchMark();
                    break;
            }
        }

        /// <summary>
        /// Both layouts share the (10, 15) offset between the snapped grid position and the drawn
        /// body; a ModeCvertType other than Parallel or Series builds no pipes, and the later steps
        /// then find null pipe views.
        /// </summary>
        private void Init()
        {
            switch (m_PipeModeCvert4.m_ModeCvertType)
            {
                case ModeCvertType.Parallel:                             
                    m_Offset = new Point(10, 15);
                    IntiPipe();
                    break;
                case ModeCvertType.Series:
                    m_Offset = new Point(10, 15);
                    IntiPipe_SC();
                    break;
            }
            // Order matters: InitPosition calls SetActualPosition, which moves the four pipe
            // views, so they must already exist, and InitDownstreamAHUKIT reads them too.
            InitPosition();
            InitBranchMark();
            InitDownstreamAHUKIT();
        }

        /// <summary>
        /// For each outlet whose next device is an AHU kit or a combined Y kit, asks the factory to
        /// redraw that device's gas pipe relative to this converter, so kit pipes follow this
        /// element's new geometry.
        /// </summary>
        private void InitDownstreamAHUKIT()
        {
            if (m_Pipe1.m_Pipe.m_NextDev is P_AHUKIT
                                 || m_Pipe1.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe1.m_Pipe.m_NextDev.m_GuidSelf, this);
            }

            if (m_Pipe2.m_Pipe.m_NextDev is P_AHUKIT
                                   || m_Pipe2.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe2.m_Pipe.m_NextDev.m_GuidSelf, this);
            }

            if (m_Pipe3.m_Pipe.m_NextDev is P_AHUKIT
                                   || m_Pipe3.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe3.m_Pipe.m_NextDev.m_GuidSelf, this);
            }

            if (m_Pipe4.m_Pipe.m_NextDev is P_AHUKIT
                                   || m_Pipe4.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe4.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
        }

        /// <summary>
        /// Parallel layout: the four outlets sit side by side along y = 25 (x = 42, 140, 260, 380
        /// relative to the body), and each polyline is expressed relative to its own outlet start
        /// point.
        /// </summary>
        private void IntiPipe()
        {

            Point posLength1 = new Point(42, 25);
            Point posLength2 = new Point(140, 25);
            Point posLength3 = new Point(260, 25);
            Point posLength4 = new Point(380, 25);

            // Converts the model's grid reference position to canvas pixels; outlet start points
            // are this plus m_Offset plus the outlet's posLength.
            Point ReferPositionPx = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);

            PointCollection pc1;
            PointCollection pc2;
            PointCollection pc3;
            PointCollection pc4;


            // A single matching outlet switches all four routes from the fixed fallback shapes to
            // routes that end at the real entrance of each next device, so every outlet then needs
            // a non-null m_NextDev.
            bool IsHaveKIT = false;
            if (m_PipeModeCvert4.m_Pipe1.m_NextDev is BranchY
                                    || m_PipeModeCvert4.m_Pipe2.m_NextDev is BranchY
                                    || m_PipeModeCvert4.m_Pipe3.m_NextDev is BranchY
                                    || m_PipeModeCvert4.m_Pipe4.m_NextDev is BranchY

                                    || m_PipeModeCvert4.m_Pipe1.m_NextDev is BranchCombined
                                    || m_PipeModeCvert4.m_Pipe3.m_NextDev is BranchCombined

                                    || m_PipeModeCvert4.m_Pipe1.m_NextDev is P_HRGenerator
                                    || m_PipeModeCvert4.m_Pipe2.m_NextDev is P_HRGenerator
                                    || m_PipeModeCvert4.m_Pipe3.m_NextDev is P_HRGenerator
                                    || m_PipeModeCvert4.m_Pipe4.m_NextDev is P_HRGenerator

                                    || m_PipeModeCvert4.m_Pipe1.m_NextDev is P_AHUKIT
                                    || m_PipeModeCvert4.m_Pipe2.m_NextDev is P_AHUKIT
                                    || m_PipeModeCvert4.m_Pipe3.m_NextDev is P_AHUKIT
                                    || m_PipeModeCvert4.m_Pipe4.m_NextDev is P_AHUKIT)
            {
                IsHaveKIT = true;
            }

            // Outlets 1 and 2 both run into one combined branch. With R as ReferPositionPx, outlet
            // 1 starts at R+(52,40) and drops 30 to R+(52,70). Outlet 2 starts at R+(150,40) with
            // end R+(58,70). That gives pc2 = (0,0),(0,20),(-92,20),(-92,30): down to 10 px above
            // the join, across, then down the last 10.
            if (m_PipeModeCvert4.m_Pipe1.m_NextDev is BranchCombined)
            {
                BranchCombined bc = m_PipeModeCvert4.m_Pipe1.m_NextDev as BranchCombined;
                // The combined branch is placed 42 px right of the body and drawn pointing down,
                // matching the downward outlet routes.
                m_BranchCOffset1 = new Point(42, 0);
                Point posBstart1 = new Point(ReferPositionPx.X + m_Offset.X + posLength1.X, ReferPositionPx.Y + m_Offset.Y + posLength1.Y);
                Point posBend1 = new Point(posBstart1.X, posBstart1.Y + 30);

                Point posBstart2 = new Point(ReferPositionPx.X + m_Offset.X + posLength2.X, ReferPositionPx.Y + m_Offset.Y + posLength2.Y);
                Point posEnd = new Point(posBend1.X + 6, posBend1.Y);
                pc1 = new PointCollection();
                pc1.Add(new Point(0, 0));
                pc1.Add(new Point(posBend1.X - posBstart1.X, posBend1.Y - posBstart1.Y));
                pc2 = new PointCollection();
                pc2.Add(new Point(0, 0));
                pc2.Add(new Point(0, posEnd.Y - posBstart2.Y - 10));
                pc2.Add(new Point(posEnd.X - posBstart2.X, posEnd.Y - posBstart2.Y - 10));
                pc2.Add(new Point(posEnd.X - posBstart2.X, posEnd.Y - posBstart2.Y));

                m_BranchC1 = new VP_BranchCombined(bc, BranchYDirection.Down, m_BranchCOffset1);
            }
            else
            {
                // No combined branch on outlets 1/2: each outlet goes straight down to its next
                // device's entrance height, then across to its entrance X.
                pc1 = new PointCollection();
                if (IsHaveKIT)
                {
                    Point posBstart1 = new Point(ReferPositionPx.X + m_Offset.X + posLength1.X, ReferPositionPx.Y + m_Offset.Y + posLength1.Y);
                    // The factory looks the downstream element up by its GUID and returns its
                    // entrance point in canvas pixels, the same space as posBstart1.
                    Point posEnd1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe1.m_NextDev.m_GuidSelf);
                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(0, posEnd1.Y - posBstart1.Y));
                    pc1.Add(new Point(posEnd1.X - posBstart1.X, posEnd1.Y - posBstart1.Y));
                }
                else
                {
                    // Fixed L-shaped fallback: 75 px down, then 100 px right.
                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(0, 75));
                    pc1.Add(new Point(100, 75));
                }

                pc2 = new PointCollection();
                if (IsHaveKIT)
                {
                    Point posBstart2 = new Point(ReferPositionPx.X + m_Offset.X + posLength2.X, ReferPositionPx.Y + m_Offset.Y + posLength2.Y);
                    Point posEnd2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe2.m_NextDev.m_GuidSelf);

                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(0, posEnd2.Y - posBstart2.Y));
                    pc2.Add(new Point(posEnd2.X - posBstart2.X, posEnd2.Y - posBstart2.Y));
                }
                else
                {
                    // Fixed fallback for outlet 2: down 28, right 90, down to 75, then right to
                    // 120, so it clears outlet 1's route.
                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(0, 28));
                    pc2.Add(new Point(90, 28));
                    pc2.Add(new Point(90, 75));
                    pc2.Add(new Point(120, 75));
                }
            }

            // Same pairing for outlets 3 and 4. Outlet 3 starts at R+(270,40) and drops 30. Outlet
            // 4 starts at R+(390,40) with end R+(276,70), so pc4 =
            // (0,0),(0,20),(-114,20),(-114,30).
            if (m_PipeModeCvert4.m_Pipe3.m_NextDev is BranchCombined)
            {
                BranchCombined bc = m_PipeModeCvert4.m_Pipe3.m_NextDev as BranchCombined;
                // This combined branch sits 20 px right of its anchor; Align later puts it two
                // grid columns right of the first one.
                m_BranchCOffset2 = new Point(20, 0);
                Point posBstart3 = new Point(ReferPositionPx.X + m_Offset.X + posLength3.X, ReferPositionPx.Y + m_Offset.Y + posLength3.Y);
                Point posBend1 = new Point(posBstart3.X, posBstart3.Y + 30);

                Point posBstart4 = new Point(ReferPositionPx.X + m_Offset.X + posLength4.X, ReferPositionPx.Y + m_Offset.Y + posLength4.Y);
                Point posEnd = new Point(posBend1.X + 6, posBend1.Y);
                pc3 = new PointCollection();
                pc3.Add(new Point(0, 0));
                pc3.Add(new Point(posBend1.X - posBstart3.X, posBend1.Y - posBstart3.Y));
                pc4 = new PointCollection();
                pc4.Add(new Point(0, 0));
                pc4.Add(new Point(0, posEnd.Y - posBstart4.Y - 10));
                pc4.Add(new Point(posEnd.X - posBstart4.X, posEnd.Y - posBstart4.Y - 10));
                pc4.Add(new Point(posEnd.X - posBstart4.X, posEnd.Y - posBstart4.Y));

                m_BranchC2 = new VP_BranchCombined(bc, BranchYDirection.Down, m_BranchCOffset2);
            }
            else
            {
                // No combined branch on outlets 3/4: same vertical-then-horizontal routing as
                // outlets 1/2, or the fixed fallback shape when no kit-type device is present.
                pc3 = new PointCollection();
                if (IsHaveKIT)
                {
                    Point posBstart3 = new Point(ReferPositionPx.X + m_Offset.X + posLength3.X, ReferPositionPx.Y + m_Offset.Y + posLength3.Y);
                    Point posEnd3 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe3.m_NextDev.m_GuidSelf);
                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(0, posEnd3.Y - posBstart3.Y));
                    pc3.Add(new Point(posEnd3.X - posBstart3.X, posEnd3.Y - posBstart3.Y));
                }
                else
                {
                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(0, 28));
                    pc3.Add(new Point(90, 28));
                    pc3.Add(new Point(90, 75));
                    pc3.Add(new Point(120, 75));
                }


                pc4 = new PointCollection();
                if (IsHaveKIT)
                {
                    Point posBstart4 = new Point(ReferPositionPx.X + m_Offset.X + posLength4.X, ReferPositionPx.Y + m_Offset.Y + posLength4.Y);
                    Point posEnd4 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe4.m_NextDev.m_GuidSelf);

                    pc4.Add(new Point(0, 0));
                    pc4.Add(new Point(0, posEnd4.Y - posBstart4.Y));
                    pc4.Add(new Point(posEnd4.X - posBstart4.X, posEnd4.Y - posBstart4.Y));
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


            // Each pipe view gets its model pipe, its relative polyline and its start offset from
            // the body; SetActualPosition later adds the element's actual position.
            m_Pipe1 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe1, pc1, posLength1);
            m_Pipe2 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe2, pc2, posLength2);
            m_Pipe3 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe3, pc3, posLength3);
            m_Pipe4 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe4, pc4, posLength4);

            m_BranchNameAndModelOffset = new Point(-10, -17);
            
            // Diameter text sits 5 px right of each outlet start; length/elbow text sits 10 px
            // below it.
            m_Pipe1.m_PipingDiameterOffset = new Point(posLength1.X + 5, posLength1.Y);
            m_Pipe1.m_PipingLengthAndElbowOffset = new Point(posLength1.X + 5, posLength1.Y + 10);
            m_Pipe2.m_PipingDiameterOffset = new Point(posLength2.X + 5, posLength2.Y);
            m_Pipe2.m_PipingLengthAndElbowOffset = new Point(posLength2.X + 5, posLength2.Y + 10);
            m_Pipe3.m_PipingDiameterOffset = new Point(posLength3.X + 5, posLength3.Y);
            m_Pipe3.m_PipingLengthAndElbowOffset = new Point(posLength3.X + 5, posLength3.Y + 10);
            m_Pipe4.m_PipingDiameterOffset = new Point(posLength4.X + 5, posLength4.Y);
            m_Pipe4.m_PipingLengthAndElbowOffset = new Point(posLength4.X + 5, posLength4.Y + 10);
        }
        /// <summary>
        /// Series layout: the outlets are stacked at x = 25 (y = 55, 95, 155, 195), routes leave
        /// horizontally to the right, and an extra outgoing pipe to the next device is built at the
        /// end.
        /// </summary>
        private void IntiPipe_SC()
        {
            Point posLength1 = new Point(25, 55);
            Point posLength2 = new Point(25, 95);
            Point posLength3 = new Point(25, 155);
            Point posLength4 = new Point(25, 195);

            Point ReferPositionPx = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);

            PointCollection pc1;
            PointCollection pc2;
            PointCollection pc3;
            PointCollection pc4;

           

            // Fixed to true, so each outlet not feeding a combined branch is routed to its next
            // device's real entrance and therefore needs a non-null m_NextDev.
            bool IsHaveKIT = true;

           

            // Outlets 1 and 2 join a right-facing combined branch. Outlet 1 starts at R+(35,70)
            // and goes 30 right. Outlet 2 starts at R+(35,110) with end R+(65,76), so pc2 =
            // (0,0),(20,0),(20,-34),(30,-34): right, up, then the last 10 px right into the join.
            if (m_PipeModeCvert4.m_Pipe1.m_NextDev is BranchCombined)
            {
                BranchCombined bc = m_PipeModeCvert4.m_Pipe1.m_NextDev as BranchCombined;
                // Combined branch anchored at (65, 60) from the body and drawn pointing right.
                m_BranchCOffset1 = new Point(65, 60);
                Point posBstart1 = new Point(ReferPositionPx.X + m_Offset.X + posLength1.X, ReferPositionPx.Y + m_Offset.Y + posLength1.Y);
                Point posBend1 = new Point(posBstart1.X + 30, posBstart1.Y);

                Point posBstart3 = new Point(ReferPositionPx.X + m_Offset.X + posLength2.X, ReferPositionPx.Y + m_Offset.Y + posLength2.Y);
                Point posEnd = new Point(posBend1.X, posBend1.Y + 6);
                pc1 = new PointCollection();
                pc1.Add(new Point(0, 0));
                pc1.Add(new Point(posBend1.X - posBstart1.X, posBend1.Y - posBstart1.Y));
                pc2 = new PointCollection();
                pc2.Add(new Point(0, 0));
                pc2.Add(new Point(posEnd.X - posBstart3.X - 10, 0));
                pc2.Add(new Point(posEnd.X - posBstart3.X - 10, posEnd.Y - posBstart3.Y));
                pc2.Add(new Point(posEnd.X - posBstart3.X, posEnd.Y - posBstart3.Y));

                m_BranchC1 = new VP_BranchCombined(bc, BranchYDirection.Right, m_BranchCOffset1);
            }
            else
            {
                pc1 = new PointCollection();
                if (IsHaveKIT)
                {
                    // Route runs right to 30 px short of the entrance, turns vertically to its
                    // height, then runs the last 30 px. Example: start R+(35,70), entrance
                    // R+(200,40) gives (0,0),(135,0),(135,-30),(165,-30).
                    Point posBstart1 = new Point(ReferPositionPx.X + m_Offset.X + posLength1.X, ReferPositionPx.Y + m_Offset.Y + posLength1.Y);
                    Point posEnd1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe1.m_NextDev.m_GuidSelf);
                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(posEnd1.X - posBstart1.X - 30, 0));
                    pc1.Add(new Point(posEnd1.X - posBstart1.X - 30, posEnd1.Y - posBstart1.Y));
                    pc1.Add(new Point(posEnd1.X - posBstart1.X, posEnd1.Y - posBstart1.Y));
                }
                else
                {
                    pc1.Add(new Point(0, 0));
                    pc1.Add(new Point(90, 0));
                    pc1.Add(new Point(90, -35));
                    pc1.Add(new Point(105, -35));
                }

                pc2 = new PointCollection();
                if (IsHaveKIT)
                {
                    Point posBstart2 = new Point(ReferPositionPx.X + m_Offset.X + posLength2.X, ReferPositionPx.Y + m_Offset.Y + posLength2.Y);
                    Point posEnd2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe2.m_NextDev.m_GuidSelf);
                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(posEnd2.X - posBstart2.X - 30, 0));
                    pc2.Add(new Point(posEnd2.X - posBstart2.X - 30, posEnd2.Y - posBstart2.Y));
                    pc2.Add(new Point(posEnd2.X - posBstart2.X, posEnd2.Y - posBstart2.Y));
                }
                else
                {
                    pc2.Add(new Point(0, 0));
                    pc2.Add(new Point(330, 0));
                    pc2.Add(new Point(330, -75));
                    pc2.Add(new Point(345, -75));
                }
            }

            // Outlets 3 and 4 use the same join, anchored 40 px higher at (65, 20); Align then
            // places this branch two grid rows below the first.
            if (m_PipeModeCvert4.m_Pipe3.m_NextDev is BranchCombined)
            {
                BranchCombined bc = m_PipeModeCvert4.m_Pipe3.m_NextDev as BranchCombined;
                m_BranchCOffset2 = new Point(65, 20);
                Point posBstart3 = new Point(ReferPositionPx.X + m_Offset.X + posLength3.X, ReferPositionPx.Y + m_Offset.Y + posLength3.Y);
                Point posBend1 = new Point(posBstart3.X + 30, posBstart3.Y);

                Point posBstart4 = new Point(ReferPositionPx.X + m_Offset.X + posLength4.X, ReferPositionPx.Y + m_Offset.Y + posLength4.Y);
                Point posEnd = new Point(posBend1.X, posBend1.Y + 6);
                pc3 = new PointCollection();
                pc3.Add(new Point(0, 0));
                pc3.Add(new Point(posBend1.X - posBstart3.X, posBend1.Y - posBstart3.Y));
                pc4 = new PointCollection();
                pc4.Add(new Point(0, 0));
                pc4.Add(new Point(posEnd.X - posBstart4.X - 10, 0));
                pc4.Add(new Point(posEnd.X - posBstart4.X - 10, posEnd.Y - posBstart4.Y));
                pc4.Add(new Point(posEnd.X - posBstart4.X, posEnd.Y - posBstart4.Y));

                m_BranchC2 = new VP_BranchCombined(bc, BranchYDirection.Right, m_BranchCOffset2);
            }
            else
            {
                // Without a combined branch, outlets 3 and 4 use the same
                // right-then-vertical-then-right routing as outlets 1 and 2.
                pc3 = new PointCollection();
                if (IsHaveKIT)
                {
                    Point posBstart3 = new Point(ReferPositionPx.X + m_Offset.X + posLength3.X, ReferPositionPx.Y + m_Offset.Y + posLength3.Y);
                    Point posEnd3 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe3.m_NextDev.m_GuidSelf);
                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(posEnd3.X - posBstart3.X - 30, 0));
                    pc3.Add(new Point(posEnd3.X - posBstart3.X - 30, posEnd3.Y - posBstart3.Y));
                    pc3.Add(new Point(posEnd3.X - posBstart3.X, posEnd3.Y - posBstart3.Y));
                }
                else
                {
                    pc3.Add(new Point(0, 0));
                    pc3.Add(new Point(330, 0));
                    pc3.Add(new Point(330, 75));
                    pc3.Add(new Point(345, 75));
                }

                pc4 = new PointCollection();
                if (IsHaveKIT)
                {
                    Point posBstart4 = new Point(ReferPositionPx.X + m_Offset.X + posLength4.X, ReferPositionPx.Y + m_Offset.Y + posLength4.Y);
                    Point posEnd4 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe4.m_NextDev.m_GuidSelf);
                    pc4.Add(new Point(0, 0));
                    pc4.Add(new Point(posEnd4.X - posBstart4.X - 30, 0));
                    pc4.Add(new Point(posEnd4.X - posBstart4.X - 30, posEnd4.Y - posBstart4.Y));
                    pc4.Add(new Point(posEnd4.X - posBstart4.X, posEnd4.Y - posBstart4.Y));
                }
                else
                {
                    pc4.Add(new Point(0, 0));
                    pc4.Add(new Point(90, 0));
                    pc4.Add(new Point(90, 35));
                    pc4.Add(new Point(105, 35));
                }
            }


            // The pipe views are built only after all four polylines are settled, since VP_CuPipe
            // takes the point collection at construction.
            m_Pipe1 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe1, pc1, posLength1);
            m_Pipe2 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe2, pc2, posLength2);
            m_Pipe3 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe3, pc3, posLength3);
            m_Pipe4 = new VP_CuPipe(m_PipeModeCvert4.m_Pipe4, pc4, posLength4);

            m_BranchNameAndModelOffset = new Point(-10, -17);

            // In series the diameter text goes 15 px right and 15 px above each outlet start, and
            // length/elbow text 5 px right and 10 px above, keeping both on the horizontal first
            // run.
            m_Pipe1.m_PipingDiameterOffset = new Point(posLength1.X + 15, posLength1.Y - 15);
            m_Pipe1.m_PipingLengthAndElbowOffset = new Point(posLength1.X + 5, posLength1.Y - 10);
            m_Pipe2.m_PipingDiameterOffset = new Point(posLength2.X + 15, posLength2.Y - 15);
            m_Pipe2.m_PipingLengthAndElbowOffset = new Point(posLength2.X + 5, posLength2.Y - 10);
            m_Pipe3.m_PipingDiameterOffset = new Point(posLength3.X + 15, posLength3.Y - 15);
            m_Pipe3.m_PipingLengthAndElbowOffset = new Point(posLength3.X + 5, posLength3.Y - 10);
            m_Pipe4.m_PipingDiameterOffset = new Point(posLength4.X + 15, posLength4.Y - 15);
            m_Pipe4.m_PipingLengthAndElbowOffset = new Point(posLength4.X + 5, posLength4.Y - 10);

            #region 总体
            // Outgoing pipe starts 40 px right and 40 px below the body offset, i.e. at R+(50,55)
            // in pixels; ext shifts its labels vertically and stays 0 unless a case below sets it.
            Point posTotalLength = new Point(40, 40);
            double ext = 0;
            ReferPositionPx = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);

            Point posTotalStart = new Point(ReferPositionPx.X + m_Offset.X + posTotalLength.X, ReferPositionPx.Y + m_Offset.Y + posTotalLength.Y);
            // The next device must exist and be registered with the factory, since the route ends
            // at its entrance.
            Point posTotalEnd = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe_Next.m_NextDev.m_GuidSelf);

            PointCollection pc_Next = new PointCollection();

            // The first vertex is (-20, 180) instead of the origin, so the pipe is drawn from 20
            // px left of and 180 px below its start offset.
            pc_Next.Add(new Point(-20, 180));
            // Next device is not a converter, or is a parallel one: the route drops along x = -20
            // to the entrance height, then runs across to the entrance X; the intermediate vertex
            // depends on the next device's type.
            if (!(m_PipeModeCvert4.m_Pipe_Next.m_NextDev is BaseModeCvert)//终点不是模块
                || ((BaseModeCvert)(m_PipeModeCvert4.m_Pipe_Next.m_NextDev)).m_ModeCvertType == ModeCvertType.Parallel)
            {
                switch (m_PipeModeCvert4.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    case DevType.ModeCvert2:
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 115));
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X, posTotalEnd.Y - posTotalStart.Y));
                        break;
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 72));
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X, posTotalEnd.Y - posTotalStart.Y));
                        break;
                    // The default label shares the ModeCvert1 route, so unlisted device
                    // types end 80 px above the entrance before dropping.
                    default:
                    case DevType.ModeCvert1:
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 80));
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X, posTotalEnd.Y - posTotalStart.Y));
                        break;
                }
            }
            else if(((BaseModeCvert)(m_PipeModeCvert4.m_Pipe_Next.m_NextDev)).m_ModeCvertType == ModeCvertType.Series)
            {
                switch (m_PipeModeCvert4.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    // ModeCvert2 target: horizontal run 55 px above the entrance height, then down
                    // 5, so ext = -55 keeps labels beside that run.
                    case DevType.ModeCvert2:
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 80));
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 55));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X + 20, posTotalEnd.Y - posTotalStart.Y - 55));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X + 20, posTotalEnd.Y - posTotalStart.Y - 50));
                        ext = -55;
                        break;
                    // ModeCvert4/8 target: horizontal run at the entrance height itself, then 15
                    // px further down, so ext stays 0.
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 45));
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X + 20, posTotalEnd.Y - posTotalStart.Y));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X + 20, posTotalEnd.Y - posTotalStart.Y + 15));
                        break;
                    default:
                    // ModeCvert1 and any other type: horizontal run 20 px above the entrance
                    // height, then down 5, with ext = -20.
                    case DevType.ModeCvert1:
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 45));
                        pc_Next.Add(new Point(-20, posTotalEnd.Y - posTotalStart.Y - 20));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X + 20, posTotalEnd.Y - posTotalStart.Y - 20));
                        pc_Next.Add(new Point(posTotalEnd.X - posTotalStart.X + 20, posTotalEnd.Y - posTotalStart.Y - 15));
                        ext = -20;
                        break;
                }
            }
            
            // The outgoing pipe's start offset is posTotalLength, so its polyline coordinates are
            // relative to R+(50,55) once positioned.
            m_Pipe_Next = new VP_CuPipe(m_PipeModeCvert4.m_Pipe_Next, pc_Next, posTotalLength);
            // Labels follow the vertical drop to the next device. Example: entrance 100 px below
            // the start and a ModeCvert2 series target give ext = -55, so the diameter label sits
            // at y = 40 + 5 + 100 - 55 = 90.
            m_Pipe_Next.m_PipingDiameterOffset = new Point(posTotalLength.X - 15, posTotalLength.Y + 5 + posTotalEnd.Y - posTotalStart.Y + ext);
            m_Pipe_Next.m_PipingLengthAndElbowOffset = new Point(posTotalLength.X - 10, posTotalLength.Y - 4 + posTotalEnd.Y - posTotalStart.Y + ext);
            #endregion
        }

        /// <summary>
        /// First sets the raw grid pixel position, which writes the reference position back to the
        /// model, then Align re-reads it and adds m_Offset. The net result is grid pixel position
        /// plus (10, 15), with the combined branches snapped around it.
        /// </summary>
        private void InitPosition()
        {
            Point actPosition = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);
            SetActualPosition(actPosition);

            Align();
        }

        /// <summary>
        /// Drag update: moves the base element, all pipe views and the label to the new actual
        /// position. Unlike SetActualPosition it does not write the reference position back to the
        /// model, and combined branches are moved separately through MovingOffset.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);
            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);
            m_Pipe3.SetPosition(m_ActualPosition);
            m_Pipe4.SetPosition(m_ActualPosition);

            if (m_Pipe_Next != null)
            {
                m_Pipe_Next.SetPosition(m_ActualPosition);
            }

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);
        }

        /// <summary>
        /// Relative moves are forwarded to the combined-branch children, because they are separate
        /// elements not repositioned by SetActualPosition.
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
        }

        /// <summary>
        /// Snaps the body to its grid cell plus m_Offset, then places the combined branches on
        /// fixed grid cells relative to the converter's reference position.
        /// </summary>
        public override void Align()
        {
            Point actPosition = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);

            Point posT = new Point(actPosition.X + m_Offset.X, actPosition.Y + m_Offset.Y);

            // This writes the reference position back to the model before the branch children read
            // it below.
            SetActualPosition(posT);
            if (m_PipeModeCvert4.m_ModeCvertType == ModeCvertType.Series)
            {
                // Series: both branches share the converter's column, the second two rows lower,
                // matching the stacked outlet pairs.
                if (m_BranchC1 != null)
                {
                    m_BranchC1.MovingReferPoisitonAlign(m_PipeModeCvert4.m_ReferPoisiton.X, m_PipeModeCvert4.m_ReferPoisiton.Y);
                }
                if (m_BranchC2 != null)
                {
                    m_BranchC2.MovingReferPoisitonAlign(m_PipeModeCvert4.m_ReferPoisiton.X, m_PipeModeCvert4.m_ReferPoisiton.Y + 2);
                }
            }
            else
            {
                // Parallel: both branches are one row below, the second two columns right,
                // matching the side-by-side outlet pairs.
                if (m_BranchC1 != null)
                {
                    m_BranchC1.MovingReferPoisitonAlign(m_PipeModeCvert4.m_ReferPoisiton.X  , m_PipeModeCvert4.m_ReferPoisiton.Y + 1);
                }
                if (m_BranchC2 != null)
                {
                    m_BranchC2.MovingReferPoisitonAlign(m_PipeModeCvert4.m_ReferPoisiton.X + 2, m_PipeModeCvert4.m_ReferPoisiton.Y + 1);
                }
            }
            
        }

        /// <summary>
        /// Central reposition step: moves every pipe view and the label with the element, then
        /// records the matching grid reference position in the model so later Align or entrance
        /// lookups use it.
        /// </summary>
        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);

            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);
            m_Pipe3.SetPosition(m_ActualPosition);
            m_Pipe4.SetPosition(m_ActualPosition);

            if (m_Pipe_Next != null)
            {
                m_Pipe_Next.SetPosition(m_ActualPosition);
            }
            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            // GridHelper converts the pixel position back to grid coordinates, keeping model and
            // view consistent after any absolute move.
            m_PipeModeCvert4.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }

        /// <summary>
        /// Inlet point used by upstream devices when routing into this converter: 11 px below the
        /// body's offset corner. Example: grid pixel position (100,200) gives (110,226).
        /// </summary>
        public override Point GetEntrancePosition()
        {
            Point actPosition = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);

            return new Point(actPosition.X + m_Offset.X, actPosition.Y + m_Offset.Y + 11);
        }

        /// <summary>
        /// Rebuilds the outlet route that leads to DownstreamDev, ending 16 px short of its
        /// entrance. It returns that route as offsets measured from the downstream end, or hands
        /// off to a combined-branch child when the device hangs off its m_ToIDU.
        /// </summary>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            ExportPosition ep = new ExportPosition();

            PointCollection ptc = new PointCollection();


            // Sets the same (10, 15) body offset that Init uses, so the start points below match
            // the drawn outlets.
            m_Offset = new Point(10, 15);

            switch (m_PipeModeCvert4.m_ModeCvertType)
            {
                case ModeCvertType.Parallel:
                    Point posLength1 = new Point(42, 25);
                    Point posLength2 = new Point(140, 25);
                    Point posLength3 = new Point(260, 25);
                    Point posLength4 = new Point(380, 25);

                    Point ReferPositionPx = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);

                    // The model's outlet is checked for a combined branch only when a branch view
                    // exists, so delegation never targets a null m_BranchC1.
                    BranchCombined bc1 = null;
                    if (m_BranchC1 != null)
                    {
                        bc1 = m_PipeModeCvert4.m_Pipe1.m_NextDev as BranchCombined;
                    }

                    if (bc1 != null)
                    {
                        // A device fed through the combined branch is handed to the branch view,
                        // which computes the export path from its own geometry.
                        if (bc1.m_ToIDU.m_NextDev == DownstreamDev)
                        {
                            return m_BranchC1.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }
                    }
                    else
                    {
                        // Outlets 1 and 2 are checked independently; each match appends a
                        // three-point down-then-across route into the same collection.
                        if (m_PipeModeCvert4.m_Pipe1.m_NextDev == DownstreamDev)
                        {
                            Point posBstart = new Point(ReferPositionPx.X + m_Offset.X + posLength1.X, ReferPositionPx.Y + m_Offset.Y + posLength1.Y);
                            Point posEnd1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe1.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(0, posEnd1.Y - posBstart.Y));
                            ptc.Add(new Point(posEnd1.X - posBstart.X - 16, posEnd1.Y - posBstart.Y));
                        }
                        if (m_PipeModeCvert4.m_Pipe2.m_NextDev == DownstreamDev)
                        {
                            Point posBstart2 = new Point(ReferPositionPx.X + m_Offset.X + posLength2.X, ReferPositionPx.Y + m_Offset.Y + posLength2.Y);
                            Point posEnd2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe2.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(0, posEnd2.Y - posBstart2.Y));
                            ptc.Add(new Point(posEnd2.X - posBstart2.X - 16, posEnd2.Y - posBstart2.Y));
                        }
                    }

                    // Outlets 3 and 4 go through the same check against the second combined
                    // branch.
                    BranchCombined bc2 = null;
                    if (m_BranchC2 != null)
                    {
                        bc2 = m_PipeModeCvert4.m_Pipe3.m_NextDev as BranchCombined;
                    }

                    if (bc2 != null)
                    {
                        if (bc2.m_ToIDU.m_NextDev == DownstreamDev)
                        {
                            return m_BranchC2.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }
                    }
                    else
                    {
                        if (m_PipeModeCvert4.m_Pipe3.m_NextDev == DownstreamDev)
                        {
                            Point posBstart3 = new Point(ReferPositionPx.X + m_Offset.X + posLength3.X, ReferPositionPx.Y + m_Offset.Y + posLength3.Y);
                            Point posEnd3 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe3.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(0, posEnd3.Y - posBstart3.Y));
                            ptc.Add(new Point(posEnd3.X - posBstart3.X - 16, posEnd3.Y - posBstart3.Y));
                        }
                        if (m_PipeModeCvert4.m_Pipe4.m_NextDev == DownstreamDev)
                        {
                            Point posBstart4 = new Point(ReferPositionPx.X + m_Offset.X + posLength4.X, ReferPositionPx.Y + m_Offset.Y + posLength4.Y);
                            Point posEnd4 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe4.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(0, posEnd4.Y - posBstart4.Y));
                            ptc.Add(new Point(posEnd4.X - posBstart4.X - 16, posEnd4.Y - posBstart4.Y));
                        }
                    }
                    break;

                case ModeCvertType.Series:
                    // Series outlet starts used for the export routes; each route runs right to 30
                    // px short of the entrance, turns vertically, then stops 16 px short.
                    Point posLength1SC = new Point(35, 55);
                    Point posLength2SC = new Point(35, 95);
                    Point posLength3SC = new Point(35, 155);
                    Point posLength4SC = new Point(35, 195);

                    Point ReferPositionPxSC = GridHelper.GetActualPosition(m_PipeModeCvert4.m_ReferPoisiton);

                    BranchCombined bc1SC = null;
                    if (m_BranchC1 != null)
                    {
                        bc1SC = m_PipeModeCvert4.m_Pipe1.m_NextDev as BranchCombined;
                    }

                    if (bc1SC != null)
                    {
                        if (bc1SC.m_ToIDU.m_NextDev == DownstreamDev)
                        {
                            return m_BranchC1.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }
                    }
                    else
                    {
                        if (m_PipeModeCvert4.m_Pipe1.m_NextDev == DownstreamDev)
                        {
                            Point posBstart1 = new Point(ReferPositionPxSC.X + m_Offset.X + posLength1SC.X, ReferPositionPxSC.Y + m_Offset.Y + posLength1SC.Y);
                            Point posEnd1 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe1.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(posEnd1.X - posBstart1.X - 30, 0));
                            ptc.Add(new Point(posEnd1.X - posBstart1.X - 30, posEnd1.Y - posBstart1.Y));
                            ptc.Add(new Point(posEnd1.X - posBstart1.X - 16, posEnd1.Y - posBstart1.Y));
                        }
                        if (m_PipeModeCvert4.m_Pipe2.m_NextDev == DownstreamDev)
                        {
                            Point posBstart2 = new Point(ReferPositionPxSC.X + m_Offset.X + posLength2SC.X, ReferPositionPxSC.Y + m_Offset.Y + posLength2SC.Y);
                            Point posEnd2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe2.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(posEnd2.X - posBstart2.X - 30, 0));
                            ptc.Add(new Point(posEnd2.X - posBstart2.X - 30, posEnd2.Y - posBstart2.Y));
                            ptc.Add(new Point(posEnd2.X - posBstart2.X - 16, posEnd2.Y - posBstart2.Y));
                        }
                    }

                    // Outlets 3 and 4 in series go through the same combined-branch check against
                    // m_BranchC2.
                    BranchCombined bc2SC = null;
                    if (m_BranchC2 != null)
                    {
                        bc2SC = m_PipeModeCvert4.m_Pipe3.m_NextDev as BranchCombined;
                    }

                    if (bc2SC != null)
                    {
                        if (bc2SC.m_ToIDU.m_NextDev == DownstreamDev)
                        {
                            return m_BranchC2.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                        }
                    }
                    else
                    {
                        if (m_PipeModeCvert4.m_Pipe3.m_NextDev == DownstreamDev)
                        {
                            Point posBstart3 = new Point(ReferPositionPxSC.X + m_Offset.X + posLength3SC.X, ReferPositionPxSC.Y + m_Offset.Y + posLength3SC.Y);
                            Point posEnd3 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe3.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(posEnd3.X - posBstart3.X - 30, 0));
                            ptc.Add(new Point(posEnd3.X - posBstart3.X - 30, posEnd3.Y - posBstart3.Y));
                            ptc.Add(new Point(posEnd3.X - posBstart3.X - 16, posEnd3.Y - posBstart3.Y));
                        }

                        if (m_PipeModeCvert4.m_Pipe4.m_NextDev == DownstreamDev)
                        {
                            Point posBstart4 = new Point(ReferPositionPxSC.X + m_Offset.X + posLength4SC.X, ReferPositionPxSC.Y + m_Offset.Y + posLength4SC.Y);
                            Point posEnd4 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert4.m_Pipe4.m_NextDev.m_GuidSelf);
                            ptc.Add(new Point(0, 0));
                            ptc.Add(new Point(posEnd4.X - posBstart4.X - 30, 0));
                            ptc.Add(new Point(posEnd4.X - posBstart4.X - 30, posEnd4.Y - posBstart4.Y));
                            ptc.Add(new Point(posEnd4.X - posBstart4.X - 16, posEnd4.Y - posBstart4.Y));
                        }
                    }

                    break;

            }


            // Reverses the route so it runs from the downstream end back to the outlet, shifted so
            // that end is the origin. Example: (0,0),(0,60),(84,60) becomes
            // (0,0),(-84,0),(-84,-60). When no outlet matched, ptc is empty and ep is returned
            // with no points.
            foreach (var it in ptc.Reverse())
            {
                Point posOffset = new Point(it.X - ptc.Last().X, it.Y - ptc.Last().Y);
                ep.ExportPoints.Add(posOffset);


            }

            return ep;
        }
        /// <summary>
        /// Stores grid coordinates on the model without moving anything; call Align or
        /// SetActualPosition to update the view.
        /// </summary>
        public override void SetReferencePosition(Point ReferPt)
        {
            m_PipeModeCvert4.m_ReferPoisiton = ReferPt;
        }

        public override Point GetReferencePosition()
        {
            return m_PipeModeCvert4.m_ReferPoisiton;
        }

        /// <summary>
        /// Hit/occupancy region as the union of two rows, CombinedGeometry's default mode: a 480 x
        /// 70 band and a 600 x 70 band below it. Both start at the root offset scaled by 120 x 70
        /// per grid cell, e.g. (1, 2) gives origin (120, 140).
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry cGeometry = new CombinedGeometry();

            Point offsetPoint = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry g1 = new RectangleGeometry(new Rect(offsetPoint, new Size(480, 70)));
            RectangleGeometry g2 = new RectangleGeometry(new Rect(new Point(offsetPoint.X, offsetPoint.Y + 70), new Size(600, 70)));
            cGeometry.Geometry1 = g1;
            cGeometry.Geometry2 = g2;

            return cGeometry;
        }

        /// <summary>
        /// Formats "name : customer model" on the calling thread, then sets the label synchronously
        /// through the captured dispatcher; m_ModeConverter must be non-null or formatting throws
        /// before the dispatch.
        /// </summary>
        public void InitBranchMark()
        {
            string strBranchNameAndModel = string.Format("{0} : {1}", m_PipeModeCvert4.m_DevName, m_PipeModeCvert4.m_ModeConverter.m_ModeCvertModelCustomer);
            CurrDispatcher.Invoke(new Action(delegate
            {
                m_BranchNameAndModel.Text = strBranchNameAndModel;
            }));
        }

    }
}
