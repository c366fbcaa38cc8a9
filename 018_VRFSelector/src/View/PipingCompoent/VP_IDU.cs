/*
 * Indoor-unit element on the piping canvas that drives two companion controls beside itself: a
 * VP_UnitMark and a height-difference TextBlock. All positions come from the model's grid
 * reference point. Align converts that point to canvas coordinates, places the element at the
 * point plus m_Offset and places each companion at the point plus its own offset.
 * SetActualPosition moves all three and writes the reference point back to the model. The element
 * listens to the P_IDU, its inner m_IDU and that object's design context, rehooking when an inner
 * object is replaced, to keep the height text and error flag up to date. The class creates and
 * positions the companions but does not add them to a panel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using VRFSelector.ViewModel.Model.PipingModel;
using Size = System.Windows.Size;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 室内机
    /// </summary>
    [Serializable]
    public class VP_IDU : VP_BaseDevELe
    {
        #region Construction

        public VP_IDU(P_IDU IDU, Point OffsetRootPt) : base(IDU)
        {
            // Captured before InitctlHeightDiff, which invokes through it.
            CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.IDU;
            m_PipeIDU = IDU;
            DataContext = m_PipeIDU;
            m_Offset = new Point(30, 10);
            m_OffsetRootReferencePt = OffsetRootPt;

            // Places the height text 30 to the right of and 2 above the grid point.
            m_ctlHeightDiffOffset = new Point(30, -2);

            // Records only whether any upstream device exists at construction time.
            m_PipeIDU.m_IsConnectUpstream = m_PipeIDU.m_UpstreamDev != null;
            //判断是否有连接上游，而且改变单元标识的位置
            if (IDU.m_UpstreamDev is VRFProject.Piping.PipingComponent.BranchCombined)
            {
                // Only a BranchCombined directly upstream can move the mark below. Its own
                // upstream then decides: a series mode converter keeps the mark to the right at
                // (125, 5), while a converter of another type, or any other parent, puts it below
                // at (5, 70).
                if (IDU.m_UpstreamDev.m_UpstreamDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                {
                    VRFProject.Piping.PipingComponent.BaseModeCvert ModeCvert = IDU.m_UpstreamDev.m_UpstreamDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                    if (ModeCvert.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
                    {
                        m_UnitMarkOffsetPt = new Point(125, 5);
                    }
                    else
                    {
                        m_UnitMarkOffsetPt = new Point(5, 70);
                    }
                }
                else
                {
                    m_UnitMarkOffsetPt = new Point(5, 70);
                }
            }
            else
            {
                // When there is no combined branch upstream, or no upstream at all, the mark stays
                // to the right.
                m_UnitMarkOffsetPt = new Point(125, 5);
            }

            //机组高度差文本框
            m_ctlHeightDiff = new TextBlock();
            m_ctlHeightDiff.FontSize = 9;
            // TryFindResource returns null when no such resource is in scope, and the TextBlock
            // then keeps its default style.
            object findRF = this.TryFindResource("TextBlockAnimated");//寻找动画进入样式
            if (findRF != null)
            {
                m_ctlHeightDiff.Style = findRF as Style;
            }

            // Both companions must exist before InitctlHeightDiff and SetPosition, which write to
            // them.
            m_UnitMark = new VP_UnitMark(IDU);
            m_UnitMark.Visibility = Visibility.Visible;


            InitctlHeightDiff();

            //注册属性更新时的回调函数
            IDU.PropertyChanged += new PropertyChangedEventHandler(IDU_PropertyChanged);
            // Hooks the inner IDU and its design context; the subscription just above covers the
            // outer model.
            HookIDU();

            // Positioning runs last, after the offsets and companions are in place.
            SetPosition();
        }

        private void IDU_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_IsShowError":
                    m_IsShowError = m_PipeIDU.m_IsShowError;
                    break;
                case "m_IDU":
                    // Replacing the whole IDU model moves the handlers to the new model and
                    // rebuilds the height text.
                    HookIDU();
                    InitctlHeightDiff();
                    break;
                default:
                    break;
            }
        }

        private void m_IDU_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // This handler serves both the inner IDU and its context. A new design context
                // needs rehooking so that m_douFailToODU changes on it are heard, and the text is
                // refreshed from it.
                case "m_IDUDgnContext":
                    HookIDU();
                    InitctlHeightDiff();
                    break;
                // A changed height value only needs the text rebuilt.
                case "m_douFailToODU":
                    InitctlHeightDiff();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 公开属性
        private P_IDU _PipeIDU;
        /// <summary>
        /// IDU的管路元素模型
        /// </summary>
        public P_IDU m_PipeIDU { get { return _PipeIDU; } protected set { _PipeIDU = value; } }
        /// <summary>
        /// IDU的管路高度差
        /// </summary>
        public TextBlock m_ctlHeightDiff { get; protected set; }


        public Point m_ctlHeightDiffOffset { get; set; }
        public VP_UnitMark m_UnitMark { get; protected set; }
        /// <summary>
        /// 单元标识的偏移量
        /// </summary>
        public Point m_UnitMarkOffsetPt { get; protected set; }
        private Dispatcher CurrDispatcher;
        /// <summary>
        /// Left out of serialization; it is null until the first HookIDU call.
        /// </summary>
        [NonSerialized]
        private Action m_UnhookIDU;

        private void HookIDU()
        {
            // Unhooks first so repeated calls never leave the handler attached twice. The delegate
            // captures the idu and ctx objects hooked now, so a later call detaches from those old
            // instances even after m_PipeIDU.m_IDU or its context has been replaced.
            if (m_UnhookIDU != null)
            {
                m_UnhookIDU();
            }
            var idu = m_PipeIDU.m_IDU;
            var ctx = idu.m_IDUDgnContext;
            idu.PropertyChanged += new PropertyChangedEventHandler(m_IDU_PropertyChanged);
            ctx.PropertyChanged += new PropertyChangedEventHandler(m_IDU_PropertyChanged);
            m_UnhookIDU = delegate
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the subscription added above.
                idu.PropertyChanged -= new PropertyChangedEventHandler(m_IDU_PropertyChanged);
                ctx.PropertyChanged -= new PropertyChangedEventHandler(m_IDU_PropertyChanged);
            };
        }

        #region 依赖属性
        /// <summary>
        /// Registered as m_IsShowError with default false so markup can bind to the error state;
        /// its value is copied from the model rather than bound to it.
        /// </summary>
        public static readonly DependencyProperty IsShowErrorProperty =
            DependencyProperty.Register("m_IsShowError", typeof(bool), typeof(VP_IDU),
            new FrameworkPropertyMetadata(false));
        public bool m_IsShowError
        {
            get { return (bool)GetValue(IsShowErrorProperty); }
            set { SetValue(IsShowErrorProperty, value); }
        }
        #endregion
        #endregion

        #region 公开方法
        /// <summary>
        /// 对齐操作
        /// </summary>
        public override void Align()
        {
            // Example: a grid point converting to (240, 140) places the element at (270, 150), the
            // unit mark at (365, 145) when it sits to the right, and the height text at (270,
            // 138). The reference point is not written back here.
            Point pt = GridHelper.GetActualPosition(_PipeIDU.m_ReferPoisiton);
            m_ActualPosition = new Point(pt.X + m_Offset.X, pt.Y + m_Offset.Y);

            Canvas.SetLeft(this, m_ActualPosition.X);
            Canvas.SetTop(this, m_ActualPosition.Y);

            Canvas.SetLeft(m_UnitMark, pt.X + m_UnitMarkOffsetPt.X);
            Canvas.SetTop(m_UnitMark, pt.Y + m_UnitMarkOffsetPt.Y);
            
            Canvas.SetLeft(m_ctlHeightDiff, pt.X + m_ctlHeightDiffOffset.X);
            Canvas.SetTop(m_ctlHeightDiff, pt.Y + m_ctlHeightDiffOffset.Y);
        }

        public override void SetActualPosition(Point pt)
        {
            // Unlike Align, this adds the companion offsets to the element's own position rather
            // than the grid point. It also recomputes the reference point from the new position,
            // so dragging through Moving or MovingOffset updates the model.
            base.SetActualPosition(pt);

            Canvas.SetLeft(m_UnitMark, pt.X + m_UnitMarkOffsetPt.X);
            Canvas.SetTop(m_UnitMark, pt.Y + m_UnitMarkOffsetPt.Y);
            Canvas.SetLeft(m_ctlHeightDiff, pt.X + m_ctlHeightDiffOffset.X);
            Canvas.SetTop(m_ctlHeightDiff, pt.Y + m_ctlHeightDiffOffset.Y);

            _PipeIDU.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }

        private void SetPosition()
        {
            Point pt = GridHelper.GetActualPosition(_PipeIDU.m_ReferPoisiton);

            // SetActualPosition places the element at the bare grid point and stores the reference
            // back; Align then adds m_Offset and repositions all three, so Align's layout is the
            // one that remains.
            SetActualPosition(pt);
            Align();
        }

        public override Point GetEntrancePosition()
        {
            Point pt = GridHelper.GetActualPosition(_PipeIDU.m_ReferPoisiton);
            // The entrance is 30 to the right of and 35 below the grid point, wherever the element
            // was last drawn.
            return new Point(pt.X + m_Offset.X, pt.Y + 35);
        }

        /// <summary>
        /// 获取流出方向第一条边支路出口的坐标
        /// </summary>
        /// <returns></returns>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            // The indoor unit has no downstream export points, so callers receive null.
            return null;
        }

        public override void SetReferencePosition(Point ReferPt)
        {
            // Only the model is updated; nothing moves until Align or SetPosition runs.
            _PipeIDU.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return _PipeIDU.m_ReferPoisiton;
        }

        /// <summary>
        /// 获取元素占用的区域
        /// </summary>
        /// <returns></returns>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry Cm = new CombinedGeometry();
            // The region is one 120×70 cell indexed by m_OffsetRootReferencePt: (2, 3) gives a
            // rectangle from (240, 210) to (360, 280). Only Geometry1 is set.
            Point PtPos = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry Rg = new RectangleGeometry(new Rect(PtPos, new Size(120, 70)));
            Cm.Geometry1 = Rg;

            return Cm;
        }
        /// <summary>
        /// 是否显示单元标识
        /// </summary>
        /// <param name="IsShow"></param>
        public void IsShowUnitMark(bool IsShow)
        {
            // Collapsed rather than Hidden, so the hidden mark takes no layout space.
            m_UnitMark.Visibility = IsShow ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 初始化机组高度差
        /// </summary>
        private void InitctlHeightDiff()
        {
            // Runs on the captured dispatcher because model events may be raised off the UI
            // thread; the text reads, for example, "H : 3.5" followed by the current length
            // symbol.
            CurrDispatcher.Invoke(delegate
            {
                m_ctlHeightDiff.Text = string.Format("H : {0} {1}", m_PipeIDU.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue, UnitsSymbol.LengthSymbol);
            });
        }
        /// <summary>
        /// 改变单元标识位置
        /// </summary>
        /// <param name="Direction">方向：0表示向下，1表示向右</param>
        public void ChangeUnitMarksPosition(int Direction)
        {
            // Any value other than 0 is treated as right; the full SetPosition rerun applies the
            // new offset at once.
            if (Direction == 0)
            {
                m_UnitMarkOffsetPt = new Point(5, 70);
            }
            else
            {
                m_UnitMarkOffsetPt = new Point(125, 5);
            }
            SetPosition();
        }
        #endregion
    }

    /// <summary>
    /// 单元标识的容器
    /// </summary>
    [Serializable]
    public class VP_UnitMark : ContentControl
    {
        #region Construction

        public VP_UnitMark(BaseConnDev Dev)
        {
            // Chooses the view model by device type; any other type leaves DataContext unset here,
            // so the value is inherited from the parent.
            if (Dev is P_IDU)
            {
                DataContext = new VmPipingUnitMark_Idr(Dev);
            }
            else if (Dev is P_ODU)
            {
                DataContext = new VmPipingUnitMark_Odr(Dev);
            }
        }
        #endregion
    }
}
