/*
 * Draws an image of an element at the mouse pointer during a drag, as an adorner on that element.
 * The constructor keeps the adorned element. Each render reads the screen cursor position,
 * converts it into the adorner's coordinates and paints the element there through a visual brush.
 */
using System;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VRFSelector.View.DragDropStyle
{
    /// <summary>
    /// 自定义拖拽Adorner类
    /// </summary>
    [Serializable]
    public class DragDropAdorner : Adorner
    {
        FrameworkElement mDraggedElement = null;      //拖拽元素
        public DragDropAdorner(UIElement parent) : base(parent)
        {
            // Turned off so the image under the pointer does not take mouse hits from the elements
            // beneath it.
            this.IsHitTestVisible = false;
            mDraggedElement = parent as FrameworkElement;
        }
        //render拖拽Adorner
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);   
            if (mDraggedElement != null)
            {
                Win32.POINT ptCursor = new Win32.POINT();
                // If reading the cursor position fails, nothing is drawn for this render.
                if (Win32.GetCursorPos(ref ptCursor))
                {
                    Point relativePos = this.PointFromScreen(new Point(ptCursor.X, ptCursor.Y));
                    //创建一个描绘拖动元素大小的矩形
                    var rect = new Rect(relativePos.X,
                        relativePos.Y,
                        mDraggedElement.ActualWidth,
                        mDraggedElement.ActualHeight);
                    drawingContext.PushOpacity(1.0);
                    // The cursor point becomes the rectangle's top-left corner, and the zero-width
                    // transparent pen leaves no outline.
                    drawingContext.DrawRectangle(new VisualBrush(mDraggedElement), new Pen(Brushes.Transparent, 0), rect);
                    //将DragElement显示到矩形的范围里。这个矩形的范围就是拖拽时鼠标里的马上跟着的那个东西
                    //拖拽的时候，这个东西被复制了一份。这里将这个复制的东西用画刷显示到矩形的位置
                }
            }

        }

    }
}
