/*
 * Draws an AHU kit node on the piping canvas and keeps its pipes, unit label and height-difference
 * text placed relative to the kit's grid reference point. The constructor captures the creating
 * thread's dispatcher and subscribes to change events from the kit, its indoor unit and that
 * unit's design context. It then builds the pipe routes (Init), creates the label and height text
 * (InitMark) and places everything (SetPosition), in that order. Pipes exist only when the kit has
 * an upstream device. SetActualPosition moves the pipes, label and text together and writes the
 * snapped reference point back to the kit. RefreshGasePipe rebuilds the gas route from an
 * element's reported export points and realigns.
 */
using System;
using System.Windows;
using System.Windows.Media;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.PipingCompoent.Enum;
using VRFModel.Common;
using VRFCommon.Units;
using VRFSelector.ViewModel;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Controls;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_AHUKIT : VP_BaseDevELe
    {
        /// <summary>
        /// Captured in the constructor; InitctlHeightDiff runs its TextBlock update through this
        /// dispatcher, so change events raised on another thread still touch the control on the
        /// thread that created it.
        /// </summary>
        System.Windows.Threading.Dispatcher CurrDispatcher = null;
        /// <summary>
        /// Order matters: m_PipeKIT must be set before Init reads it, and InitMark must create
        /// m_UnitMark and m_ctlHeightDiff before SetPosition, because SetActualPosition places both
        /// controls on the canvas.
        /// </summary>
        public VP_AHUKIT(VRFProject.Piping.PipingComponent.Device.P_AHUKIT KIT,Point OffsetRootPt)
            : base(KIT)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            this.m_Type = PipingCompoentType.AHUKIT;
            this.m_PipeKIT = KIT;
            this.DataContext = this.m_PipeKIT;
            this.m_Offset = new System.Windows.Point(30, 10);
            m_OffsetRootReferencePt = OffsetRootPt;
          

            // Three sources are watched: the kit itself, its indoor unit and that unit's design
            // context. The last two share one handler, since either can change the height text.
            KIT.PropertyChanged += IDU_PropertyChanged;
            KIT.m_IDU.PropertyChanged += m_IDU_PropertyChanged;
            KIT.m_IDU.m_IDUDgnContext.PropertyChanged += m_IDU_PropertyChanged;
            Init();
            InitMark();
            SetPosition();
        }
        /// <summary>
        /// Mirrors the kit's error flag into the dependency property so bindings update, and
        /// refreshes the height text when the kit's indoor unit is replaced.
        /// </summary>
        private void IDU_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_IsShowError":
                    this.m_IsShowError = this.m_PipeKIT.m_IsShowError;
                    break;
                case "m_IDU":
                    InitctlHeightDiff();
                    break;
            }
        }

        private void m_IDU_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_IDUDgnContext":
                    // Removing before adding leaves the current context holding this handler
                    // exactly once, even if it was already subscribed.
                    this.m_PipeKIT.m_IDU.m_IDUDgnContext.PropertyChanged -= m_IDU_PropertyChanged;
                    this.m_PipeKIT.m_IDU.m_IDUDgnContext.PropertyChanged += m_IDU_PropertyChanged;
                    InitctlHeightDiff();
                    break;
                case "m_douFailToODU":
                    {
                        InitctlHeightDiff();
                    }
                    break;
            }
        }

        private VP_CuPipe _PipeGaseLowToAHU = null;
        public VP_CuPipe m_PipeGaseLowToAHU
        {
            get { return this._PipeGaseLowToAHU; }
            set { this._PipeGaseLowToAHU = value; }
        }

        private VP_CuPipe _PipeLiquidToAHU = null;
        public VP_CuPipe m_PipeLiquidToAHU
        {
            get { return this._PipeLiquidToAHU; }
            set { this._PipeLiquidToAHU = value; }
        }

        private VRFProject.Piping.PipingComponent.Device.P_AHUKIT _PipeKIT = null;
        /// <summary>
        /// 工程节点
        /// </summary>
        public VRFProject.Piping.PipingComponent.Device.P_AHUKIT m_PipeKIT
        {
            get { return this._PipeKIT; }
            protected set
            {
                this._PipeKIT = value;
            }
        }
        /// <summary>
        /// 两个设备之间的高度差
        /// </summary>
        public System.Windows.Controls.TextBlock m_ctlHeightDiff { get; protected set; }
        /// <summary>
        /// 两个设备之间的高度差的偏移位置
        /// </summary>
        public Point m_ctlHeightDiffOffset { get; set; }

        private VP_UnitMark _UnitMark = null;
        /// <summary>
        /// 设备标记
        /// </summary>
        public VP_UnitMark m_UnitMark
        {
            get { return _UnitMark; }
            protected set { _UnitMark = value; }
        }

        private Point _UnitMarkOffsetPt;
        /// <summary>
        /// 设备标记偏移位置
        /// </summary>
        public Point m_UnitMarkOffsetPt
        {
            get { return _UnitMarkOffsetPt; }
            protected set { _UnitMarkOffsetPt = value; }
        }

        public bool m_IsShowError
        {
            get { return (bool)GetValue(IsShowErrorProperty); }
            set { SetValue(IsShowErrorProperty, value); }
        }
        /// <summary>
        /// Registered as a dependency property so XAML bindings can react to the error state; it
        /// defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsShowErrorProperty = DependencyProperty.Register(
            "m_IsShowError"
          , typeof(bool)
          , typeof(VP_AHUKIT)
          , new FrameworkPropertyMetadata(false));

        #region 操作方法

        /// <summary>
        /// 更新相对偏移位置
        /// </summary>
        void Init()
        {
            // The assignment stores whether an upstream device exists in m_IsConnectUpstream, and
            // the if tests that same value; InitMark and GetEleRegion read the flag later. With no
            // upstream device, both pipe properties stay null, and SetActualPosition and Moving
            // skip them.
            if (this.m_PipeKIT.m_IsConnectUpstream = this.m_PipeKIT.m_UpstreamDev != null)
            {
                //和空调机组相连后的位置
                var AHUPos = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
                //液管路由
                var LiquidAHUOffset = new System.Windows.Point(60, 25);
                // The liquid route is one horizontal run of 180 units, starting at offset (60,25).
                // Its diameter label sits at (95,7) and its length label at (95,25).
                var LiquidAHUSteps = new PointCollection();
                LiquidAHUSteps.Add(new Point(0, 0));
                LiquidAHUSteps.Add(new Point(180, 0));
                m_PipeLiquidToAHU = new VP_CuPipe(this.m_PipeKIT.m_PipeLiquidToAHU, LiquidAHUSteps, LiquidAHUOffset);
                this.m_PipeLiquidToAHU.m_PipingDiameterOffset = new Point(LiquidAHUOffset.X + 35, LiquidAHUOffset.Y - 18);
                this.m_PipeLiquidToAHU.m_PipingLengthAndElbowOffset = new Point(LiquidAHUOffset.X + 35, LiquidAHUOffset.Y);

                //气管路由
                //1.先获得起始偏移位置
                var GaseLowAHUOffset = new System.Windows.Point(239, 25);
                //2.确定板换的偏移位置
                var AHUExChangerEntrance = new Point(AHUPos.X + 240 + 30, AHUPos.Y + 35);//偏移位置:竖直偏移位置
                // Steps below are relative to the exchanger entrance. Example with AHUPos (0,0):
                // the exchanger entrance is (270,35) and the low entrance is (15,68), giving steps
                // (0,0), (-30,0), (-30,33), (-255,33), (-255,0). The route goes left 30, down 33,
                // left to -255 and back up to the entrance row.
                var AHULowEntrance = new Point(AHUPos.X + 15, AHUPos.Y + 70 - 2);
                //3.设置直管段的相对偏移点
                var GaseLowAHUSteps = new PointCollection();
                GaseLowAHUSteps.Add(new Point(0, 0));
                GaseLowAHUSteps.Add(new Point(-30, 0));
                GaseLowAHUSteps.Add(new Point(-30, AHULowEntrance.Y - AHUExChangerEntrance.Y));
                GaseLowAHUSteps.Add(new Point(AHULowEntrance.X - AHUExChangerEntrance.X, AHULowEntrance.Y - AHUExChangerEntrance.Y));
                GaseLowAHUSteps.Add(new Point(AHULowEntrance.X - AHUExChangerEntrance.X, 0));
                // The gas pipe is extended and created only when the upstream device is a
                // P_MainPipe. For any other upstream type, m_PipeGaseLowToAHU stays null.
                var DevOfUpStream = this.m_PipeKIT.m_UpstreamDev as VRFProject.Piping.PipingComponent.Device.P_MainPipe;
                if (DevOfUpStream != null)
                {
                    // This is the absolute entrance of the main pipe's own upstream element,
                    // looked up by its GUID. Subtracting AHUExChangerEntrance converts it into the
                    // relative frame of the steps.
                    var ExpPoint = PipingCompoentFactory.GetEleEntrancePoisition(DevOfUpStream.m_UpstreamDev.m_GuidSelf);
                  
                    // For a BranchY, the route runs to 101 units left of the entrance X, drops to
                    // the entrance Y, then turns right into it. Otherwise it goes horizontally to
                    // 1 past the entrance X and then vertically to 2 above the entrance Y.
                    if (DevOfUpStream.m_UpstreamDev is VRFProject.Piping.PipingComponent.BranchY)
                    {
                        var DownToBranchWidth = 101;//向下偏移宽度

                        GaseLowAHUSteps.Add(new Point(-DownToBranchWidth + ExpPoint.X - AHUExChangerEntrance.X, 0));
                        GaseLowAHUSteps.Add(new Point(-DownToBranchWidth + ExpPoint.X - AHUExChangerEntrance.X, ExpPoint.Y - AHUExChangerEntrance.Y));
                        GaseLowAHUSteps.Add(new Point(ExpPoint.X - AHUExChangerEntrance.X, ExpPoint.Y - AHUExChangerEntrance.Y));
                    }
                    else
                    {
                        GaseLowAHUSteps.Add(new Point(ExpPoint.X - AHUExChangerEntrance.X + 1, 0));
                        GaseLowAHUSteps.Add(new Point(ExpPoint.X - AHUExChangerEntrance.X + 1, ExpPoint.Y - AHUExChangerEntrance.Y - 2));
                    }
        
                    m_PipeGaseLowToAHU = new VP_CuPipe(this.m_PipeKIT.m_PipeGaseLowToAHU, GaseLowAHUSteps, GaseLowAHUOffset);
                    this.m_PipeGaseLowToAHU.m_PipingDiameterOffset = new Point(GaseLowAHUOffset.X - 120 - 25, GaseLowAHUOffset.Y + 18);
                    this.m_PipeGaseLowToAHU.m_PipingLengthAndElbowOffset = new Point(GaseLowAHUOffset.X - 120 - 25, GaseLowAHUOffset.Y + 22);
                   
                }

            }
        }

        /// <summary>
        /// Rebuilds the gas route from the export points that vP_BaseDev reports for this kit,
        /// instead of the factory lookup in Init, then calls Align so the new pipe is positioned.
        /// With no upstream device, the existing pipe is kept and only Align runs.
        /// </summary>
        public void RefreshGasePipe(VP_BaseDevELe vP_BaseDev)
        {


            if (this.m_PipeKIT.m_IsConnectUpstream = this.m_PipeKIT.m_UpstreamDev != null)
            {
                //和空调机组相连后的位置
                var AHUPos = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);

                //气管路由
                //1.先获得起始偏移位置
                var GaseLowAHUOffset = new System.Windows.Point(239, 25);
                //2.确定板换的偏移位置
                var AHUExChangerEntrance = new Point(AHUPos.X + 240 + 30, AHUPos.Y + 35);//偏移位置:竖直偏移位置
                var AHULowEntrance = new Point(AHUPos.X + 15, AHUPos.Y + 70 - 2);
                //3.设置直管段的相对偏移点
                var GaseLowAHUSteps = new PointCollection();

                GaseLowAHUSteps.Add(new Point(0, 0));
                GaseLowAHUSteps.Add(new Point(-30, 0));
                GaseLowAHUSteps.Add(new Point(-30, AHULowEntrance.Y - AHUExChangerEntrance.Y));
                GaseLowAHUSteps.Add(new Point(AHULowEntrance.X - AHUExChangerEntrance.X, AHULowEntrance.Y - AHUExChangerEntrance.Y));
                GaseLowAHUSteps.Add(new Point(AHULowEntrance.X - AHUExChangerEntrance.X, 0));

                var ExpPoint = vP_BaseDev.GetEleBranchExportPositionOfDownStream(this.m_PipeKIT);
                // Elements that return null here, such as VP_AHUKIT and VP_Translator, leave the
                // route at the five base steps.
                if (ExpPoint != null)
                {
                    foreach (var pt in ExpPoint.ExportPoints)
                    {
                        // Each export X is shifted by the low-entrance offset, and Y is used as
                        // is. Example with AHUPos (0,0): an offset of -255 turns export point
                        // (40,-70) into step (-215,-70).
                        GaseLowAHUSteps.Add(new Point(AHULowEntrance.X - AHUExChangerEntrance.X + pt.X, pt.Y));
                    }
                }
                m_PipeGaseLowToAHU = new VP_CuPipe(this.m_PipeKIT.m_PipeGaseLowToAHU, GaseLowAHUSteps, GaseLowAHUOffset);
                this.m_PipeGaseLowToAHU.m_PipingDiameterOffset = new Point(GaseLowAHUOffset.X - 120 - 25, GaseLowAHUOffset.Y + 18);
                this.m_PipeGaseLowToAHU.m_PipingLengthAndElbowOffset = new Point(GaseLowAHUOffset.X - 120 - 25, GaseLowAHUOffset.Y + 22);
            }
            Align();

        }
        /// <summary>
        /// The label offset depends on m_IsConnectUpstream, which Init sets, so Init must run
        /// first.
        /// </summary>
        void InitMark()
        {
            //0.设备标记偏移位置
            if (this.m_PipeKIT.m_IsConnectUpstream)//和空调机组连接了
            {
                this.m_UnitMarkOffsetPt = new Point(-20, 65);
            }
            else
            {
                this.m_UnitMarkOffsetPt = new Point(100, -5);
            }
            //不管。和空调机组相连没有，都需要设备命名
            //1.设置设备命名的属性
            this.m_UnitMark = new VP_UnitMark(this.m_PipeKIT);
            this.m_UnitMark.Visibility = Visibility.Visible;

            m_ctlHeightDiff = new System.Windows.Controls.TextBlock();
            m_ctlHeightDiff.FontSize = 9;
            m_ctlHeightDiffOffset = new Point(0, -12);
            // TryFindResource returns null when the key is not found; the animated style is
            // applied only if it exists.
            var resObj = this.TryFindResource("TextBlockAnimated");
            if (resObj != null)
            {
                m_ctlHeightDiff.Style = (Style)resObj;
            }
            InitctlHeightDiff();
        }

        /// <summary>
        /// 对齐位置
        /// </summary>
        public override void Align()
        {
            //1.推算理论位置
            //(1)参考位置
            var pt = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            // The displayed position is the grid position of the reference plus m_Offset (30,10).
            // SetActualPosition then rewrites the reference from this result.
            var currPos = new Point(pt.X + m_Offset.X, pt.Y + m_Offset.Y);
            SetActualPosition(currPos);
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="pt"></param>
        public override void SetActualPosition(Point pt)
        {
            // The base call runs first so m_ActualPosition is current before the pipes use it. The
            // label and height text are offset from the pt argument instead.
            base.SetActualPosition(pt);
            if (m_PipeGaseLowToAHU != null)
                m_PipeGaseLowToAHU.SetPosition(this.m_ActualPosition);
            if (m_PipeLiquidToAHU != null)
                m_PipeLiquidToAHU.SetPosition(this.m_ActualPosition);

            //(2)第一个管道位置
            System.Windows.Controls.Canvas.SetLeft(this.m_UnitMark, pt.X + this.m_UnitMarkOffsetPt.X);
            System.Windows.Controls.Canvas.SetTop(this.m_UnitMark, pt.Y + this.m_UnitMarkOffsetPt.Y);

            System.Windows.Controls.Canvas.SetLeft(this.m_ctlHeightDiff, pt.X + this.m_ctlHeightDiffOffset.X);
            System.Windows.Controls.Canvas.SetTop(this.m_ctlHeightDiff, pt.Y + this.m_ctlHeightDiffOffset.Y);
            // Writes the snapped reference back to the model, so later Align and
            // GetEntrancePosition calls start from this placement.
            this.m_PipeKIT.m_ReferPoisiton = VRFSelector.View.ViewCommon.GridHelper.GetReferPosition(m_ActualPosition);
        }
        /// <summary>
        /// 初始化位置
        /// </summary>
        void SetPosition()
        {
            // Places the kit at its reference grid position, which also rewrites the reference.
            // Align then reads that reference and shifts everything by m_Offset.
            var currPos = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            this.SetActualPosition(currPos);
            Align();
        }
        /// <summary>
        /// 获得入口位置
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Point GetEntrancePosition()
        {
            var pt = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            // The entrance X includes m_Offset.X, but Y is a fixed 35 below the grid position
            // rather than m_Offset.Y.
            return new System.Windows.Point(pt.X + this.m_Offset.X, pt.Y + 35);
        }
        /// <summary>
        /// 获得出口信息
        /// </summary>
        /// <returns></returns>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            // The kit reports no downstream export points; RefreshGasePipe treats null as adding
            // no extra steps.
            return null;
        }
        /// <summary>
        /// 对齐参考位置
        /// </summary>
        /// <param name="ReferPt"></param>
        public override void SetReferencePosition(Point ReferPt)
        {
            this.m_PipeKIT.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return this.m_PipeKIT.m_ReferPoisiton;
        }
        public override CombinedGeometry GetEleRegion()
        {
            var comb = new CombinedGeometry();
            // One grid cell is 120×70. A connected kit spans three cells (360 wide), an
            // unconnected one spans a single cell. Example: root offset (2,1) gives a base of
            // (240,70), so a connected region covers X 240–600 and Y 70–140.
            var basePt = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            if (this.m_PipeKIT.m_IsConnectUpstream)//和空调机组连接了
            {
                var geo1 = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(basePt, new System.Windows.Size(360, 70)));
                comb.Geometry1 = geo1;
            }
            else
            {
                //空置
                var geo1 = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(basePt, new System.Windows.Size(120, 70)));
                comb.Geometry1 = geo1;
            }
            return comb;

        }

        /// <summary>
        /// Repeats SetActualPosition's placement of pipes, label and text, but without writing the
        /// reference back, so dragging leaves the model reference unchanged.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);
            if (m_PipeGaseLowToAHU != null)
                m_PipeGaseLowToAHU.SetPosition(this.m_ActualPosition);
            if (m_PipeLiquidToAHU != null)
                m_PipeLiquidToAHU.SetPosition(this.m_ActualPosition);

            //(2)第一个管道位置
            System.Windows.Controls.Canvas.SetLeft(this.m_UnitMark, pt.X + this.m_UnitMarkOffsetPt.X);
            System.Windows.Controls.Canvas.SetTop(this.m_UnitMark, pt.Y + this.m_UnitMarkOffsetPt.Y);

            System.Windows.Controls.Canvas.SetLeft(this.m_ctlHeightDiff, pt.X + this.m_ctlHeightDiffOffset.X);
            System.Windows.Controls.Canvas.SetTop(this.m_ctlHeightDiff, pt.Y + this.m_ctlHeightDiffOffset.Y);
        }

        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }
        /// <summary>
        /// 是否显示设备标记
        /// </summary>
        /// <param name="IsShow"></param>
        public void IsShowUnitMark(bool IsShow)
        {
            // m_UnitMark is created in InitMark during construction, so it is set whenever this
            // can be called.
            m_UnitMark.Visibility = IsShow ? Visibility.Visible : Visibility.Collapsed;
        }

        void InitctlHeightDiff()
        {


            // Invoke is synchronous. The text shows the design context's m_douFailToODU display
            // value followed by the length unit symbol.
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_ctlHeightDiff.Text = string.Format("H : {0} {1}", this.m_PipeKIT.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue, UnitsSymbol.LengthSymbol);
            }));
        }


        /// <summary>
        /// 当设备到气管入口方向改变的时候，调用该接口
        /// </summary>
        public void ChangeUnitMarksPosition(int Direction)
        {
            //1.重新计算管道的位置关系
            if (Direction == 0)
            {
                // Direction 0 puts the label below the kit at (5,70); any other value puts it to
                // the right at (125,5). SetPosition then re-places everything, including the
                // label.
                this.m_UnitMarkOffsetPt = new Point(5, 70);
            }
            else
            {
                this.m_UnitMarkOffsetPt = new Point(125, 5);
            }

            SetPosition();
        }
        #endregion 操作方法

    }
}
