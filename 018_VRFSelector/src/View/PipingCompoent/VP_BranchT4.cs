/*
 * Draws a four-outlet branch device on a WPF canvas and keeps it tied to its BranchT4 model: a
 * name/model label, five variable-pipe labels (total plus one per outlet) and four VP_CuPipe
 * polylines that run from the device to each downstream device's entrance. The constructor builds
 * the labels and subscribes to the model's PropertyChanged, then Init runs a fixed order: pipes
 * and offsets first, then placement, then label text, then downstream refresh. Canvas placement
 * always goes through SetActualPosition or Moving, which move every pipe and label by the same
 * per-item offsets. SetActualPosition also writes the grid reference back to the model.
 */
using System;
using System.Linq;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using System.Windows;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingComponent;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_BranchT4: VP_BaseDevELe
    {
        /// <summary>
        /// Captured from the constructing thread so that label text set from PropertyChanged
        /// handlers is marshalled back to the thread that owns the TextBlocks.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;
        /// <summary>
        /// Every label shares font size 9 and, when the resource lookup finds it, the
        /// "TextBlockAnimated" style. Subscribing before Init means later name or model changes on
        /// the model refresh the label without a separate call.
        /// </summary>
        public VP_BranchT4( BranchT4 branchT4, Point OffsetRootPt):base(branchT4)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(Thread.CurrentThread);
            m_Type = PipingCompoentType.BranchT4;
            m_PipeBranchT4 = branchT4;
            this.DataContext = m_PipeBranchT4;
            m_OffsetRootReferencePt = OffsetRootPt;
            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 9;
            object style = this.TryFindResource("TextBlockAnimated");
            if (style != null)
            {
                m_BranchNameAndModel.Style = style as System.Windows.Style;
            }

            m_VarPipe_T = new TextBlock();
            m_VarPipe_1 = new TextBlock();
            m_VarPipe_2 = new TextBlock();
            m_VarPipe_3 = new TextBlock();
            m_VarPipe_4 = new TextBlock();
            m_VarPipe_T.FontSize = 9;
            m_VarPipe_1.FontSize = 9;
            m_VarPipe_2.FontSize = 9;
            m_VarPipe_3.FontSize = 9;
            m_VarPipe_4.FontSize = 9;
            if (style != null)
            {
                m_VarPipe_T.Style = style as System.Windows.Style;
                m_VarPipe_1.Style = style as System.Windows.Style;
                m_VarPipe_2.Style = style as System.Windows.Style;
                m_VarPipe_3.Style = style as System.Windows.Style;
                m_VarPipe_4.Style = style as System.Windows.Style;
            }
            this.m_PipeBranchT4.PropertyChanged += m_PipeBranchT4_PropertyChanged;
            Init();
        }
        #region Public method
        /// <summary>
        /// The model this view draws; it is also the DataContext, and its m_ReferPoisiton is the
        /// stored grid location of the device.
        /// </summary>
        public BranchT4 m_PipeBranchT4 { get; protected set; }
        public TextBlock m_BranchNameAndModel { get; set; }
        /// <summary>
        /// Offsets in this group are relative to m_ActualPosition and are assigned in IntiPipe;
        /// they stay at (0,0) until then.
        /// </summary>
        public Point m_BranchNameAndModelOffset { get; set; }
        public TextBlock m_VarPipe_T{get;set;}
        public TextBlock m_VarPipe_1 { get; set; }
        public TextBlock m_VarPipe_2 { get; set; }
        public TextBlock m_VarPipe_3 { get; set; }
        public TextBlock m_VarPipe_4 { get; set; }
        public Point m_VarPipe_TOffset { get; set; }
        public Point m_VarPipe_1Offset { get; set; }
        public Point m_VarPipe_2Offset { get; set; }
        public Point m_VarPipe_3Offset { get; set; }
        public Point m_VarPipe_4Offset { get; set; }
        /// <summary>
        /// One drawn pipe per model outlet, created in IntiPipe; SetActualPosition and Moving
        /// dereference them, so they must exist before any placement call.
        /// </summary>
        public VP_CuPipe m_Pipe1 { get; set; }
        public VP_CuPipe m_Pipe2 { get; set; }
        public VP_CuPipe m_Pipe3 { get; set; }
        public VP_CuPipe m_Pipe4 { get; set; }
        /// <summary>
        /// Only name or customer-model changes re-render the name label; the variable-pipe labels
        /// keep their text until InitVariablePipeMark is called again.
        /// </summary>
        private void m_PipeBranchT4_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_DevName":
                case "m_strModelCustomer":
                    InitBranchMark();
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region Private method
        /// <summary>
        /// IntiPipe must come first: it creates m_Pipe1..m_Pipe4 and sets m_Offset and the label
        /// offsets that InitPosition's SetActualPosition uses, and those pipe fields would
        /// otherwise be null.
        /// </summary>
        private void Init()
        {
            IntiPipe();
            InitPosition();
            this.InitBranchMark();
            this.InitVariablePipeMark();
            this.InitDownstreamAHUKIT();
        }
        /// <summary>
        /// Each outlet whose next device is an AHU kit or a combined Y kit asks the factory to
        /// refresh that device, passing this view; other device types are left alone.
        /// </summary>
        private void InitDownstreamAHUKIT()
        {
            if (this.m_Pipe1.m_Pipe.m_NextDev is P_AHUKIT || this.m_Pipe1.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(this.m_Pipe1.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (this.m_Pipe2.m_Pipe.m_NextDev is P_AHUKIT || this.m_Pipe2.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(this.m_Pipe2.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (this.m_Pipe3.m_Pipe.m_NextDev is P_AHUKIT || this.m_Pipe3.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(this.m_Pipe3.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
            if (this.m_Pipe4.m_Pipe.m_NextDev is P_AHUKIT || this.m_Pipe4.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(this.m_Pipe4.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
        }
        /// <summary>
        /// Every start point is the device's actual grid position plus m_Offset (10,15) plus the
        /// outlet offset; e.g. with the reference at actual (0,0), pipe 1 starts at (52,40) and
        /// pipe 4 at (390,40). End points come from the factory's entrance position of each
        /// outlet's next device, so every outlet must have a non-null downstream device here.
        /// </summary>
        private void IntiPipe()
        {
            m_Offset = new Point(10, 15);
            Point referPointActual = GridHelper.GetActualPosition(m_PipeBranchT4.m_ReferPoisiton);

            // The four outlets sit on one row 25 px below the device origin, spaced out to X 42,
            // 140, 260 and 380.
            Point Pipe1Offset =new Point(42,25)  ;
            Point Pipe2Offset =new Point(140,25) ;
            Point Pipe3Offset = new Point(260, 25);
            Point Pipe4Offset =new Point(380,25) ;
            Point Pipe1StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe1Offset.X, referPointActual.Y + m_Offset.Y + Pipe1Offset.Y);
            Point Pipe1EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe1.m_NextDev.m_GuidSelf);
            PointCollection Pipe1 = GetPoints(Pipe1StartPoint, Pipe1EndPoint,Pipe1Offset);

            Point Pipe2StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe2Offset.X, referPointActual.Y + m_Offset.Y + Pipe2Offset.Y);
            Point Pipe2EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe2.m_NextDev.m_GuidSelf);
            PointCollection Pipe2 = GetPoints(Pipe2StartPoint, Pipe2EndPoint, Pipe2Offset);

            Point Pipe3StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe3Offset.X, referPointActual.Y + m_Offset.Y + Pipe3Offset.Y);
            Point Pipe3EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe3.m_NextDev.m_GuidSelf);
            PointCollection Pipe3 = GetPoints(Pipe3StartPoint, Pipe3EndPoint, Pipe3Offset);

            Point Pipe4StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe4Offset.X, referPointActual.Y + m_Offset.Y + Pipe4Offset.Y);
            Point Pipe4EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe4.m_NextDev.m_GuidSelf);
            PointCollection Pipe4 = GetPoints(Pipe4StartPoint, Pipe4EndPoint, Pipe4Offset);
            // 设置位置偏移量
            Point referApsolutePoint = m_ActualPosition;
            this.m_Pipe1 = new VP_CuPipe(m_PipeBranchT4.m_Pipe1, Pipe1, Pipe1Offset);
            this.m_Pipe2 = new VP_CuPipe(m_PipeBranchT4.m_Pipe2, Pipe2, Pipe2Offset);
            this.m_Pipe3 = new VP_CuPipe(m_PipeBranchT4.m_Pipe3, Pipe3, Pipe3Offset);
            this.m_Pipe4 = new VP_CuPipe(m_PipeBranchT4.m_Pipe4, Pipe4, Pipe4Offset);
            // Labels sit relative to the device origin: the name 18 px above it, each pipe's
            // diameter 5 px right of its outlet, the length/elbow text 10 px lower and the
            // outlet's variable-pipe text 30 px lower.
            this.m_BranchNameAndModelOffset = new Point(0,-18);
            this.m_Pipe1.m_PipingDiameterOffset = new Point(Pipe1Offset.X+5, Pipe1Offset.Y);
            this.m_Pipe1.m_PipingLengthAndElbowOffset = new Point(Pipe1Offset.X + 5, Pipe1Offset.Y+ 10);
            this.m_Pipe2.m_PipingDiameterOffset = new Point(Pipe2Offset.X + 5, Pipe2Offset.Y);
            this.m_Pipe2.m_PipingLengthAndElbowOffset = new Point(Pipe2Offset.X + 5, Pipe2Offset.Y + 10);
            this.m_Pipe3.m_PipingDiameterOffset = new Point(Pipe3Offset.X + 5, Pipe3Offset.Y);
            this.m_Pipe3.m_PipingLengthAndElbowOffset = new Point(Pipe3Offset.X + 5, Pipe3Offset.Y + 10);
            this.m_Pipe4.m_PipingDiameterOffset = new Point(Pipe4Offset.X + 5, Pipe4Offset.Y);
            this.m_Pipe4.m_PipingLengthAndElbowOffset = new Point(Pipe4Offset.X + 5, Pipe4Offset.Y + 10);
            // The total variable-pipe label goes 10 px left of and 55 px below the origin, not
            // beside any outlet.
            this.m_VarPipe_TOffset = new Point(-10 + 0, 15 + 40);
            this.m_VarPipe_1Offset = new Point(Pipe1Offset.X + 5, Pipe1Offset.Y + 30);
            this.m_VarPipe_2Offset = new Point(Pipe2Offset.X + 5, Pipe2Offset.Y + 30);
            this.m_VarPipe_3Offset = new Point(Pipe3Offset.X + 5, Pipe3Offset.Y + 30);
            this.m_VarPipe_4Offset = new Point(Pipe4Offset.X + 5, Pipe4Offset.Y + 30);
        }

        /// <summary>
        /// Builds an L-shaped route relative to the start point: straight down to the end's height,
        /// then across to the end. E.g. start (100,200) and end (300,350) give (0,0), (0,150),
        /// (200,150).
        /// </summary>
        private PointCollection GetPoints(Point P_StartPoint, Point P_EndPoint, Point OffsetPoint)
        {
            PointCollection Pipe = new PointCollection();

            // 起始点已当前定点为原点(0,0)
            Pipe.Add(new Point(0, 0));
            Pipe.Add(new Point(0, P_EndPoint.Y - P_StartPoint.Y));
            Pipe.Add(new Point(P_EndPoint.X - P_StartPoint.X,  P_EndPoint.Y - P_StartPoint.Y));
            return Pipe;
        }
        /// <summary>
        /// Same L-shaped route, but the last point stops 16 px short in X; with start (100,200) and
        /// end (300,350) it is (184,150) instead of (200,150).
        /// </summary>
        private PointCollection GetPointsReverse(Point P_StartPoint, Point P_EndPoint, Point OffsetPoint)
        {
            PointCollection Pipe = new PointCollection();

            // 起始点已当前定点为原点(0,0)
            Pipe.Add(new Point(0, 0));
            Pipe.Add(new Point(0, P_EndPoint.Y - P_StartPoint.Y));
            Pipe.Add(new Point(P_EndPoint.X - P_StartPoint.X-16, P_EndPoint.Y - P_StartPoint.Y));
            return Pipe;
        }
        /// <summary>
        /// Places the device at its grid position, then Align re-places it with m_Offset added,
        /// reading the reference that the first SetActualPosition call has just written back to the
        /// model.
        /// </summary>
        private void InitPosition()
        {
            Point desPT = GridHelper.GetActualPosition(this.m_PipeBranchT4.m_ReferPoisiton);
            this.SetActualPosition(desPT);
            Align();
        }

        /// <summary>
        /// Actual position is the reference point's canvas position shifted by m_Offset, e.g.
        /// (10,15) right and down.
        /// </summary>
        public override void Align()
        {
            Point desPT = GridHelper.GetActualPosition(this.m_PipeBranchT4.m_ReferPoisiton);
            Point actualPoisition = new Point(desPT.X + m_Offset.X, desPT.Y + m_Offset.Y);
            SetActualPosition(actualPoisition);
        }

        /// <summary>
        /// Each pipe gets the new device position, and every label is put at that position plus its
        /// own offset, so the whole group moves as one.
        /// </summary>
        public override void SetActualPosition(Point pt)
        {
            // 更新本身坐标
            base.SetActualPosition(pt);

            // 对T型三通上的三通管进行更新
            this.m_Pipe1.SetPosition(this.m_ActualPosition);
            this.m_Pipe2.SetPosition(this.m_ActualPosition);
            this.m_Pipe3.SetPosition(this.m_ActualPosition);
            this.m_Pipe4.SetPosition(this.m_ActualPosition);

            // 对附加内容进行更新
            Canvas.SetLeft(this.m_BranchNameAndModel, this.m_ActualPosition.X + this.m_BranchNameAndModelOffset.X);
            Canvas.SetTop(this.m_BranchNameAndModel, this.m_ActualPosition.Y + this.m_BranchNameAndModelOffset.Y);

            Canvas.SetLeft(this.m_VarPipe_T, this.m_ActualPosition.X + this.m_VarPipe_TOffset.X);
            Canvas.SetTop(this.m_VarPipe_T, this.m_ActualPosition.Y + this.m_VarPipe_TOffset.Y);

            Canvas.SetLeft(this.m_VarPipe_1, this.m_ActualPosition.X + this.m_VarPipe_1Offset.X);
            Canvas.SetTop(this.m_VarPipe_1, this.m_ActualPosition.Y + this.m_VarPipe_1Offset.Y);

            Canvas.SetLeft(this.m_VarPipe_2, this.m_ActualPosition.X + this.m_VarPipe_2Offset.X);
            Canvas.SetTop(this.m_VarPipe_2, this.m_ActualPosition.Y + this.m_VarPipe_2Offset.Y);

            Canvas.SetLeft(this.m_VarPipe_3, this.m_ActualPosition.X + this.m_VarPipe_3Offset.X);
            Canvas.SetTop(this.m_VarPipe_3, this.m_ActualPosition.Y + this.m_VarPipe_3Offset.Y);

            Canvas.SetLeft(this.m_VarPipe_4, this.m_ActualPosition.X + this.m_VarPipe_4Offset.X);
            Canvas.SetTop(this.m_VarPipe_4, this.m_ActualPosition.Y + this.m_VarPipe_4Offset.Y);
            // 更新T型三通的实际坐标到参考坐标
            this.m_PipeBranchT4.m_ReferPoisiton = GridHelper.GetReferPosition(this.m_ActualPosition);
        }

        /// <summary>
        /// The entrance is the offset device origin moved 4 px down.
        /// </summary>
        public override Point GetEntrancePosition()
        {
            Point desPT = GridHelper.GetActualPosition(this.m_PipeBranchT4.m_ReferPoisiton);
            return new Point(desPT.X + m_Offset.X,desPT.Y+ m_Offset.Y+4);
        }
        /// <summary>
        /// Rebuilds the route of the outlet that feeds DownstreamDev and returns it as a path
        /// starting at the downstream end. If several outlets lead to the same device, the last
        /// match wins; if none do, the route stays empty and ExportPoints comes back empty.
        /// </summary>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            ExportPosition ep = new ExportPosition();
            PointCollection Pipe = new PointCollection();
            // Resets m_Offset to (10,15), the same value IntiPipe sets, so start points match the
            // drawn pipes.
            m_Offset = new Point(10, 15);
            Point referPointActual = GridHelper.GetActualPosition(m_PipeBranchT4.m_ReferPoisiton);

            Point Pipe1Offset = new Point(42, 25);
            Point Pipe2Offset = new Point(140, 25);
            Point Pipe3Offset = new Point(260, 25);
            Point Pipe4Offset = new Point(380, 25);
            if (this.m_PipeBranchT4.m_Pipe1.m_NextDev == DownstreamDev)
            {
                Point Pipe1StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe1Offset.X, referPointActual.Y + m_Offset.Y + Pipe1Offset.Y);
                Point Pipe1EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe1.m_NextDev.m_GuidSelf);
                Pipe = GetPointsReverse(Pipe1StartPoint, Pipe1EndPoint, Pipe1Offset);


            }
            if (this.m_PipeBranchT4.m_Pipe2.m_NextDev == DownstreamDev)
            {
                Point Pipe2StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe2Offset.X, referPointActual.Y + m_Offset.Y + Pipe2Offset.Y);
                Point Pipe2EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe2.m_NextDev.m_GuidSelf);
               Pipe = GetPointsReverse(Pipe2StartPoint, Pipe2EndPoint, Pipe2Offset);


            }
            if (this.m_PipeBranchT4.m_Pipe3.m_NextDev == DownstreamDev)
            {
                Point Pipe3StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe3Offset.X, referPointActual.Y + m_Offset.Y + Pipe3Offset.Y);
                Point Pipe3EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe3.m_NextDev.m_GuidSelf);
                 Pipe=GetPointsReverse(Pipe3StartPoint, Pipe3EndPoint, Pipe3Offset);

            }
            if (this.m_PipeBranchT4.m_Pipe4.m_NextDev == DownstreamDev)
            {
                Point Pipe4StartPoint = new Point(referPointActual.X + m_Offset.X + Pipe4Offset.X, referPointActual.Y + m_Offset.Y + Pipe4Offset.Y);
                Point Pipe4EndPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT4.m_Pipe4.m_NextDev.m_GuidSelf);
                Pipe = GetPointsReverse(Pipe4StartPoint, Pipe4EndPoint, Pipe4Offset);

            }
            // LINQ Reverse does not reorder Pipe, so Pipe.Last() stays the route's far end and
            // becomes the origin. E.g. (0,0), (0,150), (184,150) come out as (0,0), (-184,0),
            // (-184,-150).
            foreach (Point item in Pipe.Reverse())
            {
                Point NewPoiunt = new Point(item.X - Pipe.Last().X, item.Y - Pipe.Last().Y);
                ep.ExportPoints.Add(NewPoiunt);
            }

            return ep;
        }



        /// <summary>
        /// Same as SetActualPosition, but the grid reference is not written back to the model, so
        /// while dragging the stored location stays as it was until SetActualPosition runs.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);

            // 对T型三通上的三通管进行更新
            this.m_Pipe1.SetPosition(this.m_ActualPosition);
            this.m_Pipe2.SetPosition(this.m_ActualPosition);
            this.m_Pipe3.SetPosition(this.m_ActualPosition);
            this.m_Pipe4.SetPosition(this.m_ActualPosition);

            // 对附加内容进行更新
            Canvas.SetLeft(this.m_VarPipe_T, this.m_ActualPosition.X + this.m_VarPipe_TOffset.X);
            Canvas.SetTop(this.m_VarPipe_T, this.m_ActualPosition.Y + this.m_VarPipe_TOffset.Y);

            Canvas.SetLeft(this.m_VarPipe_1, this.m_ActualPosition.X + this.m_VarPipe_1Offset.X);
            Canvas.SetTop(this.m_VarPipe_1, this.m_ActualPosition.Y + this.m_VarPipe_1Offset.Y);

            Canvas.SetLeft(this.m_VarPipe_2, this.m_ActualPosition.X + this.m_VarPipe_2Offset.X);
            Canvas.SetTop(this.m_VarPipe_2, this.m_ActualPosition.Y + this.m_VarPipe_2Offset.Y);

            Canvas.SetLeft(this.m_VarPipe_3, this.m_ActualPosition.X + this.m_VarPipe_3Offset.X);
            Canvas.SetTop(this.m_VarPipe_3, this.m_ActualPosition.Y + this.m_VarPipe_3Offset.Y);

            Canvas.SetLeft(this.m_VarPipe_4, this.m_ActualPosition.X + this.m_VarPipe_4Offset.X);
            Canvas.SetTop(this.m_VarPipe_4, this.m_ActualPosition.Y + this.m_VarPipe_4Offset.Y);


            Canvas.SetLeft(this.m_BranchNameAndModel, this.m_ActualPosition.X + this.m_BranchNameAndModelOffset.X);
            Canvas.SetTop(this.m_BranchNameAndModel, this.m_ActualPosition.Y + this.m_BranchNameAndModelOffset.Y);

        }
        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }
        /// <summary>
        /// Only stores the new grid reference; nothing is redrawn until Align or SetActualPosition
        /// runs.
        /// </summary>
        public override void SetReferencePosition(Point ReferPt)
        {
            this.m_PipeBranchT4.m_ReferPoisiton = ReferPt;
        }

        public override Point GetReferencePosition()
        {
            return this.m_PipeBranchT4.m_ReferPoisiton;
        }
        /// <summary>
        /// The footprint spans two rows of 120x70 grid cells: four cells on the device's row and
        /// five on the row below, joined with CombinedGeometry's default union. E.g. root offset
        /// (2,1) gives rectangles (240,70,480,70) and (240,140,600,70).
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry combinedGeometry = new CombinedGeometry();
            Point combinedGeometryPoint = new Point(this.m_OffsetRootReferencePt.X * 120, this.m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry rectangleGeometry=new RectangleGeometry(new Rect(combinedGeometryPoint, new Size( 120*4, 70)));
            RectangleGeometry rectangleGeometry2 = new RectangleGeometry(new Rect(new Point(combinedGeometryPoint.X, combinedGeometryPoint.Y+70), new Size(120 * 5, 70)));
            combinedGeometry.Geometry1 = rectangleGeometry;
            combinedGeometry.Geometry2 = rectangleGeometry2;
            return combinedGeometry;
        }

        /// <summary>
        /// The text is built on the calling thread; only the assignment is sent synchronously
        /// through the captured dispatcher, since PropertyChanged may arrive on another thread.
        /// </summary>
        public void InitBranchMark()
        {
            string strBranchNameAndModel = string.Format("{0} : {1}", this.m_PipeBranchT4.m_DevName, this.m_PipeBranchT4.m_strModelCustomer);
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_BranchNameAndModel.Text = strBranchNameAndModel;
            }));

        }
        /// <summary>
        /// All five strings are computed first, then all are set in one dispatcher call, so the
        /// labels change together.
        /// </summary>
        public void InitVariablePipeMark()
        {
            string newVarPipe_T = InitBranchPipeMark(this.m_PipeBranchT4.m_branchTotal, "T_R/E:");
            string newVarPipe_1 = InitBranchPipeMark(this.m_PipeBranchT4.m_Branch1, "1_R/E:");
            string newVarPipe_2 = InitBranchPipeMark(this.m_PipeBranchT4.m_Branch2, "2_R/E:");
            string newVarPipe_3 = InitBranchPipeMark(this.m_PipeBranchT4.m_Branch3, "3_R/E:");
            string newVarPipe_4 = InitBranchPipeMark(this.m_PipeBranchT4.m_Branch4, "4_R/E:");
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_VarPipe_T.Text = newVarPipe_T;
                m_VarPipe_1.Text = newVarPipe_1;
                m_VarPipe_2.Text = newVarPipe_2;
                m_VarPipe_3.Text = newVarPipe_3;
                m_VarPipe_4.Text = newVarPipe_4;
            }));
        }
        /// <summary>
        /// Returns "" when none of the three variable pipes has a model; otherwise the id followed
        /// by one line per pipe that has one. E.g. id "1_R/E:" and a high-gas pipe whose customer
        /// model is "ABC(12)" give "1_R/E:\nHG:ABC".
        /// </summary>
        public string InitBranchPipeMark(BranchPipe bp, string id)
        {
            string strResult = id;
            if (string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel) && string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel) && string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                strResult = "";
            }
            else
            {
                // Presence is tested on m_strModel, but the shown text comes from
                // m_strModelCustomer, cut at its first '('; with no '(' the whole string is kept.
                if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
                {
                    strResult += "\nHG:" + bp.m_varPipe_GH.m_strModelCustomer.Split('(')[0];
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
                {
                    strResult += "\nLG:"+ bp.m_varPipe_GL.m_strModelCustomer.Split('(')[0];
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
                {
                    strResult += "\nLQ:"+ bp.m_varPipe_L.m_strModelCustomer.Split('(')[0];
                }
            }
            return strResult;
        }
        #endregion
    }
}
