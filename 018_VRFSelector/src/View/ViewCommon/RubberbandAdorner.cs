/*
 * Adorner over a DesignerCanvas that draws a dashed selection rectangle while the left button is
 * dragged and marks canvas children lying wholly inside it. The constructor takes the drag start
 * point. Each move with the left button down captures the mouse, updates the end point, resizes
 * the rectangle and rechecks the children. Holding Left Ctrl sets m_IsShow on VP_EleRegion
 * children; otherwise m_IsSelected is set on VP_BaseDevELe children. Releasing the mouse removes
 * the adorner from its layer, so each instance serves one drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;
using VRFSelector.Common;

namespace VRFSelector.View.ViewCommon
{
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
        /// designCanvas
        /// </summary>
        DesignerCanvas designerCanvas;
        /// <summary>
        /// the only visual = AdornerCanvas
        /// </summary>
        VisualCollection visuals;
        /// <summary>
        /// AdornerCanvas
        /// </summary>
        Canvas adornerCanvas;

        protected override int VisualChildrenCount
        {
            get
            {
                return visuals.Count;
            }
        }

        public RubberbandAdorner(DesignerCanvas designerCanvas, Point? dragStartPoint)
            : base(designerCanvas)
        {
            this.designerCanvas = designerCanvas;
            this.startPoint = dragStartPoint;

            adornerCanvas = new Canvas();
            // A non-null transparent background makes the whole adorner area hit-testable, so it
            // receives the moves and the release.
            adornerCanvas.Background = Brushes.Transparent;

            // The canvas is the only visual child; VisualChildrenCount and GetVisualChild expose
            // it to WPF through this collection.
            visuals = new VisualCollection(this);

            visuals.Add(adornerCanvas);

            rubberband = new Rectangle();
            rubberband.Stroke = Brushes.Navy;
            rubberband.StrokeThickness = 2;
            rubberband.StrokeDashArray = new DoubleCollection(new double[] { 8, 8 });

           adornerCanvas.Children.Add(rubberband);
        }
        //释放鼠标后清除矩形
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (this.IsMouseCaptured)
            {
                this.ReleaseMouseCapture();
            }

            // Removing itself from the layer ends the rubberband, so the next drag needs a new
            // instance.
            AdornerLayer layer = this.Parent as AdornerLayer;
            if (layer != null)
            {
                layer.Remove(this);
            }

        }
        //移动鼠标时更新矩形坐标
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moves without the left button pressed are ignored, which leaves the rectangle where
            // it was.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!this.IsMouseCaptured)
                    this.CaptureMouse();

                endPoint = e.GetPosition(this);
                UpdateRubberband();

                // Children are rechecked on every move. This class only sets marks to true, so an
                // item that leaves the rectangle stays marked.
                this.IsGroupInRubberband();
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

        // figures out the top-left point, width and height for our rubberband object, and then adjusts position
        private void UpdateRubberband()
        {
            if (startPoint.HasValue == false || endPoint.HasValue == false)
                return;

            // For example, start (100, 80) and end (40, 120) give left 40, top 80, width 60 and
            // height 40, so a drag in any direction yields a positive size.
            double x = Math.Min(startPoint.Value.X, endPoint.Value.X);
            double y = Math.Min(startPoint.Value.Y, endPoint.Value.Y);
            double w = Math.Abs(startPoint.Value.X - endPoint.Value.X);
            double h = Math.Abs(startPoint.Value.Y - endPoint.Value.Y);

            rubberband.Width = w;
            rubberband.Height = h;

            Canvas.SetLeft(rubberband, x);
            Canvas.SetTop(rubberband, y);
        }

        public void IsGroupInRubberband()
        {
            if (startPoint.HasValue == false || endPoint.HasValue == false)
                return;
            // A Rect built from two corners normalizes them, so the drag direction does not matter
            // here either.
            var rubberBandRect = new Rect(startPoint.Value, endPoint.Value);

           
            // Control key is for multiple selection. 
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                foreach (object child in designerCanvas.Children)
                {
                    if (child is VRFSelector.View.PipingCompoent.VP_EleRegion)
                    {
                        // Get bounds of the child control on the canvas
                        var childControl = child as Control;
                        // Descendant bounds are in the child's own coordinates. The transform maps
                        // them into canvas space so they can be compared with the rectangle.
                        var childBounds = VisualTreeHelper.GetDescendantBounds(childControl);
                        var ctrlBounds = childControl.TransformToAncestor(designerCanvas).TransformBounds(childBounds);
                        // If the item is inside the rubberband, show it

                        var m_eleRegion = child as VRFSelector.View.PipingCompoent.VP_EleRegion;
                        // Contains needs the whole bounds inside the rectangle, so a partly
                        // covered region is left unchanged.
                        if (rubberBandRect.Contains(ctrlBounds))
                        {
                            m_eleRegion.m_IsShow = true;
                        }
                       
                    }
                }
            }
            else
            {
                foreach (object child in designerCanvas.Children)
                {
                    // Any Control has its bounds computed first, but only VP_BaseDevELe children
                    // get marked; the others are skipped.
                    if (child is Control)
                    {
                        // Get bounds of the child control on the canvas
                        var childControl = child as Control;
                        var childBounds = VisualTreeHelper.GetDescendantBounds(childControl);
                        var ctrlBounds = childControl.TransformToAncestor(designerCanvas).TransformBounds(childBounds);

                        // If the item is inside the rubberband, select it
                        var eleManager = child as VRFSelector.View.PipingCompoent.VP_BaseDevELe;
                        if (eleManager == null)
                        {
                            continue;
                        }
                        if (rubberBandRect.Contains(ctrlBounds))
                        {
                            eleManager.m_IsSelected = true;
                        }
                        
                    }
                }
            }
        }
    }
}
