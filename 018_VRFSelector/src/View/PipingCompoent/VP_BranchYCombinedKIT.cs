/*
 * Draws a BranchYCombinedKIT model as a group of VP_CuPipe views and TextBlock labels on a WPF
 * canvas. The pipes run from the kit's grid reference cell into the entrances of its combined kit,
 * back out through mirrored runs, along a short liquid run, and through a gas loop that returns
 * toward the upstream device. The constructor binds the model and calls Init, which works in a
 * fixed order: it builds the pipe geometry and label offsets, then creates the TextBlocks, then
 * fills their text, and finally positions everything. One of two fixed-size layouts is chosen by
 * whether the second pipe's next device is DevType.IDU. Model property changes update only label
 * text. RefreshGasePipe rebuilds the gas loop from another view's export points. Align,
 * SetActualPosition and Moving keep pipes and labels tied to m_ActualPosition and write the grid
 * reference back into the model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 分歧管组合套件
    /// </summary>
    [Serializable]
    public class VP_BranchYCombinedKIT : VP_BaseDevELe
    {
        #region Field

        /// <summary>
        /// Dispatcher of the thread that ran the constructor. InitBranchMark and
        /// InitVariablePipeMark set TextBlock text through it. Dispatcher.FromThread returns null
        /// for a thread that has no dispatcher, so the view has to be built on a thread that has
        /// one.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;

        /// <summary>
        /// Backing store for m_PipeBranchYKIT. Align, SetActualPosition, InitPosition,
        /// GetEntrancePosition and the reference-point methods read it directly instead of through
        /// the property.
        /// </summary>
        private BranchYCombinedKIT _PipeBranchYKIT;

        /// <summary>
        /// The pipe views stay null until InitBranchY assigns them. SetActualPosition skips any
        /// pipe that is still null.
        /// </summary>
        private VP_CuPipe _Pipe1;

        private VP_CuPipe _Pipe2;

        private VP_CuPipe _Pipe1Symmetry;

        private VP_CuPipe _Pipe2Symmetry;

        private VP_CuPipe _PipeLiquidToAHU;

        /// <summary>
        /// Assigned in InitBranchY only when the upstream device is a P_MainPipe; RefreshGasePipe
        /// can also replace it. Otherwise it keeps its previous value, which is null during
        /// construction.
        /// </summary>
        private VP_CuPipe _PipeGaseLowToAHU;

        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PipeBranchY">分歧管组合套件</param>
        /// <param name="OffsetRootPt">设备部件偏移画布原点位置</param>
        public VP_BranchYCombinedKIT(BranchYCombinedKIT PipeBranchY, Point OffsetRootPt)
            : base(PipeBranchY)
        {
            // Captured before Init because InitBranchMark and InitVariablePipeMark, both called
            // from Init, invoke through it.
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.BranchYCombineKIT;

            m_PipeBranchYKIT = PipeBranchY;
            // Binds the model as DataContext for any bindings in this element's tree.
            this.DataContext = m_PipeBranchYKIT;
            // Grid-cell offset that GetEleRegion multiplies by 120 × 70 to get the pixel rectangle
            // the kit occupies.
            m_OffsetRootReferencePt = OffsetRootPt;
            // Init must run before the PropertyChanged subscription below. The handler writes into
            // TextBlocks that Init creates.
            Init();
            // The handler refreshes label text only. Pipe geometry is not rebuilt when the model
            // changes.
            m_PipeBranchYKIT.PropertyChanged += m_PipeBranchY_PropertyChanged;
        }
        #endregion

        #region Property

        /// <summary>
        /// 分歧管组合套件
        /// </summary>
        public BranchYCombinedKIT m_PipeBranchYKIT
        {
            get { return _PipeBranchYKIT; }
            protected set { _PipeBranchYKIT = value; }
        }

        /// <summary>
        /// 气管低压至AHU管道
        /// </summary>
        public VP_CuPipe m_PipeGaseLowToAHU
        {
            // Replaced by RefreshGasePipe, and stays null if no upstream gas loop was built.
            get { return _PipeGaseLowToAHU; }
            set { _PipeGaseLowToAHU = value; }
        }

        /// <summary>
        /// 液管至AHU管道
        /// </summary>
        public VP_CuPipe m_PipeLiquidToAHU
        {
            get { return _PipeLiquidToAHU; }
            set { _PipeLiquidToAHU = value; }
        }

        /// <summary>
        /// 单-双-单管道对称部件1
        /// </summary>
        public VP_CuPipe m_Pipe1Symmetry
        {
            get { return _Pipe1Symmetry; }
            set { _Pipe1Symmetry = value; }
        }

        /// <summary>
        /// 单-双-单管道对称部件2
        /// </summary>
        public VP_CuPipe m_Pipe2Symmetry
        {
            get { return _Pipe2Symmetry; }
            set { _Pipe2Symmetry = value; }
        }

        /// <summary>
        /// 单-双-单管道至组合件管道1
        /// </summary>
        public VP_CuPipe m_Pipe1
        {
            get { return _Pipe1; }
            set { _Pipe1 = value; }
        }

        /// <summary>
        /// 单-双-单管道至组合件管道2
        /// </summary>
        public VP_CuPipe m_Pipe2
        {
            get { return _Pipe2; }
            set { _Pipe2 = value; }
        }

        /// <summary>
        /// 设备型号（串号）
        /// </summary>
        public TextBlock m_BranchNameAndModel { get; set; }

        /// <summary>
        /// Offset of the name/model TextBlock from m_ActualPosition. InitBranchY sets it to (−5,
        /// −23).
        /// </summary>
        public Point m_BranchNameAndModelOffset { get; set; }

        /// <summary>
        /// 可调管道标记(总表冷凝管)
        /// </summary>
        public TextBlock m_VarPipe_T { get; set; }

        /// <summary>
        /// 可调管道标记(室内机1)
        /// </summary>
        public TextBlock m_VarPipe_1 { get; set; }

        /// <summary>
        /// 可调管道标记(室内机2)
        /// </summary>
        public TextBlock m_VarPipe_2 { get; set; }

        /// <summary>
        /// The three variable-pipe label offsets are measured from m_ActualPosition and applied by
        /// SetActualPosition and Moving. InitBranchY sets all three.
        /// </summary>
        public Point m_VarPipe_TOffset { get; set; }

        public Point m_VarPipe_1Offset { get; set; }

        public Point m_VarPipe_2Offset { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            //画管分歧管
            InitBranchY();

            //标记
            InitMark();

            // InitBranchMark and InitVariablePipeMark assign Text on the TextBlocks created by
            // InitMark, so both must follow it.
            InitBranchMark();

            // Positioning comes last. SetActualPosition places the pipes from InitBranchY and the
            // TextBlocks from InitMark, using the offsets InitBranchY stored.
            InitVariablePipeMark();

            // 设定位置(根据参考点)
            InitPosition();
        }

        /// <summary>
        /// 画管分歧管
        /// </summary>
        private void InitBranchY()
        {
            // Chooses the layout. For DevType.IDU the kit is 292 wide, its exits sit 180 right of
            // the combined kit's two KIT entrances, and the mirrored runs start at X 310.
            // Otherwise the kit is 532 wide, its exits sit 420 right, the second run targets the
            // combined kit's BranchY entrance, and the mirrored runs start at 550.
            // m_Pipe2.m_NextDev must be non-null.
            if (m_PipeBranchYKIT.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                // The width is written into the model as part of drawing, so building this view
                // changes the model.
                m_PipeBranchYKIT.BranchSymmetryWidth = 292;
                // Pixel position of the model's reference cell. Every absolute point in this
                // method is built from it.
                Point RowcolPoint = GridHelper.GetActualPosition(m_PipeBranchYKIT.m_ReferPoisiton);
                //(15,25)--画管点
                this.m_Offset = new Point(15, 25);

                //组合件入口位置
                VP_BaseDevELe vCombined = PipingCompoentFactory.GetVPEle(m_PipeBranchYKIT.m_CombinedKIT.m_GuidSelf);
                // The element registered for m_CombinedKIT must be a VP_CombineKIT. Otherwise the
                // as-cast yields null and the next line throws.
                VP_CombineKIT vCombinedEle = vCombined as VP_CombineKIT;
                // Only the X of these entrance points shapes the runs. The rows are fixed at
                // m_Position1.Y and m_Position1.Y + 70, so an entrance's own Y has no effect.
                Point m_CombineEleOffsetOne = vCombinedEle.GetFirstKITEntrancePosition();
                Point m_CombineEleOffsetTwo = vCombinedEle.GetSecondKITEntrancePosition();

                //-------------↘抛下
                //单->双管路(抛下：V方向后20)
                Point RefPipe1 = new System.Windows.Point(15, 10);
                //双->单管路(抛下：横向V方向后20）
                Point RefPipe2 = new System.Windows.Point(15, 16);

                //设备参考点
                Point m_Position1 = new System.Windows.Point(RowcolPoint.X + RefPipe1.X, RowcolPoint.Y + RefPipe1.Y);
                //组合件入口位置
                Point m_CombinedPosition1 = new System.Windows.Point(m_CombineEleOffsetOne.X - 15, m_Position1.Y);


                //设备参考点
                Point m_Position2 = new System.Windows.Point(RowcolPoint.X + RefPipe2.X, RowcolPoint.Y + RefPipe2.Y);
                //组合件入口位置
                Point m_CombinedPosition2 = new System.Windows.Point(m_CombineEleOffsetTwo.X - 15, m_CombinedPosition1.Y + 70);

                // Vertices are relative to the pipe's first point. Example: RowcolPoint (240, 140)
                // and first entrance X 480 give m_Position1 (255, 150) and m_CombinedPosition1
                // (465, 150), so the pipe is one horizontal segment to (210, 0).
                PointCollection point1 = new PointCollection();
                point1.Add(new System.Windows.Point(0, 0));
                point1.Add(new System.Windows.Point(m_CombinedPosition1.X - m_Position1.X,
                                                                                    m_CombinedPosition1.Y - m_Position1.Y));

                // The path goes right 15, down, then across to 15 left of the second entrance. The
                // drop is fixed: (R.Y + 80) − (R.Y + 16) = 64. With R (240, 140) and second
                // entrance X 480, the last vertex is (210, 64).
                PointCollection point2 = new PointCollection();
                point2.Add(new System.Windows.Point(0, 0));
                point2.Add(new System.Windows.Point(15, 0));
                point2.Add(new System.Windows.Point(15, m_CombinedPosition2.Y - m_Position2.Y));
                point2.Add(new System.Windows.Point(m_CombinedPosition2.X - m_Position2.X,
                                                                                        m_CombinedPosition2.Y - m_Position2.Y));

                //主表冷凝管
                this.m_Pipe1 = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe1, point1, RefPipe1);
                //室内机连接管道
                this.m_Pipe2 = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe2, point2, RefPipe2);
                // (15 − 20, 25 − 48) = (−5, −23), which puts the name/model label above and left
                // of the drawing point.
                this.m_BranchNameAndModelOffset = new Point(this.m_Offset.X - 20, this.m_Offset.Y - 48);
                // Both texts are computed from RefPipe1 (15, 10). The diameter text goes at (35,
                // −8) and the length/elbow text at (35, 10).
                m_Pipe1.m_PipingDiameterOffset = new Point(RefPipe1.X + 20, RefPipe1.Y - 18);
                m_Pipe1.m_PipingLengthAndElbowOffset = new Point(RefPipe1.X + 20, RefPipe1.Y - 0);
                // The labels are moved down to the lower run. m_CombinedPosition2.Y −
                // m_Position1.Y = (R.Y + 80) − (R.Y + 10) = 70, so the diameter Y is 16 − 23 + 70
                // = 63 and the length Y on the next line is 16 − 4 + 70 = 82.
                m_Pipe2.m_PipingDiameterOffset = new Point(RefPipe2.X + 20, RefPipe2.Y - 23 + m_CombinedPosition2.Y - m_Position1.Y);
                m_Pipe2.m_PipingLengthAndElbowOffset = new Point(RefPipe2.X + 20, RefPipe2.Y - 4 + m_CombinedPosition2.Y - m_Position1.Y);

                //组合件出口位置
                Point m_CombinePipe1Offset = new Point(m_CombineEleOffsetOne.X + 180, m_CombineEleOffsetOne.Y);
                // Exit points are 180 right of each entrance. Only their X feeds the mirrored runs
                // below.
                Point m_CombinePipe2Offset = new Point(m_CombineEleOffsetTwo.X + 180, m_CombineEleOffsetTwo.Y);

                //-------------↙对称
                //单->双管路对称(抛下：X方向前20)
                Point RefPipe1Symmetry = new Point(310, 10);
                //双->单管路对称(抛下：X方向前20,Y方向后20）
                Point RefPipe2Symmetry = new Point(310, 16);

                //设备参考点
                Point m_Position1Symmetry = new System.Windows.Point(m_CombinePipe1Offset.X - 5, RowcolPoint.Y + RefPipe1Symmetry.Y);
                //组合件入口位置
                Point m_CombinedPosition1Symmetry = new System.Windows.Point(m_CombinePipe1Offset.X - 90, m_Position1Symmetry.Y);

                //设备参考点
                Point m_Position2Symmetry = new System.Windows.Point(m_CombinePipe2Offset.X - 5, RowcolPoint.Y + RefPipe2Symmetry.Y);
                //组合件入口位置
                Point m_CombinedPosition2Symmetry = new System.Windows.Point(m_CombinePipe2Offset.X - 90, m_CombinedPosition1Symmetry.Y + 70);

                // Mirror of point1, drawn leftward. It starts at exit − 5 and ends at exit − 90,
                // so its single segment ends at (−85, 0).
                PointCollection point1Symmetry = new PointCollection();
                point1Symmetry.Add(new System.Windows.Point(0, 0));
                point1Symmetry.Add(new System.Windows.Point(m_CombinedPosition1Symmetry.X - m_Position1Symmetry.X,
                                                                                        m_CombinedPosition1Symmetry.Y - m_Position1Symmetry.Y));

                // Mirror of point2 with X negated: (0, 0), (−15, 0), (−15, 64), (−85, 64). The
                // 64-unit drop comes from R.Y + 80 − (R.Y + 16), as for point2.
                PointCollection point2Symmetry = new PointCollection();
                point2Symmetry.Add(new System.Windows.Point(0, 0));
                point2Symmetry.Add(new System.Windows.Point(-(15), 0));
                point2Symmetry.Add(new System.Windows.Point(-(15), m_CombinedPosition2Symmetry.Y - m_Position2Symmetry.Y));
                point2Symmetry.Add(new System.Windows.Point(m_CombinedPosition2Symmetry.X - m_Position2Symmetry.X,
                                                                                        m_CombinedPosition2Symmetry.Y - m_Position2Symmetry.Y));

                //主表冷凝管(右)
                this.m_Pipe1Symmetry = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe1Symmetry, point1Symmetry, RefPipe1Symmetry);
                //室内机连接管道(左)
                this.m_Pipe2Symmetry = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe2Symmetry, point2Symmetry, RefPipe2Symmetry);
                // On the mirrored runs the diameter text moves to the left side (310 − 65 = 245),
                // while the length text stays on the right (330).
                m_Pipe1Symmetry.m_PipingDiameterOffset = new Point(RefPipe1Symmetry.X - 65, RefPipe1Symmetry.Y - 18);
                m_Pipe1Symmetry.m_PipingLengthAndElbowOffset = new Point(RefPipe1Symmetry.X + 20, RefPipe1Symmetry.Y - 0);
                // Uses m_CombinedPosition2 from the first half against m_Position1Symmetry. Both Y
                // values derive from RowcolPoint (R.Y + 80 and R.Y + 10), so the shift is again
                // 70, giving Y 63 and 82 as for m_Pipe2.
                m_Pipe2Symmetry.m_PipingDiameterOffset = new Point(RefPipe2Symmetry.X - 65, RefPipe2Symmetry.Y - 23 + m_CombinedPosition2.Y - m_Position1Symmetry.Y);
                m_Pipe2Symmetry.m_PipingLengthAndElbowOffset = new Point(RefPipe2Symmetry.X + 20, RefPipe2Symmetry.Y - 4 + m_CombinedPosition2.Y - m_Position1Symmetry.Y);

                //气管
                Point RefPipeGase = new Point(315, 10);

                // A straight run 60 long, starting at RefPipeGase (315, 10), assigned to
                // m_PipeLiquidToAHU below.
                PointCollection point3 = new PointCollection();
                point3.Add(new System.Windows.Point(0, 0));
                point3.Add(new System.Windows.Point(60, 0));

                //液管至AHU管道
                this.m_PipeLiquidToAHU = new VP_CuPipe(m_PipeBranchYKIT.m_PipeLiquidToAHU, point3, RefPipeGase);
                // Labels sit 5 right of the run's start: (320, −8) for the diameter and (320, 10)
                // for the length.
                m_PipeLiquidToAHU.m_PipingDiameterOffset = new Point(RefPipeGase.X + 5, RefPipeGase.Y - 18);
                m_PipeLiquidToAHU.m_PipingLengthAndElbowOffset = new Point(RefPipeGase.X + 5, RefPipeGase.Y - 0);
                //气管低压至AHU管道

                bool isConnectUpstreamDev = m_PipeBranchYKIT.m_IsConnectUpstream = m_PipeBranchYKIT.m_UpstreamDev != null;
                // The chained assignment above also stores the result in the model's
                // m_IsConnectUpstream, so drawing updates that flag. With no upstream device, no
                // gas loop is built here.
                if (isConnectUpstreamDev)
                {
                    // Reference point of the gas loop. Every point4 vertex is an absolute target
                    // minus RowcolPointExportMark, which is R + (390, 35).
                    Point GaseRefPipe = new System.Windows.Point(374, 10);
                    //面板参考点
                    Point RowcolPointExportMark = new System.Windows.Point(RowcolPoint.X + 360 + 30, RowcolPoint.Y + 35);
                    Point RefExportPoint = new System.Windows.Point(RowcolPoint.X, RowcolPoint.Y + 140 + 35);
                    // Fixed part of the loop: left 30, down 140 (R.Y + 175 − (R.Y + 35)), left to
                    // RowcolPoint.X (relative −390), then up to the mark's row at relative Y 0.
                    PointCollection point4 = new PointCollection();
                    point4.Add(new System.Windows.Point(0, 0));
                    point4.Add(new System.Windows.Point(-30, 0));
                    point4.Add(new System.Windows.Point(-30, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, 0));

                    // The loop is extended and created only when the upstream device is a
                    // P_MainPipe. For any other upstream type, m_PipeGaseLowToAHU is left
                    // unassigned here.
                    if (m_PipeBranchYKIT.m_UpstreamDev is P_MainPipe)
                    {
                        P_MainPipe p = m_PipeBranchYKIT.m_UpstreamDev as P_MainPipe;
                        // Entrance of the device that feeds the main pipe. p.m_UpstreamDev must be
                        // non-null and known to PipingCompoentFactory.
                        Point upPoint = PipingCompoentFactory.GetEleEntrancePoisition(p.m_UpstreamDev.m_GuidSelf);

                        // For a BranchY source, the loop runs along row 0 to 116 left of that
                        // entrance, drops to its Y, then turns right and ends on it. With upPoint
                        // − mark = (−500, 70) the added vertices are (−616, 0), (−616, 70), (−500,
                        // 70).
                        if (p.m_UpstreamDev is BranchY)
                        {
                            point4.Add(new System.Windows.Point(-(116) + upPoint.X - RowcolPointExportMark.X, 0));
                            point4.Add(new System.Windows.Point(-(116) + upPoint.X - RowcolPointExportMark.X, upPoint.Y - RowcolPointExportMark.Y));
                            point4.Add(new System.Windows.Point(upPoint.X - RowcolPointExportMark.X, upPoint.Y - RowcolPointExportMark.Y));
                        }
                        else
                        {
                            // For other sources, the loop runs to 1 right of the entrance X and
                            // drops straight to 2 above its Y. For example (−500, 70) gives (−499,
                            // 0) and (−499, 68).
                            point4.Add(new System.Windows.Point(upPoint.X - RowcolPointExportMark.X + 1, 0));
                            point4.Add(new System.Windows.Point(upPoint.X - RowcolPointExportMark.X + 1, upPoint.Y - RowcolPointExportMark.Y - 2));
                        }
                        this.m_PipeGaseLowToAHU = new VP_CuPipe(m_PipeBranchYKIT.m_PipeGaseLowToAHU, point4, GaseRefPipe);
                        // Gas labels sit at X 374 − 240 = 134, with Y 10 + 140 − 15 = 135 for the
                        // diameter and 150 for the length, near the bottom of the 140-unit drop.
                        m_PipeGaseLowToAHU.m_PipingDiameterOffset = new Point(GaseRefPipe.X - 240, GaseRefPipe.Y + 140 - 15);
                        m_PipeGaseLowToAHU.m_PipingLengthAndElbowOffset = new Point(GaseRefPipe.X - 240, GaseRefPipe.Y + 140 - 0);
                    }
                }

            }

            else
            {
                // Same construction as the DevType.IDU variant but with wider fixed spans. This
                // branch is also taken for any next device that is not DevType.IDU.
                m_PipeBranchYKIT.BranchSymmetryWidth = 532;
                Point RowcolPoint = GridHelper.GetActualPosition(m_PipeBranchYKIT.m_ReferPoisiton);
                //(15,25)--画管点
                this.m_Offset = new Point(15, 25);

                //组合件入口位置
                VP_BaseDevELe vCombined = PipingCompoentFactory.GetVPEle(m_PipeBranchYKIT.m_CombinedKIT.m_GuidSelf);
                VP_CombineKIT vCombinedEle = vCombined as VP_CombineKIT;
                Point m_CombineEleOffsetOne = vCombinedEle.GetFirstKITEntrancePosition();
                // The second run ends at the combined kit's BranchY entrance, not at a second KIT
                // entrance.
                Point m_CombineEleOffsetTwo = vCombinedEle.GetBranchYEntrancePosition();

                //-------------↘抛下
                //单->双管路(抛下：V方向后20)
                Point RefPipe1 = new System.Windows.Point(15, 10);
                //双->单管路(抛下：横向V方向后20）
                Point RefPipe2 = new System.Windows.Point(15, 16);

                //设备参考点
                Point m_Position1 = new System.Windows.Point(RowcolPoint.X + RefPipe1.X, RowcolPoint.Y + RefPipe1.Y);
                //组合件入口位置
                Point m_CombinedPosition1 = new System.Windows.Point(m_CombineEleOffsetOne.X - 15, m_Position1.Y);


                //设备参考点
                Point m_Position2 = new System.Windows.Point(RowcolPoint.X + RefPipe2.X, RowcolPoint.Y + RefPipe2.Y);
                //组合件入口位置
                Point m_CombinedPosition2 = new System.Windows.Point(m_CombineEleOffsetTwo.X - 15, m_CombinedPosition1.Y + 70);

                // Same horizontal first run as in the DevType.IDU variant. With R (240, 140) and
                // first entrance X 480, it again ends at (210, 0).
                PointCollection point1 = new PointCollection();
                point1.Add(new System.Windows.Point(0, 0));
                point1.Add(new System.Windows.Point(m_CombinedPosition1.X - m_Position1.X,
                                                                                    m_CombinedPosition1.Y - m_Position1.Y));

                // Same three-segment path with the fixed 64-unit drop, now ending 15 left of the
                // BranchY entrance X.
                PointCollection point2 = new PointCollection();
                point2.Add(new System.Windows.Point(0, 0));
                point2.Add(new System.Windows.Point(15, 0));
                point2.Add(new System.Windows.Point(15, m_CombinedPosition2.Y - m_Position2.Y));
                point2.Add(new System.Windows.Point(m_CombinedPosition2.X - m_Position2.X,
                                                                                        m_CombinedPosition2.Y - m_Position2.Y));

                //主表冷凝管
                this.m_Pipe1 = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe1, point1, RefPipe1);
                //室内机连接管道
                this.m_Pipe2 = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe2, point2, RefPipe2);
                this.m_BranchNameAndModelOffset = new Point(this.m_Offset.X - 20, this.m_Offset.Y - 48);
                m_Pipe1.m_PipingDiameterOffset = new Point(RefPipe1.X + 20, RefPipe1.Y - 18);
                m_Pipe1.m_PipingLengthAndElbowOffset = new Point(RefPipe1.X + 20, RefPipe1.Y - 0);
                m_Pipe2.m_PipingDiameterOffset = new Point(RefPipe2.X + 20, RefPipe2.Y - 23 + m_CombinedPosition2.Y - m_Position1.Y);
                m_Pipe2.m_PipingLengthAndElbowOffset = new Point(RefPipe2.X + 20, RefPipe2.Y - 4 + m_CombinedPosition2.Y - m_Position1.Y);

                //组合件出口位置
                Point m_CombinePipe1Offset = new Point(m_CombineEleOffsetOne.X + 420, m_CombineEleOffsetOne.Y);
                Point m_CombinePipe2Offset = new Point(m_CombineEleOffsetTwo.X + 420, m_CombineEleOffsetTwo.Y);

                //-------------↙对称
                //单->双管路对称(抛下：X方向前20)
                Point RefPipe1Symmetry = new Point(550, 10);
                //双->单管路对称(抛下：X方向前20,Y方向后20）
                Point RefPipe2Symmetry = new Point(550, 16);

                //设备参考点
                Point m_Position1Symmetry = new System.Windows.Point(m_CombinePipe1Offset.X - 5, RowcolPoint.Y + RefPipe1Symmetry.Y);
                //组合件入口位置
                Point m_CombinedPosition1Symmetry = new System.Windows.Point(m_CombinePipe1Offset.X - 210, m_Position1Symmetry.Y);

                //设备参考点
                Point m_Position2Symmetry = new System.Windows.Point(m_CombinePipe2Offset.X - 5, RowcolPoint.Y + RefPipe2Symmetry.Y);
                //组合件入口位置
                Point m_CombinedPosition2Symmetry = new System.Windows.Point(m_CombinePipe2Offset.X - 105, m_CombinedPosition1Symmetry.Y + 70);

                // The mirrored runs differ in length in this variant. point1Symmetry ends at
                // (−205, 0) (exit − 210 against exit − 5), and point2Symmetry at (−100, 64) (exit
                // − 105 against exit − 5).
                PointCollection point1Symmetry = new PointCollection();
                point1Symmetry.Add(new System.Windows.Point(0, 0));
                point1Symmetry.Add(new System.Windows.Point(m_CombinedPosition1Symmetry.X - m_Position1Symmetry.X,
                                                                                        m_CombinedPosition1Symmetry.Y - m_Position1Symmetry.Y));

                PointCollection point2Symmetry = new PointCollection();
                point2Symmetry.Add(new System.Windows.Point(0, 0));
                point2Symmetry.Add(new System.Windows.Point(-(15), 0));
                point2Symmetry.Add(new System.Windows.Point(-(15), m_CombinedPosition2Symmetry.Y - m_Position2Symmetry.Y));
                point2Symmetry.Add(new System.Windows.Point(m_CombinedPosition2Symmetry.X - m_Position2Symmetry.X,
                                                                                        m_CombinedPosition2Symmetry.Y - m_Position2Symmetry.Y));

                //主表冷凝管(右)
                this.m_Pipe1Symmetry = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe1Symmetry, point1Symmetry, RefPipe1Symmetry);
                //室内机连接管道(左)
                this.m_Pipe2Symmetry = new VP_CuPipe(m_PipeBranchYKIT.m_Pipe2Symmetry, point2Symmetry, RefPipe2Symmetry);
                // Label positions follow the same pattern from X 550: diameter text at 485, length
                // text at 570, with the same 63 and 82 Y shifts on the lower run.
                m_Pipe1Symmetry.m_PipingDiameterOffset = new Point(RefPipe1Symmetry.X - 65, RefPipe1Symmetry.Y - 18);
                m_Pipe1Symmetry.m_PipingLengthAndElbowOffset = new Point(RefPipe1Symmetry.X + 20, RefPipe1Symmetry.Y - 0);
                m_Pipe2Symmetry.m_PipingDiameterOffset = new Point(RefPipe2Symmetry.X - 65, RefPipe2Symmetry.Y - 23 + m_CombinedPosition2.Y - m_Position1Symmetry.Y);
                m_Pipe2Symmetry.m_PipingLengthAndElbowOffset = new Point(RefPipe2Symmetry.X + 20, RefPipe2Symmetry.Y - 4 + m_CombinedPosition2.Y - m_Position1Symmetry.Y);

                //气管
                Point RefPipeGase = new Point(555, 10);

                // The liquid run is again 60 long, now starting at (555, 10).
                PointCollection point3 = new PointCollection();
                point3.Add(new System.Windows.Point(0, 0));
                point3.Add(new System.Windows.Point(60, 0));

                //液管至AHU管道
                this.m_PipeLiquidToAHU = new VP_CuPipe(m_PipeBranchYKIT.m_PipeLiquidToAHU, point3, RefPipeGase);
                m_PipeLiquidToAHU.m_PipingDiameterOffset = new Point(RefPipeGase.X + 5, RefPipeGase.Y - 18);
                m_PipeLiquidToAHU.m_PipingLengthAndElbowOffset = new Point(RefPipeGase.X + 5, RefPipeGase.Y - 0);
                //气管低压至AHU管道

                bool isConnectUpstreamDev = m_PipeBranchYKIT.m_IsConnectUpstream = m_PipeBranchYKIT.m_UpstreamDev != null;
                // Same flag update as above. Without an upstream device, no gas loop is built.
                if (isConnectUpstreamDev)
                {
                    Point GaseRefPipe = new System.Windows.Point(614, 10);
                    //面板参考点
                    Point RowcolPointExportMark = new System.Windows.Point(RowcolPoint.X + 600 + 30, RowcolPoint.Y + 35);
                    // Here the loop is measured from R + (630, 35) and is 210 deep: R.Y + 245 −
                    // (R.Y + 35). The fixed part ends at (−630, 0).
                    Point RefExportPoint = new System.Windows.Point(RowcolPoint.X, RowcolPoint.Y + 210 + 35);
                    PointCollection point4 = new PointCollection();
                    point4.Add(new System.Windows.Point(0, 0));
                    point4.Add(new System.Windows.Point(-30, 0));
                    point4.Add(new System.Windows.Point(-30, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, 0));

                    if (m_PipeBranchYKIT.m_UpstreamDev is P_MainPipe)
                    {
                        P_MainPipe p = m_PipeBranchYKIT.m_UpstreamDev as P_MainPipe;
                        point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, 0));
                        Point upPoint = PipingCompoentFactory.GetEleEntrancePoisition(p.m_UpstreamDev.m_GuidSelf);
                        // The two possible endings match the DevType.IDU variant, with targets
                        // measured from the wider mark point.
                        if (p.m_UpstreamDev is BranchY)
                        {
                            point4.Add(new System.Windows.Point(-(116) + upPoint.X - RowcolPointExportMark.X, 0));
                            point4.Add(new System.Windows.Point(-(116) + upPoint.X - RowcolPointExportMark.X, upPoint.Y - RowcolPointExportMark.Y));
                            point4.Add(new System.Windows.Point(upPoint.X - RowcolPointExportMark.X, upPoint.Y - RowcolPointExportMark.Y));
                        }
                        else
                        {
                            point4.Add(new System.Windows.Point(upPoint.X - RowcolPointExportMark.X + 1, 0));
                            point4.Add(new System.Windows.Point(upPoint.X - RowcolPointExportMark.X + 1, upPoint.Y - RowcolPointExportMark.Y - 2));
                        }
                        this.m_PipeGaseLowToAHU = new VP_CuPipe(m_PipeBranchYKIT.m_PipeGaseLowToAHU, point4, GaseRefPipe);
                        // Gas labels at X 614 − 360 = 254, with Y 10 + 210 − 15 = 205 for the
                        // diameter and 220 for the length.
                        m_PipeGaseLowToAHU.m_PipingDiameterOffset = new Point(GaseRefPipe.X - 360, GaseRefPipe.Y + 210 - 15);
                        m_PipeGaseLowToAHU.m_PipingLengthAndElbowOffset = new Point(GaseRefPipe.X - 360, GaseRefPipe.Y + 210 - 0);
                    }
                }

            }

            // Both variants use m_Offset (15, 25), so the variable-pipe labels land at (−35, 15)
            // for T, (40, 15) for 1 and (−35, 60) for 2, relative to m_ActualPosition.
            m_VarPipe_TOffset = new Point(m_Offset.X - 50, m_Offset.Y - 10);
            m_VarPipe_1Offset = new Point(m_Offset.X + 25, m_Offset.Y - 10);
            m_VarPipe_2Offset = new Point(m_Offset.X - 50, m_Offset.Y + 35);
        }

        /// <summary>
        /// Rebuilds only m_PipeGaseLowToAHU. The loop takes its tail from the export points that
        /// vP_BaseDev reports for this kit, then the whole element is re-aligned. The variant test
        /// and fixed loop match InitBranchY, but here the pipe is created for any non-null upstream
        /// device, not only a P_MainPipe.
        /// </summary>
        public void RefreshGasePipe(VP_BaseDevELe vP_BaseDev)
        {
            #region
            // Same variant test as InitBranchY, so the loop's size matches the construction-time
            // layout as long as the next device's type is unchanged.
            if (m_PipeBranchYKIT.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
            {
                Point RowcolPoint = GridHelper.GetActualPosition(m_PipeBranchYKIT.m_ReferPoisiton);
                // Recomputes and stores m_IsConnectUpstream. If there is no upstream device,
                // nothing is rebuilt but Align still runs.
                bool isConnectUpstreamDev = m_PipeBranchYKIT.m_IsConnectUpstream = m_PipeBranchYKIT.m_UpstreamDev != null;
                if (isConnectUpstreamDev)
                {
                    Point GaseRefPipe = new System.Windows.Point(374, 10);
                    //面板参考点
                    Point RowcolPointExportMark = new System.Windows.Point(RowcolPoint.X + 360 + 30, RowcolPoint.Y + 35);
                    Point RefExportPoint = new System.Windows.Point(RowcolPoint.X, RowcolPoint.Y + 140 + 35);
                    PointCollection point4 = new PointCollection();
                    point4.Add(new System.Windows.Point(0, 0));
                    point4.Add(new System.Windows.Point(-30, 0));
                    point4.Add(new System.Windows.Point(-30, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, 0));

                    // vP_BaseDev must be non-null here. A null result leaves the five-point loop
                    // unchanged. Otherwise each export point is appended with X shifted by −390
                    // and Y unchanged, so (100, 50) becomes (−290, 50).
                    ExportPosition exportPosition = vP_BaseDev.GetEleBranchExportPositionOfDownStream(m_PipeBranchYKIT);
                    if (exportPosition != null)
                    {
                        foreach (Point item in exportPosition.ExportPoints)
                        {
                            point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X + item.X, item.Y));
                        }

                    }
                    // A new VP_CuPipe replaces the field. Align at the end of the method places
                    // it.
                    this.m_PipeGaseLowToAHU = new VP_CuPipe(m_PipeBranchYKIT.m_PipeGaseLowToAHU, point4, GaseRefPipe);
                    m_PipeGaseLowToAHU.m_PipingDiameterOffset = new Point(GaseRefPipe.X - 240, GaseRefPipe.Y + 140 - 15);
                    m_PipeGaseLowToAHU.m_PipingLengthAndElbowOffset = new Point(GaseRefPipe.X - 240, GaseRefPipe.Y + 140 - 0);

                }


            }

            else
            {
                Point RowcolPoint = GridHelper.GetActualPosition(m_PipeBranchYKIT.m_ReferPoisiton);
                bool isConnectUpstreamDev = m_PipeBranchYKIT.m_IsConnectUpstream = m_PipeBranchYKIT.m_UpstreamDev != null;
                if (isConnectUpstreamDev)
                {
                    Point GaseRefPipe = new System.Windows.Point(614, 10);
                    //面板参考点
                    Point RowcolPointExportMark = new System.Windows.Point(RowcolPoint.X + 600 + 30, RowcolPoint.Y + 35);
                    Point RefExportPoint = new System.Windows.Point(RowcolPoint.X, RowcolPoint.Y + 210 + 35);
                    PointCollection point4 = new PointCollection();
                    point4.Add(new System.Windows.Point(0, 0));
                    point4.Add(new System.Windows.Point(-30, 0));
                    point4.Add(new System.Windows.Point(-30, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, RefExportPoint.Y - RowcolPointExportMark.Y));
                    point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X, 0));

                    // Same tail logic as the DevType.IDU branch, but with a −630 shift: (100, 50)
                    // becomes (−530, 50).
                    ExportPosition exportPosition = vP_BaseDev.GetEleBranchExportPositionOfDownStream(m_PipeBranchYKIT);
                    if (exportPosition != null)
                    {
                        foreach (Point item in exportPosition.ExportPoints)
                        {
                            point4.Add(new System.Windows.Point(RefExportPoint.X - RowcolPointExportMark.X + item.X, item.Y));
                        }

                    }
                    // The new gas pipe gets the wider variant's label positions, (254, 205) and
                    // (254, 220).
                    this.m_PipeGaseLowToAHU = new VP_CuPipe(m_PipeBranchYKIT.m_PipeGaseLowToAHU, point4, GaseRefPipe);
                    m_PipeGaseLowToAHU.m_PipingDiameterOffset = new Point(GaseRefPipe.X - 360, GaseRefPipe.Y + 210 - 15);
                    m_PipeGaseLowToAHU.m_PipingLengthAndElbowOffset = new Point(GaseRefPipe.X - 360, GaseRefPipe.Y + 210 - 0);
                }

            }
            // Align re-runs SetActualPosition, so the new gas pipe and all other pipes and labels
            // are placed from the model's current reference cell.
            Align();
            #endregion

        }

        /// <summary>
        /// 初始化标识
        /// </summary>
        private void InitMark()
        {
            //设备型号（串号）
            m_BranchNameAndModel = new TextBlock();
            // The name/model label is size 10; the three variable-pipe labels below are size 9.
            m_BranchNameAndModel.FontSize = 10;

            // TryFindResource looks through this element's resources, then its ancestors and the
            // application resources. If the style is not found, every label keeps the default
            // TextBlock style.
            Style mystyle = TryFindResource("TextBlockAnimated") as Style;
            if (mystyle != null)
            {
                m_BranchNameAndModel.Style = mystyle;
            }

            //可调管道标识
            m_VarPipe_T = new TextBlock();
            m_VarPipe_1 = new TextBlock();
            m_VarPipe_2 = new TextBlock();

            m_VarPipe_T.FontSize = 9;
            m_VarPipe_1.FontSize = 9;
            m_VarPipe_2.FontSize = 9;
            if (mystyle != null)
            {
                m_VarPipe_T.Style = mystyle;
                m_VarPipe_1.Style = mystyle;
                m_VarPipe_2.Style = mystyle;
            }
        }

        /// <summary>
        /// Only label text reacts to model changes. Name and model properties rebuild the
        /// name/model text, and branch properties rebuild the variable-pipe marks. Every other
        /// property name is ignored, so pipe geometry is not redrawn here.
        /// </summary>
        private void m_PipeBranchY_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_DevName":
                case "m_strModel":
                case "m_strModelCustomer":
                    InitBranchMark();
                    break;
                case "m_branchTotal":
                case "m_Branch_W":
                case "m_Branch_Z":
                    InitVariablePipeMark();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Reads the model on the calling thread, then assigns the text through
        /// CurrDispatcher.Invoke, which runs the assignment on the dispatcher's thread and waits
        /// for it. Example: m_DevName "Y1" and m_strModelCustomer "M2" give "Y1 : M2".
        /// </summary>
        public void InitBranchMark()
        {
            string strBranchNameAndModel = string.Format("{0} : {1}", m_PipeBranchYKIT.m_DevName,
                                                                                                    m_PipeBranchYKIT.m_strModelCustomer);

            //触发UI线程 相应属性改变事件
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_BranchNameAndModel.Text = strBranchNameAndModel;

            }));
        }

        /// <summary>
        /// Adds the drawing offset m_Offset (15, 25) to the pixel position of the model's reference
        /// cell and passes the result to SetActualPosition. Example: R (240, 140) becomes (255,
        /// 165).
        /// </summary>
        public override void Align()
        {
            //面板点位参照点
            Point RowcolPoint = GridHelper.GetActualPosition(_PipeBranchYKIT.m_ReferPoisiton);

            //设置组件绝对点
            Point pt = new Point(RowcolPoint.X + m_Offset.X, RowcolPoint.Y + m_Offset.Y);
            SetActualPosition(pt);

        }

        /// <summary>
        /// 设置部件的绝对点
        /// </summary>
        /// <param name="pt"></param>
        public override void SetActualPosition(Point pt)
        {
            // The pipes and labels below are placed from m_ActualPosition as it stands after the
            // base call.
            base.SetActualPosition(pt);
            //调整管子位置
            if (m_Pipe1 != null)
            {
                // The null checks let this run while some pipes are absent, for example the gas
                // loop when no P_MainPipe is upstream.
                m_Pipe1.SetPosition(this.m_ActualPosition);
            }
            if (m_Pipe2 != null)
            {
                m_Pipe2.SetPosition(this.m_ActualPosition);
            }
            if (m_PipeGaseLowToAHU != null)
            {
                m_PipeGaseLowToAHU.SetPosition(this.m_ActualPosition);
            }
            if (m_PipeLiquidToAHU != null)
            {
                m_PipeLiquidToAHU.SetPosition(this.m_ActualPosition);
            }
            if (m_Pipe1Symmetry != null)
            {
                m_Pipe1Symmetry.SetPosition(this.m_ActualPosition);
            }
            if (m_Pipe2Symmetry != null)
            {
                m_Pipe2Symmetry.SetPosition(this.m_ActualPosition);
            }

            // Each label is placed at m_ActualPosition plus its own offset. For example (255, 165)
            // + (−5, −23) = (250, 142) for the name/model label. The TextBlocks must already
            // exist, which is why InitMark runs before the first positioning.
            Canvas.SetLeft(m_BranchNameAndModel, this.m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, this.m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);
            Canvas.SetLeft(m_VarPipe_T, this.m_ActualPosition.X + m_VarPipe_TOffset.X);
            Canvas.SetTop(m_VarPipe_T, this.m_ActualPosition.Y + m_VarPipe_TOffset.Y);
            Canvas.SetLeft(m_VarPipe_1, this.m_ActualPosition.X + m_VarPipe_1Offset.X);
            Canvas.SetTop(m_VarPipe_1, this.m_ActualPosition.Y + m_VarPipe_1Offset.Y);
            Canvas.SetLeft(m_VarPipe_2, this.m_ActualPosition.X + m_VarPipe_2Offset.X);
            Canvas.SetTop(m_VarPipe_2, this.m_ActualPosition.Y + m_VarPipe_2Offset.Y);

            // Writes the grid reference back into the model from the actual position, so later
            // Align and GetEntrancePosition calls read the updated cell.
            _PipeBranchYKIT.m_ReferPoisiton = GridHelper.GetReferPosition(this.m_ActualPosition);

        }

        /// <summary>
        /// 初始化位置(构造函数使用)
        /// </summary>
        private void InitPosition()
        {
            //面板点位参照点
            Point RowcolPoint = GridHelper.GetActualPosition(_PipeBranchYKIT.m_ReferPoisiton);
            //设置组件绝对点

            SetActualPosition(RowcolPoint);

            // The first SetActualPosition uses the cell position without m_Offset and stores a
            // reference derived from it. Align then reads that reference and places the element
            // again with m_Offset added, and that second placement is the one that remains.
            Align();

        }

        /// <summary>
        /// 获取设备入口点坐标
        /// </summary>
        /// <returns></returns>
        public override Point GetEntrancePosition()
        {

            //面板点位参照点
            Point RowcolPoint = GridHelper.GetActualPosition(_PipeBranchYKIT.m_ReferPoisiton);
            // The entrance is the drawing point moved 10 down: R + (15, 35). For R (240, 140) that
            // is (255, 175).
            Point ReadPoint = new System.Windows.Point(RowcolPoint.X + m_Offset.X, RowcolPoint.Y + m_Offset.Y + 10);
            return ReadPoint;

        }

        /// <summary>
        /// 获取当前分歧管上游设备所有下一级的接口点坐标
        /// </summary>
        /// <param name="DownstreamDev">下游设备</param>
        /// <returns></returns>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {

            // This kit reports no export points. Callers such as RefreshGasePipe treat a null
            // result as "append nothing".
            return null;
        }

        /// <summary>
        /// 移动部件
        /// </summary>
        /// <param name="pt"></param>
        public override void Moving(Point pt)
        {
            // After the base move, this override repositions only the four labels, each at
            // m_ActualPosition plus its stored offset. No pipe is touched in this method.
            base.Moving(pt);
            Canvas.SetLeft(m_BranchNameAndModel, this.m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, this.m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);
            Canvas.SetLeft(m_VarPipe_T, this.m_ActualPosition.X + m_VarPipe_TOffset.X);
            Canvas.SetTop(m_VarPipe_T, this.m_ActualPosition.Y + m_VarPipe_TOffset.Y);
            Canvas.SetLeft(m_VarPipe_1, this.m_ActualPosition.X + m_VarPipe_1Offset.X);
            Canvas.SetTop(m_VarPipe_1, this.m_ActualPosition.Y + m_VarPipe_1Offset.Y);
            Canvas.SetLeft(m_VarPipe_2, this.m_ActualPosition.X + m_VarPipe_2Offset.X);
            Canvas.SetTop(m_VarPipe_2, this.m_ActualPosition.Y + m_VarPipe_2Offset.Y);

        }

        /// <summary>
        /// 移动偏移量
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        public override void MovingOffset(double offsetX, double offsetY)
        {
            // Delegates entirely to the base; unlike Moving, the labels are not repositioned here.
            base.MovingOffset(offsetX, offsetY);
        }

        /// <summary>
        /// 设置参考点
        /// </summary>
        /// <param name="ReferPt"></param>
        public override void SetReferencePosition(Point ReferPt)
        {
            // Only stores the point. Nothing is laid out again until Align or SetActualPosition
            // runs.
            _PipeBranchYKIT.m_ReferPoisiton = ReferPt;
        }

        /// <summary>
        /// 获取获取设备部件参考点
        /// </summary>
        /// <returns>返回设备部件参考点</returns>
        public override Point GetReferencePosition()
        {
            return _PipeBranchYKIT.m_ReferPoisiton;
        }

        /// <summary>
        /// 设备占格区域
        /// </summary>
        /// <returns></returns>
        public override CombinedGeometry GetEleRegion()
        {
            // CombinedGeometry combines its two geometries by union by default, so the region is
            // the set of grid blocks the kit covers.
            CombinedGeometry mergeColGroup = new CombinedGeometry();
            //以参考点位置，找出占几格
            Point RowcolPoint = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);

            //主干管道一级
            RectangleGeometry rowCol00 = new RectangleGeometry(new Rect(RowcolPoint, new Size(120, 140)));
            // One grid cell is 120 × 70 pixels, and the base block is one column by two rows. With
            // m_OffsetRootReferencePt (2, 1) this is Rect(240, 70, 120, 140). The point comes from
            // the constructor argument, not from the model's reference cell.
            mergeColGroup.Geometry1 = rowCol00;

            // Tests the runtime type BranchY, while InitBranchY tests DevType.IDU. When true, a
            // second block one column right and three rows tall is added; with the same root this
            // is Rect(360, 70, 120, 210).
            if (m_PipeBranchYKIT.m_Pipe2.m_NextDev is BranchY)
            {
                //如果是串联，占据二格
                RectangleGeometry rowCol10 = new RectangleGeometry(new Rect(new Point(RowcolPoint.X + 120, RowcolPoint.Y),
                                                        new Size(120, 210)));
                mergeColGroup.Geometry2 = rowCol10;

            }

            // Geometry2 stays null when the next device is not a BranchY, so the region is just
            // the first block.
            return mergeColGroup;

        }

        /// <summary>
        /// Builds all three texts on the calling thread, then assigns them together in one
        /// dispatcher call. The model's m_branchTotal, m_Branch_W and m_Branch_Z must be non-null.
        /// </summary>
        public void InitVariablePipeMark()
        {
            //可调管道标记(总表冷凝管)
            string strVarPipeOrigin_T = InitBranchPipeMark(m_PipeBranchYKIT.m_branchTotal, "T_R/E:");


            //主机1
            string strVarPipeOrigin_1 = InitBranchPipeMark(m_PipeBranchYKIT.m_Branch_W, "1_R/E:");

            // Each prefix becomes the first line of its label unless InitBranchPipeMark returns an
            // empty string.
            string strVarPipeOrigin_2 = InitBranchPipeMark(m_PipeBranchYKIT.m_Branch_Z, "2_R/E:");


            //触发UI线程 相应属性改变事件
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_VarPipe_T.Text = strVarPipeOrigin_T;
                m_VarPipe_1.Text = strVarPipeOrigin_1;
                m_VarPipe_2.Text = strVarPipeOrigin_2;

            }));
        }

        /// <summary>
        /// Returns "" when none of the three variable pipes has a model. Otherwise it returns id
        /// followed by one line per variable pipe that has one, in HG, LG, LQ order. bp and its
        /// three variable pipes must be non-null.
        /// </summary>
        public string InitBranchPipeMark(BranchPipe bp, string id)
        {
            string str = id;
            // Presence is judged by m_strModel, but the text shown comes from m_strModelCustomer.
            // That value must therefore be non-null whenever m_strModel is non-empty.
            if (string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel)
                && string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel)
                && string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                str = "";
            }
            else
            {
                if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
                {
                    // Keeps the text before the first '(' of the customer model, or the whole
                    // string if it has none. Example: id "1_R/E:" with only GL set to "M3(X)"
                    // returns "1_R/E:\nLG:M3".
                    str += ("\nHG:" + bp.m_varPipe_GH.m_strModelCustomer.Split('(')[0]);
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
                {
                    str += ("\nLG:" + bp.m_varPipe_GL.m_strModelCustomer.Split('(')[0]);
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
                {
                    str += ("\nLQ:" + bp.m_varPipe_L.m_strModelCustomer.Split('(')[0]);
                }
            }
            return str;
        }

        #endregion
    }
}
