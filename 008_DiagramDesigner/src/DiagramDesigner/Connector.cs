/*
 * Defines a selectable WPF content control for connection lines such as pipes on a DesignerCanvas.
 * Constructors take a path geometry, and some also take a label text, label position and
 * connection type. They carry color, dash pattern and group ids as plain properties. Selection
 * lives in the IsSelected dependency property, which a preview mouse press changes with the same
 * Ctrl/Shift rules as DesignerItem, calling the parent canvas's DeselectAll for a plain click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFDrawing.Factory;

namespace DiagramDesigner
{
    /// <summary>
    /// 连接线：比如连接管
    /// </summary>
    [Serializable]
    public class Connector : ContentControl, WpfDrawing.Companont.IBaseItem
    {

        #region 属性
        /// <summary>
        /// A dependency property, so bindings and style triggers can react to selection changes; it
        /// defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(Connector),
            new PropertyMetadata(false));

        /// <summary>
        /// 选中
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// An auto-property, so replacing the geometry raises no change notification; only the
        /// constructors set it here.
        /// </summary>
        public PathGeometry PathConnection { get; set; }

        /// <summary>
        /// 线条颜色
        /// </summary>
        public SolidColorBrush PathColor { get; set; }

        #region 连接管

        public Guid GroupId { get; set; }
        /// <summary>
        /// 是否为一组
        /// </summary>
        public bool IsGroup { get; set; }
        /// <summary>
        /// 所属组
        /// </summary>
        public Guid GroupParentId { get; set; }
        /// <summary>
        /// 文本提示位置
        /// </summary>
        public Point TextPostion { get; set; }

        /// <summary>
        /// 连接管类型
        /// </summary>
        public ItemConnectionType ConnectionType { get; set; }

        /// <summary>
        /// A dependency property, unlike the other label fields, so the label text can be bound or
        /// changed at run time with notification.
        /// </summary>
        public static readonly DependencyProperty TextContentProperty = DependencyProperty.Register("TextContent", typeof(string), typeof(Connector),
           new PropertyMetadata(""));

        public string TextContent
        {
            get { return (string)GetValue(TextContentProperty); }
            set { SetValue(TextContentProperty, value); }
        }

        /// <summary>
        /// 链接线
        /// </summary>
        public DoubleCollection StrokeDashArray { get; set; }


        #endregion
        #endregion

        /// <summary>
        /// Makes WPF look up the default style keyed on Connector instead of ContentControl;
        /// without it the control would render with the plain ContentControl look.
        /// </summary>
        static Connector()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Connector), new FrameworkPropertyMetadata(typeof(Connector)));
        }

        public Connector()
        {
        }

        /// <summary>
        /// Sets the color to orange and marks the connector as a group; the label position and
        /// connection type keep their defaults.
        /// </summary>
        public Connector(PathGeometry pathConnection)
        {
            this.PathConnection = pathConnection;
            this.PathColor = Brushes.Orange;
            this.IsGroup = true;
        }

        /// <summary>
        /// Same defaults as the geometry-only constructor, plus the label, its position and the
        /// connection type.
        /// </summary>
        public Connector(PathGeometry pathConnection, Point textPostion, ItemConnectionType connectionType, string txtContent)
        {
            this.PathConnection = pathConnection;
            this.TextPostion = textPostion;
            this.ConnectionType = connectionType;
            this.TextContent = txtContent;
            this.PathColor = Brushes.Orange;
            this.IsGroup = true;
        }

        /// <summary>
        /// Unlike the other two constructors, this one leaves PathColor null and IsGroup false.
        /// </summary>
        public Connector(PathGeometry pathConnection, Point textPostion, string txtContent)
        {
            this.PathConnection = pathConnection;
            this.TextPostion = textPostion;
            this.TextContent = txtContent;
        }

        /// <summary>
        /// 鼠标点击了这个设备
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // Only the direct visual parent is checked; if the connector sits deeper in the tree,
            // designer is null and selection does not change.
            DesignerCanvas designer = VisualTreeHelper.GetParent(this) as DesignerCanvas;

            // update selection
            if (designer != null)
            {
                // Ctrl or Shift toggles only this connector and keeps the others selected, for
                // example turning a two-item selection into three.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
                    this.IsSelected = !this.IsSelected;
                else
                {
                    //没有被点击过，就点击
                    if (!this.IsSelected)
                    {
                        // A plain click on an unselected connector clears every other selection
                        // first; a plain click on a selected one leaves the current
                        // multi-selection as it is.
                        designer.DeselectAll();
                        this.IsSelected = true;
                    }
                }
                this.Focus();
            }

            // Leaving the tunneling event unhandled lets children and the bubbling MouseDown still
            // receive the press.
            e.Handled = false;
        }

        private void Connector_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("连管");
        }
    }
}
