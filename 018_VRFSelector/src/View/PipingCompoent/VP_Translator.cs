/*
 * Draws a translator node with two pipes, one to the device after its water-tank connection and
 * one to the device after its indoor connection, plus a name/model label and a height-difference
 * text. The constructor captures the dispatcher, creates both text blocks and subscribes to
 * translator changes. It then runs Init, which builds both pipe routes from the next devices'
 * entrance points looked up by GUID, followed by InitPosition to place everything and
 * InitTranslatorMark to fill the text. Both pipes are always built, and SetActualPosition uses
 * them without null checks, so Init must run before any positioning.
 */
using System;
using System.Windows;
using System.Windows.Media;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.PipingCompoent.Enum;
using VRFModel.Common;
using VRFCommon.Units;
using VRFSelector.ViewModel;
using VRFProject.Piping.PipingComponent.Device;
using System.ComponentModel;
using System.Windows.Threading;
using VRFProject.Piping.PipingComponent;
using System.Windows.Controls;


namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_Translator : VP_BaseDevELe
    {
        System.Windows.Threading.Dispatcher CurrDispatcher = null;
        public VP_Translator(VRFProject.Piping.PipingComponent.Device.P_Translator Translator, Point OffsetRootPt)
            : base(Translator)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            this.m_Type = PipingCompoentType.Translator;
            m_PipeTranslator = Translator;
            this.DataContext = this.m_PipeTranslator;
            m_Offset = new Point(30, 5);

            m_OffsetRootReferencePt = OffsetRootPt;

            // Both text blocks must exist before InitPosition, because SetActualPosition places
            // them on the canvas.
            m_ctlHeightDiff = new System.Windows.Controls.TextBlock();
            m_ctlTranslatorModel = new System.Windows.Controls.TextBlock();
            m_ctlHeightDiff.FontSize = 9;
            m_ctlTranslatorModel.FontSize = 10;

            var resObj = this.TryFindResource("TextBlockAnimated");
            if (resObj != null)
            {
                m_ctlHeightDiff.Style = (Style)resObj;
                m_ctlTranslatorModel.Style = (Style)resObj;
            }
            this.m_PipeTranslator.PropertyChanged += m_PipeTranslator_PropertyChanged;

            Init();
            InitPosition();
            InitTranslatorMark();
        }

        /// <summary>
        /// A change to the name or the translator refreshes both texts; all other property names
        /// are ignored.
        /// </summary>
        void m_PipeTranslator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {

                case "m_DevName":
                case "m_Translator":
                    {
                        InitTranslatorMark();
                    }
                    break;


            }
        }

        public void InitTranslatorMark()
        {
            //设置标记
            //分支序号
            var strBranchNameAndModel = string.Format("{0} : {1}", this.m_PipeTranslator.m_DevName, m_PipeTranslator.m_Translator.m_UnitModelCustomer);


            // The label string is built on the calling thread; only the control updates run
            // synchronously on the captured dispatcher's thread.
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_ctlTranslatorModel.Text = strBranchNameAndModel;
                //分支高度差
                m_ctlHeightDiff.Text = string.Format("H : {0} {1}", this.m_PipeTranslator.m_Translator.m_FallToODU.UIValue, UnitsSymbol.LengthSymbol);

            }));

        }
        private VRFProject.Piping.PipingComponent.Device.P_Translator _PipeTranslator = null;
        /// <summary>
        /// 工程节点
        /// </summary>
        public VRFProject.Piping.PipingComponent.Device.P_Translator m_PipeTranslator
        {
            get { return this._PipeTranslator; }
            protected set
            {
                this._PipeTranslator = value;
            }
        }
        /// <summary>
        /// 换热器到水箱的管部分
        /// </summary>
        public VP_CuPipe m_PipeToWaterTank { get; set; }
        /// <summary>
        /// 换热器到室内机的管部分
        /// </summary>
        public VP_CuPipe m_PipeToIdr { get; set; }
        /// <summary>
        /// 换热器到水箱的管部分偏移点
        /// </summary>
        public Point m_PipeToWaterTankOffset { get; set; }
        /// <summary>
        /// 换热器到室内机的管部分偏移点
        /// </summary>
        public Point m_PipeToIdrOffset { get; set; }

        /// <summary>
        /// 两个设备之间的高度差
        /// </summary>
        public System.Windows.Controls.TextBlock m_ctlHeightDiff { get; protected set; }
        /// <summary>
        /// 两个设备之间的高度差的偏移位置
        /// </summary>
        public Point m_ctlHeightDiffOffset { get; set; }
        public System.Windows.Controls.TextBlock m_ctlTranslatorModel { get; set; }
        public Point m_ctlTranslatorModelOffset { get; set; }
        #region 操作方法

        /// <summary>
        /// 更新相对偏移位置
        /// </summary>
        void Init()
        {
            //1.设置换热器到水箱的管部分：电连接
            //(1)获取绝对点组
            var translatorPos = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(this.m_PipeTranslator.m_ReferPoisiton);
            // With m_Offset (30,5), the water-tank pipe starts at offset (60,52).
            m_PipeToWaterTankOffset = new System.Windows.Point(this.m_Offset.X + 30, 52);

            var SrtPos1 = new Point(translatorPos.X + m_PipeToWaterTankOffset.X, translatorPos.Y + m_PipeToWaterTankOffset.Y);

            var ExpPoint1 = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeTranslator.m_ToWaterTank.m_NextDev.m_GuidSelf);
            //(2)计算相对点组
            var steps1 = new PointCollection();
            steps1.Add(new Point(0, 0));
            // A single segment ends 30 short of the next device's entrance. Example: a start of
            // (100,100) and an entrance of (300,120) give step (170,20).
            steps1.Add(new Point(ExpPoint1.X - SrtPos1.X - 30, ExpPoint1.Y - SrtPos1.Y));
            m_PipeToWaterTank = new VP_CuPipe(this.m_PipeTranslator.m_ToWaterTank, steps1, m_PipeToWaterTankOffset);
            //2.设置换热器到室内机

            m_PipeToIdrOffset = new System.Windows.Point(this.m_Offset.X, 60);
            var SrtPos2 = new Point(translatorPos.X + m_PipeToIdrOffset.X, translatorPos.Y + m_PipeToIdrOffset.Y);
            var ExpPoint2 = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeTranslator.m_ToIndoor.m_NextDev.m_GuidSelf);

            var steps2 = new PointCollection();
            steps2.Add(new Point(0, 0));
            // The indoor route drops to 5 above the entrance Y, then runs across to 30 short of
            // its X. Example: a start of (60,60) and an entrance of (300,200) give steps (0,0),
            // (0,135), (210,135).
            steps2.Add(new Point(0, ExpPoint2.Y - SrtPos2.Y - 5));
            steps2.Add(new Point(ExpPoint2.X - SrtPos2.X - 30, ExpPoint2.Y - SrtPos2.Y - 5));

            m_PipeToIdr = new VP_CuPipe(this.m_PipeTranslator.m_ToIndoor, steps2, m_PipeToIdrOffset);

            // With m_Offset (30,5), the height text sits at (94,0) and the model label at (94,15),
            // stacked to the right of the node.
            m_ctlHeightDiffOffset = new Point(this.m_Offset.X + 64, this.m_Offset.Y - 5);

            //3.计算管道相对偏移量
            m_ctlTranslatorModelOffset = new Point(this.m_Offset.X + 64, this.m_Offset.Y + 10);
            //(1)电连接换热器管道的偏移量
            m_PipeToWaterTank.m_PipingDiameterOffset = new Point(m_PipeToWaterTankOffset.X + 5, m_PipeToWaterTankOffset.Y - 18);
            m_PipeToWaterTank.m_PipingLengthAndElbowOffset = new Point(m_PipeToWaterTankOffset.X + 5, m_PipeToWaterTankOffset.Y);


            // The indoor pipe's labels follow its lower run: the diameter label sits 23 above the
            // entrance row and the length label sits on it.
            m_PipeToIdr.m_PipingDiameterOffset = new Point(m_PipeToIdrOffset.X + 5, m_PipeToIdrOffset.Y + ExpPoint2.Y - SrtPos2.Y - 23);
            m_PipeToIdr.m_PipingLengthAndElbowOffset = new Point(m_PipeToIdrOffset.X + 5, m_PipeToIdrOffset.Y + ExpPoint2.Y - SrtPos2.Y);



        }

        /// <summary>
        /// 对齐位置
        /// </summary>
        public override void Align()
        {
            //1.推算理论位置
            //(1)参考位置
            var pt = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(this._PipeTranslator.m_ReferPoisiton);
            var currPos = new Point(pt.X + m_Offset.X, pt.Y + m_Offset.Y);
            SetActualPosition(currPos);
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="pt"></param>
        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);
            this.m_PipeToWaterTank.SetPosition(this.m_ActualPosition);
            this.m_PipeToIdr.SetPosition(this.m_ActualPosition);

            System.Windows.Controls.Canvas.SetLeft(this.m_ctlTranslatorModel, this.m_ActualPosition.X + this.m_ctlTranslatorModelOffset.X);
            System.Windows.Controls.Canvas.SetTop(this.m_ctlTranslatorModel, this.m_ActualPosition.Y + this.m_ctlTranslatorModelOffset.Y);

            System.Windows.Controls.Canvas.SetLeft(this.m_ctlHeightDiff, this.m_ActualPosition.X + this.m_ctlHeightDiffOffset.X);
            System.Windows.Controls.Canvas.SetTop(this.m_ctlHeightDiff, this.m_ActualPosition.Y + this.m_ctlHeightDiffOffset.Y);
            // Writes the snapped reference back to the model, so Align and GetEntrancePosition
            // start from this placement.
            this._PipeTranslator.m_ReferPoisiton = VRFSelector.View.ViewCommon.GridHelper.GetReferPosition(m_ActualPosition);

        }
        /// <summary>
        /// 初始化位置
        /// </summary>
        void InitPosition()
        {
            // Places the node at its reference grid position, which rewrites the reference, then
            // Align shifts it by m_Offset.
            var currPos = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(this._PipeTranslator.m_ReferPoisiton);
            this.SetActualPosition(currPos);
            Align();
        }
        /// <summary>
        /// 获得入口位置
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Point GetEntrancePosition()
        {
            var pt = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(this._PipeTranslator.m_ReferPoisiton);
            // The entrance Y is a fixed 35 below the grid position, not m_Offset.Y.
            return new System.Windows.Point(pt.X + m_Offset.X, pt.Y + 35);
        }
        /// <summary>
        /// 获得出口信息
        /// </summary>
        /// <returns></returns>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            // The translator reports no downstream export points.
            return null;
        }
        /// <summary>
        /// 对齐参考位置
        /// </summary>
        /// <param name="ReferPt"></param>
        public override void SetReferencePosition(Point ReferPt)
        {
            this._PipeTranslator.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return this._PipeTranslator.m_ReferPoisiton;
        }
        public override System.Windows.Media.CombinedGeometry GetEleRegion()
        {
            var comb = new CombinedGeometry();
            // The region is always one 120-wide column two rows (140) tall, starting at the root
            // offset scaled by the 120×70 cell size.
            var basePt = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            var geo2 = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(basePt, new System.Windows.Size(120, 140)));
            comb.Geometry1 = geo2;
            return comb;
        }
        #endregion 操作方法


    }
}
