/*
 * Two WPF canvas elements for a piping diagram, one for a combined kit and one for a generator,
 * each wrapping a model object that also becomes its DataContext. Each element listens to its
 * model's PropertyChanged events and rewrites its text labels through the dispatcher captured when
 * it was built. Placement starts from the model's grid reference point, which GridHelper converts
 * to canvas coordinates. Companion controls (unit mark, height label, model label, pipes) are
 * moved at fixed offsets from the element, and the resulting position is written back to the model
 * as a grid reference. Constructors compute offsets before placing the element, so their call
 * order matters.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using VRFSelector.View;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;

using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;


namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_CombineKIT : VP_BaseDevELe
    {
        /// <summary>
        /// Captured in the constructor and used by InitctlHeightDiff. The constructor must
        /// therefore run on a thread that has a WPF dispatcher, because Dispatcher.FromThread
        /// returns null otherwise.
        /// </summary>
        private Dispatcher CurrDispatcher;
        /// <summary>
        /// CurrDispatcher must be set before Init, because Init reaches InitctlHeightDiff. m_Offset
        /// is zero, so this element's entrance X equals its left edge.
        /// </summary>
        public VP_CombineKIT(P_CombineKIT IDU, Point OffsetRootPt)
            : base(IDU)
        {
            CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.CombineKIT;
            m_PipeKIT = IDU;
            this.DataContext = m_PipeKIT;
            m_Offset = new Point(0, 0);
            m_OffsetRootReferencePt = OffsetRootPt;
            // The kit, its IDU and the IDU's design context are all watched, so a change to the
            // height value on the context refreshes the label.
            this.m_PipeKIT.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(IDU_PropertyChanged);
            this.m_PipeKIT.m_IDU.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_IDU_PropertyChanged);
            this.m_PipeKIT.m_IDU.m_IDUDgnContext.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_IDU_PropertyChanged);
            Init();
        }

        /// <summary>
        /// Registered under the same name as its CLR wrapper, with a default of false, so bindings
        /// and styles can react to the error flag that IDU_PropertyChanged copies from the model.
        /// </summary>
        public static readonly DependencyProperty IsShowErrorProperty = DependencyProperty.Register("m_IsShowError", typeof(bool), typeof(VP_CombineKIT), new FrameworkPropertyMetadata(false));
        private void IDU_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Copies the model's error flag into the dependency property, or rebuilds the height
            // label when the IDU is replaced; other property names are ignored.
            switch (e.PropertyName)
            {
                case "m_IsShowError":
                    this.m_IsShowError = this.m_PipeKIT.m_IsShowError;
                    break;
                case "m_IDU":
                    this.InitctlHeightDiff();
                    break;
                default:
                    break;
            }
        }

        private void m_IDU_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The design context was replaced. Removing the handler before adding it means the
                // new context ends up with exactly one subscription whether or not it was already
                // attached. The label is then refreshed from the new context.
                case "m_IDUDgnContext":
                    this.m_PipeKIT.m_IDU.m_IDUDgnContext.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(m_IDU_PropertyChanged);
                    this.m_PipeKIT.m_IDU.m_IDUDgnContext.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_IDU_PropertyChanged);
                    this.InitctlHeightDiff();
                    break;
                case "m_douFailToODU":
                    this.InitctlHeightDiff();
                    break;
                default:
                    break;
            }
        }

        #region 属性

        private P_CombineKIT _PipeKIT;
        public P_CombineKIT m_PipeKIT { get { return _PipeKIT; } protected set { _PipeKIT = value; } }

        public TextBlock m_ctlHeightDiff { get; protected set; }
        public Point m_ctlHeightDiffOffset { get; set; }
        private VP_UnitMark _UnitMark;
        public VP_UnitMark m_UnitMark
        {
            get { return _UnitMark; }
            protected set { _UnitMark = value; }
        }
        private Point _UnitMarkOffsetPt;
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
        #endregion

        private void Init()
        {
            InitAHU();
            InitMark();
            SetPosition();
        }
        /// <summary>
        /// Builds the unit mark and the height label. It reads m_IsConnectCombinedBranch, so
        /// InitAHU must run first.
        /// </summary>
        private void InitMark() 
        {
            //多个VRF室外机箱体提示标记
            m_UnitMark = new VP_UnitMark(m_PipeKIT);
            if (m_PipeKIT.m_IsConnectCombinedBranch)
            {
                // Example with three kits on a combined branch: (5*49, 70*2+5) = (245, 145), which
                // places the mark below the stacked kits.
                m_UnitMarkOffsetPt = new Point(5 * 49, 70 * (m_PipeKIT.KIT_List.Count - 1) + 5);
            }
            else 
            {
                // Without a combined branch the mark sits at (125, 5), to the right of the single
                // column.
                m_UnitMarkOffsetPt = new Point(1 * 45 + 80, 5);
            }
            
            //高度差提示标记
            m_ctlHeightDiff = new TextBlock();
            m_ctlHeightDiffOffset = new Point(30, 0);
            m_ctlHeightDiff.FontSize = 9;
            // The animated style is optional. If the resource is not found, the label keeps the
            // default TextBlock look.
            object obj = TryFindResource("TextBlockAnimated");
            if (null != obj)
            {
                m_ctlHeightDiff.Style = (Style)obj;
            }
            InitctlHeightDiff();
        }
        /// <summary>
        /// Writes the combined-branch flag back to the model from the upstream device's type.
        /// Example: with three kits, KIT_TO_AHU_Width is 2 * UnitSizeWidth + 30.
        /// </summary>
        private void InitAHU()
        {
            if (m_PipeKIT.m_UpstreamDev is BranchYCombinedKIT)
            {
                m_PipeKIT.m_IsConnectCombinedBranch = true;
            }
            else
            {
                m_PipeKIT.m_IsConnectCombinedBranch = false;
            }
            m_PipeKIT.KIT_TO_AHU_Width = (m_PipeKIT.KIT_List.Count-1) * VPConstantUnit.UnitSizeWidth + 30;
        }
        /// <summary>
        /// 中心点入口对齐
        /// </summary>
        public override void Align()
        {
            // Places the element at the canvas point of its stored grid reference. No m_Offset is
            // added, unlike the generator.
            Point pt = GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            SetActualPosition(pt);
        }
        public override void SetActualPosition(Point pt)
        {
            // The base class positions the element first. The marks then follow at their offsets,
            // and the base-computed m_ActualPosition is converted back to a grid reference and
            // stored on the model.
            base.SetActualPosition(pt);
            Canvas.SetLeft(m_UnitMark, pt.X + m_UnitMarkOffsetPt.X);
            Canvas.SetTop(m_UnitMark, pt.Y + m_UnitMarkOffsetPt.Y);

            Canvas.SetLeft(m_ctlHeightDiff, pt.X + m_ctlHeightDiffOffset.X);
            Canvas.SetTop(m_ctlHeightDiff, pt.Y + m_ctlHeightDiffOffset.Y);
            Point ReferPt = GridHelper.GetReferPosition(m_ActualPosition);
            m_PipeKIT.m_ReferPoisiton = ReferPt;
        }

        /// <summary>
        /// Same companion updates as SetActualPosition, but driven through the base drag movement.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);

            Canvas.SetLeft(m_UnitMark, pt.X + m_UnitMarkOffsetPt.X);
            Canvas.SetTop(m_UnitMark, pt.Y + m_UnitMarkOffsetPt.Y);

            Canvas.SetLeft(m_ctlHeightDiff, pt.X + m_ctlHeightDiffOffset.X);
            Canvas.SetTop(m_ctlHeightDiff, pt.Y + m_ctlHeightDiffOffset.Y);
            m_PipeKIT.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }

        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }

        /// <summary>
        /// Align repeats the conversion from the reference point that SetActualPosition has just
        /// written back.
        /// </summary>
        private void SetPosition()
        {
            Point pt = GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            SetActualPosition(pt);
            Align();
        }


        #region 管路导出

        public override Point GetEntrancePosition()
        {
            Point Entrance = GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            // The entrance is on the element's left edge, half a unit height down, at the middle
            // of the first kit row.
            return new Point(Entrance.X + m_Offset.X, Entrance.Y + VPConstantUnit.UnitSizeHeight / 2);
        }

        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            return null;
        }
        public Point GetFirstKITEntrancePosition()
        {
            Point Entrance = GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            return new Point(Entrance.X, Entrance.Y + VPConstantUnit.UnitSizeHeight / 2);
        }
        public Point GetSecondKITEntrancePosition()
        {
            Point Entrance = GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            // 1.5 unit heights down is the middle of the second stacked kit;
            // GetThirdKITEntrancePosition uses 2.5 for the third.
            return new Point(Entrance.X, Entrance.Y + 1.5 * VPConstantUnit.UnitSizeHeight);
        }
        public Point GetThirdKITEntrancePosition()
        {
            Point Entrance = GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            return new Point(Entrance.X, Entrance.Y + 2.5 * VPConstantUnit.UnitSizeHeight);
        }

        public Point GetBranchYEntrancePosition()
        {
            Point Entrance = GridHelper.GetActualPosition(m_PipeKIT.m_ReferPoisiton);
            // The branch entrance sits 108 px left of the element, level with the second kit row.
            return new Point(Entrance.X - 108, Entrance.Y + 1.5 * VPConstantUnit.UnitSizeHeight);
        }
        #endregion

        public override void SetReferencePosition(Point ReferPt)
        {
            // Only updates the model. The element and its marks move only when Align or
            // SetActualPosition runs.
            m_PipeKIT.m_ReferPoisiton = ReferPt;
        }

        public override Point GetReferencePosition()
        {
            return m_PipeKIT.m_ReferPoisiton;
        }

        /// <summary>
        /// Computes the occupied area in canvas units from m_OffsetRootReferencePt.
        /// CombinedGeometry unions its two parts by default.
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry Region = new CombinedGeometry();
            Point PtOffset = new Point(m_OffsetRootReferencePt.X * VPConstantUnit.UnitSizeWidth, m_OffsetRootReferencePt.Y * VPConstantUnit.UnitSizeHeight);
            if (m_PipeKIT.m_IsConnectCombinedBranch)
            {
                // A combined-branch layout is two units wide and one unit tall per kit.
                RectangleGeometry rect = new RectangleGeometry(new Rect(PtOffset, new Size(VPConstantUnit.UnitSizeWidth * 2,
                    VPConstantUnit.UnitSizeHeight * m_PipeKIT.KIT_List.Count)));
                Region.Geometry1 = rect;
                // Example with three kits: a 2x3 block, plus a 1x2 column to its right and a 1x1
                // cell beyond that. Any other count adds a single 1x1 cell to the right.
                if (m_PipeKIT.KIT_List.Count == 3)
                {
                    RectangleGeometry rect1 = new RectangleGeometry(new Rect(new Point(PtOffset.X + VPConstantUnit.UnitSizeWidth * 2, PtOffset.Y),
                       new Size(VPConstantUnit.UnitSizeWidth, VPConstantUnit.UnitSizeHeight * 2)));
                    RectangleGeometry rect2 = new RectangleGeometry(new Rect(new Point(PtOffset.X + VPConstantUnit.UnitSizeWidth * 3, PtOffset.Y),
                       new Size(VPConstantUnit.UnitSizeWidth, VPConstantUnit.UnitSizeHeight)));
                    CombinedGeometry GroupRect = new CombinedGeometry();
                    GroupRect.Geometry1 = rect1;
                    GroupRect.Geometry2 = rect2;
                    Region.Geometry2 = GroupRect;
                }
                else
                {
                    RectangleGeometry rect2 = new RectangleGeometry(new Rect(new Point(PtOffset.X + VPConstantUnit.UnitSizeWidth * 2, PtOffset.Y),
                       new Size(VPConstantUnit.UnitSizeWidth, VPConstantUnit.UnitSizeHeight)));
                    Region.Geometry2 = rect2;
                }
            }
            else 
            {
                // Without a combined branch, the region is one unit wide and one unit tall per
                // kit.
                RectangleGeometry rect = new RectangleGeometry(new Rect(PtOffset, new Size(VPConstantUnit.UnitSizeWidth ,
                    VPConstantUnit.UnitSizeHeight * m_PipeKIT.KIT_List.Count)));
                Region.Geometry1 = rect;
            }
            return Region;
        }

        public void IsShowUnitMark(bool IsShow)
        {
            m_UnitMark.Visibility = IsShow ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 实时设置高度差心信息
        /// </summary>
        private void InitctlHeightDiff()
        {
            // Invoke is synchronous on the captured dispatcher, so model events raised on other
            // threads can still update the text. F1 gives one decimal; for example, 12.46 shows as
            // "H : 12.5" followed by the length symbol.
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_ctlHeightDiff.Text = string.Format("H : {0:F1} {1}", m_PipeKIT.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue, VRFCommon.Units.UnitsSymbol.LengthSymbol);
            }));
        }
    }

    //热泵发生器
    [Serializable]
    public class VP_HRGenerator : VP_BaseDevELe
    {
        private Dispatcher CurrDispatcher;
        /// <summary>
        /// m_Offset shifts the generator a quarter unit right and 3 px down. The labels exist
        /// before the handler is attached and before Init, InitPosition and InitGeneratorMark run
        /// in that order.
        /// </summary>
        public VP_HRGenerator(P_HRGenerator Generator, Point OffsetRootPt)
            : base(Generator)
        {
            CurrDispatcher = Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.HRGenerator;
            m_PipeGenerator = Generator;
            this.DataContext = m_PipeGenerator;
            m_Offset = new Point(1 * VPConstantUnit.UnitSizeWidth / 4, 3);
            m_OffsetRootReferencePt = OffsetRootPt;
            m_ctlHeightDiff = new TextBlock();
            m_ctlGeneratorModel = new TextBlock();
            m_ctlHeightDiff.FontSize = 9;
            m_ctlGeneratorModel.FontSize = 10;

            object obj = TryFindResource("TextBlockAnimated");
            if (null != obj)
            {
                m_ctlHeightDiff.Style = (Style)obj;
                m_ctlGeneratorModel.Style = (Style)obj;
            }

            this.m_PipeGenerator.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_PipeGenerator_PropertyChanged);
            Init();
            InitPosition();
            InitGeneratorMark();
        }

        /// <summary>
        /// A change to the device name or the generator object rebuilds both labels.
        /// </summary>
        private void m_PipeGenerator_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
        public void InitGeneratorMark() 
        {
            // The text is built on the calling thread and only assigned inside Invoke. The height
            // value is shown without a format specifier, unlike the kit's F1.
            string strBranchNameAndModel = string.Format("{0} : {1}", m_PipeGenerator.m_Generator.m_strGName,
                m_PipeGenerator.m_Generator.m_UnitModelCustomer);
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_ctlGeneratorModel.Text = strBranchNameAndModel;
                m_ctlHeightDiff.Text = string.Format("H : {0} {1}", m_PipeGenerator.m_Generator.m_FallToODU.UIValue,
                    VRFCommon.Units.UnitsSymbol.LengthSymbol);
            }));
        }
        #region 属性
        private P_HRGenerator _PipeGenerator;
        public P_HRGenerator m_PipeGenerator { get { return _PipeGenerator; } protected set { _PipeGenerator = value; } }

        public VP_WaterPipe m_WatertPipeToNext { get; set; }
        /// <summary>
        /// Assigned from outside this class. SetActualPosition moves this pipe only when it is set.
        /// </summary>
        public VP_CuPipe m_PipeToModeCvert { get; set; }
        public Point m_WatertPipeToNextOffset { get; set; }
        public Point m_PipeToODUOffset { get; set; }

        public TextBlock m_ctlHeightDiff { get; protected set; }
        public Point m_ctlHeightDiffOffset { get; set; }

        public TextBlock m_ctlGeneratorModel { get; set; }
        public Point m_ctlGeneratorModelOffset { get; set; }

        #endregion

        private void Init()
        {
            // Label offsets are measured from m_ActualPosition, which already includes m_Offset.
            m_ctlHeightDiffOffset = new Point(m_Offset.X + 64, m_Offset.Y - 5);//偏移值对位置起作用
            m_ctlGeneratorModelOffset = new Point(m_Offset.X + 64, m_Offset.Y + 10);//偏移值对位置起作用
            // The water pipe is built only when an upstream device exists; otherwise
            // m_WatertPipeToNext stays null and positioning skips it.
            if (null != m_PipeGenerator.m_UpstreamDev)
            {
                Point PtActual = GridHelper.GetActualPosition(m_PipeGenerator.m_ReferPoisiton);
                m_WatertPipeToNextOffset = new Point(m_Offset.X + 30, 52);
                // tmp1 is where the pipe starts, half a unit width right of the offset element.
                // tmp2 is the entrance of the next device, looked up by its GUID.
                Point tmp1 = new Point(PtActual.X + m_Offset.X + 2 * VPConstantUnit.UnitSizeWidth / 4, PtActual.Y + m_WatertPipeToNextOffset.Y);
                Point tmp2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeGenerator.m_WaterPipe.m_NextDev.m_GuidSelf);
                PointCollection pts = new PointCollection();
                // Only the X difference is used, so the pipe is a single horizontal segment from
                // its own origin. Example: tmp1.X 200 and tmp2.X 520 give the points (0,0) and
                // (320,0).
                pts.Add(new Point(0, 0));
                pts.Add(new Point(tmp2.X - tmp1.X, 0));

                m_WatertPipeToNext = new VP_WaterPipe(m_PipeGenerator.m_WaterPipe, pts, m_WatertPipeToNextOffset);
                // The diameter label sits 5 px right of the pipe start and 18 px above it. The
                // length label sits 5 px right at the pipe's own height.
                m_WatertPipeToNext.m_PipingDiameterOffset = new Point(m_WatertPipeToNextOffset.X + 5,
                    m_WatertPipeToNextOffset.Y - 18);
                m_WatertPipeToNext.m_PipingLengthAndElbowOffset = new Point(m_WatertPipeToNextOffset.X + 5,
                   m_WatertPipeToNextOffset.Y);
            }
        }

        /// <summary>
        /// 中心点入口对齐
        /// </summary>
        public override void Align()
        {
            Point pt = GridHelper.GetActualPosition(_PipeGenerator.m_ReferPoisiton);
            // Unlike the kit, the stored reference point is shifted by m_Offset before placement.
            Point ptnew = new Point(pt.X + m_Offset.X, pt.Y + m_Offset.Y);
            SetActualPosition(ptnew);
        }
        public override void SetActualPosition(Point pt)
        {
            // The pipes receive the element's own position and apply their offsets themselves,
            // while the labels are offset here. The shifted position is then stored back on the
            // model as a grid reference.
            base.SetActualPosition(pt);
            if (null != m_WatertPipeToNext)
            {
                m_WatertPipeToNext.SetPosition(m_ActualPosition);
            }

            Canvas.SetLeft(m_ctlGeneratorModel, m_ActualPosition.X + m_ctlGeneratorModelOffset.X);
            Canvas.SetTop(m_ctlGeneratorModel, m_ActualPosition.Y + m_ctlGeneratorModelOffset.Y);

            Canvas.SetLeft(m_ctlHeightDiff, m_ActualPosition.X + m_ctlHeightDiffOffset.X);
            Canvas.SetTop(m_ctlHeightDiff, m_ActualPosition.Y + m_ctlHeightDiffOffset.Y);

            if (null != m_PipeToModeCvert)
            {
                m_PipeToModeCvert.SetPosition(m_ActualPosition);
            }

            _PipeGenerator.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);

        }
        private void InitPosition()
        {
            Point pt = GridHelper.GetActualPosition(_PipeGenerator.m_ReferPoisiton);
            SetActualPosition(pt);
            // SetActualPosition first places the element without m_Offset; Align then re-places it
            // with the offset.
            Align();
        }


        public override Point GetEntrancePosition()
        {
            Point Entrance = GridHelper.GetActualPosition(_PipeGenerator.m_ReferPoisiton);
            return new Point(Entrance.X + m_Offset.X, Entrance.Y + VPConstantUnit.UnitSizeHeight / 2);
        }

        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            return null;
        }

        public override void SetReferencePosition(Point ReferPt)
        {
            _PipeGenerator.m_ReferPoisiton = ReferPt;
        }

        public override Point GetReferencePosition()
        {
            return _PipeGenerator.m_ReferPoisiton;
        }

        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry Region = new CombinedGeometry();
            Point PtOffset = new Point(m_OffsetRootReferencePt.X * VPConstantUnit.UnitSizeWidth, m_OffsetRootReferencePt.Y * VPConstantUnit.UnitSizeHeight);
            // The generator occupies one unit width and two unit heights from its root offset.
            RectangleGeometry RectGeometry = new RectangleGeometry(new Rect(PtOffset,
                new Size(VPConstantUnit.UnitSizeWidth, VPConstantUnit.UnitSizeHeight * 2)));
            Region.Geometry1 = RectGeometry;
            return Region;
        }

    }
}
