/*
 * Draws a generator branch on the piping diagram as a view element bound to a BranchGenerator
 * model. It has copper pipe elements to two generator devices and, when one is found, to an
 * outdoor unit, plus a name-and-model label and three variable-pipe labels. The constructor
 * creates and styles the labels, subscribes to model changes, and calls Init. Init builds the
 * pipes and offsets, fills the label text, and finally positions everything. Pipe shapes are
 * computed from the entrance positions of the downstream elements, read through
 * PipingCompoentFactory when this element is built. SetActualPosition and Moving carry the
 * generator pipes and labels along, and label text is written through the dispatcher captured at
 * construction.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using VRFSelector.View.ViewCommon;
using VRFDataBase;
using VRFSelector.Common;
using VRFProject.Piping.PipingComponent;
using System.Windows.Media;
using VRFCommon;
using VRFSelector.View.PipingCompoent.Enum;
using VALVAFENServer;
using VRFProject;
using System.ComponentModel;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_GeneratorBranch : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the constructing thread; Dispatcher.FromThread returns null if that thread
        /// has none, and every label update goes through it.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;
        /// <summary>
        /// Backing field for m_PipeBranchGenerator; the positioning methods read and write it
        /// directly.
        /// </summary>
        private BranchGenerator _PipeBranchGenerator;
        public VP_GeneratorBranch(BranchGenerator BranchGenerator, Point OffsetRootPt)
            : base(BranchGenerator)
        {
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            this.m_Type = PipingCompoentType.GeneratorBranch;
            this.m_PipeBranchGenerator = BranchGenerator;
            this.DataContext = m_PipeBranchGenerator;
            this.m_OffsetRootReferencePt = OffsetRootPt;
            m_BranchNameAndModel = new TextBlock();
            m_BranchNameAndModel.FontSize = 10;
            object styleTab = TryFindResource("TextBlockAnimated");
            if (styleTab != null)
            {
                m_BranchNameAndModel.Style = (Style)styleTab;
            }

            m_VarPipe_T = new TextBlock();
            m_VarPipe_1 = new TextBlock();
            m_VarPipe_2 = new TextBlock();
            m_VarPipe_T.FontSize = 9;
            m_VarPipe_1.FontSize = 9;
            m_VarPipe_2.FontSize = 9;
            if (styleTab != null)
            {
                m_VarPipe_T.Style = (Style)styleTab;
                m_VarPipe_1.Style = (Style)styleTab;
                m_VarPipe_2.Style = (Style)styleTab;
            }
            this.m_PipeBranchGenerator.PropertyChanged += new PropertyChangedEventHandler(m_PipeBranchY_PropertyChanged);
            Init();
        }



        public BranchGenerator m_PipeBranchGenerator
        {
            get { return _PipeBranchGenerator; }
            protected set { _PipeBranchGenerator = value; }
        }
        public VP_CuPipe m_PipeToGenerator1 { get; set; }
        public VP_CuPipe m_PipeToGenerator2 { get; set; }
        public VP_CuPipe m_PipeToODU { get; set; }
        public Point m_PipeToODUOffset { get; set; }
        public TextBlock m_BranchNameAndModel { get; set; }
        public TextBlock m_VarPipe_T { get; set; }
        public TextBlock m_VarPipe_1 { get; set; }
        public TextBlock m_VarPipe_2 { get; set; }
        public Point m_VarPipe_TOffset { get; set; }
        public Point m_VarPipe_1Offset { get; set; }
        public Point m_VarPipe_2Offset { get; set; }
        public Point m_BranchNameAndModelOffset { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            // Order matters: InitPipe sets m_Offset, the label offsets and the two generator pipes
            // that SetActualPosition moves, so InitPosition has to run last or it dereferences
            // null pipes.
            InitPipe();
            InitBranchMark();
            InitVariablePipeMark();
            InitPosition();
        }


        /// <summary>
        /// Only name and customer-model changes refresh the branch label; the variable-pipe labels
        /// are not rebuilt here.
        /// </summary>
        void m_PipeBranchY_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_DevName":
                case "m_strModelCustomer":
                    InitBranchMark();
                    break;
                default:
                    return;

            }


        }

        public void InitBranchMark()
        {
            // The text is built on the calling thread, and only the assignment is marshalled
            // through the dispatcher.
            string strBranchNameAndModel = string.Format("{0} : {1}",
                                                                            this.m_PipeBranchGenerator.m_DevName,
                                                                            this.m_PipeBranchGenerator.m_strModelCustomer);
            CurrDispatcher.Invoke(new Action(() =>
            {
                m_BranchNameAndModel.Text = strBranchNameAndModel;
            }
              ));

        }


        void InitPipe()
        {
            // The starting offset is (10, 25); tamCut and tbmCut are where the pipes to generator
            // 1 and 2 leave the element, relative to it.
            m_Offset = new Point(10, 5 + 20);
            Point tamCut = new Point(15, 10);
            Point tbmCut = new Point(15, 16);
            Point referActualPt = GridHelper.GetActualPosition(this._PipeBranchGenerator.m_ReferPoisiton);
            Point eleActualPoint = new Point(referActualPt.X + m_Offset.X + tamCut.X, referActualPt.Y + m_Offset.Y + tamCut.Y);
            // Both downstream entrance points come from PipingCompoentFactory by device guid, so
            // m_NextDev of both generator pipes must be non-null here.
            Point pipeToActualPt = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeBranchGenerator.m_ToGenerator1.m_NextDev.m_GuidSelf);
            Point ebmActualPoint = new Point(referActualPt.X + m_Offset.X + tbmCut.X, referActualPt.Y + m_Offset.Y + tbmCut.Y);
            Point pipeToBActualPt = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeBranchGenerator.m_ToGenerator2.m_NextDev.m_GuidSelf);

            // pipeOvVar is how far generator 2's entrance lies below the start of pipe B; adding
            // it to m_Offset.Y moves the element down so pipe B runs level. For example, a
            // reference at (100, 200) puts ebm at (125, 241); an entrance at (300, 261) then gives
            // pipeOvVar 20, m_Offset (10, 45) and pc_B ending at (175, 0).
            double pipeOvVar = pipeToBActualPt.Y - ebmActualPoint.Y;

            m_Offset = new Point(m_Offset.X, m_Offset.Y + pipeOvVar);

            PointCollection pc_A = new PointCollection();
            pc_A.Add(new Point(0, 0));
            pc_A.Add(new Point(15, 0));
            // Pipe A goes 15 right, then down, then across to generator 1. eleActualPoint still
            // holds the old offset, so pipeOvVar is subtracted. With the numbers above and an
            // entrance at (250, 300), eleActualPoint is (125, 235) and the points are (0,0),
            // (15,0), (15,45), (125,45).
            pc_A.Add(new Point(15, pipeToActualPt.Y - eleActualPoint.Y - pipeOvVar));
            pc_A.Add(new Point(pipeToActualPt.X - eleActualPoint.X, pipeToActualPt.Y - eleActualPoint.Y - pipeOvVar));

            PointCollection pc_B = new PointCollection();
            pc_B.Add(new Point(0, 0));
            pc_B.Add(new Point(pipeToBActualPt.X - ebmActualPoint.X, 0));

            m_PipeToGenerator1 = new VP_CuPipe(this.m_PipeBranchGenerator.m_ToGenerator1, pc_A, tamCut);
            m_PipeToGenerator2 = new VP_CuPipe(this.m_PipeBranchGenerator.m_ToGenerator2, pc_B, tbmCut);
            m_BranchNameAndModelOffset = new Point(m_Offset.X - 45, m_Offset.Y - 20);
            // Diameter labels sit above each pipe's horizontal run and length-and-elbow labels
            // below it, at the same vertical shift as that run.
            m_PipeToGenerator1.m_PipingDiameterOffset = new Point(tamCut.X + 20, tamCut.Y - 18 + pipeToActualPt.Y - eleActualPoint.Y - pipeOvVar);
            m_PipeToGenerator1.m_PipingLengthAndElbowOffset = new Point(tamCut.X + 20, tamCut.Y - 0 + pipeToActualPt.Y - eleActualPoint.Y - pipeOvVar);
            m_PipeToGenerator2.m_PipingDiameterOffset = new Point(tbmCut.X + 20, tbmCut.Y - 25 + pipeToBActualPt.Y - eleActualPoint.Y - pipeOvVar);
            m_PipeToGenerator2.m_PipingLengthAndElbowOffset = new Point(tbmCut.X + 20, tbmCut.Y - 5 + pipeToBActualPt.Y - eleActualPoint.Y - pipeOvVar);

            // The variable-pipe labels are placed 150 above the element, 50 apart horizontally.
            m_VarPipe_TOffset = new Point(m_Offset.X + 30, m_Offset.Y - 150);
            m_VarPipe_1Offset = new Point(m_Offset.X + 80, m_Offset.Y - 150);
            m_VarPipe_2Offset = new Point(m_Offset.X + 130, m_Offset.Y - 150);

            // The outdoor-unit pipe is built only when a downstream device exists and its view
            // element is a VP_ODU; otherwise m_PipeToODU stays null.
            if (m_PipeBranchGenerator.m_ToOutdoorUnit.m_NextDev != null)
            {
                VP_BaseDevELe vp_odu = PipingCompoentFactory.GetVPEle(m_PipeBranchGenerator.m_ToOutdoorUnit.m_NextDev.m_GuidSelf);
                if (vp_odu is VP_ODU)
                {
                    VP_ODU vpODU = vp_odu as VP_ODU;
                    m_PipeToODUOffset = new Point(0, 10);
                    Point referActualPtODU = GridHelper.GetActualPosition(this._PipeBranchGenerator.m_ReferPoisiton);
                    Point eleActualPointODU = new Point(referActualPtODU.X + m_Offset.X + m_PipeToODUOffset.X, referActualPtODU.Y + m_Offset.Y + m_PipeToODUOffset.Y);
                    Point pipeToAODUActualPt = vpODU.GetHESPGasPipeEntrancePosition();
                    PointCollection pc_ODU = new PointCollection();

                    pc_ODU.Add(new Point(0, 0));
                    // The pipe rises by m_Offset.Y + 10 from its start, which brings it back to
                    // the reference point's row. It then crosses to the gas pipe entrance X from
                    // GetHESPGasPipeEntrancePosition and drops to that entrance's Y. With m_Offset
                    // (10, 45) the rise is 55.
                    pc_ODU.Add(new Point(0, 0 - m_Offset.Y - m_PipeToODUOffset.Y));
                    pc_ODU.Add(new Point(pipeToAODUActualPt.X - eleActualPointODU.X, 0 - m_Offset.Y - m_PipeToODUOffset.Y));
                    pc_ODU.Add(new Point(pipeToAODUActualPt.X - eleActualPointODU.X, pipeToAODUActualPt.Y - eleActualPointODU.Y));

                    m_PipeToODU = new VP_CuPipe(this.m_PipeBranchGenerator.m_ToOutdoorUnit, pc_ODU, m_PipeToODUOffset);
                    // The ODU pipe labels sit 5 right of the final vertical leg, 8 above and 10
                    // below the top run.
                    m_PipeToODU.m_PipingDiameterOffset = new Point(pipeToAODUActualPt.X - eleActualPointODU.X + 5, 0 - m_Offset.Y - m_PipeToODUOffset.Y - 8);
                    m_PipeToODU.m_PipingLengthAndElbowOffset = new Point(pipeToAODUActualPt.X - eleActualPointODU.X + 5, 0 - m_Offset.Y - m_PipeToODUOffset.Y + 10);
                }

            }
        }

        public override void Align()
        {
            Point _referActualPoint = GridHelper.GetActualPosition(this._PipeBranchGenerator.m_ReferPoisiton);

            // The actual position is the grid reference converted to canvas coordinates plus
            // m_Offset.
            Point n_actualPoint = new Point(_referActualPoint.X + m_Offset.X, _referActualPoint.Y + m_Offset.Y);
            this.SetActualPosition(n_actualPoint);

        }

        public override void SetActualPosition(Point pt)
        {
            base.SetActualPosition(pt);

            // Each pipe and label is moved by its stored offset from the new actual position; the
            // ODU pipe is optional.
            m_PipeToGenerator1.SetPosition(m_ActualPosition);
            m_PipeToGenerator2.SetPosition(m_ActualPosition);

            if (m_PipeToODU != null)
            {
                m_PipeToODU.SetPosition(m_ActualPosition);
            }

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);


            Canvas.SetLeft(m_VarPipe_T, m_ActualPosition.X + m_VarPipe_TOffset.X);
            Canvas.SetTop(m_VarPipe_T, m_ActualPosition.Y + m_VarPipe_TOffset.Y);

            Canvas.SetLeft(m_VarPipe_1, m_ActualPosition.X + m_VarPipe_1Offset.X);
            Canvas.SetTop(m_VarPipe_1, m_ActualPosition.Y + m_VarPipe_1Offset.Y);

            Canvas.SetLeft(m_VarPipe_2, m_ActualPosition.X + m_VarPipe_2Offset.X);
            Canvas.SetTop(m_VarPipe_2, m_ActualPosition.Y + m_VarPipe_2Offset.Y);

            // Subtracting m_Offset undoes the shift Align adds, so the stored reference point
            // refers to the element's origin rather than its drawn position.
            this._PipeBranchGenerator.m_ReferPoisiton = GridHelper.GetReferPosition(new Point(m_ActualPosition.X - m_Offset.X, m_ActualPosition.Y - m_Offset.Y));

        }

        /// <summary>
        /// Places the element at the reference point plus the offset from InitPipe, then aligns it;
        /// the offset is applied exactly once.
        /// </summary>
        void InitPosition()
        {
            Point _referActualPoint = GridHelper.GetActualPosition(this._PipeBranchGenerator.m_ReferPoisiton);
            this.SetActualPosition(new Point(_referActualPoint.X + m_Offset.X, _referActualPoint.Y + m_Offset.Y));
            Align();
        }

        public override Point GetEntrancePosition()
        {
            Point _referActualPoint = GridHelper.GetActualPosition(this._PipeBranchGenerator.m_ReferPoisiton);
            // The entrance is 2 right of and 10 below the drawn position; with a reference at
            // (100, 200) and m_Offset (10, 45) it is (112, 255).
            return new Point(_referActualPoint.X + m_Offset.X + 2, _referActualPoint.Y + m_Offset.Y + 10);
        }

        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            // Returns null for every downstream device, so callers must handle null.
            return null;
        }

        public override void Moving(Point pt)
        {
            // Moves the generator pipes and labels the same way SetActualPosition does, but leaves
            // m_ReferPoisiton untouched during the drag.
            base.Moving(pt);
            m_PipeToGenerator1.SetPosition(m_ActualPosition);
            m_PipeToGenerator2.SetPosition(m_ActualPosition);

            Canvas.SetLeft(m_BranchNameAndModel, m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(m_BranchNameAndModel, m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);


            Canvas.SetLeft(m_VarPipe_T, m_ActualPosition.X + m_VarPipe_TOffset.X);
            Canvas.SetTop(m_VarPipe_T, m_ActualPosition.Y + m_VarPipe_TOffset.Y);

            Canvas.SetLeft(m_VarPipe_1, m_ActualPosition.X + m_VarPipe_1Offset.X);
            Canvas.SetTop(m_VarPipe_1, m_ActualPosition.Y + m_VarPipe_1Offset.Y);

            Canvas.SetLeft(m_VarPipe_2, m_ActualPosition.X + m_VarPipe_2Offset.X);
            Canvas.SetTop(m_VarPipe_2, m_ActualPosition.Y + m_VarPipe_2Offset.Y);
        }

        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }


        public override void SetReferencePosition(Point ReferPt)
        {
            this._PipeBranchGenerator.m_ReferPoisiton = ReferPt;
        }

        public override System.Windows.Point GetReferencePosition()
        {
            return this._PipeBranchGenerator.m_ReferPoisiton;
        }


        public override CombinedGeometry GetEleRegion()
        {

            // The region is the union of three rectangles in 120 by 70 cells, all starting at the
            // root offset. The first is a row strip toward generator 1 and the second a column
            // strip down to generator 2's row. The third is a row strip at that row toward
            // generator 2.
            CombinedGeometry Ops3_11KW_Value = new CombinedGeometry();

            // baseHeight holds the horizontal cell distance from the branch to generator 1 and
            // scales the first strip's width.
            double baseHeight = this._PipeBranchGenerator.m_ToGenerator1.m_NextDev.m_ReferPoisiton.X - this._PipeBranchGenerator.m_ReferPoisiton.X;


            Point baseOffset3KW_Value1 = new Point(this.m_OffsetRootReferencePt.X * 120, this.m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry geometry3KW_Value1 = new RectangleGeometry(new Rect(baseOffset3KW_Value1, new Size(120 * baseHeight, 70)));


            Point generator2Refer = this._PipeBranchGenerator.m_ToGenerator2.m_NextDev.m_ReferPoisiton;
            double diff_x = generator2Refer.X - this._PipeBranchGenerator.m_ReferPoisiton.X;
            double diff_y = generator2Refer.Y - this._PipeBranchGenerator.m_ReferPoisiton.Y;


            // Size rejects negative dimensions, so the generator devices must not lie left of or
            // above the branch. For example, root offset (1, 2), baseHeight 3 and a (2, 1)
            // difference give (120,140) 360x70, (120,140) 120x70 and (120,210) 240x70.
            RectangleGeometry geometry3KW_Value2 = new RectangleGeometry(new Rect(baseOffset3KW_Value1, new Size(120, 70 * diff_y)));
            RectangleGeometry geometry3KW_Value3 = new RectangleGeometry(new Rect(new Point(baseOffset3KW_Value1.X, baseOffset3KW_Value1.Y + 70 * diff_y), new Size(120 * diff_x, 70)));

            CombinedGeometry Gevalue = new CombinedGeometry();
            Gevalue.Geometry1 = geometry3KW_Value2;
            Gevalue.Geometry2 = geometry3KW_Value3;

            // CombinedGeometry defaults to Union, so the three rectangles merge.
            Ops3_11KW_Value.Geometry1 = geometry3KW_Value1;
            Ops3_11KW_Value.Geometry2 = Gevalue;


            return Ops3_11KW_Value;
        }

        public void InitVariablePipeMark()
        {
            // All three texts are built first, then assigned in one dispatcher call.
            string varPipeT = InitBranchPipeMark(m_PipeBranchGenerator.m_branchTotal, "T_R/E:");
            string varPipe1 = InitBranchPipeMark(m_PipeBranchGenerator.m_Branch_W, "1_R/E:");
            string varPipe2 = InitBranchPipeMark(m_PipeBranchGenerator.m_Branch_Z, "2_R/E:");

            CurrDispatcher.Invoke(new Action(() =>
            {
                m_VarPipe_T.Text = varPipeT;
                m_VarPipe_1.Text = varPipe1;
                m_VarPipe_2.Text = varPipe2;
            }
              ));



        }

        public string InitBranchPipeMark(BranchPipe bp, String id)
        {
            string varPipeT = id;
            // If none of the three variable pipes has a model, the label is empty; otherwise it is
            // the id followed by one line per pipe that has a model.
            if (string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel) && string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel) && string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                varPipeT = "";
            }
            else
            {
                if (string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel) == false)
                {
                    // Presence is tested on m_strModel, but the text shown is m_strModelCustomer
                    // cut at the first '('. A customer model "AB(x)" adds the line "HG:AB", and
                    // text with no '(' is kept whole.
                    varPipeT += "\nHG:" + bp.m_varPipe_GH.m_strModelCustomer.Split('(')[0];
                }
                if (string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel) == false)
                {
                    varPipeT += "\nLG:" + bp.m_varPipe_GL.m_strModelCustomer.Split('(')[0];
                }
                if (string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel) == false)
                {
                    varPipeT += "\nLQ:" + bp.m_varPipe_L.m_strModelCustomer.Split('(')[0];
                }
            }
            return varPipeT;
        }

    }
}
