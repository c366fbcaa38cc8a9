/*
 * Draws a branch Y pipe joint on a WPF piping diagram and keeps it in line with its piping model
 * object. Each constructor subscribes to the model's PropertyChanged, creates the name and
 * variable-pipe TextBlocks, then runs Init. Init picks a layout by direction, builds the two
 * VP_CuPipe paths (and two mirrored paths when a combined KIT sits upstream), fills the label
 * text, places everything, and refreshes the gas pipes of downstream AHU KITs. Canvas positions
 * come from the model's grid reference point through GridHelper, and SetActualPosition writes that
 * point back. Label text is always set through the dispatcher captured at construction.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using VRFProject.Piping.PipingComponent;
using VRFSelector.View.PipingCompoent.Enum;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_BranchY : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the thread that built this element; InitBranchMark and
        /// InitVariablePipeMark marshal text updates onto it with Invoke.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;
        private VRFProject.Piping.PipingComponent.BranchY _PipeBranchY;
        /// <summary>
        /// The piping model this element draws; it is also the DataContext and the source of
        /// PropertyChanged events.
        /// </summary>
        public VRFProject.Piping.PipingComponent.BranchY m_PipeBranchY
        {
            get { return _PipeBranchY; }
            protected set { _PipeBranchY = value; }
        }

        /// <summary>
        /// Mirrored first and second pipes; Init_Left creates them only when the upstream device is
        /// a BranchYCombinedKIT, so they stay null otherwise and SetActualPosition checks for that.
        /// </summary>
        private VP_CuPipe _Pipe1Symmetry;
        public VP_CuPipe m_Pipe1Symmetry
        {
            get { return _Pipe1Symmetry; }
            set { _Pipe1Symmetry = value; }
        }

        private VP_CuPipe _Pipe2Symmetry;
        public VP_CuPipe m_Pipe2Symmetry
        {
            get { return _Pipe2Symmetry; }
            set { _Pipe2Symmetry = value; }
        }

        public VP_CuPipe m_Pipe1 { get; set; }
        public VP_CuPipe m_Pipe2 { get; set; }

        /// <summary>
        /// Label offsets are relative to m_ActualPosition and are applied in SetActualPosition and
        /// Moving.
        /// </summary>
        public TextBlock m_BranchNameAndModel { get; set; }
        public Point m_BranchNameAndModelOffset { get; set; }

        /// <summary>
        /// Labels for the variable pipes of the total, W and Z branch pipes; the text comes from
        /// InitBranchPipeMark.
        /// </summary>
        public TextBlock m_VarPipe_T { get; set; }
        public TextBlock m_VarPipe_1 { get; set; }
        public TextBlock m_VarPipe_2 { get; set; }
        public Point m_VarPipe_TOffset { get; set; }
        public Point m_VarPipe_1Offset { get; set; }
        public Point m_VarPipe_2Offset { get; set; }

        /// <summary>
        /// Builds a left-facing branch Y and applies the "TextBlockAnimated" style to all four
        /// labels if that resource is found. The model and the labels must exist before Init,
        /// because Init fills and places the labels.
        /// </summary>
        public VP_BranchY(VRFProject.Piping.PipingComponent.BranchY PipeBranchY, Point OffsetRootPt)
            : base(PipeBranchY)
        {
            // Dispatcher.FromThread returns null for a thread with no dispatcher, so this
            // constructor must run on a thread that already has one, or the later Invoke calls
            // fail.
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.BranchY;
            m_Direction = BranchYDirection.Left;
            m_PipeBranchY = PipeBranchY;
            DataContext = m_PipeBranchY;
            // Root reference point in grid units, which GetEleRegion scales by 120 by 70 to find
            // where its region starts.
            m_OffsetRootReferencePt = OffsetRootPt;

            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 10;
            var ret = TryFindResource("TextBlockAnimated");
            if (ret != null)
                m_BranchNameAndModel.Style = (Style)ret;

            m_PipeBranchY.PropertyChanged += m_PipeBranchY_PropertyChanged;

            m_VarPipe_T = new TextBlock();
            m_VarPipe_1 = new TextBlock();
            m_VarPipe_2 = new TextBlock();

            m_VarPipe_T.FontSize = 9;
            m_VarPipe_1.FontSize = 9;
            m_VarPipe_2.FontSize = 9;
			if (ret != null) 
            {
				m_VarPipe_T.Style = (Style)ret;
				m_VarPipe_1.Style = (Style)ret;
				m_VarPipe_2.Style = (Style)ret;
			}
            Init();
        }

        /// <summary>
        /// Builds a branch Y with a caller-chosen direction and does no style lookup. Init only
        /// builds pipes for Left and Left_ODU, and the steps after it use m_Pipe1 and m_Pipe2, so
        /// Direction must be one of those two.
        /// </summary>
        public VP_BranchY(VRFProject.Piping.PipingComponent.BranchY PipeBranchY, BranchYDirection Direction, Point OffsetRootPt)
            : base(PipeBranchY)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.BranchY;
            m_Direction = Direction;
            m_PipeBranchY = PipeBranchY;
            DataContext = m_PipeBranchY;
            m_OffsetRootReferencePt = OffsetRootPt;

            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 10;
            m_BranchNameAndModel.SnapsToDevicePixels = false;
            m_PipeBranchY.PropertyChanged += m_PipeBranchY_PropertyChanged;

            m_VarPipe_T = new TextBlock();
            m_VarPipe_1 = new TextBlock();
            m_VarPipe_2 = new TextBlock();

            m_VarPipe_T.FontSize = 9;
            m_VarPipe_1.FontSize = 9;
            m_VarPipe_2.FontSize = 9;
            m_VarPipe_T.SnapsToDevicePixels = false;
            m_VarPipe_1.SnapsToDevicePixels = false;
            m_VarPipe_2.SnapsToDevicePixels = false;
            Init();
        }

        /// <summary>
        /// Order matters: the layout method sets m_Offset, the pipes and the label offsets; the
        /// mark methods fill the text; InitPosition then places everything using those offsets; the
        /// AHU KIT refresh comes last, after this element has been positioned.
        /// </summary>
        private void Init()
        {
            switch (m_Direction)
            {
                case BranchYDirection.Left:
                    Init_Left();
                    break;
                case BranchYDirection.Left_ODU:
                    Init_Left_ODU();
                    break;
            }
            InitBranchMark();
            InitVariablePipeMark();
            InitPosition();
            InitDownstreamAHUKIT();
        }

        /// <summary>
        /// For each of the two branch pipes whose next device is an AHU KIT or a combined KIT, asks
        /// the factory to refresh that device's downstream gas pipe, passing its guid and this
        /// element. A null next device fails both type tests and is skipped.
        /// </summary>
        private void InitDownstreamAHUKIT()
        {
            // 初始化下游AHUKIT的Gase管
            if (m_Pipe1.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_AHUKIT || m_Pipe1.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe1.m_Pipe.m_NextDev.m_GuidSelf, this);
            }

            if (m_Pipe2.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_AHUKIT || m_Pipe2.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe2.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
        }

        /// <summary>
        /// Rebuilds only the labels affected by the changed model property and ignores every other
        /// property name. Both rebuild methods marshal through CurrDispatcher, so this handler can
        /// be raised off the UI thread.
        /// </summary>
        private void m_PipeBranchY_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // m_strModel also triggers a relabel even though the label shows
                // m_strModelCustomer.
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
        /// Text is built on the calling thread as "name : customer model", for example "Y1 : AB12".
        /// Invoke is synchronous, so the caller waits until the UI thread has set it.
        /// </summary>
        public void InitBranchMark()
        {
            string strBranchNameAndModel = string.Format("{0} : {1}", m_PipeBranchY.m_DevName, m_PipeBranchY.m_strModelCustomer);
            CurrDispatcher.Invoke(new Action(() =>
                {
                    m_BranchNameAndModel.Text = strBranchNameAndModel;
                }));
        }

        /// <summary>
        /// Lays out a left-facing branch in one of two ways. With a combined KIT upstream, both
        /// pipes run to the KIT's second and third entrances and two mirrored pipes are added.
        /// Otherwise both pipes run to their next devices, and the branch may shift vertically so
        /// that pipe 1 is a single straight run.
        /// </summary>
        private void Init_Left()
        {
  
            //若有串聯KIT
            if (_PipeBranchY.m_UpstreamDev != null && _PipeBranchY.m_UpstreamDev.m_DevType == VRFProject.Piping.Enum.DevType.BranchYCombinedKIT)
            {
                m_PipeBranchY.m_IsConnectCombinedKIT = true;

                // The model's symmetry width is 305 only in this combined-KIT layout and 0 in the
                // other.
                m_PipeBranchY.BranchSymmetryWidth = 305;
                //D1、D2
                m_Offset = new Point(10, 25);
                // Entrance offsets are relative to the element's own origin; pipe 2 starts 6 below
                // pipe 1.
                Point pt1EntranceOffset = new Point(14, 10);
                Point pt2EntranceOffset = new Point(14, 16);

                // Canvas position of the model's grid reference point, before m_Offset is added.
                var actPostion = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);

                //KIT起點位置
                VRFProject.Piping.PipingComponent.BranchYCombinedKIT accessory = _PipeBranchY.m_UpstreamDev as VRFProject.Piping.PipingComponent.BranchYCombinedKIT;
                // The KIT's view element is found by guid. It must be a VP_CombineKIT, because the
                // entrance positions below are read from it.
                var eleKit = VRFSelector.View.PipingCompoent.PipingCompoentFactory.GetVPEle(accessory.m_CombinedKIT.m_GuidSelf);
                VP_CombineKIT vpCombinedKIT = eleKit as VP_CombineKIT;
                Point KitPipe2Pt = vpCombinedKIT.GetSecondKITEntrancePosition();
                Point KitPipe3Pt = vpCombinedKIT.GetThirdKITEntrancePosition();







                //三通管起點絕對座標
                Point ptStartAbs1 = new Point(actPostion.X + m_Offset.X + pt1EntranceOffset.X, actPostion.Y + m_Offset.Y + pt1EntranceOffset.Y);
                //三通管起點絕對座標 X位置相同時  相連
                Point connectPoint0ffset1 = new Point(KitPipe2Pt.X, ptStartAbs1.Y);

                // Absolute start of pipe 2, 6 below ptStartAbs1.
                Point ptStartAbs2 = new Point(actPostion.X + m_Offset.X + pt2EntranceOffset.X, actPostion.Y + m_Offset.Y + pt2EntranceOffset.Y);
                //高度相同時  相連
                Point connectPoint0ffset2 = new Point(KitPipe3Pt.X, connectPoint0ffset1.Y + 70);

                //三通主管
                PointCollection collPipe1 = new PointCollection();
                // Pipe points are relative to the pipe's start. Both points share a Y, so pipe 1
                // is a horizontal run to the KIT's second entrance X.
                collPipe1.Add(new Point(0, 0));
                collPipe1.Add(new Point(connectPoint0ffset1.X - ptStartAbs1.X, connectPoint0ffset1.Y - ptStartAbs1.Y));

                //三通第二管
                PointCollection collPipe2 = new PointCollection();
                // Pipe 2 goes right 15, drops to 70 below pipe 1's start (64 below its own start,
                // since it begins 6 lower), then runs across to the KIT's third entrance X.
                collPipe2.Add(new Point(0, 0));
                collPipe2.Add(new Point(15, 0));
                collPipe2.Add(new Point(15, connectPoint0ffset2.Y - ptStartAbs2.Y));
                collPipe2.Add(new Point(connectPoint0ffset2.X - ptStartAbs2.X, connectPoint0ffset2.Y - ptStartAbs2.Y));

                // This is 0, because connectPoint0ffset1 takes its Y from ptStartAbs1. The name
                // label therefore sits at (10-20, 25-48) = (-10, -23).
                double offsetY4 = connectPoint0ffset1.Y - ptStartAbs1.Y;
                Point NameOffset = m_ActualPosition;

                m_Pipe1 = new VP_CuPipe(m_PipeBranchY.m_Pipe1, collPipe1, pt1EntranceOffset);
                m_Pipe2 = new VP_CuPipe(m_PipeBranchY.m_Pipe2, collPipe2, pt2EntranceOffset);

                m_BranchNameAndModelOffset = new Point(m_Offset.X - 20, m_Offset.Y - 48 - offsetY4);

                // Pipe 2's labels follow its lower run, 70 below pipe 1's start: the diameter sits
                // at (34, 16-23+70 = 63) and the length at (34, 16-4+70 = 82).
                m_Pipe1.m_PipingDiameterOffset = new Point(pt1EntranceOffset.X + 20, pt1EntranceOffset.Y - 18);
                m_Pipe1.m_PipingLengthAndElbowOffset = new Point(pt1EntranceOffset.X + 20, pt1EntranceOffset.Y - 0);
                m_Pipe2.m_PipingDiameterOffset = new Point(pt2EntranceOffset.X + 20, pt2EntranceOffset.Y - 23 + connectPoint0ffset2.Y - ptStartAbs1.Y);
                m_Pipe2.m_PipingLengthAndElbowOffset = new Point(pt2EntranceOffset.X + 20, pt2EntranceOffset.Y - 4 + connectPoint0ffset2.Y - ptStartAbs1.Y);




                //單通對稱管

                //單通對稱管入口偏移
                Point pt1EntranceOffset2B = new Point(324, 10);
                // The mirrored entrances lie 310 right of the main entrances.
                Point pt2EntranceOffset2B = new Point(324, 16);

                // Reference points 180 right of the KIT's second and third entrances, where the
                // mirrored pipes are anchored.
                Point ptAbs4B = new Point(KitPipe2Pt.X + 180, KitPipe2Pt.Y);
                Point ptAbs5B = new Point(KitPipe3Pt.X + 180, KitPipe3Pt.Y);
                //第二分支絕對座標  相同時  相連
                Point connectPoint0offset1B = new Point(ptAbs4B.X - 10, actPostion.Y + m_Offset.Y + pt1EntranceOffset2B.Y);
                Point connectPoint0offset2B = new Point(ptAbs4B.X - 105, connectPoint0offset1B.Y);

                //第三分支絕對座標  相同時  相連
                Point connectPoint0offset3B = new Point(ptAbs5B.X - 10, actPostion.Y + m_Offset.Y + pt2EntranceOffset2B.Y);
                Point connectPoint0offset4B = new Point(ptAbs5B.X - 105, connectPoint0offset2B.Y + 70);

                //第一管
                PointCollection collPipe1B = new PointCollection();
                // The relative end point is (-95, 0).
                collPipe1B.Add(new Point(0, 0));
                collPipe1B.Add(new Point(connectPoint0offset2B.X - connectPoint0offset1B.X, connectPoint0offset2B.Y - connectPoint0offset1B.Y));

                PointCollection collPipe2B = new PointCollection();
                // Mirror of main pipe 2: left 15, down 64 (70 less the 6 the second entrance sits
                // lower), then left to 95 left of its start.
                collPipe2B.Add(new Point(0, 0));
                collPipe2B.Add(new Point(-15, 0));
                collPipe2B.Add(new Point(-15, connectPoint0offset4B.Y - connectPoint0offset3B.Y));
                collPipe2B.Add(new Point(connectPoint0offset4B.X - connectPoint0offset3B.X, connectPoint0offset4B.Y - connectPoint0offset3B.Y));

                m_Pipe1Symmetry = new VP_CuPipe(m_PipeBranchY.m_Pipe1Symmetry, collPipe1B, pt1EntranceOffset2B);
                m_Pipe2Symmetry = new VP_CuPipe(m_PipeBranchY.m_Pipe2Symmetry, collPipe2B, pt2EntranceOffset2B);

                // Diameter labels sit 65 left of the mirrored entrances (X 259) and length labels
                // 20 right (X 344). For pipe 2 the Y difference again works out to 70, giving Y 63
                // and 82 as on the main side.
                m_Pipe1Symmetry.m_PipingDiameterOffset = new Point(pt1EntranceOffset2B.X - 65, pt1EntranceOffset2B.Y - 18);
                m_Pipe1Symmetry.m_PipingLengthAndElbowOffset = new Point(pt1EntranceOffset2B.X + 20, pt1EntranceOffset2B.Y - 0);
                m_Pipe2Symmetry.m_PipingDiameterOffset = new Point(pt2EntranceOffset2B.X - 65, pt2EntranceOffset2B.Y - 23 + connectPoint0ffset2.Y - connectPoint0offset1B.Y);
                m_Pipe2Symmetry.m_PipingLengthAndElbowOffset = new Point(pt2EntranceOffset2B.X + 20, pt2EntranceOffset2B.Y - 4 + connectPoint0ffset2.Y - connectPoint0offset1B.Y);
            }
            else//無串聯KIT
            {
                m_PipeBranchY.m_IsConnectCombinedKIT = false;
                // No mirrored pipes exist in this layout, so the symmetry width is 0.
                m_PipeBranchY.BranchSymmetryWidth = 0;
                //D1、D2
                m_Offset = new Point(10, 25);
                Point pt1EntranceOffset = new Point(14, 10);
                Point pt2EntranceOffset = new Point(14, 16);

                var actPostion = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);











                //三通管起點絕對座標
                Point ptStartAbs1 = new Point(actPostion.X + m_Offset.X + pt1EntranceOffset.X, actPostion.Y + m_Offset.Y + pt1EntranceOffset.Y);

                // End point is the entrance of pipe 1's next device, so that device must be set
                // and known to the factory.
                Point ptAbs1Second = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_Pipe1.m_NextDev.m_GuidSelf);
                PointCollection collPipe1 = new PointCollection();
                // Vertical distance from pipe 1's start to the target entrance, with the default
                // 25 offset still applied.
                double offsetY = ptAbs1Second.Y - ptStartAbs1.Y;
                //高度少於70
                if (0 < m_Offset.Y + pt1EntranceOffset.Y + offsetY && m_Offset.Y + pt1EntranceOffset.Y + offsetY <= 70)
                {
                    // The shifted m_Offset is kept: Align, GetEntrancePosition and pipe 2's start
                    // below all use it.
                    m_Offset = new Point(m_Offset.X, m_Offset.Y + offsetY);
                    ptStartAbs1 = new Point(actPostion.X + m_Offset.X + pt1EntranceOffset.X, actPostion.Y + m_Offset.Y + pt1EntranceOffset.Y);
                    //水準直線
                    collPipe1.Add(new Point(0, 0));
                    // After the shift both ends share a Y, so one horizontal segment reaches the
                    // target.
                    collPipe1.Add(new Point(ptAbs1Second.X - ptStartAbs1.X, 0));
                }
                else
                {
                    // Elbow path: run to 10 short of the target X, go vertically to its Y, then
                    // cover the last 10.
                    collPipe1.Add(new Point(0, 0));
                    collPipe1.Add(new Point(ptAbs1Second.X - ptStartAbs1.X - 10, 0));
                    collPipe1.Add(new Point(ptAbs1Second.X - ptStartAbs1.X - 10, ptAbs1Second.Y - ptStartAbs1.Y));
                    collPipe1.Add(new Point(ptAbs1Second.X - ptStartAbs1.X, ptAbs1Second.Y - ptStartAbs1.Y));
                }

                //下游為過渡器??
                if (m_PipeBranchY.m_Pipe1.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                {
                    // Series converters get extra points appended past the end point. The
                    // converter entrance is looked up again by the same guid as the pipe's end.
                    VRFProject.Piping.PipingComponent.BaseModeCvert modeCvert = m_PipeBranchY.m_Pipe1.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                    //接COMBINE KITVER1時
                    if (modeCvert.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
                    {
                        Point ptAbs1SecondEntrance = PipingCompoentFactory.GetEleEntrancePoisition(modeCvert.m_GuidSelf);
                        PointCollection collPipe11 = new PointCollection();
                        switch (modeCvert.m_DevType)
                        {
                            case VRFProject.Piping.Enum.DevType.ModeCvert2:
                                // Two-pipe converter: rises to 55 above the converter entrance, runs to
                                // 20 past its X, then comes down 5.
                                collPipe1.Add(new Point(ptAbs1Second.X - ptStartAbs1.X, ptAbs1SecondEntrance.Y - ptStartAbs1.Y - 55));
                                collPipe1.Add(new Point(ptAbs1SecondEntrance.X - ptStartAbs1.X + 20, ptAbs1SecondEntrance.Y - ptStartAbs1.Y - 55));
                                //往回的處理
                                collPipe1.Add(new Point(ptAbs1SecondEntrance.X - ptStartAbs1.X + 20, ptAbs1SecondEntrance.Y - ptStartAbs1.Y - 50));
                                break;
                            case VRFProject.Piping.Enum.DevType.ModeCvert4:
                            case VRFProject.Piping.Enum.DevType.ModeCvert8:
                                // Four- or eight-pipe converter: runs level with the converter entrance to
                                // 20 past its X, then drops 15.
                                collPipe1.Add(new Point(ptAbs1SecondEntrance.X - ptStartAbs1.X + 20, ptAbs1SecondEntrance.Y - ptStartAbs1.Y));
                                //往回的處理
                                collPipe1.Add(new Point(ptAbs1SecondEntrance.X - ptStartAbs1.X + 20, ptAbs1SecondEntrance.Y - ptStartAbs1.Y + 15));
                                break;
                            // Version-one and any other converter type: rises to 20 above the
                            // entrance, runs 20 past its X, then comes down 5.
                            case VRFProject.Piping.Enum.DevType.ModeCvert1:
                            default:
                                //VER1
                                collPipe1.Add(new Point(ptAbs1Second.X - ptStartAbs1.X, ptAbs1SecondEntrance.Y - ptStartAbs1.Y - 20));
                                collPipe1.Add(new Point(ptAbs1SecondEntrance.X - ptStartAbs1.X + 20, ptAbs1SecondEntrance.Y - ptStartAbs1.Y - 20));
                                collPipe1.Add(new Point(ptAbs1SecondEntrance.X - ptStartAbs1.X + 20, ptAbs1SecondEntrance.Y - ptStartAbs1.Y - 15));
                                break;
                        }
                    }
                }

                //三通管起點絕對座標
                Point ptStartAbs2 = new Point(actPostion.X + m_Offset.X + pt2EntranceOffset.X, actPostion.Y + m_Offset.Y + pt2EntranceOffset.Y);
                //終點位置
                Point ptAbs2Second = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_Pipe2.m_NextDev.m_GuidSelf);
                // Pipe 2 always uses the three-turn shape: right 15, vertical to the target Y,
                // then horizontal to the target X.
                PointCollection collPipe2 = new PointCollection();
                //水準直線

                collPipe2.Add(new Point(0, 0));
                collPipe2.Add(new Point(15, 0));
                collPipe2.Add(new Point(15, ptAbs2Second.Y - ptStartAbs2.Y));
                collPipe2.Add(new Point(ptAbs2Second.X - ptStartAbs2.X, ptAbs2Second.Y - ptStartAbs2.Y));

                //下游為過渡器??
                if (m_PipeBranchY.m_Pipe2.m_NextDev is VRFProject.Piping.PipingComponent.BaseModeCvert)
                {
                    // Same converter extensions as pipe 1, measured from pipe 2's start.
                    VRFProject.Piping.PipingComponent.BaseModeCvert modeCvert = m_PipeBranchY.m_Pipe2.m_NextDev as VRFProject.Piping.PipingComponent.BaseModeCvert;
                    //接COMBINE KITVER1時
                    if (modeCvert.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
                    {
                        Point ptAbs2SecondEntrance = PipingCompoentFactory.GetEleEntrancePoisition(modeCvert.m_GuidSelf);
                        PointCollection collPipe11 = new PointCollection();
                        switch (modeCvert.m_DevType)
                        {
                            case VRFProject.Piping.Enum.DevType.ModeCvert2:
                                collPipe2.Add(new Point(ptAbs2Second.X - ptStartAbs2.X, ptAbs2SecondEntrance.Y - ptStartAbs2.Y - 55));
                                collPipe2.Add(new Point(ptAbs2SecondEntrance.X - ptStartAbs2.X + 20, ptAbs2SecondEntrance.Y - ptStartAbs2.Y - 55));
                                //往回的處理
                                collPipe2.Add(new Point(ptAbs2SecondEntrance.X - ptStartAbs2.X + 20, ptAbs2SecondEntrance.Y - ptStartAbs2.Y - 50));
                                break;
                            case VRFProject.Piping.Enum.DevType.ModeCvert4:
                            case VRFProject.Piping.Enum.DevType.ModeCvert8:
                                collPipe2.Add(new Point(ptAbs2SecondEntrance.X - ptStartAbs2.X + 20, ptAbs2SecondEntrance.Y - ptStartAbs2.Y));
                                //往回的處理
                                collPipe2.Add(new Point(ptAbs2SecondEntrance.X - ptStartAbs2.X + 20, ptAbs2SecondEntrance.Y - ptStartAbs2.Y + 15));
                                break;
                            case VRFProject.Piping.Enum.DevType.ModeCvert1:
                            default:
                                collPipe2.Add(new Point(ptAbs2Second.X - ptStartAbs2.X, ptAbs2SecondEntrance.Y - ptStartAbs2.Y - 20));
                                collPipe2.Add(new Point(ptAbs2SecondEntrance.X - ptStartAbs2.X + 20, ptAbs2SecondEntrance.Y - ptStartAbs2.Y - 20));
                                collPipe2.Add(new Point(ptAbs2SecondEntrance.X - ptStartAbs2.X + 20, ptAbs2SecondEntrance.Y - ptStartAbs2.Y - 15));
                                break;
                        }
                    }
                }
                Point NameOffset = m_ActualPosition;
                m_Pipe1 = new VP_CuPipe(m_PipeBranchY.m_Pipe1, collPipe1, pt1EntranceOffset);
                m_Pipe2 = new VP_CuPipe(m_PipeBranchY.m_Pipe2, collPipe2, pt2EntranceOffset);

                // In the straight case m_Offset.Y already includes offsetY, so this Y is
                // 25+offsetY-48-offsetY = -23. In the elbow case it is -23-offsetY.
                m_BranchNameAndModelOffset = new Point(m_Offset.X - 20, m_Offset.Y - 48 - offsetY);

                m_Pipe1.m_PipingDiameterOffset = new Point(pt1EntranceOffset.X + 20, pt1EntranceOffset.Y - 18);
                m_Pipe1.m_PipingLengthAndElbowOffset = new Point(pt1EntranceOffset.X + 20, pt1EntranceOffset.Y - 0);
                // Pipe 2's labels are placed by the target's Y measured from pipe 1's start, so
                // they follow pipe 2's lower horizontal run.
                m_Pipe2.m_PipingDiameterOffset = new Point(pt2EntranceOffset.X + 20, pt2EntranceOffset.Y - 23 + ptAbs2Second.Y - ptStartAbs1.Y);
                m_Pipe2.m_PipingLengthAndElbowOffset = new Point(pt2EntranceOffset.X + 20, pt2EntranceOffset.Y - 4 + ptAbs2Second.Y - ptStartAbs1.Y);
            }

            //D3、D4、D5
            Point offset = new Point(10, 25);
            m_VarPipe_TOffset = new Point(offset.X - 50, offset.Y - 10);
            m_VarPipe_1Offset = new Point(offset.X + 25, offset.Y - 10);
            m_VarPipe_2Offset = new Point(offset.X - 50, offset.Y + 35);
        }

        /// <summary>
        /// Layout for a branch facing outdoor units, with the pipe roles swapped. The upper
        /// entrance carries m_Pipe2 to its device (right 15, then straight to the target's Y,
        /// ending there). The lower entrance carries m_Pipe1 across to its device.
        /// </summary>
        private void Init_Left_ODU()
        {
            //D1、D2
            m_Offset = new Point(10, 25);
            Point pt1EntranceOffset = new Point(15, 4);
            Point pt2EntranceOffset = new Point(15, 10);
            var actPostion = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            //三通管起點絕對座標
            Point ptStartAbs1 = new Point(actPostion.X + m_Offset.X + pt1EntranceOffset.X, actPostion.Y + m_Offset.Y + pt1EntranceOffset.Y);

            //終點
            Point ptAbs1Second = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_Pipe2.m_NextDev.m_GuidSelf);
            PointCollection collPipe1 = new PointCollection();
            //水準直線
            collPipe1.Add(new Point(0, 0));
            collPipe1.Add(new Point(15, 0));
            collPipe1.Add(new Point(15, ptAbs1Second.Y - ptStartAbs1.Y));

            //三通管起點絕對座標
            Point ptStartAbs2 = new Point(actPostion.X + m_Offset.X + pt2EntranceOffset.X, actPostion.Y + m_Offset.Y + pt2EntranceOffset.Y);

            //終點
            Point ptAbs2Second = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_Pipe1.m_NextDev.m_GuidSelf);
            PointCollection collPipe2 = new PointCollection();
            //常溫儲液桶要下去多偏移兩格
            if (m_PipeBranchY.m_Pipe1.m_NextDev.m_DevType == VRFProject.Piping.Enum.DevType.WaterTank)
            {
                collPipe2.Add(new Point(0, 0));
                collPipe2.Add(new Point(ptAbs2Second.X - ptStartAbs2.X, 0));
                collPipe2.Add(new Point(ptAbs2Second.X - ptStartAbs2.X, ptAbs2Second.Y - ptStartAbs2.Y));
            }
            else
            {
                collPipe2.Add(new Point(0, 0));
                //水準直線
                collPipe2.Add(new Point(ptAbs2Second.X - ptStartAbs2.X, 0));
            }

            Point NameOffset = m_ActualPosition;
            // Each model pipe is paired with the path built for it above: m_Pipe2 takes the upper
            // path and m_Pipe1 the lower one.
            m_Pipe2 = new VP_CuPipe(m_PipeBranchY.m_Pipe2, collPipe1, pt1EntranceOffset);
            m_Pipe1 = new VP_CuPipe(m_PipeBranchY.m_Pipe1, collPipe2, pt2EntranceOffset);

            m_BranchNameAndModelOffset = new Point(m_Offset.X - 20, m_Offset.Y - 5);

            // m_Pipe2's labels sit 23 right of its entrance, at the height of its far end.
            m_Pipe2.m_PipingDiameterOffset = new Point(pt1EntranceOffset.X + 23, pt1EntranceOffset.Y + 0 + ptAbs1Second.Y - ptStartAbs1.Y);
            m_Pipe2.m_PipingLengthAndElbowOffset = new Point(pt1EntranceOffset.X + 23, pt1EntranceOffset.Y + 10 + ptAbs1Second.Y - ptStartAbs1.Y);
            m_Pipe1.m_PipingDiameterOffset = new Point(pt2EntranceOffset.X + 30, pt2EntranceOffset.Y - 18);
            m_Pipe1.m_PipingLengthAndElbowOffset = new Point(pt2EntranceOffset.X + 30, pt2EntranceOffset.Y + 0);
            //D3、D4、D5
            Point offset = new Point(30, 25);
            m_VarPipe_TOffset = new Point(offset.X + 100, offset.Y - 190);
            m_VarPipe_1Offset = new Point(offset.X + 100, offset.Y - 135);
            m_VarPipe_2Offset = new Point(offset.X + 100, offset.Y - 80);
        }

        /// <summary>
        /// Stored as a dependency property with default Up; both constructors overwrite it before
        /// Init reads it.
        /// </summary>
        public BranchYDirection m_Direction
        {
            get { return (BranchYDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty DirectionProperty =
            System.Windows.DependencyProperty.Register("m_Direction", typeof(BranchYDirection), typeof(VP_BranchY), new System.Windows.PropertyMetadata(BranchYDirection.Up));

        /// <summary>
        /// Snaps the element to its grid point plus m_Offset, which includes any vertical shift
        /// Init_Left applied.
        /// </summary>
        public override void Align()
        {
            System.Windows.Point actPos = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            System.Windows.Point pt = new System.Windows.Point(actPos.X + m_Offset.X, actPos.Y + m_Offset.Y);
            SetActualPosition(pt);
        }

        /// <summary>
        /// Moves the element, then moves every pipe that exists and each label to the new position
        /// plus its offset. The three variable-pipe labels are nudged 4 further left. Finally it
        /// derives the grid reference point from the new position and stores it on the model.
        /// </summary>
        public override void SetActualPosition(System.Windows.Point pt)
        {
            base.SetActualPosition(pt);
            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);
            if (m_Pipe1Symmetry != null)
                m_Pipe1Symmetry.SetPosition(m_ActualPosition);
            if (m_Pipe2Symmetry != null)
                m_Pipe2Symmetry.SetPosition(m_ActualPosition);

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            Canvas.SetLeft(m_VarPipe_T, m_ActualPosition.X + m_VarPipe_TOffset.X - 4);
            Canvas.SetTop(m_VarPipe_T, m_ActualPosition.Y + m_VarPipe_TOffset.Y);

            Canvas.SetLeft(m_VarPipe_1, m_ActualPosition.X + m_VarPipe_1Offset.X - 4);
            Canvas.SetTop(m_VarPipe_1, m_ActualPosition.Y + m_VarPipe_1Offset.Y);

            Canvas.SetLeft(m_VarPipe_2, m_ActualPosition.X + m_VarPipe_2Offset.X - 4);
            Canvas.SetTop(m_VarPipe_2, m_ActualPosition.Y + m_VarPipe_2Offset.Y);

            _PipeBranchY.m_ReferPoisiton = VRFSelector.View.ViewCommon.GridHelper.GetReferPosition(m_ActualPosition);
        }

        /// <summary>
        /// First places the element at the bare grid point taken from the stored reference point;
        /// this also writes that reference back through GridHelper. Align then reapplies m_Offset.
        /// </summary>
        private void InitPosition()
        {
            System.Windows.Point actPostion = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            SetActualPosition(actPostion);
            Align();   
        }

        /// <summary>
        /// Absolute entrance point, 2 right and 10 below the element origin. For example, a grid
        /// point (240, 140) with m_Offset (10, 25) gives (252, 175).
        /// </summary>
        public override Point GetEntrancePosition()
        {
            //起點絕對座標Device_A
            System.Windows.Point actPostion = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            return new Point(actPostion.X + m_Offset.X + 2, actPostion.Y + m_Offset.Y + 10);
        }

        /// <summary>
        /// Rebuilds the route of whichever branch pipe leads to DownstreamDev, starting from the
        /// default (10, 25) offset rather than m_Offset. It repeats Init_Left's
        /// straight-versus-elbow choice, but ends 16 short of the target X. If neither pipe leads
        /// there, no points are added.
        /// </summary>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(VRFProject.Piping.PipingComponent.BaseConnDev DownstreamDev)
        {
            ExportPosition exportPosition = new ExportPosition();
            PointCollection collection = new PointCollection();
            Point offset = new Point(10, 25);
            Point actPostion = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(_PipeBranchY.m_ReferPoisiton);
            Point pt1EntranceOffset = new Point(14, 10);
            Point pt2EntranceOffset = new Point(14, 16);
            if (m_PipeBranchY.m_Pipe1.m_NextDev == DownstreamDev)
            {
                Point pt1AbsEntrance = new Point(actPostion.X + offset.X + pt1EntranceOffset.X, actPostion.Y + offset.Y + pt1EntranceOffset.Y);

                Point ptAbs1Second = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_Pipe1.m_NextDev.m_GuidSelf);
                double offsetY = ptAbs1Second.Y - pt1AbsEntrance.Y;
                //高度少於70
                if (0 < offset.Y + pt1EntranceOffset.Y + offsetY && offset.Y + pt1EntranceOffset.Y + offsetY <= 70)
                {
                    offset = new Point(offset.X, offset.Y + offsetY);
                    pt1AbsEntrance = new Point(actPostion.X + offset.X + pt1EntranceOffset.X, actPostion.Y + offset.Y + pt1EntranceOffset.Y);
                    //水準直線
                    collection.Add(new Point(0, 0));
                    collection.Add(new Point(ptAbs1Second.X - pt1AbsEntrance.X - 16, 0));
                }
                else
                {
                    collection.Add(new Point(0, 0));
                    collection.Add(new Point(ptAbs1Second.X - pt1AbsEntrance.X - 10, 0));
                    collection.Add(new Point(ptAbs1Second.X - pt1AbsEntrance.X - 10, ptAbs1Second.Y - pt1AbsEntrance.Y));
                    collection.Add(new Point(ptAbs1Second.X - pt1AbsEntrance.X - 16, ptAbs1Second.Y - pt1AbsEntrance.Y));

                }
            }
            // Pipe 2's start depends on the vertical shift decided by pipe 1's target, so that
            // shift is recomputed first.
            if (m_PipeBranchY.m_Pipe2.m_NextDev == DownstreamDev)
            {
                Point pt2AbsEntrance;
                if (m_PipeBranchY.m_Pipe1.m_NextDev != null)
                {
                    pt2AbsEntrance = new Point(actPostion.X + offset.X + pt1EntranceOffset.X, actPostion.Y + offset.Y + pt1EntranceOffset.Y);

                    Point ptAbs1Second = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_Pipe1.m_NextDev.m_GuidSelf);
                    double offsetY = ptAbs1Second.Y - pt2AbsEntrance.Y;
                    //高度少於70
                    if (0 < offset.Y + pt1EntranceOffset.Y + offsetY && offset.Y + pt1EntranceOffset.Y + offsetY <= 70)
                    {
                        offset = new Point(offset.X, offset.Y + offsetY);
                    }
                }
                Point pt2AbsEntrance2 = new Point(actPostion.X + offset.X + pt2EntranceOffset.X, actPostion.Y + offset.Y + pt2EntranceOffset.Y);
                Point ptAbs2Second = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchY.m_Pipe2.m_NextDev.m_GuidSelf);
                collection.Add(new Point(0, 0));
                collection.Add(new Point(15, 0));
                collection.Add(new Point(15, ptAbs2Second.Y - pt2AbsEntrance2.Y));
                collection.Add(new Point(ptAbs2Second.X - pt2AbsEntrance2.X - 16, ptAbs2Second.Y - pt2AbsEntrance2.Y));
            }

            // Points are emitted in reverse, each relative to the route's last point (the end near
            // the device). For example, (0,0),(100,0) becomes (0,0),(-100,0).
            foreach (Point item in collection.Reverse())
            {
                Point Report = new Point(item.X - collection.Last().X, item.Y - collection.Last().Y);
                exportPosition.ExportPoints.Add(Report);
            }
            return exportPosition;
        }

        /// <summary>
        /// Moves the main pipes and all labels with the base element. The model's reference point
        /// is not written here; only SetActualPosition does that.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);
            m_Pipe1.SetPosition(m_ActualPosition);
            m_Pipe2.SetPosition(m_ActualPosition);

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            Canvas.SetLeft(m_VarPipe_T, m_ActualPosition.X + m_VarPipe_TOffset.X);
            Canvas.SetTop(m_VarPipe_T, m_ActualPosition.Y + m_VarPipe_TOffset.Y);

            Canvas.SetLeft(m_VarPipe_1, m_ActualPosition.X + m_VarPipe_1Offset.X);
            Canvas.SetTop(m_VarPipe_1, m_ActualPosition.Y + m_VarPipe_1Offset.Y);

            Canvas.SetLeft(m_VarPipe_2, m_ActualPosition.X + m_VarPipe_2Offset.X);
            Canvas.SetTop(m_VarPipe_2, m_ActualPosition.Y + m_VarPipe_2Offset.Y);
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }

        /// <summary>
        /// Only stores the point on the model; the visuals move at the next Align or
        /// SetActualPosition.
        /// </summary>
        public override void SetReferencePosition(Point ReferPt)
        {
            _PipeBranchY.m_ReferPoisiton = ReferPt;
        }

        public override System.Windows.Point GetReferencePosition()
        {
            return _PipeBranchY.m_ReferPoisiton;
        }

        /// <summary>
        /// Region in grid cells of 120 by 70, starting at the root reference point. It unions a
        /// one-row band out to pipe 1's device, a one-column band down to pipe 2's device row, and
        /// a one-row band across to pipe 2's device. For example, root (2, 1) with pipe 1's device
        /// 3 columns right gives rect1 at (240, 70), size 360 by 70.
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry combinedGeometry = new CombinedGeometry();
            try
            {
                // Column distance to pipe 1's device. If that device lies to the left, the width
                // is negative and Size throws, which lands in the catch block.
                double n_P1LastPipeCoefficient = _PipeBranchY.m_Pipe1.m_NextDev.m_ReferPoisiton.X - _PipeBranchY.m_ReferPoisiton.X;//橫向距離
                Point PointStart = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);//原始位置
                var rect1 = new RectangleGeometry(new System.Windows.Rect(PointStart, new Size(120 * n_P1LastPipeCoefficient, 70)));
                var next2ReferPoint = _PipeBranchY.m_Pipe2.m_NextDev.m_ReferPoisiton;
                double n_P2LastPipeCoefficient = next2ReferPoint.X - _PipeBranchY.m_ReferPoisiton.X;
                // Row distance is taken as an absolute value, so the vertical band always grows
                // downward from the start.
                double n_P2VPipeHightCoefficient = Math.Abs(next2ReferPoint.Y - _PipeBranchY.m_ReferPoisiton.Y);
                var rect2 = new RectangleGeometry(new System.Windows.Rect(PointStart, new Size(120, 70 * n_P2VPipeHightCoefficient)));
                var rect2H = new RectangleGeometry(new System.Windows.Rect(new Point(PointStart.X, PointStart.Y + 70 * n_P2VPipeHightCoefficient), new Size(120 * n_P2LastPipeCoefficient, 70)));
                CombinedGeometry combinedGeometry1 = new CombinedGeometry();
                combinedGeometry1.Geometry1 = rect2;
                combinedGeometry1.Geometry2 = rect2H;
                // CombinedGeometry's default mode is Union, so the result covers all three
                // rectangles.
                combinedGeometry.Geometry1 = rect1;
                combinedGeometry.Geometry2 = combinedGeometry1;
            }
            catch (Exception)
            {
                
                // Any failure, such as a missing next device or a negative size, yields the empty
                // CombinedGeometry created above.
                return combinedGeometry;
            }
          
            return combinedGeometry;
        }

        /// <summary>
        /// All three texts are built on the calling thread and then set together on the UI thread.
        /// </summary>
        public void InitVariablePipeMark()
        {
            string tMark = InitBranchPipeMark(m_PipeBranchY.m_branchTotal, "T_R/E:");
            string str1Mark = InitBranchPipeMark(m_PipeBranchY.m_Branch_W, "1_R/E:");
            string str2Mark = InitBranchPipeMark(m_PipeBranchY.m_Branch_Z, "2_R/E:");

            CurrDispatcher.Invoke(new Action(() =>
                {
                    m_VarPipe_T.Text = tMark;
                    m_VarPipe_1.Text = str1Mark;
                    m_VarPipe_2.Text = str2Mark;
                }));
        }

        /// <summary>
        /// Returns "" when none of the three variable pipes has a model. Otherwise returns the id
        /// followed by one line per present pipe, in the order HG, LG, LQ. Presence is judged by
        /// m_strModel, but the text shown is m_strModelCustomer up to its first '(' (the whole
        /// string if there is no '('). For example, only the high-pressure gas pipe with customer
        /// model "X10(A)" gives "T_R/E:\nHG:X10".
        /// </summary>
        public string InitBranchPipeMark(VRFProject.Piping.PipingComponent.BranchPipe bp, string id)
        {
            string strVarMark = id;
            if (string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel) &&
                string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel) &&
                string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                strVarMark = "";
            }
            else
            {
                if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
                {
                    strVarMark += "\nHG:" + bp.m_varPipe_GH.m_strModelCustomer.Split(new char[] { '(' })[0];
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
                {
                    strVarMark += "\nLG:" + bp.m_varPipe_GL.m_strModelCustomer.Split(new char[] { '(' })[0];
                }
                if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
                {
                    strVarMark += "\nLQ:" + bp.m_varPipe_L.m_strModelCustomer.Split(new char[] { '(' })[0];
                }
            }
            return strVarMark;
        }
    }
}
