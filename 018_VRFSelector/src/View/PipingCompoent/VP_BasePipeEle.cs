/*
 * Abstract WPF base for pipe elements drawn on a canvas. Each element wraps a BasePipe model,
 * carries highlight and error flags as dependency properties for styling, and owns two text
 * labels: one for the diameter and one for length and elbow marks. Subclasses fill the labels in
 * InitPipeMark and set m_Offset and the label offsets; SetPosition then places the element and
 * both labels relative to a parent position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFSelector.Common;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 拓扑图管件基类
    /// </summary>
    [Serializable]
    public abstract class VP_BasePipeEle : ContentControl
    {
        /// <summary>
        /// 当前线程
        /// </summary>
        private Dispatcher CurrDispatcher;
        /// <summary>
        /// 高亮
        /// </summary>
        public static readonly DependencyProperty IsHightLightProperty =
                               DependencyProperty.Register("m_IsHightLight",
                                typeof(bool),
                                typeof(VP_BasePipeEle), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// 显示错误
        /// </summary>
        public static readonly DependencyProperty IsShowErrorProperty =
                               DependencyProperty.Register("m_IsShowError",
                                typeof(bool),
                                typeof(VP_BasePipeEle), new FrameworkPropertyMetadata(false));
        public VP_BasePipeEle(BasePipe Pipe)
        {
            // Captures the dispatcher of the constructing thread for use by m_IsShowError. Build
            // the element on a thread that has a dispatcher, since FromThread gives null otherwise
            // and the setter calls through it.
            CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            this.m_Pipe = Pipe;
            this.m_PipingDiameter = new TextBlock();
            this.m_PipingLengthAndElbow = new TextBlock();

            // Both labels share the TextBlockAnimated style when the lookup finds it; otherwise
            // they keep the default style, and the font sizes below are set either way.
            object FindtreeValue = TryFindResource("TextBlockAnimated");
            if (FindtreeValue != null)
            {
                this.m_PipingDiameter.Style = (Style)FindtreeValue;
                this.m_PipingLengthAndElbow.Style = (Style)FindtreeValue;
            }

            this.m_PipingDiameter.FontSize = 9;
            this.m_PipingLengthAndElbow.FontSize = 10;
        }
        /// <summary>
        /// 管件数据对象
        /// </summary>
        public BasePipe m_Pipe
        {
            get;
            set;
        }
        /// <summary>
        /// 所属组ID
        /// </summary>
        public Guid m_grpID
        {
            get;
            set;
        }
        /// <summary>
        /// 相对于父控件zui左上角的偏移量
        /// </summary>
        public Point m_Offset
        {
            get;
            protected set;

        }
        /// <summary>
        /// 是否高亮
        /// </summary>
        public bool m_IsHightLight
        {
            // Not marshalled, unlike m_IsShowError, so get and set this flag on the element's own
            // thread.
            get { return (bool)GetValue(IsHightLightProperty); }
            set
            {
                SetValue(IsHightLightProperty, value);
            }
        }
        /// <summary>
        /// 是否显示错误红色
        /// </summary>
        public bool m_IsShowError
        {
            get { 
                return (bool)GetValue(IsShowErrorProperty);
            }
            set {
            // Setting marshals onto the captured dispatcher, so it can be called from a worker
            // thread, and Invoke waits until the value is set. The getter is not marshalled and
            // must be read on that dispatcher's thread.
            CurrDispatcher.Invoke(new Action(()=>{
                SetValue(IsShowErrorProperty, value); 
            }));
            }
        }
        /// <summary>
        /// 管径标识
        /// </summary>
        public TextBlock m_PipingDiameter
        {
            get;
            set;
        }
        /// <summary>
        /// 等效长度，弯头个数等标识
        /// </summary>
        public TextBlock m_PipingLengthAndElbow
        {
            get;
            set;
        }
        /// <summary>
        /// 管径标识偏移量
        /// </summary>
        public Point m_PipingDiameterOffset
        {
            get;
            set;
        }
        /// <summary>
        /// 等效长度，弯头个数等标识偏移量
        /// </summary>
        public Point m_PipingLengthAndElbowOffset
        {
            get;
            set;
        }


        /// <summary>
        /// 根据父控件位置设置自身排版位置
        /// </summary>
        /// <param name="ParentPosition"></param>
        public virtual void SetPosition(Point ParentPosition)
        {
            // The element and its labels are positioned independently, each as the parent position
            // plus its own offset: a parent at (100, 50) with m_Offset (10, -5) puts the element
            // at left 110, top 45. Unset offsets are (0, 0). The labels only move if they are
            // children of the same Canvas.
            Canvas.SetLeft(this, ParentPosition.X + this.m_Offset.X);
            Canvas.SetTop(this, ParentPosition.Y + this.m_Offset.Y);

            Canvas.SetLeft(this.m_PipingDiameter, ParentPosition.X + this.m_PipingDiameterOffset.X);
            Canvas.SetTop(this.m_PipingDiameter, ParentPosition.Y + this.m_PipingDiameterOffset.Y);

            Canvas.SetLeft(this.m_PipingLengthAndElbow, ParentPosition.X + this.m_PipingLengthAndElbowOffset.X);
            Canvas.SetTop(this.m_PipingLengthAndElbow, ParentPosition.Y + this.m_PipingLengthAndElbowOffset.Y);
        }
        /// <summary>
        /// 初始化管径，等效长度，弯头个数等标识等
        /// </summary>
        public abstract void InitPipeMark();
    }
}
