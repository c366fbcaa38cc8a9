/*
 * Abstract base for the device elements drawn on the piping canvas: each one wraps a BaseConnDev
 * model and places itself with Canvas.Left and Canvas.Top. Subclasses supply the grid-to-canvas
 * alignment, the reference and entrance points, the downstream export points and the occupied
 * region. This class stores the actual position and handles moving. Moving and MovingOffset both
 * go through the virtual SetActualPosition, so an override that also moves companion controls is
 * honoured during drags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.Common;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using VRFSelector.ViewModel.Model.PipingModel;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public abstract class VP_BaseDevELe:ContentControl
    {
        #region Construction
        /// <summary>
        /// The model is fixed at construction; m_PipeDev has a protected setter, so only subclasses
        /// can replace it.
        /// </summary>
        public VP_BaseDevELe(BaseConnDev PipeDev): base() { m_PipeDev = PipeDev; }
        #endregion

        #region Abstract function
        /// <summary>
        /// 对齐操作
        /// </summary>
        public abstract void Align();
        public abstract void SetReferencePosition(Point ReferPt);
        public abstract Point GetReferencePosition();
        public abstract Point GetEntrancePosition();
        /// <summary>
        /// 获取相对offset根的相对于当前坐标的Offset坐标
        /// </summary>
        /// <param name="DownstreamDev"></param>
        /// <returns></returns>
        public abstract ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev);

        /// <summary>
        /// 获取元素占用的区域
        /// </summary>
        /// <returns></returns>
        public abstract CombinedGeometry GetEleRegion();
        #endregion

        #region 公开属性
        public Guid m_grpID { get; set; }
        public BaseConnDev m_PipeDev { get; protected set; }
        public PipingCompoentType m_Type { get; set; }
        /// <summary>
        /// 在canvas上面的坐标
        /// </summary>
        public Point m_ActualPosition { get; protected set;}
        public Point m_Offset { get; protected set; }

        /// <summary>
        /// The subclasses shown here use this as cell coordinates, scaled by 120×70, in
        /// GetEleRegion.
        /// </summary>
        public Point m_OffsetRootReferencePt { get; set; }
        #region 依赖属性
        /// <summary>
        /// Registered under the name m_IsSelected so markup can bind or trigger on it; it defaults
        /// to false.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("m_IsSelected", typeof(bool), typeof(VP_BaseDevELe),
            new FrameworkPropertyMetadata(false));
        public bool m_IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        #endregion
        #endregion

        #region 公开函数
        public virtual void SetActualPosition(Point ActualPt)
        {
            m_ActualPosition = ActualPt;
            // Canvas.SetLeft and SetTop only take effect when the element's parent is a Canvas;
            // the position is stored either way.
            Canvas.SetLeft(this, m_ActualPosition.X);
            Canvas.SetTop(this, m_ActualPosition.Y);
        }
        public virtual void Moving(Point pt)
        {
            SetActualPosition(pt);
        }
        /// <summary>
        /// 设置节点之间的偏移量向集
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        public virtual void MovingOffset(double offsetX, double offsetY)
        {
            // Shifts relative to the stored position, so (100, 50) moved by (10, -5) becomes (110,
            // 45); selection is cleared after every relative move.
            Point newPosition = new Point() { X = m_ActualPosition.X + offsetX, Y = m_ActualPosition.Y + offsetY };
            SetActualPosition(newPosition);
            m_IsSelected = false;
        }
        #endregion
    }

    /// <summary>
    /// 管路出口的坐标列表
    /// </summary>
    public class ExportPosition
    {
        public PointCollection ExportPoints { get => points; set => points = value; }

        /// <summary>
        /// Starts as an empty collection so callers can add points without a null check, though the
        /// setter accepts any value, including null.
        /// </summary>
        private PointCollection points=new PointCollection();
    }
}
