/*
 * Keeps a connector model's point coordinates in step with where this control's connector elements
 * sit on the enclosing DesignerCanvas, and passes the device's show and hit-test switches on to
 * the model. When the DataContext becomes a ConnectorModel, the control subscribes to its device
 * view model's PropertyChanged and to the device connector's UpdatePointPositionChanged, and
 * detaches from the previous model. A size change or an update request runs ConnectPointTransform.
 * That method picks the Y, T4, T8 or plain device layout from the model's type and writes each
 * named element's canvas-space centre into the matching model point and its virtual display point.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Windows.Controls.Primitives;

using VRFSelectionCanvas.Model;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Helpers;

using System.ComponentModel;
using System.Windows.Threading;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Compoent
{
    /// <summary>
    /// DeviceConnector.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceConnector : UserControl
    {
        #region 变量
        /// <summary>
        /// 管件模型
        /// </summary>
        private ConnectorModel dcm { get; set; }
        #endregion

        #region 构造
        /// <summary>
        /// Only the DataContextChanged subscription happens here; the device view model events are
        /// attached later, once a ConnectorModel arrives as DataContext.
        /// </summary>
        public DeviceConnector()
        {
            // Builds the XAML tree, which creates the named elements (TotalConnector,
            // T4Branch1Connector, DevicePoint and so on) that ConnectPointTransform reads
            // positions from.
            InitializeComponent();

            // DataContextChanged also fires for the first assignment, so one handler covers both
            // the initial binding and later swaps of the connector model.
            this.DataContextChanged += DeviceConnector_DataContextChanged;
        }
        #endregion

        #region 控件事件

        /// <summary>
        /// Resizing moves the child connector elements inside the control, so every stored
        /// connector coordinate has to be recomputed from the new layout.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //重设连接点
            ConnectPointTransform();
        }
        #endregion

        #region PropertyChanged
        /// <summary>
        /// 数据上下文改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DeviceConnector_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The field is set to null when the new DataContext is not a ConnectorModel, and
            // M_DeviceVm_PropertyChanged reads the device view model through this field rather
            // than through the event sender.
            dcm = this.DataContext as ConnectorModel;
            if (dcm != null)
            {
                //赋值的时候绑定
                dcm.m_DeviceVm.PropertyChanged += M_DeviceVm_PropertyChanged;
                // Lets the device connector ask this control to recompute positions, for example
                // after the device has been moved, without a layout size change.
                dcm.m_DeviceVm.m_DeviceConnector.UpdatePointPositionChanged += M_DeviceVm_UpdatePointPositionChanged;
            }
            //取消赋值的时候解绑
            ConnectorModel oldUser;
            // The new model is subscribed before the old one is detached; if both models share one
            // device view model, the add then remove still leaves one handler attached rather than
            // two or none.
            if (e.OldValue != null && (oldUser = e.OldValue as ConnectorModel) != null)
            {
                oldUser.m_DeviceVm.PropertyChanged -= M_DeviceVm_PropertyChanged;
                oldUser.m_DeviceVm.m_DeviceConnector.UpdatePointPositionChanged -= M_DeviceVm_UpdatePointPositionChanged;
            }
        }

        /// <summary>
        /// 外界更新连接点改变
        /// </summary>
        private void M_DeviceVm_UpdatePointPositionChanged()
        {
            //重设连接点
            ConnectPointTransform();
        }
        /// <summary>
        /// 设备属性改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void M_DeviceVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //是否显示连接点
            if (e.PropertyName == "IsShowConnectors")
            {
                // The handler reads the current value from the device view model instead of from
                // the event args, because PropertyChangedEventArgs carries only the property name.
                IsShowConnectorLayerChange(dcm.m_DeviceVm.IsShowConnectors);

            }
            //连接点是否可点
            else if (e.PropertyName == "IsHitable")
            {
                // Any other property name is ignored, so only these two switches reach the
                // connector model.
                IsHitableLayerChange(dcm.m_DeviceVm.IsHitable);
            }
        }
        #endregion

        #region 外向成员
        /// <summary>
        /// 连接点是否显示
        /// </summary>
        /// <param name="status"></param>
        public void IsShowConnectorLayerChange(bool status)
        {
            // With no DataContext there is no model to update, and GetType below would throw on
            // null.
            if (this.DataContext == null) return;
            // Dispatch uses the exact runtime type name, so a type derived from one of the branch
            // models falls to the default case under its own name.
            switch (this.DataContext.GetType().Name)
            {
                // Each branch case repeats the as-cast, and the null check only guards the call if
                // the cast fails.
                case "BranchYConnectorModel":
                    BranchYConnectorModel by = this.DataContext as BranchYConnectorModel;
                    if (by != null) by.IsShowConnectorsChange(status);
                    break;
                case "BranchT4ConnectorModel":
                    BranchT4ConnectorModel t4 = this.DataContext as BranchT4ConnectorModel;
                    if (t4 != null) t4.IsShowConnectorsChange(status);
                    break;
                case "BranchT8ConnectorModel":
                    BranchT8ConnectorModel t8 = this.DataContext as BranchT8ConnectorModel;
                    if (t8 != null) t8.IsShowConnectorsChange(status);
                    break;
                // Every unmatched type name lands here; if the DataContext is not a
                // DeviceConnectorModel either, the cast yields null and the call is skipped
                // silently.
                default:
                    DeviceConnectorModel dc = this.DataContext as DeviceConnectorModel;
                    if (dc != null) dc.IsShowConnectorsChange(status);
                    break;
            }
        }
        /// <summary>
        /// 连接点是否可点
        /// </summary>
        /// <param name="status"></param>
        public void IsHitableLayerChange(bool status)
        {
            // Same null guard and name-based dispatch as IsShowConnectorLayerChange, forwarding
            // the hit-test flag instead of the visibility flag.
            if (this.DataContext == null) return;
            // Matches on the exact runtime type name, the same as IsShowConnectorLayerChange, so
            // both switches reach the same model method set for a given type.
            switch (this.DataContext.GetType().Name)
            {
                case "BranchYConnectorModel":
                    BranchYConnectorModel by = this.DataContext as BranchYConnectorModel;
                    if (by != null) by.IsHitableLayerChange(status);
                    break;
                case "BranchT4ConnectorModel":
                    BranchT4ConnectorModel t4 = this.DataContext as BranchT4ConnectorModel;
                    if (t4 != null) t4.IsHitableLayerChange(status);
                    break;
                case "BranchT8ConnectorModel":
                    BranchT8ConnectorModel t8 = this.DataContext as BranchT8ConnectorModel;
                    if (t8 != null) t8.IsHitableLayerChange(status);
                    break;
                // Falls back to DeviceConnectorModel for all other names; an incompatible
                // DataContext leaves the hit-test state unchanged.
                default:
                    DeviceConnectorModel dc = this.DataContext as DeviceConnectorModel;
                    if (dc != null) dc.IsHitableLayerChange(status);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 重设连接点位置
        /// </summary>
        private void ConnectPointTransform()
        {
            // Collects the device view model of whichever model type matched, so the flag at the
            // end of the method can be set once for all four layouts.
            DeviceVm dvm = null;
            // The branches are tried in a fixed order (Y, T4, T8, then plain device), and only the
            // first successful cast is processed.
            BranchYConnectorModel brym = this.DataContext as BranchYConnectorModel;
            if (brym != null)
            {
                dvm = brym.m_DeviceVm;
                // Without a DesignerCanvas ancestor there is no coordinate space to map into, so
                // the model's points are left unchanged.
                DesignerCanvas canvas = TotalConnector.GetDesignerCanvas(TotalConnector);
                if (canvas != null)
                {
                    #region 如果设备中心点、TotalConnector连接点与Branch1Connector连接点相同则重新定位设备
                    // Set when the model's points have not been spread out yet. That state is
                    // recognised when the device's Left/Top, the total connector and branch 1 all
                    // coincide.
                    bool flag = false;
                    // Both equality checks must pass; a model where only one pair matches is
                    // treated as already positioned and is not moved.
                    if (brym.TotalConnector.GetResultOfTwoPointEqual(new PointModel(brym.m_DeviceVm.Left, brym.m_DeviceVm.Top)) && brym.TotalConnector.GetResultOfTwoPointEqual(brym.Branch1Connector))
                    {
                        flag = true;
                    }
                    #endregion

                    // Each point is the element's centre in its own coordinates, (Width/2,
                    // Height/2), mapped into canvas space. A 10×10 element whose top-left lies at
                    // canvas (200,80) gives (205,85). An element whose Width or Height is unset
                    // yields NaN, because those properties default to NaN.
                    brym.TotalConnector.TransformPointPosition(TotalConnector.TransformToAncestor(canvas).Transform(new Point(TotalConnector.Width / 2, TotalConnector.Height / 2)));
                    // The second element of each pair feeds the point's m_VirtualDisplayPoint, so
                    // the logical point and its display point can sit at different places in the
                    // template.
                    brym.TotalConnector.m_VirtualDisplayPoint.TransformPointPosition(TotalConnector2.TransformToAncestor(canvas).Transform(new Point(TotalConnector2.Width / 2, TotalConnector2.Height / 2)));

                    brym.Branch1Connector.TransformPointPosition(Branch1Connector.TransformToAncestor(canvas).Transform(new Point(Branch1Connector.Width / 2, Branch1Connector.Height / 2)));
                    brym.Branch1Connector.m_VirtualDisplayPoint.TransformPointPosition(Branch1Connector2.TransformToAncestor(canvas).Transform(new Point(Branch1Connector2.Width / 2, Branch1Connector2.Height / 2)));

                    brym.Branch2Connector.TransformPointPosition(Branch2Connector.TransformToAncestor(canvas).Transform(new Point(Branch2Connector.Width / 2, Branch2Connector.Height / 2)));
                    brym.Branch2Connector.m_VirtualDisplayPoint.TransformPointPosition(Branch2Connector2.TransformToAncestor(canvas).Transform(new Point(Branch2Connector2.Width / 2, Branch2Connector2.Height / 2)));

                    // The device is moved only after all three points have been updated, because
                    // the offset depends on branch 1's new canvas position.
                    if (flag)
                    {
                        // Passes the device's Left/Top minus branch 1's new position. Example:
                        // Left=100, Top=50 and branch 1 now at (120,60) gives an offset of
                        // (-20,-10).
                        brym.m_DeviceVm.MoveDeviceOffsetPoint(brym.m_DeviceVm.Left - brym.Branch1Connector.X, brym.m_DeviceVm.Top - brym.Branch1Connector.Y);
                        // Runs after the move so the orthogonal coordinates are derived from the
                        // repositioned device.
                        brym.RefreshOrthogonalCoordinates();
                    }
                }
            }
            else
            {
                // The T4 layout has a total point plus four branches, each with its display twin,
                // and has no coinciding-points check or device move.
                BranchT4ConnectorModel t4m = this.DataContext as BranchT4ConnectorModel;
                if (t4m != null)
                {
                    dvm = t4m.m_DeviceVm;
                    DesignerCanvas canvas = T4TotalConnector.GetDesignerCanvas(TotalConnector);
                    if (canvas != null)
                    {
                        // Same centre-to-canvas mapping as the Y layout, applied to the
                        // T4-prefixed elements.
                        t4m.TotalConnector.TransformPointPosition(T4TotalConnector.TransformToAncestor(canvas).Transform(new Point(T4TotalConnector.Width / 2, T4TotalConnector.Height / 2)));
                        t4m.TotalConnector.m_VirtualDisplayPoint.TransformPointPosition(T4TotalConnector2.TransformToAncestor(canvas).Transform(new Point(T4TotalConnector2.Width / 2, T4TotalConnector2.Height / 2)));

                        t4m.Branch1Connector.TransformPointPosition(T4Branch1Connector.TransformToAncestor(canvas).Transform(new Point(T4Branch1Connector.Width / 2, T4Branch1Connector.Height / 2)));
                        t4m.Branch1Connector.m_VirtualDisplayPoint.TransformPointPosition(T4Branch1Connector2.TransformToAncestor(canvas).Transform(new Point(T4Branch1Connector2.Width / 2, T4Branch1Connector2.Height / 2)));

                        t4m.Branch2Connector.TransformPointPosition(T4Branch2Connector.TransformToAncestor(canvas).Transform(new Point(T4Branch2Connector.Width / 2, T4Branch2Connector.Height / 2)));
                        t4m.Branch2Connector.m_VirtualDisplayPoint.TransformPointPosition(T4Branch2Connector2.TransformToAncestor(canvas).Transform(new Point(T4Branch2Connector2.Width / 2, T4Branch2Connector2.Height / 2)));

                        // Branches 3 and 4 exist only in the T4 and T8 layouts.
                        t4m.Branch3Connector.TransformPointPosition(T4Branch3Connector.TransformToAncestor(canvas).Transform(new Point(T4Branch3Connector.Width / 2, T4Branch3Connector.Height / 2)));
                        t4m.Branch3Connector.m_VirtualDisplayPoint.TransformPointPosition(T4Branch3Connector2.TransformToAncestor(canvas).Transform(new Point(T4Branch3Connector2.Width / 2, T4Branch3Connector2.Height / 2)));

                        t4m.Branch4Connector.TransformPointPosition(T4Branch4Connector.TransformToAncestor(canvas).Transform(new Point(T4Branch4Connector.Width / 2, T4Branch4Connector.Height / 2)));
                        t4m.Branch4Connector.m_VirtualDisplayPoint.TransformPointPosition(T4Branch4Connector2.TransformToAncestor(canvas).Transform(new Point(T4Branch4Connector2.Width / 2, T4Branch4Connector2.Height / 2)));

                    }
                }
                else
                {
                    // The T8 layout mirrors T4 with eight branch points; each one gets its logical
                    // and display positions from its element pair.
                    BranchT8ConnectorModel t8m = this.DataContext as BranchT8ConnectorModel;
                    if (t8m != null)
                    {
                        dvm = t8m.m_DeviceVm;
                        DesignerCanvas canvas = T8TotalConnector.GetDesignerCanvas(TotalConnector);
                        if (canvas != null)
                        {
                            // The total point and all eight branches are mapped the same way: the
                            // element's centre is transformed into canvas coordinates.
                            t8m.TotalConnector.TransformPointPosition(T8TotalConnector.TransformToAncestor(canvas).Transform(new Point(T8TotalConnector.Width / 2, T8TotalConnector.Height / 2)));
                            t8m.TotalConnector.m_VirtualDisplayPoint.TransformPointPosition(T8TotalConnector2.TransformToAncestor(canvas).Transform(new Point(T8TotalConnector2.Width / 2, T8TotalConnector2.Height / 2)));

                            t8m.Branch1Connector.TransformPointPosition(T8Branch1Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch1Connector.Width / 2, T8Branch1Connector.Height / 2)));
                            t8m.Branch1Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch1Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch1Connector2.Width / 2, T8Branch1Connector2.Height / 2)));

                            t8m.Branch2Connector.TransformPointPosition(T8Branch2Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch2Connector.Width / 2, T8Branch2Connector.Height / 2)));
                            t8m.Branch2Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch2Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch2Connector2.Width / 2, T8Branch2Connector2.Height / 2)));

                            t8m.Branch3Connector.TransformPointPosition(T8Branch3Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch3Connector.Width / 2, T8Branch3Connector.Height / 2)));
                            t8m.Branch3Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch3Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch3Connector2.Width / 2, T8Branch3Connector2.Height / 2)));

                            t8m.Branch4Connector.TransformPointPosition(T8Branch4Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch4Connector.Width / 2, T8Branch4Connector.Height / 2)));
                            t8m.Branch4Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch4Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch4Connector2.Width / 2, T8Branch4Connector2.Height / 2)));

                            t8m.Branch5Connector.TransformPointPosition(T8Branch5Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch5Connector.Width / 2, T8Branch5Connector.Height / 2)));
                            t8m.Branch5Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch5Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch5Connector2.Width / 2, T8Branch5Connector2.Height / 2)));

                            t8m.Branch6Connector.TransformPointPosition(T8Branch6Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch6Connector.Width / 2, T8Branch6Connector.Height / 2)));
                            t8m.Branch6Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch6Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch6Connector2.Width / 2, T8Branch6Connector2.Height / 2)));

                            t8m.Branch7Connector.TransformPointPosition(T8Branch7Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch7Connector.Width / 2, T8Branch7Connector.Height / 2)));
                            t8m.Branch7Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch7Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch7Connector2.Width / 2, T8Branch7Connector2.Height / 2)));

                            t8m.Branch8Connector.TransformPointPosition(T8Branch8Connector.TransformToAncestor(canvas).Transform(new Point(T8Branch8Connector.Width / 2, T8Branch8Connector.Height / 2)));
                            t8m.Branch8Connector.m_VirtualDisplayPoint.TransformPointPosition(T8Branch8Connector2.TransformToAncestor(canvas).Transform(new Point(T8Branch8Connector2.Width / 2, T8Branch8Connector2.Height / 2)));
                        }
                    }
                    else
                    {
                        // This local variable shadows the field of the same name, so this branch
                        // does not change the field assigned in
                        // DeviceConnector_DataContextChanged.
                        DeviceConnectorModel dcm = this.DataContext as DeviceConnectorModel;
                        if (dcm != null)
                        {
                            dvm = dcm.m_DeviceVm;
                            // For plain devices the canvas lookup starts from DevicePoint, and
                            // with no canvas all four device points keep their old values.
                            DesignerCanvas canvas = DevicePoint.GetDesignerCanvas(DevicePoint);
                            if (canvas != null)
                            {
                                // A plain device exposes four points (centre, left, top and
                                // bottom) instead of total/branch connectors.
                                dcm.DevicePoint.TransformPointPosition(DevicePoint.TransformToAncestor(canvas).Transform(new Point(DevicePoint.Width / 2, DevicePoint.Height / 2)));
                                dcm.DevicePoint.m_VirtualDisplayPoint.TransformPointPosition(DevicePoint2.TransformToAncestor(canvas).Transform(new Point(DevicePoint2.Width / 2, DevicePoint2.Height / 2)));

                                dcm.DeviceLeft.TransformPointPosition(DeviceLeft.TransformToAncestor(canvas).Transform(new Point(DeviceLeft.Width / 2, DeviceLeft.Height / 2)));
                                dcm.DeviceLeft.m_VirtualDisplayPoint.TransformPointPosition(DeviceLeft2.TransformToAncestor(canvas).Transform(new Point(DeviceLeft2.Width / 2, DeviceLeft2.Height / 2)));

                                dcm.DeviceTop.TransformPointPosition(DeviceTop.TransformToAncestor(canvas).Transform(new Point(DeviceTop.Width / 2, DeviceTop.Height / 2)));
                                dcm.DeviceTop.m_VirtualDisplayPoint.TransformPointPosition(DeviceTop2.TransformToAncestor(canvas).Transform(new Point(DeviceTop2.Width / 2, DeviceTop2.Height / 2)));

                                // Bottom is the last of the four device points, each updated
                                // together with its display twin.
                                dcm.DeviceBottom.TransformPointPosition(DeviceBottom.TransformToAncestor(canvas).Transform(new Point(DeviceBottom.Width / 2, DeviceBottom.Height / 2)));
                                dcm.DeviceBottom.m_VirtualDisplayPoint.TransformPointPosition(DeviceBottom2.TransformToAncestor(canvas).Transform(new Point(DeviceBottom2.Width / 2, DeviceBottom2.Height / 2)));
                            }
                        }
                    }
                }
            }

            //锁定设备位置不变
            if (dvm != null)
            {
                // Set whenever a model of a known type was found, even if no canvas was located
                // and no point was updated; it stays false for any other DataContext.
                dvm.m_SkipPosition = true;
            }
        }

        /// <summary>
        /// 查找元素所在的画布
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public DesignerCanvas GetPointToCanvas(DependencyObject element)
        {
            // Walks up the visual tree one parent at a time; if the starting element is itself a
            // DesignerCanvas, it is returned at once.
            while (element != null && !(element is DesignerCanvas))
                element = VisualTreeHelper.GetParent(element);

            // Returns null when the root is reached without meeting a DesignerCanvas, or when the
            // input is null.
            return element as DesignerCanvas;
        }
    }
}
