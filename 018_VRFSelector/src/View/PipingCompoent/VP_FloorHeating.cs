/*
 * Draws a floor-heating room on the piping diagram as a view element bound to a P_HeatingRoom
 * model, with a label showing the room's total heating load. The constructor fixes the drawing
 * offsets, creates and styles the labels, subscribes to the model's PropertyChanged, then
 * positions the element and fills the label. Position flows from the model's grid reference point
 * through GridHelper to canvas coordinates in Align and SetActualPosition. SetActualPosition
 * writes a reference point back to the model, so both share that point. Label text is written
 * through the dispatcher captured at construction.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using VRFSelector.View.ViewCommon;
using VRFDataBase;
using VRFSelector.Common;
using VRFProject.Piping.PipingComponent;
using System.Windows.Media;
using VRFProject;
using VRFCommon;
using VRFCommon.Units;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent.Enum;
using System.ComponentModel;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_FloorHeating : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the thread that built the element; Dispatcher.FromThread returns null when
        /// that thread has none, so the element must be created on a thread running a dispatcher or
        /// later label updates fail.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;
        public VP_FloorHeating(P_HeatingRoom FloorHeating, Point OffsetRootPt)
            : base(FloorHeating)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            this.m_Type = PipingCompoentType.FloorHeating;
            this.m_PipeHeatingRoom = FloorHeating;
            this.DataContext = m_PipeHeatingRoom;
            this.m_Offset = new Point(40, 9);
            this.m_OffsetRootReferencePt = OffsetRootPt;
            this.m_ctlHeightDiffOffset = new Point(30, -2);
            // The unit mark sits below the element at (5, 70) when the upstream device is a
            // BranchCombined, and to its right at (125, 5) otherwise.
            if (m_PipeHeatingRoom.m_UpstreamDev is BranchCombined)
            {
                this.m_UnitMarkOffsetPt = new Point(5, 70);
            }
            else
            {
                this.m_UnitMarkOffsetPt = new Point(125, 5);
            }

            this.m_ctlHeightDiff = new TextBlock();
            this.m_ctlHeightDiff.FontSize = 9;
            this.m_ctlHeatLoad = new TextBlock();
            this.m_ctlHeatLoad.FontSize = 10;
            // The heat load label sits 55 right of and 10 below the drawing offset; with m_Offset
            // (40, 9) that is (95, 19) from the element's actual position.
            m_ctlHeatLoadOffset = new Point(m_Offset.X + 55, m_Offset.Y + 10);
            // The style is applied only if the resource is found, so the labels keep default
            // styling when it is absent.
            object styleTab = TryFindResource("TextBlockAnimated");
            if (styleTab != null)
            {
                this.m_ctlHeightDiff.Style = (Style)styleTab;
                this.m_ctlHeatLoad.Style = (Style)styleTab;
            }
            this.m_PipeHeatingRoom.PropertyChanged += new PropertyChangedEventHandler(m_PipeHeatingRoom_PropertyChanged);
            SetPosition();
          
            InitPipeHeatingRoom();
        }

        void m_IDU_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_IDUDgnContext":
                case "m_douFailToODU":
                    InitctlHeightDiff();
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Only m_TotalHeatingLoad rebuilds the heat load text; every other property change is
        /// ignored.
        /// </summary>
        void m_PipeHeatingRoom_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_TotalHeatingLoad":
                    InitPipeHeatingRoom();
                    break;
                default:
                    return;
            }
        }
        public TextBlock m_ctlHeatLoad { get; protected set; }

        public Point m_ctlHeatLoadOffset { get; set; }

        public P_HeatingRoom m_PipeHeatingRoom { get; protected set; }

        public TextBlock m_ctlHeightDiff { get; protected set; }

        public Point m_ctlHeightDiffOffset { get; set; }

        public VP_UnitMark m_UnitMark { get; protected set; }

        public Point m_UnitMarkOffsetPt { get; protected set; }
       
        /// <summary>
        /// 绘制基点，关联管路基点
        /// </summary>
        public override void Align()
        {
            // The actual position is the model's reference point converted by GridHelper plus
            // m_Offset; a reference that maps to (100, 200) gives (140, 209).
            Point _referActualPoint = GridHelper.GetActualPosition(this.m_PipeHeatingRoom.m_ReferPoisiton);

            Point n_actualPoint = new Point(_referActualPoint.X + m_Offset.X, _referActualPoint.Y + m_Offset.Y);
            this.SetActualPosition(n_actualPoint);

        }

        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);


            // The heat load label follows the element by its fixed offset, then the model's
            // reference point is recomputed from the new actual position.
            Canvas.SetLeft(m_ctlHeatLoad, m_ActualPosition.X + m_ctlHeatLoadOffset.X);
            Canvas.SetTop(m_ctlHeatLoad, m_ActualPosition.Y + m_ctlHeatLoadOffset.Y);
            this.m_PipeHeatingRoom.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }
        /// <summary>
        /// 设置基点
        /// </summary>
        private void SetPosition()
        {
            // First places the element at the bare reference point, then Align shifts it by
            // m_Offset.
            Point _referActualPoint = GridHelper.GetActualPosition(this.m_PipeHeatingRoom.m_ReferPoisiton);
            this.SetActualPosition(_referActualPoint);
            Align();
        }

        public override Point GetEntrancePosition()
        {
            Point _referActualPoint = GridHelper.GetActualPosition(this.m_PipeHeatingRoom.m_ReferPoisiton);
            // X uses m_Offset.X but Y adds a fixed 55 (70 - 15) instead of m_Offset.Y; a reference
            // mapping to (100, 200) gives an entrance at (140, 255).
            return new Point(_referActualPoint.X + m_Offset.X, _referActualPoint.Y + 70 - 15);
        }

        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            // Returns null for every downstream device, so callers must handle null.
            return null;
        }

        public override void SetReferencePosition(Point ReferPt)
        {
            this.m_PipeHeatingRoom.m_ReferPoisiton = ReferPt;
        }

        public override System.Windows.Point GetReferencePosition()
        {
            return this.m_PipeHeatingRoom.m_ReferPoisiton;
        }
        /// <summary>
        /// 返回板件区域
        /// </summary>
        /// <returns>板件区域</returns>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry UnitRegion = new CombinedGeometry();

            // The region is one 120 by 70 cell at the root offset counted in cells; OffsetRootPt
            // (2, 1) gives the rectangle from (240, 70) sized 120 by 70. Geometry2 stays unset.
            Point baseOffset = new Point(this.m_OffsetRootReferencePt.X * 120, this.m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry geometryDevEle = new RectangleGeometry(new Rect(baseOffset, new Size(120, 70)));
            UnitRegion.Geometry1 = geometryDevEle;
            return UnitRegion;
        }


        public void IsShowUnitMark(bool IsShow)
        {
            m_UnitMark.Visibility = IsShow ? Visibility.Visible : Visibility.Collapsed;
        }

        private void InitctlHeightDiff()
        {
        }

        private void InitPipeHeatingRoom()
        {
           
            // Invoke runs the update synchronously on the captured dispatcher, so a
            // PropertyChanged raised on another thread can still set the TextBlock. The text is
            // the localized label, the capacity value in UI units and the capacity symbol.
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_ctlHeatLoad.Text = string.Format("{0} : {1} {2}", LanguageHelper.GetControlLanguage("W81001"), m_PipeHeatingRoom.m_TotalHeatingLoad.UIValue_Capa, UnitsSymbol.CapacitySymbol);
            }
              ));
        }
    }
}
