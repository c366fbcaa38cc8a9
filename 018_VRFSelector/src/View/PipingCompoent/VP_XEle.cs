/*
 * Extension-device element on the piping canvas, backed by an XDev model whose reference point
 * sets its position. It has no companion controls. Align converts the grid point, adds m_Offset
 * and places the element through the base SetActualPosition, which, unlike VP_IDU's override, does
 * not write the reference point back to the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFCommon;
using VRFSelector.Common;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 扩展室内机
    /// </summary>
    [Serializable]
    public class VP_XEle : VP_BaseDevELe
    {
        #region Construction

        public VP_XEle(VRFProject.Piping.PipingComponent.Device.XDev Dev, Point OffsetRootPt) : base(Dev)
        {
            m_Dev = Dev;
            // Sets the model's drag caption from the localized text for this key before the model
            // becomes the DataContext.
            m_Dev.m_dragText = LanguageHelper.GetControlLanguage("M30008");
            DataContext = m_Dev;
            m_Type = PipingCompoentType.XDev;
            m_Offset = new Point(30, 20);
            m_OffsetRootReferencePt = OffsetRootPt;

            InitPosition();
        }
        #endregion

        #region
        private VRFProject.Piping.PipingComponent.Device.XDev _Dev;
        /// <summary>
        /// 扩展设备的管路元素模型
        /// </summary>
        public VRFProject.Piping.PipingComponent.Device.XDev m_Dev { get { return _Dev; } protected set { _Dev = value; } }
        #endregion
        #region 公开方法
        /// <summary>
        /// 对齐操作
        /// </summary>
        public override void Align()
        {
            Point PosActual = GridHelper.GetActualPosition(_Dev.m_ReferPoisiton);
            // For example, a grid point converting to (100, 200) puts the element at (130, 220).
            Point pt = new Point(PosActual.X + m_Offset.X, PosActual.Y + m_Offset.Y);

            SetActualPosition(pt);
        }
        public override Point GetEntrancePosition()
        {
            Point pt = GridHelper.GetActualPosition(_Dev.m_ReferPoisiton);
            // The entrance is 30 to the right of and 35 below the grid point, the same as for the
            // indoor unit.
            return new Point(pt.X + m_Offset.X, pt.Y + 35);
        }

        /// <summary>
        /// 获取流出方向第一条边支路出口的坐标
        /// </summary>
        /// <returns></returns>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            // The extension device has no downstream export points, so callers receive null.
            return null;
        }

        private void InitPosition()
        {
            Point pt = GridHelper.GetActualPosition(_Dev.m_ReferPoisiton);

            // This first placement is overridden at once by Align, so the element ends at the grid
            // point plus m_Offset.
            SetActualPosition(pt);
            Align();
        }
        public override void SetReferencePosition(Point ReferPt)
        {
            // Only the model is updated; the element stays where it is until Align runs.
            _Dev.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return _Dev.m_ReferPoisiton;
        }
        /// <summary>
        /// 获取元素占用的区域
        /// </summary>
        /// <returns></returns>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry Cm = new CombinedGeometry();
            // Uses the same 120×70 cell scheme as VP_IDU: cell (1, 0) covers (120, 0) to (240,
            // 70).
            Point PtPos = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry Rg = new RectangleGeometry(new Rect(PtPos, new Size(120, 70)));
            Cm.Geometry1 = Rg;

            return Cm;
        }
        #endregion
    }
}
