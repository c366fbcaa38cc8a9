/*
 * Provides a small connection-point control whose state lives in a PointModel taken from its
 * DataContext. Mouse enter and leave switch that model between IsFree and IsOver and leave every
 * other status untouched. While snapping is switched on in VmSelectionCanvas, mouse movement near
 * the point pulls the system cursor onto it. Connecting and disconnecting are handed to the
 * PointModel. The host DesignerCanvas is found by walking up the visual tree, and if that fails,
 * by searching the visual trees of the application's open windows.
 */
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using forms =System.Windows.Forms;
using System;

namespace VRFSelectionCanvas
{
    [Serializable]
    public class PipeConnector : Control
    {
        #region ClassMemberHandle
        /// <summary>
        ///  连接点模型
        /// </summary>
        PointModel devicePointModel;

        /// <summary>
        /// 连接管道中间点模型
        /// </summary>
        PointModel connectPipePointModel;
        #endregion ClassMemberHandle

        #region CreatFucntion
        /// <summary>
        /// Registers the control's own type as its default style key, so WPF looks for a style
        /// keyed to PipeConnector for its template instead of using Control's.
        /// </summary>
        static PipeConnector()
        {
            // The template is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PipeConnector), new FrameworkPropertyMetadata(typeof(PipeConnector)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PipeConnector()
        {
            // The default 12 by 12 size matches ReSetPipeSeize(6), which treats its argument as
            // half the side length.
            Height = 12;
            Width = 12;

            // Reloads the model every time the DataContext changes, so the control always follows
            // the PointModel it is bound to.
            DataContextChanged += PipeConnector_DataContextChanged;
        }
        #endregion CreatFucntion

        #region DataContextChanged Event

        /// <summary>
        /// DataContext发生变化后回调函数，检查是否连线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PipeConnector_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The "as" cast yields null for any context that is not a PointModel, which clears the
            // model so the mouse handlers skip their status work.
            InitDevicePointModel(e.NewValue as PointModel);
        }
        #endregion DataContextChanged Event

        #region Function
        /// <summary>
        /// 初始化连接点模型
        /// </summary>
        /// <param name="p"></param>
        public void InitDevicePointModel(PointModel p)
        {
            // The backing field is set here because DevicePointModel has only a getter.
            devicePointModel = p;
            if (DevicePointModel != null)
            {
                if (DevicePointModel.IsPointConnected == true)
                {
                }
            }
        }
        #endregion Function

        #region Properties

        /// <summary>
        /// 连接点的数据模型
        /// </summary>
        public PointModel DevicePointModel
        {
            get { return devicePointModel; }
        }
        #endregion Properties

        #region MouseEnvet overrite

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (DevicePointModel != null)
            {
                // The snap check runs first, and then only a free point is promoted to IsOver, so
                // hovering never replaces a drag, drawing or lock status.
                UpdateMouseOverPosition(e);
                switch (DevicePointModel.PointStatus)
                {
                    case PointStatus.IsFree:
                        DevicePointModel.PointStatus = PointStatus.IsOver;
                        break;
                    case PointStatus.IsOver:
                        break;
                    case PointStatus.IsDrag:
                        break;
                    case PointStatus.IsDrawing:
                        break;
                    case PointStatus.IsLock:
                        break;
                }
            }
            e.Handled = true;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Every move repeats the snap check, so the cursor is caught as soon as it comes
            // within range of the point.
            UpdateMouseOverPosition(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // Leaving reverses only the hover step, returning IsOver to IsFree; drag, drawing and
            // lock statuses stay set after the mouse leaves.
            if (DevicePointModel != null)
            switch (DevicePointModel.PointStatus)
            {
                case PointStatus.IsFree:
                    break;
                case PointStatus.IsOver:
                    DevicePointModel.PointStatus = PointStatus.IsFree;
                    break;
                case PointStatus.IsDrag:
                    break;
                case PointStatus.IsDrawing:
                    break;
                case PointStatus.IsLock:
                    break;
            }
            e.Handled = true;
        }
        #endregion

        #region ConnectionHandle
        /// <summary>
        /// 点连接
        /// </summary>
        /// <param name="pmp"></param>
        /// <returns></returns>
        public bool Connect(PipeMiddlePoint pmp)
        {
            // Returns whatever PointModel.Connect reports for linking this point's model to the
            // middle point's model.
            return DevicePointModel.Connect(pmp.PointModel);
        }

        /// <summary>
        /// 点事件
        /// </summary>
        public void DisConnect()
        {
            // Disconnecting is skipped when no model has been bound yet.
            if (DevicePointModel != null)
            {
                DevicePointModel.DisConnect();
            }
        }

        private void UpdateMouseOverPosition(MouseEventArgs e)
        {
            // Snapping only happens while the static IsConnectionSnap flag is on.
            if (VmSelectionCanvas.IsConnectionSnap)
            {
                DesignerCanvas Parent = GetDesignerCanvas(this);
                if (Parent != null && DevicePointModel != null)
                {
                    // The mouse position is measured in canvas coordinates against the model's
                    // point. For example, a mouse at (10,10) and a point at (15,15) are about 7.07
                    // apart, which is under 8.5, so the cursor snaps.
                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(new PointModel(e.GetPosition(Parent), PointStatus.IsFree), DevicePointModel)
                        < 8.5)
                    {
                        // The canvas-relative point is converted to screen pixels and truncated to
                        // int, because the WinForms cursor position is set in whole screen
                        // coordinates.
                        Point p = Parent.PointToScreen(DevicePointModel.GetPoint());
                        forms.Cursor.Position = new System.Drawing.Point((int)p.X, (int)p.Y);
                    }
                }
            }
        }

        public DesignerCanvas GetDesignerCanvas(DependencyObject element)
        {
            while (element != null && !(element is DesignerCanvas))
                element = VisualTreeHelper.GetParent(element);

            // The upward walk ends with element null when no ancestor is a DesignerCanvas, for
            // example when the control sits in a separate popup tree.
            if (element == null)//如果参数element没有父级，那么寻找弹出来的窗口
            {
                Application app = Application.Current;
                if (app != null)
                {
                    foreach (Window window in app.Windows)
                    {
                        // The first DesignerCanvas found, in window order and then depth-first
                        // child order, is returned.
                        DesignerCanvas designerCanvas = FindInVisualTree<DesignerCanvas>(window, element);

                        if (designerCanvas != null)
                            return designerCanvas;
                    }
                }
            }

            // After the walk, element is either a DesignerCanvas or null, so this returns the
            // canvas or null.
            return element as DesignerCanvas;
        }

        /// <summary>
        /// A depth-first search that checks each child before going into that child's subtree,
        /// returning the first match of type T or null when the tree holds none.
        /// </summary>
        private T FindInVisualTree<T>(DependencyObject root, DependencyObject target) where T : class
        {
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(root, i);

                if (child is T)
                {
                    return child as T;
                }

                T Result = FindInVisualTree<T>(child, target);
                if (Result != null)
                    return Result;
            }
            return null;
        }
        #endregion Function

        #region CopyHandle
        /// <summary>
        /// The size works as a radius: a size of 6 gives the default 12 by 12 control.
        /// </summary>
        public void ReSetPipeSeize(double size)
        {
            Width = size * 2;
            Height = size * 2;
        }
        #endregion
    }
}
