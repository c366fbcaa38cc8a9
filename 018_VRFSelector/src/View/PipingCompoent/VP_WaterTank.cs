/*
 * Renders a water tank device with a height label and a name/model label placed at fixed offsets
 * from it. The constructor binds the model, sets m_Offset, creates both labels and subscribes to
 * model changes, then positions the tank and fills the labels. SetActualPosition moves the labels
 * with the tank and writes the grid reference back to the model. GetEleRegion reports a fixed
 * two-row box.
 */
using VRFProject;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingComponent;
using PipingComponent = VRFProject.Piping.PipingComponent;
using System;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.PipingCompoent;
using System.ComponentModel;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFProject.Piping.Enum;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 水箱
    /// </summary>
    [Serializable]
    public class VP_WaterTank : VP_BaseDevELe 
    {
        System.Windows.Threading.Dispatcher CurrDispatcher;

        public VP_WaterTank(VRFProject.Piping.PipingComponent.Device.P_WaterTank WaterTank, Point OffsetRootPt)
            : base(WaterTank)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.WaterTank;
            m_PipeWaterTank = WaterTank;
            this.DataContext = m_PipeWaterTank;
            // m_Offset must be set before the label offsets derived from it: (90,-2) for the
            // height text and (90,13) for the model text.
            m_Offset = new Point(40, 3);
            m_OffsetRootReferencePt = OffsetRootPt;
            
            m_ctlHeightDiff = new TextBlock();
            m_ctlWaterTankModel = new TextBlock();
          
            m_ctlHeightDiff.FontSize = 9;
            m_ctlHeightDiffOffset = new Point(m_Offset.X + 50, m_Offset.Y - 5);

            m_ctlWaterTankModel.FontSize = 10;
            m_ctlWaterTankModelOffset = new Point(m_Offset.X + 50, m_Offset.Y + 10);

            // The animated style is used only when the resource lookup succeeds.
            object Res = this.TryFindResource("TextBlockAnimated");
            if (Res != null)
            {
                m_ctlHeightDiff.Style = (Style)Res;
                m_ctlWaterTankModel.Style = (Style)Res;
            }

            m_PipeWaterTank.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_PipeWaterTank_PropertyChanged);
            // Positioning comes after the labels exist because SetActualPosition places them; the
            // text is filled afterwards.
            InitPosition();
            InitWaterTankMark();
        }

        /// <summary>
        /// Only a device name change or a property named "WaterTank" refreshes the labels; other
        /// names leave them as they are.
        /// </summary>
        void m_PipeWaterTank_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_DevName":
                case "WaterTank":
                    {
                        InitWaterTankMark();
                        break;
                    }
            }
        }


        public VRFProject.Piping.PipingComponent.Device.P_WaterTank m_PipeWaterTank { get;  protected set; }

        public TextBlock m_ctlHeightDiff { get;  protected set; }
        public Point m_ctlHeightDiffOffset { get; set; }

        public TextBlock m_ctlWaterTankModel { get; set; }
        public Point m_ctlWaterTankModelOffset  { get; set; }

        /// <summary>
        /// 改变水箱的标签
        /// </summary>
        public void InitWaterTankMark()
        {
            string strWaterTankNameAndModel = string.Empty;
            // A null device name falls back to the tank's own name. Example: name "WT1" and model
            // "M" give "WT1 : M".
            if (m_PipeWaterTank.m_DevName == null)
            {
                strWaterTankNameAndModel =string.Format("{0} : {1}", m_PipeWaterTank.m_WaterTank.m_strWName, m_PipeWaterTank.m_WaterTank.m_UnitModelCustomer);
            }
            else
            {
                strWaterTankNameAndModel = string.Format("{0} : {1}", m_PipeWaterTank.m_DevName, m_PipeWaterTank.m_WaterTank.m_UnitModelCustomer);
            }

            CurrDispatcher.Invoke(() =>
            {
                m_ctlWaterTankModel.Text = strWaterTankNameAndModel;
                // The height text is built inside the dispatcher call; for example, a fall of 5
                // with symbol "m" gives "H : 5 m".
                m_ctlHeightDiff.Text = string.Format("H : {0} {1}",m_PipeWaterTank.m_WaterTank.m_FallToODU.UIValue, VRFCommon.Units.UnitsSymbol.LengthSymbol);
            });
        }
        #region 重写函数
        /// <summary>
        /// 居中
        /// </summary>
        public override void Align()
        {
            // Recomputes the position from the model reference plus m_Offset (40,3), then
            // SetActualPosition writes a reference back from the result.
            Point EntrancePos = GridHelper.GetActualPosition(m_PipeWaterTank.m_ReferPoisiton);
            Point pos = new Point(EntrancePos.X + m_Offset.X, EntrancePos.Y + m_Offset.Y);
            SetActualPosition(pos);
        }
        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);
            // Both labels are placed at the actual position plus their own offsets.
            Canvas.SetLeft(m_ctlHeightDiff, m_ActualPosition.X + m_ctlHeightDiffOffset.X);
            Canvas.SetTop(m_ctlHeightDiff, m_ActualPosition.Y + m_ctlHeightDiffOffset.Y);
            Canvas.SetLeft(m_ctlWaterTankModel, m_ActualPosition.X + m_ctlWaterTankModelOffset.X);
            Canvas.SetTop(m_ctlWaterTankModel, m_ActualPosition.Y + m_ctlWaterTankModelOffset.Y);
            // The model reference is derived from the actual position through GridHelper on every
            // call.
            m_PipeWaterTank.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }
        #endregion

        #region 帮助函数
        /// <summary>
        /// Places the tank at its reference position, then Align shifts it by m_Offset.
        /// </summary>
        private void InitPosition()
        {
            var Pos = GridHelper.GetActualPosition(m_PipeWaterTank.m_ReferPoisiton);
            SetActualPosition(Pos); Align();
        }
    
        public override Point GetEntrancePosition()
        {
            var Pos = GridHelper.GetActualPosition(m_PipeWaterTank.m_ReferPoisiton);
            // The entrance is 40 right of and 52 below (70-18) the reference point's actual
            // position.
            return new Point(Pos.X + 40, Pos.Y + 70 - 18);
        }
        /// <summary>
        /// A tank reports no branch export position, so callers get null.
        /// </summary>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(PipingComponent.BaseConnDev DownstreamDev)
        {
            return null;
        }

        public override void SetReferencePosition(Point ReferPt)
        {
            // Only writes the model reference; nothing is repositioned here.
            m_PipeWaterTank.m_ReferPoisiton = ReferPt;
        }

        public override Point GetReferencePosition()
        {
            return m_PipeWaterTank.m_ReferPoisiton;
        }

        public override CombinedGeometry GetEleRegion()
        {
            // The region is one box 120 wide and 140 high at the root offset times 120 by 70; for
            // example, root (1,2) gives a box at (120,140).
            CombinedGeometry Combine = new CombinedGeometry();
          
            //垂直水管盒
            Point pt = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            System.Windows.Media.RectangleGeometry recVertival = new RectangleGeometry(new Rect(pt, new Size(120, 140)));
            Combine.Geometry1 = recVertival;
            return Combine;
        }
        #endregion
    }
}
