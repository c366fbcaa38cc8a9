using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;

namespace VRFSelector.View.PipingCompoent
{
    public class VP_ModeCvert2 : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the thread that built this control; InitBranchMark marshals label text
        /// updates through it, so the text can change even when the model raises PropertyChanged on
        /// another thread.
        /// </summary>
        Dispatcher CurrDispatcher;       
        private VRFProject.Piping.PipingComponent.ModeCvert2 _PipeModeCvert2;
        /// <summary>
        /// Model converter this control draws; it is also the DataContext, and its m_ReferPoisiton
        /// is the grid cell that every position calculation below starts from.
        /// </summary>
        public VRFProject.Piping.PipingComponent.ModeCvert2 m_PipeModeCvert2
        {
            get
            {
                return _PipeModeCvert2;
            }
            protected set
            {
                _PipeModeCvert2 = value;
            }
        }
        /// <summary>
        /// Label showing "name : model", placed on the canvas at m_ActualPosition plus
        /// m_BranchNameAndModelOffset whenever the element is positioned or moved.
        /// </summary>
        public TextBlock m_BranchNameAndModel { get; set; }
        public Point m_BranchNameAndModelOffset { get; set; }
        /// <summary>
        /// Offset handed to VP_BranchCombined, set only when the first outlet pipe feeds a
        /// BranchCombined.
        /// </summary>
        public Point m_BranchCOffset { get; set; }


        /// <summary>
        /// m_Pipe1 and m_Pipe2 are the two outlet pipes, always built by Init; m_Pipe_Next is built
        /// only in series mode, and m_BranchC only when the first outlet feeds a BranchCombined, so
        /// both of those can stay null.
        /// </summary>
        public VP_CuPipe m_Pipe1 { get; set; }
        public VP_CuPipe m_Pipe2 { get; set; }
        public VP_CuPipe m_Pipe_Next { get; set; }
        public VP_BranchCombined m_BranchC { get; set; }


        public VP_ModeCvert2(VRFProject.Piping.PipingComponent.ModeCvert2 ModeCvert2, Point OffsetRootPt) : base(ModeCvert2)
        {
            // Dispatcher.FromThread returns null for a thread with no dispatcher, and
            // InitBranchMark (reached through Init) calls Invoke on this value, so construction
            // has to happen on a UI thread.
            this.CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            this.m_Type = VRFSelector.View.PipingCompoent.Enum.PipingCompoentType.ModeCvert2;
            this.m_PipeModeCvert2 = ModeCvert2;
            this.DataContext = m_PipeModeCvert2;
            this.m_OffsetRootReferencePt = OffsetRootPt;
            this.m_BranchNameAndModel = new TextBlock();
            this.m_BranchNameAndModel.FontSize = 9;
            // TryFindResource returns null rather than throwing when the style is missing, so the
            // label keeps its default style in that case.
            object style = this.TryFindResource("TextBlockAnimated");
            if (style != null)
            {
                this.m_BranchNameAndModel.Style = (Style)style;
            }
            // Subscribe before Init so that model changes made afterwards refresh the label text.
            this.m_PipeModeCvert2.PropertyChanged +=
new System.ComponentModel.PropertyChangedEventHandler(m_PipeModeCvert2_PropertyChanged);
            Init();
        }

        void m_PipeModeCvert2_PropertyChanged(object sender,System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Any of these three model properties can change the "name : model" text, so all
                // of them rebuild it; other property changes are ignored here.
                case "m_ModeConverter":
                case "m_DevName":
                case "m_strModelCustomer":
                InitBranchMark();
                break;
            }
        }
        void Init()
        {
            // The pipe layout has to be built first: InitPosition goes through SetActualPosition,
            // which positions m_Pipe1 and m_Pipe2, and InitDownstreamAHUKIT reads their downstream
            // devices.
            switch (m_PipeModeCvert2.m_ModeCvertType)
            {
                case VRFProject.Piping.Enum.ModeCvertType.Parallel:
                IntiPipe();
                break;
                case VRFProject.Piping.Enum.ModeCvertType.Series:
                IntiPipe_SC();
                break;
            }
            InitPosition();
            InitBranchMark();
            InitDownstreamAHUKIT();
        }

        /// <summary>
        /// For each outlet whose downstream device is an AHU kit or a BranchYCombinedKIT, the
        /// factory refreshes that device's gas pipe, passing this element as the upstream one.
        /// </summary>
        private void InitDownstreamAHUKIT()
        {
            if (m_Pipe1.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe1.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe1.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (m_Pipe2.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe2.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe2.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
        }
        void IntiPipe()
        {
            // Body origin sits 10 right and 20 below the refer cell's canvas position; outlet 1
            // starts at local (25,15) and outlet 2 at (25,85), both relative to that origin.
            this.m_Offset = new Point(10, 20);

            Point pt1 = new Point(25, 15);
            Point pt2 = new Point(25, 85);
            Point referPt = GridHelper.GetActualPosition(m_PipeModeCvert2.m_ReferPoisiton);


            PointCollection pts1 = new PointCollection();
            PointCollection pts2 = new PointCollection();
            if (m_PipeModeCvert2.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
            {
                VRFProject.Piping.PipingComponent.BranchCombined NextBranchY = m_PipeModeCvert2.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                m_BranchCOffset = new Point(65, 25);

                // pt11/pt21 are canvas start points of the two outlets and pt12/pt22 their end
                // points; each polyline is stored relative to its own start, so its first point is
                // (0,0).
                Point pt11 = new Point(referPt.X + m_Offset.X + pt1.X, referPt.Y + m_Offset.Y + pt1.Y);
                Point pt12 = new Point(pt11.X + 30, pt11.Y);
                Point pt21 = new Point(referPt.X + m_Offset.X + pt2.X, referPt.Y + m_Offset.Y + pt2.Y);
                // The branch inputs are fixed geometry rather than looked up. Outlet 1 runs 30
                // right, and outlet 2 ends 6 below that. Example: pt11 = refer+(35,35), pt12 =
                // refer+(65,35), pt21 = refer+(35,105), pt22 = refer+(65,41), giving pts2 =
                // (0,0),(20,0),(20,-64),(30,-64).
                Point pt22 = new Point(pt12.X, pt12.Y + 6);

                pts1.Add(new Point(0, 0));
                pts1.Add(new Point(pt12.X - pt11.X, pt12.Y - pt11.Y));

                pts2.Add(new Point(0, 0));
                // Outlet 2 turns 10 short of its end, climbs to the end height, then runs the last
                // 10 horizontally into the branch.
                pts2.Add(new Point(pt22.X - pt21.X - 10, 0));
                pts2.Add(new Point(pt22.X - pt21.X - 10, pt22.Y - pt21.Y));
                pts2.Add(new Point(pt22.X - pt21.X, pt22.Y - pt21.Y));

                m_Pipe1 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe1, pts1, pt1);
                m_Pipe2 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe2, pts2, pt2);
                m_BranchC = new VP_BranchCombined(NextBranchY, BranchYDirection.Right, m_BranchCOffset);
            }
            else
            {
                Point pt11 = new Point(referPt.X + m_Offset.X + pt1.X, referPt.Y + m_Offset.Y + pt1.Y);
                // Without a combined branch, each outlet ends at the entrance point the factory
                // reports for its downstream device, looked up by GUID.
                Point pt12 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert2.m_Pipe1.m_NextDev.m_GuidSelf);
                Point pt21 = new Point(referPt.X + m_Offset.X + pt2.X, referPt.Y + m_Offset.Y + pt2.Y);
                Point pt22 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert2.m_Pipe2.m_NextDev.m_GuidSelf);

                pts1.Add(new Point(0, 0));
                pts1.Add(new Point(pt12.X - pt11.X, pt12.Y - pt11.Y));
                // Exactly level ends get a single straight segment; otherwise the pipe runs 85
                // right, turns vertically to the target height, then runs horizontally to the
                // entrance.
                if (pt22.Y - pt21.Y == 0)
                {
                    pts2.Add(new Point(0, 0));
                    pts2.Add(new Point(pt22.X - pt21.X, pt22.Y - pt21.Y));
                }
                else
                {
                    pts2.Add(new Point(0, 0));
                    pts2.Add(new Point(85, 0));
                    pts2.Add(new Point(85, pt22.Y - pt21.Y));
                    pts2.Add(new Point(pt22.X - pt21.X, pt22.Y - pt21.Y));
                }
                Point currPos = this.m_ActualPosition;
                m_Pipe1 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe1, pts1, pt1);
                m_Pipe2 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe2, pts2, pt2);

                // Diameter text sits 15 right and 20 above each pipe's start, and the length/elbow
                // text 5 below it, both in the same local coordinates as pt1/pt2.
                m_Pipe1.m_PipingDiameterOffset = new Point(pt1.X + 15, pt1.Y - 20);
                m_Pipe1.m_PipingLengthAndElbowOffset = new Point(pt1.X + 15, pt1.Y + 5);

                m_Pipe2.m_PipingDiameterOffset = new Point(pt2.X + 15, pt2.Y - 20);
                m_Pipe2.m_PipingLengthAndElbowOffset = new Point(pt2.X + 15, pt2.Y + 5);
            }

          
            // Name label sits 10 left and 20 above the element's actual position.
            this.m_BranchNameAndModelOffset = new Point(-10, -20);
        }
        /// <summary>
        /// Builds the same two outlets as IntiPipe, then adds m_Pipe_Next, the pipe from this
        /// converter to the device on m_Pipe_Next; its route depends on that device's type and on
        /// whether it is itself a series converter.
        /// </summary>
        void IntiPipe_SC()
        {
            this.m_Offset = new Point(10, 20);

            Point pt1 = new Point(25, 15);
            Point pt2 = new Point(25, 85);
            Point referPt = GridHelper.GetActualPosition(m_PipeModeCvert2.m_ReferPoisiton);
           
            PointCollection pts1 = new PointCollection();
            PointCollection pts2 = new PointCollection();
            if (m_PipeModeCvert2.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BranchCombined)
            {
                VRFProject.Piping.PipingComponent.BranchCombined NextBranchY = m_PipeModeCvert2.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                m_BranchCOffset = new Point(65, 25);

                Point pt11 = new Point(referPt.X + m_Offset.X + pt1.X, referPt.Y + m_Offset.Y + pt1.Y);
                Point pt12 = new Point(pt11.X + 30, pt11.Y);
                Point pt21 = new Point(referPt.X + m_Offset.X + pt2.X, referPt.Y + m_Offset.Y + pt2.Y);
                Point pt22 = new Point(pt12.X, pt12.Y + 6);

                pts1.Add(new Point(0, 0));
                pts1.Add(new Point(pt12.X - pt11.X, pt12.Y - pt11.Y));

                pts2.Add(new Point(0, 0));
                pts2.Add(new Point(pt22.X - pt21.X - 10, 0));
                pts2.Add(new Point(pt22.X - pt21.X - 10, pt22.Y - pt21.Y));
                pts2.Add(new Point(pt22.X - pt21.X, pt22.Y - pt21.Y));

                m_Pipe1 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe1, pts1, pt1);
                m_Pipe2 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe2, pts2, pt2);
                m_BranchC = new VP_BranchCombined(NextBranchY, BranchYDirection.Right, m_BranchCOffset);
            }
            else
            {
                Point pt11 = new Point(referPt.X + m_Offset.X + pt1.X, referPt.Y + m_Offset.Y + pt1.Y);
                Point pt12 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert2.m_Pipe1.m_NextDev.m_GuidSelf);
                Point pt21 = new Point(referPt.X + m_Offset.X + pt2.X, referPt.Y + m_Offset.Y + pt2.Y);
                Point pt22 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert2.m_Pipe2.m_NextDev.m_GuidSelf);

                pts1.Add(new Point(0, 0));
                pts1.Add(new Point(pt12.X - pt11.X, pt12.Y - pt11.Y));
                if (pt22.Y - pt21.Y == 0)
                {
                    pts2.Add(new Point(0, 0));
                    pts2.Add(new Point(pt22.X - pt21.X, pt22.Y - pt21.Y));
                }
                else
                {
                    pts2.Add(new Point(0, 0));
                    pts2.Add(new Point(85, 0));
                    pts2.Add(new Point(85, pt22.Y - pt21.Y));
                    pts2.Add(new Point(pt22.X - pt21.X, pt22.Y - pt21.Y));
                }
                Point currPos = this.m_ActualPosition;
                m_Pipe1 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe1, pts1, pt1);
                m_Pipe2 = new VP_CuPipe(m_PipeModeCvert2.m_Pipe2, pts2, pt2);

                m_Pipe1.m_PipingDiameterOffset = new Point(pt1.X + 15, pt1.Y - 20);
                m_Pipe1.m_PipingLengthAndElbowOffset = new Point(pt1.X + 15, pt1.Y + 5);

                m_Pipe2.m_PipingDiameterOffset = new Point(pt2.X + 15, pt2.Y - 20);
                m_Pipe2.m_PipingLengthAndElbowOffset = new Point(pt2.X + 15, pt2.Y + 5);
            }

          
            this.m_BranchNameAndModelOffset = new Point(-10, -20);



            // m_Pipe_Next is anchored at local (40,40); pt_1 is that anchor on the canvas and pt_2
            // the next device's entrance, so below dy stands for pt_2.Y - pt_1.Y and dx for pt_2.X
            // - pt_1.X.
            Point pt = new Point(40, 40);
            double dbySOffset = 0;
            referPt = GridHelper.GetActualPosition(m_PipeModeCvert2.m_ReferPoisiton);
            Point pt_1 = new Point(referPt.X + m_Offset.X + pt.X, referPt.Y + m_Offset.Y + pt.Y);
            Point pt_2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert2.m_Pipe_Next.m_NextDev.m_GuidSelf);

            PointCollection pts = new PointCollection();
            // The route starts 20 left and 65 below the anchor rather than at (0,0), so the pipe
            // leaves from below the body on its left side.
            pts.Add(new Point(-20, 65));
            var devPreModeCvert = m_PipeModeCvert2.m_Pipe_Next.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
            // Routes for a device that is not a mode converter, or is a parallel one, end exactly
            // at the entrance; routes for a series converter end 20 right of it.
            if (devPreModeCvert == null || devPreModeCvert.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel)
            {
                switch (m_PipeModeCvert2.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    case VRFProject.Piping.Enum.DevType.ModeCvert2:
                    // Vertical run along x=-20 from dy-85 down to dy, then horizontal to the
                    // entrance. For example, with dy = 200 and dx = 50 the points are
                    // (-20,65),(-20,115),(-20,200),(50,200).
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 85));
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y));
                    pts.Add(new Point(pt_2.X - pt_1.X, pt_2.Y - pt_1.Y));
                    break;
                    case VRFProject.Piping.Enum.DevType.ModeCvert4:
                    case VRFProject.Piping.Enum.DevType.ModeCvert8:
                    // Same shape as for ModeCvert2, but the vertical segment begins at dy-42
                    // instead of dy-85.
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 42));
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y));
                    pts.Add(new Point(pt_2.X - pt_1.X, pt_2.Y - pt_1.Y));
                    break;
                    case VRFProject.Piping.Enum.DevType.ModeCvert1:
                    default:
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 50));
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y));
                    pts.Add(new Point(pt_2.X - pt_1.X, pt_2.Y - pt_1.Y));
                    break;
                }
            }
            else if (devPreModeCvert.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
            {
                switch (m_PipeModeCvert2.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    case VRFProject.Piping.Enum.DevType.ModeCvert2:
                    // Horizontal run sits at dy-55 and then drops 5 to dy-50; dbySOffset = -55
                    // moves the pipe's labels up to that run.
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 80));
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 55));
                    pts.Add(new Point(pt_2.X - pt_1.X + 20, pt_2.Y - pt_1.Y - 55));
                    pts.Add(new Point(pt_2.X - pt_1.X + 20, pt_2.Y - pt_1.Y - 50));
                    dbySOffset = -55;
                    break;
                    case VRFProject.Piping.Enum.DevType.ModeCvert4:
                    case VRFProject.Piping.Enum.DevType.ModeCvert8:
                    // The horizontal run here is at dy and the end point drops to dy+15;
                    // dbySOffset stays 0, so the labels sit at the height dy.
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 45));
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y));
                    pts.Add(new Point(pt_2.X - pt_1.X + 20, pt_2.Y - pt_1.Y));
                    pts.Add(new Point(pt_2.X - pt_1.X + 20, pt_2.Y - pt_1.Y + 15));
                    break;
                    case VRFProject.Piping.Enum.DevType.ModeCvert1:
                    default:
                    // Horizontal run sits at dy-20 and drops to dy-15; dbySOffset = -20 keeps the
                    // labels beside that run.
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 45));
                    pts.Add(new Point(-20, pt_2.Y - pt_1.Y - 20));
                    pts.Add(new Point(pt_2.X - pt_1.X + 20, pt_2.Y - pt_1.Y - 20));
                    pts.Add(new Point(pt_2.X - pt_1.X + 20, pt_2.Y - pt_1.Y - 15));
                    dbySOffset = -20;
                    break;
                }
            }
           

            m_Pipe_Next = new VP_CuPipe(m_PipeModeCvert2.m_Pipe_Next, pts, pt);
            // Labels go next to the horizontal run near x = pt.X: the diameter text 15 left and 5
            // below it, the length/elbow text 10 left and 4 above it.
            m_Pipe_Next.m_PipingDiameterOffset = new Point(pt.X - 15, pt.Y + 5 + (pt_2.Y - pt_1.Y) + dbySOffset);
            m_Pipe_Next.m_PipingLengthAndElbowOffset = new Point(pt.X - 10, pt.Y - 4 + (pt_2.Y - pt_1.Y) + dbySOffset);

        }
        void InitPosition()
        {
            // Places the element at the bare cell position first. SetActualPosition writes
            // m_ReferPoisiton back from it, and Align then reads that value and adds m_Offset, so
            // the final position is cell + (10,20).
            Point pt = GridHelper.GetActualPosition(m_PipeModeCvert2.m_ReferPoisiton);
            SetActualPosition(pt);
            Align();
        }
        public override void Align()
        {
            Point pt = GridHelper.GetActualPosition(m_PipeModeCvert2.m_ReferPoisiton);
            // Actual position is the refer cell's canvas position plus the body offset, the same
            // origin that IntiPipe used for pt11/pt21.
            Point currPos = new Point(pt.X + m_Offset.X, pt.Y + m_Offset.Y);
            SetActualPosition(currPos);
            // In either mode a combined branch, if one was created, is realigned to the same refer
            // cell as this converter.
            if (m_PipeModeCvert2.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
            {
                if (m_BranchC != null)
                {
                    m_BranchC.MovingReferPoisitonAlign(m_PipeModeCvert2.m_ReferPoisiton.X, m_PipeModeCvert2.m_ReferPoisiton.Y);
                }
            }
            else
            {
                if (m_BranchC != null)
                {
                    m_BranchC.MovingReferPoisitonAlign(m_PipeModeCvert2.m_ReferPoisiton.X, m_PipeModeCvert2.m_ReferPoisiton.Y);
                }
            }
           
            
        }
        public override void SetActualPosition(Point pt)
        {
            // After the base call, m_ActualPosition is the origin handed to every pipe and used to
            // place the label; m_Pipe_Next exists only in series mode, hence the null check.
            base.SetActualPosition(pt);
            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);
            if (m_Pipe_Next != null)
            {
                m_Pipe_Next.SetPosition(m_ActualPosition);
            }
           
            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            // The refer cell is derived back from the actual position, so later calls to Align,
            // GetEntrancePosition and GetEleBranchExportPositionOfDownStream follow the last
            // placement.
            m_PipeModeCvert2.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }
        public override Point GetEntrancePosition()
        {
            Point pt = GridHelper.GetActualPosition(m_PipeModeCvert2.m_ReferPoisiton);
            // Entrance is on the body's left edge halfway between the outlets. Example: a refer
            // cell at canvas (0,0) gives (10,70), between outlet 1 at y 35 and outlet 2 at y 105.
            return new Point(pt.X + m_Offset.X, pt.Y + m_Offset.Y + 50);
        }
        public override ExportPosition GetEleBranchExportPositionOfDownStream(VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            ExportPosition result = new ExportPosition();
            PointCollection pts = new PointCollection();
            // Resets m_Offset to the layout value before rebuilding the outlet geometry below.
            m_Offset = new Point(10, 20);
            Point pt1 = new Point(25, 15);
            Point pt2 = new Point(25, 85);
            Point referPt = GridHelper.GetActualPosition(m_PipeModeCvert2.m_ReferPoisiton);
            // When the first outlet feeds a combined branch, only the branch's IDU leg is matched;
            // a device that is not on that leg falls through with no points.
            if (m_BranchC != null && m_PipeModeCvert2.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined != null)
            {
                VRFProject.Piping.PipingComponent.BranchCombined NextBranchY = m_PipeModeCvert2.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BranchCombined;
                if (NextBranchY.m_ToIDU.m_NextDev == DownstreamDev)
                {
                    return m_BranchC.GetEleBranchExportPositionOfDownStream(DownstreamDev);
                }
            }
            else
            {
                if (m_PipeModeCvert2.m_Pipe1.m_NextDev == DownstreamDev)
                {
                    // Same polylines as IntiPipe, except that the last point stops 16 short of the
                    // entrance in X.
                    Point pt11 = new Point(referPt.X + m_Offset.X + pt1.X, referPt.Y + m_Offset.Y + pt1.Y);
                    Point pt12 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert2.m_Pipe1.m_NextDev.m_GuidSelf);

                    pts.Add(new Point(0, 0));
                    pts.Add(new Point(pt12.X - pt11.X - 16, pt12.Y - pt11.Y));
                }
                if (m_PipeModeCvert2.m_Pipe2.m_NextDev == DownstreamDev)
                {
                    Point pt21 = new Point(referPt.X + m_Offset.X + pt2.X, referPt.Y + m_Offset.Y + pt2.Y);
                    Point pt22 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeModeCvert2.m_Pipe2.m_NextDev.m_GuidSelf);
                    if (pt22.Y - pt21.Y == 0)
                    {
                        pts.Add(new Point(0, 0));
                        pts.Add(new Point(pt22.X - pt21.X - 16, pt22.Y - pt21.Y));
                    }
                    else
                    {
                        pts.Add(new Point(0, 0));
                        pts.Add(new Point(85, 0));
                        pts.Add(new Point(85, pt22.Y - pt21.Y));
                        pts.Add(new Point(pt22.X - pt21.X - 16, pt22.Y - pt21.Y));
                    }
                }
            }
            // Re-expresses the route from the downstream end: points come out in reverse order,
            // each relative to the original end point. Example: pts (0,0),(100,0) yields
            // (0,0),(-100,0). A device on neither outlet yields an empty ExportPoints.
            foreach (var pt in pts.Reverse())
            {
                Point currPt = new Point(pt.X - pts.Last().X, pt.Y - pts.Last().Y);
                result.ExportPoints.Add(currPt);
            }
            return result;
        }
        public override void Moving(Point pt)
        {
            // Unlike SetActualPosition, moving does not write m_ReferPoisiton back, so a drag
            // leaves the refer cell unchanged until the element is placed again.
            base.Moving(pt);
            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);
            if (m_Pipe_Next != null)
            {
                m_Pipe_Next.SetPosition(m_ActualPosition);
            }
            if (m_BranchC != null)
            {
                // The combined branch is placed at the moved point minus the body offset, i.e. at
                // the matching cell origin.
                m_BranchC.SetActualPosition(new Point(pt.X - m_Offset.X, pt.Y - m_Offset.Y));
            }
            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);
        }
        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
            if (m_BranchC != null)
            {
                m_BranchC.MovingOffset(offsetX, offsetY);
            }
        }
        public override void SetReferencePosition(Point ReferPt)
        {
            // Only stores the cell; nothing visual moves until Align or SetActualPosition runs.
            m_PipeModeCvert2.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return m_PipeModeCvert2.m_ReferPoisiton;
        }
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry RootEle = new CombinedGeometry();
            // Grid cells measure 120 by 70, and the hit region is one cell wide and two cells
            // tall. Example: a root offset of (2,1) gives Rect(240,70,120,140). Only Geometry1 is
            // set.
            Point refPos = new Point(m_OffsetRootReferencePt.X * 120,
                            m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry g1 = new RectangleGeometry(new Rect(refPos, new Size(120, 140)));
            RootEle.Geometry1 = g1;
            return RootEle;
        }
        public void InitBranchMark()
        {
            // Text is built on the calling thread, and only the assignment runs on the dispatcher.
            // Invoke is synchronous, so the label has been updated by the time this method
            // returns.
            string strBranchNameAndModel = string.Format("{0} : {1}", m_PipeModeCvert2.m_DevName, m_PipeModeCvert2.m_ModeConverter.m_ModeCvertModelCustomer);
            CurrDispatcher.Invoke(
                   new Action(() =>
                   {
                       this.m_BranchNameAndModel.Text = strBranchNameAndModel;
                   }));
        }
    }
}
