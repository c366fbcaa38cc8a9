/*
 * Renders a tee device that owns a name label and two water pipe views starting at fixed offsets
 * from it. The constructor binds the model, creates the label and subscribes to changes before
 * Init builds the pipes, fills the label and positions everything. SetActualPosition and Moving
 * carry both pipes and the label with the tee, and SetActualPosition also writes the grid
 * reference back to the model. GetEleRegion returns the area of the tee and its pipe runs, scaled
 * 120 by 70 per reference unit.
 */
using VRFProject;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingComponent;
using PipingComponent = VRFProject.Piping.PipingComponent;
using System;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.ViewCommon;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.PipingCompoent;

namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 三通
    /// </summary>
    [Serializable]
    public class VP_SanTong : VP_BaseDevELe
    {
        System.Windows.Threading.Dispatcher CurrDispatcher;
        public VP_SanTong(PipingComponent.SanTong PipeSanTong, Point OffsetRootPt)
            : base(PipeSanTong)
        {
            // Captured before Init, which reaches InitSanTongMark and writes through this
            // dispatcher.
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            m_Type = PipingCompoentType.SanTong;
            m_PipeSanTong = PipeSanTong;
            this.DataContext = m_PipeSanTong;
            m_OffsetRootReferencePt = OffsetRootPt;

            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 10;

            object Res = this.TryFindResource("TextBlockAnimated");
            if (Res != null)
            {
                m_BranchNameAndModel.Style = (Style)Res;
            }

            m_PipeSanTong.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_PipeBranchY_PropertyChanged);
            Init();
        }
        /// <summary>
        /// 节点
        /// </summary>
        public VRFProject.Piping.PipingComponent.SanTong m_PipeSanTong { get; protected set; }
        /// <summary>
        /// 水管1
        /// </summary>
        public VP_WaterPipe m_WaterPipe1 { get; set; }
        /// <summary>
        /// 水管2
        /// </summary>

        public VP_WaterPipe m_WaterPipe2 { get; set; }

        /// <summary> 
        /// 节点名,型号
        /// </summary>
        public TextBlock m_BranchNameAndModel { get; set; }
        /// <summary>
        /// 节点名,型号偏移
        /// </summary>
        public Point m_BranchNameAndModelOffset { get; set; }
        #region 初始化
        /// <summary>
        /// Order matters: InitPipe creates both pipes and the label offset that SetActualPosition
        /// uses, so InitPosition must come after it.
        /// </summary>
        private void Init()
        {
            InitPipe();
            InitSanTongMark();
            InitPosition();
        }
        /// <summary>
        /// Only device name or customer model changes refresh the label, whose text is the device
        /// name alone.
        /// </summary>
        void m_PipeBranchY_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_DevName":
                case "m_strModelCustomer":
                    {
                        InitSanTongMark();
                        break;
                    }
            }
        }
        public void InitSanTongMark()
        {
            string strBranchNameAndModel = string.Format("{0}", m_PipeSanTong.m_DevName);
            CurrDispatcher.Invoke(() =>
            {
                m_BranchNameAndModel.Text = strBranchNameAndModel;

            });
        }

        #endregion
        #region 初始化管道

        /// <summary>
        /// Each pipe's points are relative to its own start, which is the tee's actual position
        /// plus m_Offset plus a fixed start offset: (20,5) for pipe 1 and (10,17) for pipe 2.
        /// </summary>
        private void InitPipe()
        {
            // m_Offset is first set here, so Align and the start points depend on InitPipe having
            // run.
            m_Offset = new Point(50, 50);
            Point relativeWaterPipe1Pos = new Point(20, 5);
            Point relativeWaterPipe2Pos = new Point(10, 17);

            var actualPos = GridHelper.GetActualPosition(m_PipeSanTong.m_ReferPoisiton);
            var waterPipe1LeftStartPos = new Point(actualPos.X + m_Offset.X + relativeWaterPipe1Pos.X, actualPos.Y + m_Offset.Y + relativeWaterPipe1Pos.Y);
            var waterPipe1RightStopPos = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeSanTong.m_WaterPipe1.m_NextDev.m_GuidSelf);

            var pointCol = new PointCollection();
            waterPipe1LeftStartPos = new Point(actualPos.X + m_Offset.X + relativeWaterPipe1Pos.X, actualPos.Y + m_Offset.Y + relativeWaterPipe1Pos.Y);
            // Pipe 1 is one horizontal segment to the X of its next device's entrance, ignoring
            // any Y difference. Example: a tee at (240,140) gives start (310,195), and an entrance
            // at (610,200) gives (0,0), (300,0).
            pointCol.Add(new Point(0, 0));
            pointCol.Add(new Point(waterPipe1RightStopPos.X - waterPipe1LeftStartPos.X, 0));

            var waterPipe2LeftStartPos = new Point(actualPos.X + m_Offset.X + relativeWaterPipe2Pos.X, actualPos.Y + m_Offset.Y + relativeWaterPipe2Pos.Y);
            var waterPipe2RightStopPos = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeSanTong.m_WaterPipe2.m_NextDev.m_GuidSelf);
            var pointCol2 = new PointCollection();
            // Pipe 2 drops to its entrance row, then runs across. Example: start (300,207) and
            // entrance (600,400) give (0,0), (0,193), (300,193).
            pointCol2.Add(new Point(0, 0));
            pointCol2.Add(new Point(0, waterPipe2RightStopPos.Y - waterPipe2LeftStartPos.Y));
            pointCol2.Add(new Point(waterPipe2RightStopPos.X - waterPipe2LeftStartPos.X, waterPipe2RightStopPos.Y - waterPipe2LeftStartPos.Y));

            // The start offsets are passed on as each pipe's m_Offset; with m_Offset (50,50) the
            // label offset below is (30,2).
            m_WaterPipe1 = new VP_WaterPipe(m_PipeSanTong.m_WaterPipe1, pointCol, relativeWaterPipe1Pos);
            m_WaterPipe2 = new VP_WaterPipe(m_PipeSanTong.m_WaterPipe2, pointCol2, relativeWaterPipe2Pos);
            m_BranchNameAndModelOffset = new Point(m_Offset.X - 20, m_Offset.Y - 48);

            // Pipe 1 labels sit 15 right of its start, the diameter 18 above the line and the
            // length on it: (35,-13) and (35,5).
            m_WaterPipe1.m_PipingDiameterOffset = new Point(relativeWaterPipe1Pos.X + 15, relativeWaterPipe1Pos.Y - 18);
            m_WaterPipe1.m_PipingLengthAndElbowOffset = new Point(relativeWaterPipe1Pos.X + 15, relativeWaterPipe1Pos.Y - 0);

            // Pipe 2 labels are pushed down by the drop from pipe 1's start to pipe 2's entrance.
            // In the examples above that drop is 400-195=205, so the diameter Y is 17-30+205=192.
            m_WaterPipe2.m_PipingDiameterOffset = new Point(relativeWaterPipe2Pos.X + 15, relativeWaterPipe2Pos.Y - 30 + waterPipe2RightStopPos.Y - waterPipe1LeftStartPos.Y);
            m_WaterPipe2.m_PipingLengthAndElbowOffset = new Point(relativeWaterPipe2Pos.X + 15, relativeWaterPipe2Pos.Y - 10 + waterPipe2RightStopPos.Y - waterPipe1LeftStartPos.Y);

        }

        #endregion

        #region 重写函数
        /// <summary>
        /// 对齐
        /// </summary>
        public override void Align()
        {
            // Recomputes the actual position from the model reference plus m_Offset, then
            // SetActualPosition writes a reference back from the result.
            Point EntrancePos = GridHelper.GetActualPosition(m_PipeSanTong.m_ReferPoisiton);
            Point pos = new Point(EntrancePos.X + m_Offset.X, EntrancePos.Y + m_Offset.Y);
            SetActualPosition(pos);
        }
        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="pt"></param>
        public override void SetActualPosition(Point pt)
        {
            // Both pipes receive the tee's actual position, and the label goes at that position
            // plus its offset.
            base.SetActualPosition(pt);
            m_WaterPipe1.SetPosition(m_ActualPosition);
            m_WaterPipe2.SetPosition(m_ActualPosition);
            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);
            m_PipeSanTong.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
        }

        #endregion

        #region 帮助函数
        private void InitPosition()
        {
            var Pos = GridHelper.GetActualPosition(m_PipeSanTong.m_ReferPoisiton);
            SetActualPosition(Pos);
            Align();
        }

        /// <summary>
        /// The entrance is 50 right of and 52 below (70-18) the reference point's actual position,
        /// independent of m_Offset.
        /// </summary>
        public override Point GetEntrancePosition()
        {
            var Pos = GridHelper.GetActualPosition(m_PipeSanTong.m_ReferPoisiton);
            return new Point(Pos.X + 50, Pos.Y + 70 - 18);
        }
        public override ExportPosition GetEleBranchExportPositionOfDownStream(PipingComponent.BaseConnDev DownstreamDev)
        {
            return null;
        }

        /// <summary>
        /// Moves the children and label with the live position; this override writes no model
        /// reference, unlike SetActualPosition.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);
            m_WaterPipe1.SetPosition(m_ActualPosition);
            m_WaterPipe2.SetPosition(m_ActualPosition);
            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);
        }
        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }

        public override void SetReferencePosition(Point ReferPt)
        {
            m_PipeSanTong.m_ReferPoisiton = ReferPt;
        }

        public override Point GetReferencePosition()
        {
            return m_PipeSanTong.m_ReferPoisiton;
        }

        /// <summary>
        /// Rectangles are in reference units times 120 wide and 70 high, anchored at
        /// m_OffsetRootReferencePt. Example: root (2,1), tee X 3 and pipe 1 next device X 6 give a
        /// horizontal box at (240,70) sized 360 by 70.
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry Combine = new CombinedGeometry();

            //水平水管盒
            double horizonalLengthcoff = m_PipeSanTong.m_WaterPipe1.m_NextDev.m_ReferPoisiton.X - m_PipeSanTong.m_ReferPoisiton.X;
            Point horizonalPt = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            System.Windows.Media.RectangleGeometry recHorizonal = new RectangleGeometry(new Rect(horizonalPt, new Size(120 * horizonalLengthcoff, 70)));
            //垂直水管盒
            Point DiffPoint = m_PipeSanTong.m_WaterPipe2.m_NextDev.m_ReferPoisiton;
            double horizonalcoff = DiffPoint.X - m_PipeSanTong.m_ReferPoisiton.X;
            double verticoff = DiffPoint.Y - m_PipeSanTong.m_ReferPoisiton.Y;
            // A one-column strip runs down to pipe 2's next device row, and a second box runs
            // across from that row. With verticoff 2 and horizonalcoff 3 they are (240,70,120,140)
            // and (240,210,360,70).
            System.Windows.Media.RectangleGeometry recVertival = new RectangleGeometry(new Rect(horizonalPt, new Size(120, 70 * verticoff)));
            System.Windows.Media.RectangleGeometry recVertival2 = new RectangleGeometry(new Rect(new Point(horizonalPt.X, horizonalPt.Y + 70 * verticoff), new Size(120 * horizonalcoff, 70)));
            // Both combined geometries keep the default Union mode, so the region is the union of
            // all three boxes.
            CombinedGeometry Verticmb = new CombinedGeometry();
            Verticmb.Geometry1 = recVertival;
            Verticmb.Geometry2 = recVertival2;

            Combine.Geometry1 = recHorizonal;

            Combine.Geometry2 = Verticmb;

            return Combine;
        }
        #endregion
    }
}
