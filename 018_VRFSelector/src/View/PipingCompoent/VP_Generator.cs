/*
 * Builds the canvas view of a generator device in the piping diagram, bound to its P_Generator
 * model. The constructor creates two text labels, subscribes to the model's PropertyChanged, then
 * has to call Init before InitPosition, because positioning moves the water pipe that Init
 * creates. Init lays out a water pipe to the downstream device and, when an ODU view follows, a
 * copper pipe routed to that ODU's gas pipe entrance. Positions start from the model's
 * m_ReferPoisiton, which GridHelper maps to a canvas point. SetActualPosition writes that value
 * back, so moving the view also updates the model.
 */
namespace VRFSelector.View.PipingCompoent
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using VRFSelector.View.PipingCompoent.Enum;
    using System;
    using VRFProject.Piping.PipingComponent.Device;
    using System.Windows.Threading;
    using System.Threading;
    using VRFSelector.View.ViewCommon;
    using VRFProject.Piping.PipingComponent;
    using VRFModel.Common;
    using System.ComponentModel;
    using VRFCommon.Units;

    [Serializable]
    public class VP_Generator : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the constructing thread; InitGeneratorMark runs label updates through it,
        /// so model change events raised on other threads can still set the TextBlocks.
        /// </summary>
        Dispatcher CurrDispatcher;

        public VP_Generator(P_Generator Generator, Point OffsetRootPt)
            : base(Generator)
        {
            CurrDispatcher = Dispatcher.FromThread(Thread.CurrentThread);

            this.m_Type = PipingCompoentType.Generator;

            this.m_PipeGenerator = Generator;
            this.DataContext = this.m_PipeGenerator;

            // Shift of the element from its grid reference point. Align, both pipe offsets and
            // both label offsets are all derived from it.
            this.m_Offset = new Point(30, 3);
            this.m_OffsetRootReferencePt = OffsetRootPt;

            m_ctlHeightDiff = new TextBlock();
            m_ctlGeneratorModel = new TextBlock();

            m_ctlHeightDiff.FontSize = 9;
            m_ctlGeneratorModel.FontSize = 10;
            // TryFindResource returns null when no such resource is in scope; the labels then keep
            // their default style.
            object result = this.TryFindResource("TextBlockAnimated");
            if (result != null)
            {
                m_ctlHeightDiff.Style = (Style)result;
                m_ctlGeneratorModel.Style = (Style)result;
            }

            // Only name and generator changes rebuild the label text; see the handler below.
            this.m_PipeGenerator.PropertyChanged += new PropertyChangedEventHandler(m_PipeGenerator_PropertyChanged);

            Init();
            InitPosition();
            InitGeneratorMark();
        }

        /// <summary>
        /// Cases match the model property names literally. Any other property change leaves the
        /// labels untouched.
        /// </summary>
        void m_PipeGenerator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_DevName":
                case "m_Generator":
                    InitGeneratorMark();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For a device named "G1" with customer model "M", the model label reads "G1 : M". The
        /// height label shows the fall to the ODU in display units plus the length symbol. Invoke
        /// is synchronous, so the text is set before this method returns.
        /// </summary>
        public void InitGeneratorMark()
        {
            string strBranchNameAndModel = string.Format("{0} : {1}", this.m_PipeGenerator.m_DevName, this.m_PipeGenerator.m_Generator.m_UnitModelCustomer);

            CurrDispatcher.Invoke(new Action(() =>
                {
                    this.m_ctlGeneratorModel.Text = strBranchNameAndModel;
                    this.m_ctlHeightDiff.Text = string.Format("H : {0} {1}", this.m_PipeGenerator.m_Generator.m_FallToODU.UIValue, UnitsSymbol.LengthSymbol);
                }));
        }

        #region 成员
        private P_Generator _PipeGenerator;

        /// <summary>
        /// 配管组件指向的界面树节点
        /// </summary>
        public P_Generator m_PipeGenerator
        {
            get
            {
                return this._PipeGenerator;
            }
            protected set
            {
                this._PipeGenerator = value;
            }
        }
        public VP_WaterPipe m_WatertPipeToNext
        {
            get;
            set;
        }
        public VP_CuPipe m_PipeToODU
        {
            get;
            set;
        }
        public Point m_WatertPipeToNextOffset
        {
            get;
            set;
        }
        public Point m_PipeToODUOffset
        {
            get;
            set;
        }
        public TextBlock m_ctlHeightDiff
        {
            get;
            protected set;
        }
        public Point m_ctlHeightDiffOffset
        {
            get;
            set;
        }
        public TextBlock m_ctlGeneratorModel
        {
            get;
            set;

        }
        public Point m_ctlGeneratorModelOffset
        {
            get;
            set;
        }
        #endregion
        private void Init()
        {
            // Reference point as a canvas point, the base for every pipe start computed below.
            Point ReferActPt = GridHelper.GetActualPosition(this.m_PipeGenerator.m_ReferPoisiton);
            // With m_Offset.X = 30 this gives (60, 52).
            this.m_WatertPipeToNextOffset = new Point(m_Offset.X + 30, 52);
            // The water pipe starts a further 30 to the right, i.e. 90 right of and 52 below the
            // reference point.
            Point ptSelfWaterPipeStart = new Point(ReferActPt.X + m_WatertPipeToNextOffset.X + 30, ReferActPt.Y + m_WatertPipeToNextOffset.Y);
            // Requires m_WaterPipe.m_NextDev to be set. Its entrance is looked up through the
            // factory by the downstream device's guid.
            Point ptDownStreamDevEntrance = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeGenerator.m_WaterPipe.m_NextDev.m_GuidSelf);
            PointCollection ptWaterPipepipingPointCollection = new PointCollection();
            ptWaterPipepipingPointCollection.Add(new Point(0, 0));
            // Pipe points are relative to the start, so this is a straight run. With the reference
            // at (0,0) and the entrance at (300,100), the start is (90,52) and this point is
            // (210,48).
            ptWaterPipepipingPointCollection.Add(new Point(ptDownStreamDevEntrance.X - ptSelfWaterPipeStart.X, ptDownStreamDevEntrance.Y - ptSelfWaterPipeStart.Y));
            this.m_WatertPipeToNext = new VP_WaterPipe(this.m_PipeGenerator.m_WaterPipe, ptWaterPipepipingPointCollection, this.m_WatertPipeToNextOffset);

            // The copper pipe is built only when a next device exists and its view is a VP_ODU.
            // Otherwise m_PipeToODU stays null, which SetActualPosition checks for.
            if (this.m_PipeGenerator.m_ToOutdoorUnit.m_NextDev != null)
            {
                VP_BaseDevELe vpODU = PipingCompoentFactory.GetVPEle(this.m_PipeGenerator.m_ToOutdoorUnit.m_NextDev.m_GuidSelf);
                if (vpODU is VP_ODU)
                {
                    VP_ODU vpODUCom = vpODU as VP_ODU;
                    this.m_PipeToODUOffset = new Point(m_Offset.X, 0);
                    Point ptSelfPipeToODUStart = new Point(ReferActPt.X + m_PipeToODUOffset.X, ReferActPt.Y + m_PipeToODUOffset.Y);
                    Point ptODUPipeEntrance = vpODUCom.GetHESPGasPipeEntrancePosition();

                    // Route: up by m_Offset.Y + 20 (23 px), across to the ODU entrance X, then to
                    // the entrance. With the start at (30,0) and the entrance at (200,-100), the
                    // points are (0,0), (0,-23), (170,-23), (170,-100).
                    PointCollection ptODUPipepCollection = new PointCollection();
                    ptODUPipepCollection.Add(new Point(0, 0));
                    ptODUPipepCollection.Add(new Point(0, -m_Offset.Y - 20));
                    ptODUPipepCollection.Add(new Point(ptODUPipeEntrance.X - ptSelfPipeToODUStart.X, -m_Offset.Y - 20));
                    ptODUPipepCollection.Add(new Point(ptODUPipeEntrance.X - ptSelfPipeToODUStart.X, ptODUPipeEntrance.Y - ptSelfPipeToODUStart.Y));
                    this.m_PipeToODU = new VP_CuPipe(this.m_PipeGenerator.m_ToOutdoorUnit, ptODUPipepCollection, this.m_PipeToODUOffset);
                    // The diameter label sits 5 px right of the vertical leg's X plus the pipe
                    // offset, 15 px above the horizontal run (-38). The length label below sits 5
                    // px under it (-18).
                    this.m_PipeToODU.m_PipingDiameterOffset = new Point(ptODUPipeEntrance.X - ptSelfPipeToODUStart.X + m_PipeToODUOffset.X + 5, -m_Offset.Y - 35);
                    this.m_PipeToODU.m_PipingLengthAndElbowOffset = new Point(ptODUPipeEntrance.X - ptSelfPipeToODUStart.X + m_PipeToODUOffset.X + 5, -m_Offset.Y - 15);
                }
            }

            // Both labels sit 94 px right of the reference point. The height label is at -2 and
            // the model label at 13 below it.
            this.m_ctlHeightDiffOffset = new Point(m_Offset.X + 64, m_Offset.Y - 5);
            this.m_ctlGeneratorModelOffset = new Point(m_Offset.X + 64, m_Offset.Y + 10);
            // The water pipe's diameter label sits 18 px above the pipe start and its length label
            // level with it.
            this.m_WatertPipeToNext.m_PipingDiameterOffset = new Point(m_WatertPipeToNextOffset.X + 5, m_WatertPipeToNextOffset.Y - 18);
            this.m_WatertPipeToNext.m_PipingLengthAndElbowOffset = new Point(m_WatertPipeToNextOffset.X + 5, m_WatertPipeToNextOffset.Y);

        }

        /// <summary>
        /// Places the element at the reference point plus m_Offset.
        /// </summary>
        public override void Align()
        {
            Point ptRefActPt = GridHelper.GetActualPosition(this._PipeGenerator.m_ReferPoisiton);
            Point pt = new Point(ptRefActPt.X + m_Offset.X, ptRefActPt.Y + m_Offset.Y);
            SetActualPosition(pt);
        }

        /// <summary>
        /// The base call comes first because the children below are placed from m_ActualPosition.
        /// </summary>
        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);

            // Never null here, since Init always creates the water pipe before any positioning.
            this.m_WatertPipeToNext.SetPosition(m_ActualPosition);

            Canvas.SetLeft(this.m_ctlGeneratorModel, m_ActualPosition.X + m_ctlGeneratorModelOffset.X);
            Canvas.SetTop(this.m_ctlGeneratorModel, m_ActualPosition.Y + m_ctlGeneratorModelOffset.Y);
            Canvas.SetLeft(this.m_ctlHeightDiff, m_ActualPosition.X + m_ctlHeightDiffOffset.X);
            Canvas.SetTop(this.m_ctlHeightDiff, m_ActualPosition.Y + m_ctlHeightDiffOffset.Y);

            if (this.m_PipeToODU != null)
            {
                this.m_PipeToODU.SetPosition(m_ActualPosition);
            }

            // Stores the new place back in the model so later Align or GetEntrancePosition calls
            // follow the move.
            this._PipeGenerator.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }

        /// <summary>
        /// First places the element and its children at the raw reference point and stores it, then
        /// Align shifts the element by m_Offset.
        /// </summary>
        private void InitPosition()
        {
            Point ptRefActPt = GridHelper.GetActualPosition(this._PipeGenerator.m_ReferPoisiton);
            SetActualPosition(ptRefActPt);
            Align();
        }

        public override Point GetEntrancePosition()
        {
            Point ptRefActPt = GridHelper.GetActualPosition(this._PipeGenerator.m_ReferPoisiton);
            // Entrance is 30 right of and 55 (70 - 15) below the reference point.
            return new Point(ptRefActPt.X + m_Offset.X, ptRefActPt.Y + 70 - 15);
        }
        public override ExportPosition GetEleBranchExportPositionOfDownStream(VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            // Returns null whatever the downstream device is.
            return null;
        }
        public override void SetReferencePosition(Point ReferPt)
        {
            this._PipeGenerator.m_ReferPoisiton = ReferPt;
        }
        public override Point GetReferencePosition()
        {
            return this._PipeGenerator.m_ReferPoisiton;
        }
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry result = new CombinedGeometry();
            // Root offset cells are 120 wide and 70 high, so an offset of (2,1) starts the region
            // at (240,70). The 140 height spans two rows.
            Point ptStart = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry SquareRegion = new RectangleGeometry(new Rect(ptStart, new System.Windows.Size(120, 140)));
            result.Geometry1 = SquareRegion;

            return result;
        }
    }
}
