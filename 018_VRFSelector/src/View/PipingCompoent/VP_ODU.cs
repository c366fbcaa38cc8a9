/*
 * Builds the canvas view of an outdoor unit in the piping diagram, bound to its P_ODU model. The
 * constructor decides whether the unit is the last one on its line. A unit is last when its
 * upstream device is a main pipe, or when it is a BranchY whose m_Pipe1 leads to this unit. Only a
 * last unit gets a VP_UnitMark, kept 150,40 from its position. Positions come from the model's
 * m_ReferPoisiton through GridHelper, as in VP_Generator. GetHESPGasPipeEntrancePosition is the
 * target VP_Generator routes its copper pipe to.
 */
namespace VRFSelector.View.PipingCompoent
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using VRFSelector.View.PipingCompoent.Enum;
    using System;
    using VRFProject.Piping.PipingComponent;
    using VRFProject.Piping.PipingComponent.Device;
    using System.Windows.Threading;
    using System.Threading;
    using VRFSelector.View.ViewCommon;

    [Serializable]
    public class VP_ODU : VP_BaseDevELe
    {
        Dispatcher CurrDispatcher;

        public VP_ODU(P_ODU ODU, Point OffsetRootPt)
            : base(ODU)
        {
            CurrDispatcher = Dispatcher.FromThread(Thread.CurrentThread);

            this.m_Type = PipingCompoentType.ODU;

            this.m_PipeODU = ODU;
            this.DataContext = this.m_PipeODU;

            this.m_Offset = new Point(10, 10);
            this.m_OffsetRootReferencePt = OffsetRootPt;
            // m_IsLast has no setter, so the backing field is set directly. It must be decided
            // before the check below creates the unit mark.
            if (ODU.m_UpstreamDev is P_MainPipe)
            {
                this.isLast = true;
            }
            else if (ODU.m_UpstreamDev is BranchY)
            {
                BranchY by = ODU.m_UpstreamDev as BranchY;
                // Under a BranchY, only the unit on m_Pipe1 counts as last; the other branch gets
                // no mark.
                if (ODU == by.m_Pipe1.m_NextDev)
                {
                    this.isLast = true;
                }
            }
            if (this.m_IsLast)
            {
                this.m_UnitMarkOffsetPt = new Point(150, 40);
                this.m_UnitMark = new VP_UnitMark(ODU);
                this.m_UnitMark.Visibility = Visibility.Visible;
            }
            InitPosition();
        }

        private P_ODU _PipeODU;

        /// <summary>
        /// 配管组件指向的界面树节点
        /// </summary>
        public P_ODU m_PipeODU
        {
            get
            {
                return this._PipeODU;
            }
            protected set
            {
                this._PipeODU = value;
            }
        }
        private bool isLast = false;
        public bool m_IsLast
        {
            get
            {
                return isLast;
            }
        }
        private VP_UnitMark _UnitMark;
        public VP_UnitMark m_UnitMark
        {
            get
            {
                return this._UnitMark;
            }
            protected set
            {
                this._UnitMark = value;
            }
        }
        private Point _UnitMarkOffsetPt;
        public Point m_UnitMarkOffsetPt
        {
            get
            {
                return this._UnitMarkOffsetPt;
            }
            protected set
            {
                this._UnitMarkOffsetPt = value;
            }
        }

        public override void Align()
        {
            // Unlike SetActualPosition, this sets m_ActualPosition and the canvas position
            // directly and does not write the reference position back to the model.
            Point ptRefActPt = GridHelper.GetActualPosition(this._PipeODU.m_ReferPoisiton);
            this.m_ActualPosition = new Point(ptRefActPt.X + m_Offset.X, ptRefActPt.Y + m_Offset.Y);
            Canvas.SetLeft(this, this.m_ActualPosition.X);
            Canvas.SetTop(this, this.m_ActualPosition.Y);
            if (this.m_IsLast)
            {
                // The mark is placed from the reference point, without m_Offset, while
                // SetActualPosition places it from the given point.
                Canvas.SetLeft(this.m_UnitMark, ptRefActPt.X + this.m_UnitMarkOffsetPt.X);
                Canvas.SetTop(this.m_UnitMark, ptRefActPt.Y + this.m_UnitMarkOffsetPt.Y);
            }
        }

        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);

            if (m_IsLast)
            {
                Canvas.SetLeft(this.m_UnitMark, pt.X + this.m_UnitMarkOffsetPt.X);
                Canvas.SetTop(this.m_UnitMark, pt.Y + this.m_UnitMarkOffsetPt.Y);
            }

            this._PipeODU.m_ReferPoisiton = GridHelper.GetReferPosition(this.m_ActualPosition);
        }

        /// <summary>
        /// Places the element at the raw reference point, storing it in the model, then Align
        /// shifts it by m_Offset (10,10).
        /// </summary>
        private void InitPosition()
        {
            Point ptRefActPt = GridHelper.GetActualPosition(this._PipeODU.m_ReferPoisiton);
            SetActualPosition(ptRefActPt);
            Align();
        }

        public override Point GetEntrancePosition()
        {
            Point ptRefActPt = GridHelper.GetActualPosition(this._PipeODU.m_ReferPoisiton);
            // Entrance is 45 right of (offset 10 + 35) and 128 below (140 - 12) the reference
            // point.
            return new Point(ptRefActPt.X + m_Offset.X + 35, ptRefActPt.Y + 140 - 12);
        }

        public override ExportPosition GetEleBranchExportPositionOfDownStream(VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            // Returns null whatever the downstream device is.
            return null;
        }

        public Point GetHESPGasPipeEntrancePosition()
        {
            Point ptRefActPt = GridHelper.GetActualPosition(this._PipeODU.m_ReferPoisiton);
            // The gas pipe entrance lies 20 px right of and 3 px above the one returned by
            // GetEntrancePosition.
            return new Point(ptRefActPt.X + m_Offset.X + 35 + 20, ptRefActPt.Y + 140 - 15);
        }

        public override void SetReferencePosition(Point ReferPt)
        {
            this._PipeODU.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return this._PipeODU.m_ReferPoisiton;
        }
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry result = new CombinedGeometry();
            // Same grid scaling as VP_Generator: each root offset cell is 120 by 70, and the
            // region covers 120 by 140.
            Point ptStart = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry SquareRegion = new RectangleGeometry(new Rect(ptStart, new System.Windows.Size(120, 140)));
            result.Geometry1 = SquareRegion;

            return result;
        }
    }
}
