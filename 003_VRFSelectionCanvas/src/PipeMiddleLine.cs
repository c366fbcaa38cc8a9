/*
 * A control placed at the midpoint of a pipe segment between two PointModels, with its own
 * midpoint PointModel as its DataContext. UpdateLineModel creates that midpoint model on the first
 * call and only moves it on later calls. UpdateOffsetPoint moves one endpoint by how far a given
 * point sits from the midpoint. Copy builds a separate line from copies of both endpoints at the
 * same size.
 */
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System;

namespace VRFSelectionCanvas
{
    [Serializable]
    public class PipeMiddleLine : Control
    {
        #region CreateInstance
        static PipeMiddleLine()
        {
            // The template is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PipeMiddleLine), new FrameworkPropertyMetadata(typeof(PipeMiddleLine)));
        }

        public PipeMiddleLine(PointModel p1, PointModel p2, double size, PointType pointType)
        {
            // The size is a half-width, so a size of 6 gives the same 12 by 12 control as the
            // other constructor.
            Height = size * 2;
            Width = size * 2;
            UpdateLineModel(p1, p2, pointType);
        }
        public PipeMiddleLine(PointModel p1, PointModel p2, PointType pointType)
        {
            Height = 12;
            Width = 12;

            UpdateLineModel(p1, p2, pointType);
        }
        public void UpdateLineModel(PointModel p1, PointModel p2, PointType pointType)
        {
            pointModel1 = p1;
            pointModel2 = p2;
            // The first call creates the midpoint model. Later calls keep the same object, so its
            // point type and pipe reference stay as first set, and the pointType argument is not
            // applied again.
            if(pointModel==null)
            {
                // The midpoint is the average of the two ends; for example, (0,0) and (10,4) give
                // (5,2).
                pointModel = new PointModel((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2, PointStatus.IsFree);
                pointModel.PointType = pointType;
                // The pipe reference is taken from the first endpoint, or from the second when the
                // first has none.
                pointModel.m_DeviceVmPipe = p1.m_DeviceVmPipe;
                if (pointModel.m_DeviceVmPipe == null)
                {
                    pointModel.m_DeviceVmPipe = p2.m_DeviceVmPipe;
                }
            }
            else
            {
                pointModel.X = (p1.X + p2.X) / 2;
                pointModel.Y = (p1.Y + p2.Y) / 2;
            }
            // On later calls this assigns the same instance again, so the binding keeps pointing
            // at one object while its coordinates change.
            DataContext = pointModel;
        }
        #endregion CreateInstance

        #region ClassMemberHandle
        PointModel pointModel;
        public PointModel PointModel
        {
            get { return pointModel; }
        }

        /// <summary>
        /// 线的起始点
        /// </summary>
        PointModel pointModel1;
        public PointModel PointModel1
        {
            get { return pointModel1; }
        }

        /// <summary>
        /// 线结束点
        /// </summary>
        PointModel pointModel2;
        public PointModel PointModel2
        {
            get { return pointModel2; }
        }

        /// <summary>
        /// 源头
        /// </summary>
        PipeMiddleLine originPipeMiddleLine;
        public PipeMiddleLine OriginPipeMiddleLine
        {
            get { return originPipeMiddleLine; }
            set { originPipeMiddleLine = value; }
        }

        #endregion ClassMemberHandle

        #region Function
        /// <summary>
        /// Moves the chosen endpoint by the vector from the current midpoint to point. For example,
        /// with the midpoint at (5,2) and point at (7,3), the endpoint gains (2,1). The midpoint is
        /// not recomputed here.
        /// </summary>
        public void UpdateOffsetPoint(PointModel point, bool IsFirst)
        {
            if(IsFirst)
            {
                PointModel1.X += point.X - pointModel.X;
                PointModel1.Y += point.Y - pointModel.Y;
            }
            else
            {
                PointModel2.X += point.X - pointModel.X;
                PointModel2.Y += point.Y - pointModel.Y;
            }
        }
        #endregion Function

        #region MouseEvent
        protected override void OnGotMouseCapture(MouseEventArgs e)
        {
            base.OnGotMouseCapture(e);
        }
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            // Losing capture ends whatever drag chain this line belonged to, so its origin is
            // cleared.
            OriginPipeMiddleLine = null;
        }
        #endregion MouseEvent

        #region FucntionHandle
        /// <summary>
        /// Returns null when the control is not inside a DesignerCanvas in the visual tree.
        /// </summary>
        DesignerCanvas GetDesignerCanvas(DependencyObject element)
        {
            while (element != null && !(element is DesignerCanvas))
                element = VisualTreeHelper.GetParent(element);

            return element as DesignerCanvas;
        }

        public PipeMiddleLine Copy()
        {
            // Width / 2 turns the control's width back into the size argument (a width of 12 gives
            // 6), so the copy matches in size while sharing no endpoint objects.
            PipeMiddleLine p_PipeMiddleLine = new PipeMiddleLine(pointModel1.Copy(), pointModel2.Copy(), Width / 2, pointModel.PointType);
            return p_PipeMiddleLine;
        }
        #endregion FucntionHandle
    }
}
