/*
 * A WPF Canvas that works as a diagram surface. It paints its background and an optional grid in
 * OnRender. MeasureOverride sizes it to fit its positioned children plus a margin. A press on
 * empty space clears selection and starts a rubberband adorner. XAML strings dropped under
 * "DESIGNER_ITEM" are screened by IsToolboxXaml, loaded by XamlReader and placed by
 * DropItemFactory. The Delete command removes selected items, following GroupId/GroupParentId
 * links for branches and Indoor items. Selection is not stored by the canvas; it is read from each
 * IBaseItem child's IsSelected flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using System.IO;
using WpfDrawing.Companont;

namespace DiagramDesigner
{
    /// <summary>
    /// 画板
    /// </summary>
    [Serializable]
    public class DesignerCanvas : Canvas
    {
        /// <summary>
        /// Defaults to true, so the grid is drawn unless a caller turns it off.
        /// </summary>
        public static readonly DependencyProperty IsShowGridProperty = DependencyProperty.Register("IsShowGrid", typeof(bool), typeof(DesignerCanvas), new PropertyMetadata(true));
        /// <summary>
        /// Default 120 by 70; DrawGrid uses Width as the column spacing and Height as the row
        /// spacing.
        /// </summary>
        public static readonly DependencyProperty GridCellSizeProperty = DependencyProperty.Register("GridCellSize", typeof(System.Windows.Size), typeof(DesignerCanvas),
              new FrameworkPropertyMetadata(new System.Windows.Size(120, 70)));
        /// <summary>
        /// Defaults to true; when false, OnMouseMove skips both the base handler and the
        /// rubberband.
        /// </summary>
        public static readonly DependencyProperty IsDropProperty = DependencyProperty.Register("IsDrop", typeof(bool), typeof(DesignerCanvas), new PropertyMetadata(true));
        /// <summary>
        /// Only stored and exposed here; no code in this class reads it.
        /// </summary>
        public static readonly DependencyProperty ScrollViewProperty = DependencyProperty.Register("ScrollView", typeof(ScrollViewer), typeof(DesignerCanvas), new PropertyMetadata(null));
        //方格线
        private Pen gridPen = new Pen(Brushes.LightGray, 1);
        //开始拖放
        private Point? dragStartPoint = null;

        /// <summary>
        /// Backing field for AllSelectItems; this class never assigns it, so it stays null until a
        /// caller sets the property.
        /// </summary>
        private List<IBaseItem> _AllSelectItems;

        /// <summary>
        /// 所有的选择的活动对象
        /// </summary>
        public List<IBaseItem> SelectedItems
        {
            get
            {
                // Recomputed from Children on every access. Because ToList copies the matches,
                // Delete_Executed can remove children while looping over this list.
                var selectedCanvasChildItems = from item in this.Children.OfType<IBaseItem>() where item.IsSelected select item;
                return selectedCanvasChildItems.ToList();
            }
        }

        /// <summary>
        /// 包含自己的所有选择的对象
        /// </summary>
        public List<IBaseItem> AllSelectItems
        {
            get
            {
                return _AllSelectItems;
            }
            set
            {
                _AllSelectItems = value;
            }
        }

        #region 属性

        /// <summary>
        /// 是否显示网格线
        /// </summary>
        public bool IsShowGrid
        {
            get { return (bool)GetValue(IsShowGridProperty); }
            set { SetValue(IsShowGridProperty, value); }
        }

        /// <summary>
        /// 是否需要准备放置
        /// </summary>
        public bool IsDrop
        {
            get { return (bool)GetValue(IsDropProperty); }
            set { SetValue(IsDropProperty, value); }
        }

        public ScrollViewer ScrollView
        {
            get { return (ScrollViewer)GetValue(ScrollViewProperty); }
            set { SetValue(ScrollViewProperty, value); }
        }

        /// <summary>
        /// 图形中的网格单位
        /// </summary>
        public System.Windows.Size GridCellSize
        {
            get { return (System.Windows.Size)GetValue(GridCellSizeProperty); }
            set { SetValue(GridCellSizeProperty, value); }
        }
        #endregion

        public DesignerCanvas()
        {
            // Ties the standard Delete command to this canvas; Delete_Enabled decides whether it
            // can run.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, Delete_Executed, Delete_Enabled));
        }

        private void Delete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // 删除多选的设备
            foreach (IBaseItem item in this.SelectedItems) //删除选中的元素(和其子元素)
            {
                //删除分支
                if (item is VRFDrawing.IModel.IBranch)
                {
                    // The branch itself is removed first. Its members are then found by matching
                    // their GroupParentId against the branch's GroupId.
                    this.Children.Remove(item as ContentControl);
                    //删除分支下所有的设备
                    List<IBaseItem> nodeSelectedItems = new List<IBaseItem>();
                    GetAllSelectItems(item, nodeSelectedItems);
                    foreach (IBaseItem target in nodeSelectedItems)
                    {
                        // A member Indoor that IsEmpty is removed. A non-empty one stays on the
                        // canvas but loses its group link.
                        if (target is Indoor)//删除室内机，末端不删除
                        {
                            var t = target as Indoor;
                            if (t.IsEmpty)
                            {
                                this.Children.Remove(t);
                            }
                            else
                            {
                                t.IsGroup = false;
                                t.GroupParentId = Guid.Empty;
                            }
                        }
                        else if (target is Connector)
                        {
                            // Connectors belonging to the branch are removed outright.
                            this.Children.Remove(target as Connector);
                        }
                        else
                        {
                            // Any other member stays on the canvas and is only detached by
                            // clearing its parent id.
                            target.GroupParentId = Guid.Empty;
                        }
                    }


                }
                else if (item is Indoor)//删除室内机，末端不删除
                {
                    var t = item as Indoor;
                    // An empty Indoor selected on its own is left in place; only non-empty ones
                    // are deleted.
                    if (!t.IsEmpty)
                    {
                        if (t.IsGroup)
                        {
                            // For a grouped Indoor, the factory builds an empty Indoor from it
                            // before it is removed.
                            DropItemFactory factory = DropItemFactory.CreateInstance(this);
                            factory.CreateEmptyIndoorByIndoor(t);
                        }
                        this.Children.Remove(item as ContentControl);
                    }
                }
                else
                {
                    this.Children.Remove(item as ContentControl);
                }
            }
        }

        private void Delete_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete is enabled only while at least one child has IsSelected set.
            e.CanExecute = this.SelectedItems.Count() > 0;
            e.Handled = true;
        }

        /// <summary>
        /// 获得分支下的所有的设备,用于删除整个分支
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeSelectedItems"></param>
        private void GetAllSelectItems(IBaseItem node, List<IBaseItem> nodeSelectedItems)
        {
            // Collects only direct members, one level deep. If branch G holds item A, and A has
            // its own GroupId, items pointing at A are not gathered.
            foreach (IBaseItem item in this.Children.OfType<IBaseItem>())
            {
                if (item.GroupParentId == node.GroupId)
                {
                    nodeSelectedItems.Add(item);

                }
            }
        }

        /// <summary>
        /// Clears the IsSelected flag on every currently selected child.
        /// </summary>
        public void DeselectAll()
        {
            //将选择的活动对象变为不活动
            foreach (IBaseItem item in this.SelectedItems)
            {
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// 鼠标点击画板
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            //判断是否为画板，因为可能是子元素
            if (e.Source == this)
            {
                // 在画板上开始拖动？
                dragStartPoint = new Point?(e.GetPosition(this));

                // unselect all selected items
                DeselectAll();

                //获得焦点
                this.Focus();
                // Marked handled so the press on empty space does not travel further up the tree.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.IsDrop)
            {
                base.OnMouseMove(e);
                // Releasing the left button drops the start point, so later moves without a press
                // start no rubberband.
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    dragStartPoint = null;
                }

                //如果开始拖动了
                if (dragStartPoint.HasValue)
                {
                    // create rubberband adorner
                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (adornerLayer != null)
                    {
                        // Built from the start point recorded in OnMouseDown. A new adorner is
                        // added each time this runs while a start point is set.
                        RubberbandAdorner adorner = new RubberbandAdorner(this, dragStartPoint);
                        if (adorner != null)
                        {
                            adornerLayer.Add(adorner);
                        }
                    }
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// 在在画板上放置了
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrop(DragEventArgs e)
        {
            // 在父类里面调用
            base.OnDrop(e);

            // Reads the dragged item as a XAML string stored under the "DESIGNER_ITEM" format.
            String xaml = e.Data.GetData("DESIGNER_ITEM") as string;
            // The markup is screened before any of it is turned into objects.
            if (!string.IsNullOrEmpty(xaml) && IsToolboxXaml(xaml))
            {
                // The cast yields null when the root object is not a FrameworkElement; the guard
                // below then skips placement.
                FrameworkElement designerItem = XamlReader.Load(XmlReader.Create(new StringReader(xaml))) as FrameworkElement;
                Point point = e.GetPosition(this);

                if (designerItem != null)
                {
                    // Each drop gets its own new Guid.
                    DropItemFactory factory = DropItemFactory.CreateInstance(this, System.Guid.NewGuid());
                    factory.InitControl(designerItem, point);

                }


                // Marked handled only when a string was found and passed the screen.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 拖入的标记是否只含工具箱拖出的那类对象：WPF、本程序集和基本类型及x:Null等标记扩展；
        /// 不含会调用方法或从Source载入别的标记的对象，也不含x:FactoryMethod
        /// </summary>
        private static bool IsToolboxXaml(string xaml)
        {
            // Walks the XAML node stream without creating objects. It uses WPF's schema context so
            // types resolve as XamlReader.Load would resolve them.
            var reader = new System.Xaml.XamlXmlReader(XmlReader.Create(new StringReader(xaml)), XamlReader.GetWpfSchemaContext());
            var assemblies = new[] { typeof(FrameworkElement).Assembly, typeof(UIElement).Assembly, typeof(DependencyObject).Assembly, typeof(DesignerCanvas).Assembly };
            var refused = new[] { typeof(System.Windows.Data.DataSourceProvider), typeof(ResourceDictionary), typeof(Frame), typeof(System.Windows.Navigation.NavigationWindow), typeof(DocumentReference), typeof(PageContent) };
            while (reader.Read())
            {
                // Any x:FactoryMethod member rejects the whole string at once.
                if (reader.NodeType == System.Xaml.XamlNodeType.StartMember && reader.Member == System.Xaml.XamlLanguage.FactoryMethod)
                    return false;
                // Only StartObject nodes name a type to check; all other nodes are skipped.
                if (reader.NodeType != System.Xaml.XamlNodeType.StartObject)
                    continue;
                // UnderlyingType is null when a type cannot be resolved; such an object counts as
                // unknown and is rejected.
                Type type = reader.Type.UnderlyingType;
                // Accepted types are primitives, strings, types from the WPF assemblies or this
                // one, and markup extensions from the assembly that defines NullExtension. A
                // Button passes; an object from any other assembly returns false at its
                // StartObject.
                bool known = type != null && (type.IsPrimitive || type == typeof(string) || assemblies.Contains(type.Assembly)
                    || type.Assembly == typeof(NullExtension).Assembly && typeof(MarkupExtension).IsAssignableFrom(type));
                // Subclasses of the refused types are blocked even inside allowed assemblies. For
                // example, ObjectDataProvider derives from DataSourceProvider.
                if (!known || refused.Any(t => t.IsAssignableFrom(type)))
                    return false;
            }
            // Returns true only after every node has been read without a rejection.
            return true;
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            Size size = new Size();
            foreach (UIElement element in Children)
            {
                // A child with no Left or Top set returns NaN, which is treated as 0.
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                left = double.IsNaN(left) ? 0 : left;
                top = double.IsNaN(top) ? 0 : top;

                // Each child is measured with the full constraint, not with the space left after
                // its offset.
                element.Measure(constraint);

                Size desiredSize = element.DesiredSize;
                if (!double.IsNaN(desiredSize.Width) && !double.IsNaN(desiredSize.Height))
                {
                    // The extent is the farthest right and bottom edge. A child at Left 100 with
                    // desired width 50 gives 150, and the margin then makes the width 160.
                    size.Width = Math.Max(size.Width, left + desiredSize.Width);
                    size.Height = Math.Max(size.Height, top + desiredSize.Height);
                }
            }
            // add margin 
            size.Width += 10;
            size.Height += 10;
            return size;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // The background is painted across the whole render size before the grid is drawn over
            // it.
            Rect rect = new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height);
            dc.DrawRectangle(this.Background, null, rect);

            if (IsShowGrid == true)
            {
                DrawGrid(dc, rect);
            }

        }

        /// <summary>
        /// 绘画网格
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="rect"></param>
        protected virtual void DrawGrid(DrawingContext dc, Rect rect)
        {
            // Lines start at 0.5 so that 1-unit pen strokes fall on pixel centres. With height 200
            // and cell height 70, rows are drawn at 0.5, 70.5 and 140.5.
            for (double y = 0.5; y < rect.Height; y = y + GridCellSize.Height)
                dc.DrawLine(this.gridPen, new Point(0, y), new Point(rect.Width, y));

            // Columns follow the same pattern, stepping by the cell width across the full width.
            for (double x = 0.5; x < rect.Width; x = x + GridCellSize.Width)
                dc.DrawLine(this.gridPen, new Point(x, 0), new Point(x, rect.Height));
        }
    }
}
