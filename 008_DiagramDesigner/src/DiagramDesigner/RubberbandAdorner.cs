/*
 * Draws a dashed selection rectangle over a DesignerCanvas and selects the canvas's IBaseItem
 * children that lie fully inside it. The adorner is created with the drag start point. Each mouse
 * move with the left button held captures the mouse, records the end point, resizes the rectangle
 * and recomputes the selection. On mouse up it releases capture and removes itself from its
 * adorner layer, so the last selection stays. Its single visual child is a transparent Canvas that
 * holds the rectangle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using WpfDrawing.Companont;

namespace DiagramDesigner
{
    /// <summary>
    /// 画板上的框选矩形：按住左键拖动时选中框内的活动对象，松开后移除自己
    /// </summary>
    [Serializable]
    public class RubberbandAdorner : Adorner
    {
        /// <summary>
        /// 起点坐标
        /// </summary>
        Point? startPoint;
        /// <summary>
        /// 终点坐标
        /// </summary>
        Point? endPoint;
        /// <summary>
        /// 矩形用于绘图
        /// </summary>
        Rectangle rubberband;
        /// <summary>
        /// The canvas whose children are tested. It is also the adorned element, so positions read
        /// from this adorner are in its coordinates.
        /// </summary>
        DesignerCanvas designerCanvas;
        VisualCollection visuals;
        Canvas adornerCanvas;

        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        public RubberbandAdorner(DesignerCanvas designerCanvas, Point? dragStartPoint)
            : base(designerCanvas)
        {
            this.designerCanvas = designerCanvas;
            this.startPoint = dragStartPoint;

            adornerCanvas = new Canvas();
            // A transparent background, not a null one, makes the whole canvas hit-testable, so
            // the adorner gets mouse events anywhere over the designer canvas.
            adornerCanvas.Background = Brushes.Transparent;
            visuals = new VisualCollection(this);
            visuals.Add(adornerCanvas);

            rubberband = new Rectangle();
            rubberband.Stroke = Brushes.Navy;
            rubberband.StrokeThickness = 1;
            rubberband.StrokeDashArray = new DoubleCollection(new double[] { 2 });
            adornerCanvas.Children.Add(rubberband);
        }

        //释放鼠标后清除矩形
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (this.IsMouseCaptured)
            {
                this.ReleaseMouseCapture();
            }

            // Removing itself ends the drag, and the IsSelected values set by the last move stay
            // as they are.
            AdornerLayer layer = this.Parent as AdornerLayer;
            if (layer != null)
            {
                layer.Remove(this);
            }
        }

        //移动鼠标时更新矩形坐标并选中框内对象
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moves without the left button change nothing. Capturing the mouse keeps moves
            // arriving when the pointer leaves the adorner.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!this.IsMouseCaptured)
                    this.CaptureMouse();

                endPoint = e.GetPosition(this);
                UpdateRubberband();
                UpdateSelection();
                e.Handled = true;
            }
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            adornerCanvas.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }

        private void UpdateRubberband()
        {
            if (startPoint.HasValue == false || endPoint.HasValue == false)
                return;

            // Normalizes the rectangle so dragging up or left works: start (50,80) and end
            // (20,100) give left 20, top 80, width 30 and height 20.
            double x = Math.Min(startPoint.Value.X, endPoint.Value.X);
            double y = Math.Min(startPoint.Value.Y, endPoint.Value.Y);
            rubberband.Width = Math.Abs(startPoint.Value.X - endPoint.Value.X);
            rubberband.Height = Math.Abs(startPoint.Value.Y - endPoint.Value.Y);

            Canvas.SetLeft(rubberband, x);
            Canvas.SetTop(rubberband, y);
        }

        /// <summary>
        /// 完全落在框内的活动对象被选中，其余取消选中
        /// </summary>
        private void UpdateSelection()
        {
            if (startPoint.HasValue == false || endPoint.HasValue == false)
                return;
            // A Rect built from two points is normalized the same way as the drawn rectangle.
            Rect rubberBand = new Rect(startPoint.Value, endPoint.Value);

            foreach (UIElement child in designerCanvas.Children)
            {
                // Children that are not IBaseItem keep their selection state.
                IBaseItem item = child as IBaseItem;
                if (item == null)
                    continue;

                Rect itemRect = VisualTreeHelper.GetDescendantBounds(child);
                // Descendant bounds are in the child's own space; transforming them to the canvas
                // makes them comparable with the rubberband.
                Rect itemBounds = child.TransformToAncestor(designerCanvas).TransformBounds(itemRect);
                // Only full containment selects an item. An item that is only partly inside, or
                // outside, is deselected.
                item.IsSelected = rubberBand.Contains(itemBounds);
            }
        }
    }
}
