/*
 * Canvas used as a drawing surface that can size itself to its children and paints a light grey
 * grid over its background. With fit-size on, measuring grows the canvas to cover the farthest
 * child plus a fixed margin. With it off, the canvas keeps its current actual size. ChangeSize
 * switches between the two modes and forces a new measure pass. Rendering fills the background,
 * then draws the grid when IsShowGrid is true, with lines spaced by GridCellSize.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VRFSelector.View.ViewCommon
{
    [Serializable]
    public class DesignerCanvas : Canvas 
    {
        #region 全局属性
        /// <summary>
        /// One pen shared by every grid line drawn in DrawGrid.
        /// </summary>
        private Pen gridPen = new Pen(Brushes.LightGray, 1);  //画笔

        /// <summary>
        /// 是否显示Grid
        /// </summary>
        public bool IsShowGrid
        {
            get { return (bool)GetValue(IsShowGridProperty); }

            set { SetValue(IsShowGridProperty, value); }
        }

        public ScrollViewer ScrollView
        {
            get { return (ScrollViewer)GetValue(ScrollViewProperty); }
            set
            {
                SetValue(ScrollViewProperty, value);
            }
        }

        /// <summary>
        /// Read by MeasureOverride and changed only through ChangeSize; it starts true.
        /// </summary>
        private bool bFitSize = true;
        #endregion

        #region 定义属性修改的元数据

        public static readonly DependencyProperty IsShowGridProperty =
            DependencyProperty.Register("IsShowGrid", typeof(bool), typeof(DesignerCanvas),
            new PropertyMetadata(true));

        /// <summary>
        /// The default cell of 120 by 70 equals GridHelper's GridWidth and GridHeight.
        /// </summary>
        public static readonly DependencyProperty GridCellSizeProperty =
            DependencyProperty.Register("GridCellSize",
            typeof(Size),
            typeof(DesignerCanvas),
            new FrameworkPropertyMetadata(new Size(120, 70)));
       
        public System.Windows.Size GridCellSize
        {
            get { return (System.Windows.Size)GetValue(GridCellSizeProperty); }

            set { SetValue(GridCellSizeProperty, value); }
        }

        public static readonly DependencyProperty ScrollViewProperty =
            DependencyProperty.Register("ScrollView",
            typeof(ScrollViewer),
            typeof(DesignerCanvas),
            new PropertyMetadata(null));

        #endregion

        public void ChangeSize(bool IsFitSize)
        {
            bFitSize = IsFitSize;
            // Without this call, the new flag would not take effect until some other change
            // triggered a layout pass.
            this.InvalidateMeasure();
        }

        //ends up calling OnMeasure on the base panel class,setting the Canvas size to infinity. That's 
        //why I implemented the Measure function below.

        protected override Size MeasureOverride(Size constraint)
        {
            Size size;
            if (bFitSize)
            {
                size = new Size();
                //根据子元素大小改变DesignerCanvas的大小
                //基于子元素大小拓展Canvas的大小  
                foreach (UIElement element in this.Children)
                {
                    double left = Canvas.GetLeft(element);  //左侧偏移
                    double top = Canvas.GetTop(element);    //上方偏移
                    // Children without Canvas.Left or Canvas.Top report NaN and are treated as
                    // placed at 0.
                    left = double.IsNaN(left) ? 0 : left;
                    top = double.IsNaN(top) ? 0 : top;

                    element.Measure(constraint);  //让子元素在约束条件范围内计算期望大小   
                    Size desiredSize = element.DesiredSize;  //子元素本身的大小
                    if (!double.IsNaN(desiredSize.Width) && !double.IsNaN(desiredSize.Height))
                    {
                        //Math.Max()求两个参数中的较大值
                        //对于装载元素Canvas，其size将根据其中的子元素而定
                        size.Width = Math.Max(size.Width, left + desiredSize.Width + 240);
                        // For example, a child at (100, 50) with a desired size of 60 by 30 makes
                        // the canvas at least 400 wide and 220 high. With no children the size
                        // stays 0 by 0.
                        size.Height = Math.Max(size.Height, top + desiredSize.Height + 140);
                    }
                }
            }
            else
            {
                // Reusing the current actual size keeps the canvas from following its children's
                // extent.
                size = new Size(this.ActualWidth,this.ActualHeight);
            }
            return size;
        }
        /// <summary>
        /// 重写事件处理函数OnRender()
        /// </summary>
        /// <returns></returns>
        protected override void OnRender(DrawingContext dc)
        {
            //先执行基类中定义的行为
            base.OnRender(dc);
            var rect = new Rect(0, 0, this.RenderSize.Width, this.RenderSize.Height);
            // The background is painted first so the grid lines land on top of it.
            dc.DrawRectangle(Background, null, rect);
            if (IsShowGrid)
            {
                DrawGrid(dc, rect);
            }
        }

        protected virtual void DrawGrid(DrawingContext dc, Rect rect)
        {

            // With the default 70-high cells, horizontal lines fall at y = 140, 210, 280 and so
            // on; nothing is drawn above 140.
            for (double y = 140; y < rect.Height; y += GridCellSize.Height)
                dc.DrawLine(gridPen,
                new Point(0, y),
                new Point(rect.Width, y));

            // With default cells, vertical lines fall at x = 0.5, 120.5, 240.5 and so on. They
            // also start at y = 140, so the top band stays clear.
            for (double x = 0.5; x < rect.Width; x += GridCellSize.Width)  //.5是为了确保线画在像素的正中
                dc.DrawLine(gridPen,
                new Point(x, 140),
                new Point(x, rect.Height));
        }
}
}
