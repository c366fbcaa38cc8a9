/*
 * Draws a combined branch node on the piping canvas. It wraps a BranchCombined model, builds the
 * copper pipe polyline from the node to the downstream device, and places two text labels relative
 * to the node: the name/model label and the variable-pipe label. The constructor creates the
 * labels first, then Init picks the pipe layout for the direction, fills in the labels, sets the
 * position, and refreshes the gas pipes of a downstream AHU kit. Position is shared with the model
 * through m_ReferPoisiton: SetActualPosition writes it back, while Align, GetEntrancePosition and
 * the export calculation read it. Label text is rebuilt when the model raises PropertyChanged for
 * its name or customer model.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using VRFModel.Common;
using VRFSelector.View.PipingCompoent.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping;
using VRFSelector.View.PipingCompoent;
using System.ComponentModel;
using System.Windows.Threading;

namespace VRFSelector.View.PipingCompoent
{
    public class VP_BranchCombined : VP_BaseDevELe
    {
        #region 系统
        /// <summary>
        /// Registered under the same name as the CLR wrapper m_Direction, with Right as the
        /// default, so reads before the constructor assigns it return Right.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty =
            DependencyProperty.Register("m_Direction", typeof(BranchYDirection),typeof(VP_BranchCombined),
            new PropertyMetadata(BranchYDirection.Right));
        #endregion

        #region 自身变量
        /// <summary>
        /// Captures the dispatcher of the thread that builds the control; label text updates go
        /// through it so PropertyChanged raised on another thread can still touch the TextBlocks.
        /// </summary>
        Dispatcher CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
        private BranchCombined _PipeBranchY;
        #endregion

        #region 构造函数
        public VP_BranchCombined(BranchCombined PipeBranchY, BranchYDirection Direction, Point Offset) : base(PipeBranchY)
        {
            m_Type = PipingCompoentType.BranchCombined;
            m_Direction = Direction;
            m_PipeBranchY = PipeBranchY;
            DataContext = m_PipeBranchY;
            m_Offset = Offset;

            //分一次联铭牌
            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 9;       //设置为9号字
            m_BranchNameAndModel.SnapsToDevicePixels = false; //解决清晰度问题  渲染时不强制对齐到像素边界
            // TryFindResource yields null when no TextBlockAnimated style is in scope; in that
            // case both labels keep their default style.
            object objTextBlockAnimated = this.TryFindResource("TextBlockAnimated");
            if (objTextBlockAnimated != null)
            {
                m_BranchNameAndModel.Style = (Style)objTextBlockAnimated; //设置动画效果
            }

            //可变管
            m_VarPipe_T = new TextBlock();
            m_VarPipe_T.FontSize = 9;
            if (objTextBlockAnimated != null)
            {
                m_VarPipe_T.Style = (Style)objTextBlockAnimated; //设置动画效果
            }

            // Subscribed before Init so later name or model changes keep the name/model label text
            // current.
            m_PipeBranchY.PropertyChanged += m_PipeBranchY_PropertyChanged;

            // Must run after both labels exist, because Init writes their text and
            // SetActualPosition positions them on the canvas.
            Init();
        }
        #endregion

        #region 相关属性(包括依赖属性)
        /// <summary>
        /// Same storage as _PipeBranchY; the class reads either one interchangeably.
        /// </summary>
        public BranchCombined m_PipeBranchY
        {
            get { return _PipeBranchY; }
            protected set { _PipeBranchY = value; }
        }

        /// <summary>
        /// 主机前管
        /// </summary>
        public VP_CuPipe m_PipeToIDU
        {
            // Assigned only by Init_Right or Init_Down, which must run before any positioning call
            // dereferences it.
            get;
            set;
        }

        #region 分歧节点的名称和机型
        public TextBlock m_BranchNameAndModel
        { get; set; }

        public Point m_BranchNameAndModelOffset
        { get; set; }

        /// <summary>
        /// 初始化分歧节点的名称和机型
        /// </summary>
        public void InitBranchMark()
        {
            // Produces e.g. "B1 : XYZ" from the device name and customer model text.
            string name = string.Format("{0} : {1}", m_PipeBranchY.m_DevName, m_PipeBranchY.m_strModelCustomer);
            CurrDispatcher.Invoke(
                new Action(() =>
                {
                    this.m_BranchNameAndModel.Text = name;
                }));
        }

        #endregion

        #endregion

        #region 方法
        //总初始化函数
        private void Init()
        {
            // Only Right and Down build the pipe and label offsets; InitPosition and the
            // downstream refresh below rely on what these set.
            switch (m_Direction)
            {
                case BranchYDirection.Right:
                    Init_Right();
                    break;
                case BranchYDirection.Down:
                    Init_Down();
                    break;
            }
            InitBranchMark();
            InitVariablePipeMark();
            InitPosition();

            InitDownstreamAHUKIT();

        }


        private void InitDownstreamAHUKIT()
        {
            // Only downstream AHU kits or combined kits need their gas pipes refreshed against
            // this node.
            if(m_PipeToIDU.m_Pipe.m_NextDev is P_AHUKIT || m_PipeToIDU.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_PipeToIDU.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
        }

        private void m_PipeBranchY_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case"m_DevName":
                case"m_strModelCustomer":
                    InitBranchMark();
                    break;
            }
        }

        #region 右分歧位置与连接线
        private void Init_Right()
        {
            // Pipe start relative to the node origin; Add_Point is that start in canvas
            // coordinates, and every polyline point is relative to it.
            Point relr_point = new Point(14, 10);
            Point actl_point = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            Point Add_Point = new Point(actl_point.X + m_Offset.X + relr_point.X, actl_point.Y + m_Offset.Y + relr_point.Y);
            Point endPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_ToIDU.m_NextDev.m_GuidSelf);

            PointCollection collect1 = new PointCollection();

            collect1.Add(new Point(0, 0));

            // With a BaseModeCvert upstream the pipe detours: e.g. Add_Point (114,60) and endPoint
            // (300,200) give (0,0),(156,0),(156,140),(186,140), turning down 30 units before the
            // target; otherwise it is the single horizontal run (186,0).
            if (m_PipeBranchY.m_UpstreamDev is BaseModeCvert)
            {
                collect1.Add(new Point(endPoint.X - Add_Point.X - 30, 0));
                collect1.Add(new Point(endPoint.X - Add_Point.X - 30, endPoint.Y - Add_Point.Y));
                collect1.Add(new Point(endPoint.X - Add_Point.X, endPoint.Y - Add_Point.Y));
            }
            else
            {
                collect1.Add(new Point(endPoint.X - Add_Point.X, 0));
            }

            m_PipeToIDU = new VP_CuPipe(m_PipeBranchY.m_ToIDU, collect1, relr_point);
            m_BranchNameAndModelOffset = new Point(m_Offset.X - 80, m_Offset.Y - 40);
            m_PipeToIDU.m_PipingDiameterOffset = new Point(relr_point.X + 5, relr_point.Y - 15);
            m_PipeToIDU.m_PipingLengthAndElbowOffset = new Point(relr_point.X + 5, relr_point.Y - 0);
            m_VarPipe_TOffset = new Point(relr_point.X + 5, relr_point.Y + 5);
        }
        #endregion

        #region 下分歧位置与连接线
        private void Init_Down()
        {
            // Down layout starts the pipe at (10,14): it runs vertically to the target's height,
            // then horizontally, e.g. Add_Point (70,64) and endPoint (300,200) give
            // (0,0),(0,136),(230,136).
            Point relr_point = new Point(10, 14);
            Point actl_point = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            Point Add_Point = new Point(actl_point.X + m_Offset.X + relr_point.X, actl_point.Y + m_Offset.Y + relr_point.Y);
            Point endPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_ToIDU.m_NextDev.m_GuidSelf);

            PointCollection collect1 = new PointCollection();

            collect1.Add(new Point(0, 0));
            collect1.Add(new Point(0, endPoint.Y - Add_Point.Y));
            collect1.Add(new Point(endPoint.X - Add_Point.X, endPoint.Y - Add_Point.Y));

            m_PipeToIDU = new VP_CuPipe(m_PipeBranchY.m_ToIDU, collect1, relr_point);
            m_BranchNameAndModelOffset = new Point(m_Offset.X - 20, m_Offset.Y - 48);
            m_PipeToIDU.m_PipingDiameterOffset = new Point(relr_point.X + 10, relr_point.Y - 15);

            m_PipeToIDU.m_PipingLengthAndElbowOffset = new Point(relr_point.X + 20, relr_point.Y - 0);
            m_VarPipe_TOffset = new Point(relr_point.X, relr_point.Y + 25);
        }
        #endregion

        /// <summary>
        /// 规范位置
        /// </summary>
        public override void Align()
        {
            // Snaps the node to the grid point stored in the model plus m_Offset, then routes
            // through SetActualPosition so the pipe and labels follow.
            Point actl_point = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);

            Point Add_Point = new Point(actl_point.X + m_Offset.X, actl_point.Y + m_Offset.Y);
            SetActualPosition(Add_Point);
        }
        #region 分歧节点方向
        /// <summary>
        /// 分歧节点方向
        /// </summary>
        public BranchYDirection m_Direction
        {
            get { return (BranchYDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }
        #endregion
        /// <summary>
        /// Moves the pipe and both labels by their stored offsets, then converts the actual point
        /// back to a grid reference and stores it in the model, so later Align and export calls use
        /// the new place.
        /// </summary>
        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);
            m_PipeToIDU.SetPosition(m_ActualPosition);

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            Canvas.SetLeft(m_VarPipe_T, m_ActualPosition.X + m_VarPipe_TOffset.X);
            Canvas.SetTop(m_VarPipe_T, m_ActualPosition.Y + m_VarPipe_TOffset.Y);

            _PipeBranchY.m_ReferPoisiton = VRFSelector.View.ViewCommon.GridHelper.GetReferPosition(m_ActualPosition);
        }

        private void InitPosition()
        {

            // Places the node from the model's reference point, then Align adds m_Offset and
            // writes the resulting reference point back.
            Point actl_point = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            SetActualPosition(actl_point);
            Align();
        }
        #endregion

        #region 外部委托方法实现函数
        /// <summary>
        /// 获取分歧节点的入口点
        /// </summary>
        public override Point GetEntrancePosition()
        {
            Point actl_point = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            // Entrance is fixed at (2,10) from the node's offset origin, independent of direction.
            return new Point(actl_point.X + m_Offset.X + 2, actl_point.Y + m_Offset.Y + 10);
        }

        /// <summary>
        /// Rebuilds the same polyline as the Init methods, but the last point stops 16 units short
        /// of the target entrance. The Right case always uses the 30-unit detour, whatever the
        /// upstream device.
        /// </summary>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            ExportPosition exportPosition = new ExportPosition();
            PointCollection collect1 = new PointCollection();
            switch (m_Direction)
            {
                case BranchYDirection.Right:
                    {
                        Point relr_point = new Point(14, 10);
                        Point actl_point = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
                        Point Add_Point = new Point(actl_point.X + m_Offset.X + relr_point.X, actl_point.Y + m_Offset.Y + relr_point.Y);

                        Point endPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_ToIDU.m_NextDev.m_GuidSelf);

                        collect1.Add(new Point(0, 0));

                        collect1.Add(new Point(endPoint.X - Add_Point.X - 30, 0));
                        collect1.Add(new Point(endPoint.X - Add_Point.X - 30, endPoint.Y - Add_Point.Y));
                        collect1.Add(new Point(endPoint.X - Add_Point.X - 16, endPoint.Y - Add_Point.Y));
                    }
                    break;
                case BranchYDirection.Down:
                    {
                        Point relr_point = new Point(10, 14);
                        Point actl_point = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
                        Point Add_Point = new Point(actl_point.X + m_Offset.X + relr_point.X, actl_point.Y + m_Offset.Y + relr_point.Y);

                        Point endPoint = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_ToIDU.m_NextDev.m_GuidSelf);

                        collect1.Add(new Point(0, 0));
                        collect1.Add(new Point(0, endPoint.Y - Add_Point.Y));
                        collect1.Add(new Point(endPoint.X - Add_Point.X - 16, endPoint.Y - Add_Point.Y));

                    }
                    break;
            }
            // Reverses the points and makes them relative to the original last point, so the
            // export starts at (0,0): e.g. (0,0),(156,0),(156,140),(170,140) becomes
            // (0,0),(-14,0),(-14,-140),(-170,-140).
            foreach (var ctrl in collect1.Reverse())
            {
                var pt_r = new Point(ctrl.X - collect1.Last().X, ctrl.Y - collect1.Last().Y);
                exportPosition.ExportPoints.Add(pt_r);
            }

            return exportPosition;
        }

        /// <summary>
        /// Drag update: moves the pipe and labels like SetActualPosition, but leaves the model's
        /// reference point untouched; MovingReferPoisitonAlign commits it afterwards.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);
            m_PipeToIDU.SetPosition(m_ActualPosition);

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            Canvas.SetLeft(m_VarPipe_T, m_ActualPosition.X + m_VarPipe_TOffset.X);
            Canvas.SetTop(m_VarPipe_T, m_ActualPosition.Y + m_VarPipe_TOffset.Y);
        }
        /// <summary>
        /// 设置参考位置，根据参考位置进行对齐操作，不能实时对齐
        /// </summary>
        public void MovingReferPoisitonAlign(double x, double y)
        {
            // Storing the reference first is required, because Align reads it to compute the
            // snapped position.
            _PipeBranchY.m_ReferPoisiton = new Point(x, y);
            Align();
        }
        /// <summary>
        /// 再次偏移位置
        /// </summary>
        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }

        /// <summary>
        /// 设置参考位置
        /// </summary>
        public override void SetReferencePosition(Point ReferPt)
        {
            // Only stores the point; nothing on screen moves until Align or SetActualPosition
            // runs.
            _PipeBranchY.m_ReferPoisiton = ReferPt;
        }
        /// <summary>
        /// 获取参考位置
        /// </summary>
        public override Point GetReferencePosition()
        {
            return _PipeBranchY.m_ReferPoisiton;
        }
        /// <summary>
        /// 获取该元素的区域，为了正确地定位属性
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            // Returns an empty geometry, so the node reports no region.
            return new CombinedGeometry();
        }

        #endregion


        #region 可变管管段标记
        /// <summary>
        /// Label for the variable-pipe models, positioned at m_VarPipe_TOffset from the node.
        /// </summary>
        public TextBlock m_VarPipe_T
        { get; set; }

        public Point m_VarPipe_TOffset
        { get; set; }

        /// <summary>
        /// 初始化可变管的标记
        /// </summary>
        public void InitVariablePipeMark()
        { 
            // Uses the model's m_branchTotal pipe; the text is empty when it has no variable-pipe
            // models.
            string T = InitBranchPipeMark(_PipeBranchY.m_branchTotal, "T_R/E:");
            CurrDispatcher.Invoke(
               new Action(() =>
               {
                   this.m_VarPipe_T.Text = T;
               }));
        }

        /// <summary>
        /// Returns "" when all three variable pipes have empty m_strModel. Otherwise it returns id
        /// followed by one line per non-empty pipe, in the order HG, LG, LQ. Each line holds the
        /// customer model text cut at the first '('. For example, a GH customer model "ABC(x)"
        /// alone gives "T_R/E:\nHG:ABC".
        /// </summary>
        public string InitBranchPipeMark(BranchPipe bp,string id)
        {
            string strPipeMark = id;
            if (string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel) && string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel) && string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                strPipeMark = "";
            }
            else
            {
                if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
                {
                    // Emptiness is tested on m_strModel, but the displayed text comes from
                    // m_strModelCustomer.
                    strPipeMark = strPipeMark + "\nHG:" + bp.m_varPipe_GH.m_strModelCustomer.Split(new char[] { '(' })[0];
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
                {
                    strPipeMark = strPipeMark + "\nLG:" + bp.m_varPipe_GL.m_strModelCustomer.Split(new char[] { '(' })[0];
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
                {
                    strPipeMark = strPipeMark + "\nLQ:" + bp.m_varPipe_L.m_strModelCustomer.Split(new char[] { '(' })[0];
                }
            }
            return strPipeMark;
        }
        #endregion
    }
}
