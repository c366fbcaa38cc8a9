/*
 * Shows a mode-converter device on a piping canvas as a name-and-model label plus one or two
 * copper-pipe routes to the devices downstream of it. The constructor stores the model, styles the
 * label, listens for model property changes and then runs Init. Init builds the routes for the
 * converter type, positions everything, fills the label text and refreshes a downstream AHU kit if
 * one is attached. Later moves go through SetActualPosition or Moving, which move the pipes and
 * the label together with the device. SetActualPosition also writes the grid reference position
 * back to the model, so the model follows the screen.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping;
using VRFSelector.View.ViewCommon;
using System.ComponentModel;
using System.Threading;

namespace VRFSelector.View.PipingCompoent
{
    public class VP_ModeCvert1 : VP_BaseDevELe
    {
        /// <summary>
        /// Dispatcher of the constructing thread, so InitBranchMark can set the label text there
        /// even when the model raises PropertyChanged from another thread.
        /// </summary>
        Dispatcher CurrDispatcher;
        private VRFProject.Piping.PipingComponent.ModeCvert1 _PipeModeCvert1;

        public VP_ModeCvert1(VRFProject.Piping.PipingComponent.ModeCvert1 ModeCvert1, Point OffsetRootPt)
            : base(ModeCvert1)
        {
            CurrDispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            this.m_Type = PipingCompoent.Enum.PipingCompoentType.ModeCvert1;
            this.m_PipeModeCvert1 = ModeCvert1;
            // The device view binds to the converter model itself.
            this.DataContext = this.m_PipeModeCvert1;
            this.m_OffsetRootReferencePt = OffsetRootPt;
            this.m_BranchNameAndModel = new TextBlock();
            this.m_BranchNameAndModel.FontSize = 9;
            // TryFindResource returns null when no such style is in scope, so the label then keeps
            // the default TextBlock style.
            var res = this.TryFindResource("TextBlockAnimated");
            if (res != null) { this.m_BranchNameAndModel.Style = (Style)res; }


            // Only the three property names handled in the handler below rebuild the label text.
            this.m_PipeModeCvert1.PropertyChanged += new PropertyChangedEventHandler(m_PipeBranchT4_PropertyChanged);
            // Init runs last because it needs the model, the offset origin and the label object
            // set above.
            this.Init();
        }

        public VRFProject.Piping.PipingComponent.ModeCvert1 m_PipeModeCvert1
        {
            get { return this._PipeModeCvert1; }
            protected set { this._PipeModeCvert1 = value; }
        }

        public TextBlock m_BranchNameAndModel { get; set; }
        public Point m_BranchNameAndModelOffset { get; set; }
        public VP_CuPipe m_Pipe1 { get; set; }
        public VP_CuPipe m_Pipe_Next { get; set; }

        /// <summary>
        /// m_ModeConverter is listed because the label text reads
        /// m_ModeConverter.m_ModeCvertModelCustomer. Changes to any other property leave the label
        /// as it is.
        /// </summary>
        void m_PipeBranchT4_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_ModeConverter":
                case "m_DevName":
                case "m_strModelCustomer":
                    InitBranchMark();
                    break;
            }
        }

        /// <summary>
        /// Both converter types use the same device offset of (10, 15). Series also builds
        /// m_Pipe_Next, which stays null for Parallel. The pipes must exist before InitPosition,
        /// because SetActualPosition uses m_Pipe1 without a null check.
        /// </summary>
        private void Init()
        {
            switch (this.m_PipeModeCvert1.m_ModeCvertType)
            {
                case VRFProject.Piping.Enum.ModeCvertType.Parallel:
                    this.m_Offset = new Point(10, 15);
                    this.IntiPipe();
                    break;
                case VRFProject.Piping.Enum.ModeCvertType.Series:
                    this.m_Offset = new Point(10, 15);
                    this.IntiPipe_SC();
                    break;
            }
            this.InitPosition();
            this.InitBranchMark();
            this.InitDownstreamAHUKIT();
            
        }

        /// <summary>
        /// When the first pipe ends at an AHU kit or a combined Y kit, the factory is asked to
        /// refresh that device's gas pipe, with this view passed as its upstream element.
        /// </summary>
        private void InitDownstreamAHUKIT()
        {
            if (m_Pipe1.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.Device.P_AHUKIT
                || m_Pipe1.m_Pipe.m_NextDev is VRFProject.Piping.PipingComponent.BranchYCombinedKIT)
            {
                PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe1.m_Pipe.m_NextDev.m_GuidSelf, this);
            }
        }

        /// <summary>
        /// Builds m_Pipe1 as a two-point route relative to the pipe name offset. For example, grid
        /// position (100, 200), offset (10, 15) and name offset (40, 20) give totalOff (150, 235).
        /// A downstream entrance at (300, 235) then gives a second point of (150, 0), a straight
        /// run 150 long.
        /// </summary>
        private void IntiPipe()
        {
            Point pipeNameOff = new Point(40, 20);
            var RootPt = GridHelper.GetActualPosition(this.m_PipeModeCvert1.m_ReferPoisiton);
            var totalOff = new Point(RootPt.X + m_Offset.X + pipeNameOff.X, RootPt.Y + m_Offset.Y + pipeNameOff.Y);
            var entrancePt = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeModeCvert1.m_Pipe1.m_NextDev.m_GuidSelf);
            PointCollection collec = new PointCollection();
            collec.Add(new Point(0, 0));
            collec.Add(new Point(entrancePt.X - totalOff.X, entrancePt.Y - totalOff.Y));
            this.m_Pipe1 = new VP_CuPipe(this.m_PipeModeCvert1.m_Pipe1, collec,pipeNameOff);
            // The name and model label sits 10 left of and 15 above the device's actual position.
            this.m_BranchNameAndModelOffset = new Point(-10, -15);

            // The diameter label sits 20 above the length and elbow label, and both sit 5 right of
            // the pipe name offset.
            this.m_Pipe1.m_PipingDiameterOffset = new Point(pipeNameOff.X + 5, pipeNameOff.Y - 20);
            this.m_Pipe1.m_PipingLengthAndElbowOffset = new Point(pipeNameOff.X + 5, pipeNameOff.Y);
        }
        /// <summary>
        /// The first half builds m_Pipe1 exactly as IntiPipe does. The rest routes m_Pipe_Next to
        /// the device at the end of the model's second pipe, and the route shape depends on that
        /// device's type and converter type.
        /// </summary>
        private void IntiPipe_SC()
        {
            Point pipeNameOff = new Point(40, 20);
            var RootPt = GridHelper.GetActualPosition(this.m_PipeModeCvert1.m_ReferPoisiton);
            var totalOff = new Point(RootPt.X + m_Offset.X + pipeNameOff.X, RootPt.Y + m_Offset.Y + pipeNameOff.Y);
            var entrancePt = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeModeCvert1.m_Pipe1.m_NextDev.m_GuidSelf);
            PointCollection collec = new PointCollection();
            collec.Add(new Point(0, 0));
            collec.Add(new Point(entrancePt.X - totalOff.X, entrancePt.Y - totalOff.Y));
            this.m_Pipe1 = new VP_CuPipe(this.m_PipeModeCvert1.m_Pipe1, collec, pipeNameOff);
            this.m_BranchNameAndModelOffset = new Point(-10, -15);

            this.m_Pipe1.m_PipingDiameterOffset = new Point(pipeNameOff.X + 5, pipeNameOff.Y - 20);
            this.m_Pipe1.m_PipingLengthAndElbowOffset = new Point(pipeNameOff.X + 5, pipeNameOff.Y);




            // The second pipe's origin is 20 lower than the first pipe's (40 against 20), so
            // totalOff and every point below are measured from that lower origin.
            Point pipeNameOff2 = new Point(40, 40);
            double heightOffset = 0;
            RootPt = GridHelper.GetActualPosition(this.m_PipeModeCvert1.m_ReferPoisiton);
            totalOff = new Point(RootPt.X + m_Offset.X + pipeNameOff2.X, RootPt.Y + m_Offset.Y + pipeNameOff2.Y);
            entrancePt = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeModeCvert1.m_Pipe_Next.m_NextDev.m_GuidSelf);

            PointCollection collec2 = new PointCollection();
            // Every second route starts 20 left of and 5 below its origin, then runs vertically
            // before turning horizontally.
            collec2.Add(new Point(-20, 5));

            // A downstream device that is not a BaseModeCvert gives null here and takes the
            // parallel-style route.
            var BranchT4 = this.m_PipeModeCvert1.m_Pipe_Next.m_NextDev as BaseModeCvert;
            if (BranchT4 == null ||
                BranchT4.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Parallel)
            {
                // The parallel-style routes drop to the entrance level and then run straight
                // across to the entrance point.
                switch (m_PipeModeCvert1.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    //分歧管
                    case VRFProject.Piping.Enum.DevType.ModeCvert2:
                        {
                            // The vertical run starts 80 above the entrance level for a ModeCvert2,
                            // against 40 for a ModeCvert4 or ModeCvert8 and 45 for other devices. This matches how
                            // far each device's entrance sits below its top.
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 80));
                            collec2.Add(new Point(-20, entrancePt.Y - totalOff.Y));
                            collec2.Add(new Point(entrancePt.X - totalOff.X, entrancePt.Y - totalOff.Y));
                            break;
                        }
                    //CHBox
                    case VRFProject.Piping.Enum.DevType.ModeCvert4:
                    case VRFProject.Piping.Enum.DevType.ModeCvert8:
                        {
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 40));
                            collec2.Add(new Point(-20, entrancePt.Y - totalOff.Y));
                            collec2.Add(new Point(entrancePt.X - totalOff.X, entrancePt.Y - totalOff.Y));
                            break;
                        }
                    case VRFProject.Piping.Enum.DevType.ModeCvert1:
                    default:
                        {
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 45));
                            collec2.Add(new Point(-20, entrancePt.Y - totalOff.Y));
                            collec2.Add(new Point(entrancePt.X - totalOff.X, entrancePt.Y - totalOff.Y));
                            break;
                        }
                }
            }

               else if (BranchT4.m_ModeCvertType == VRFProject.Piping.Enum.ModeCvertType.Series)
               {
                // Series downstream routes end 20 to the right of the entrance X, with a short
                // final vertical stub into the device, instead of running horizontally into the
                // entrance.
                switch (m_PipeModeCvert1.m_Pipe_Next.m_NextDev.m_DevType)
                {
                    //分歧管
                    case VRFProject.Piping.Enum.DevType.ModeCvert2:
                        {
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 80));
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 55));
                            collec2.Add(new Point(entrancePt.X - totalOff.X + 20, (entrancePt.Y - totalOff.Y) - 55));
                            collec2.Add(new Point(entrancePt.X - totalOff.X + 20, (entrancePt.Y - totalOff.Y) - 50));
                            // heightOffset moves the diameter and length labels up to the
                            // horizontal leg of the route. That leg sits 55 above the entrance
                            // here and 20 above it in the default case. For the ModeCvert4 and ModeCvert8 case it
                            // stays 0 because the leg is at entrance level.
                            heightOffset = -55;
                            break;
                        }
                    //CHBox
                    case VRFProject.Piping.Enum.DevType.ModeCvert4:
                    case VRFProject.Piping.Enum.DevType.ModeCvert8:
                        {
                            // For ModeCvert4 and ModeCvert8 the horizontal leg is at entrance
                            // level, and the stub goes 15 down, so heightOffset stays 0.
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 45));
                            collec2.Add(new Point(-20, entrancePt.Y - totalOff.Y));
                            collec2.Add(new Point(entrancePt.X - totalOff.X + 20, entrancePt.Y - totalOff.Y));
                            collec2.Add(new Point(entrancePt.X - totalOff.X + 20, (entrancePt.Y - totalOff.Y) + 15));
                            break;
                        }
                    case VRFProject.Piping.Enum.DevType.ModeCvert1:
                    default:
                        {
                            // The default series route runs across 20 above the entrance and ends
                            // with a 5-long stub down to 15 above it.
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 45));
                            collec2.Add(new Point(-20, (entrancePt.Y - totalOff.Y) - 20));
                            collec2.Add(new Point(entrancePt.X - totalOff.X + 20, (entrancePt.Y - totalOff.Y) - 20));
                            collec2.Add(new Point(entrancePt.X - totalOff.X + 20, (entrancePt.Y - totalOff.Y) - 15));
                            heightOffset = -20;
                            break;
                        }
                }
            }
            // m_Pipe_Next is created only on this series path, and SetActualPosition and Moving
            // check it for null.
            this.m_Pipe_Next = new VP_CuPipe(this.m_PipeModeCvert1.m_Pipe_Next, collec2, pipeNameOff2);

            // The labels sit at the height of the horizontal leg. For example, with entrance Y
            // minus totalOff Y of 100 and a series ModeCvert2, the diameter label Y is 40 +
            // 5 + 100 - 55 = 90.
            m_Pipe_Next.m_PipingDiameterOffset = new Point(pipeNameOff2.X - 15, pipeNameOff2.Y + 5 + (entrancePt.Y - totalOff.Y)+heightOffset);
            // The length and elbow label sits 9 above the diameter label (−4 against +5) and 5
            // further right.
            m_Pipe_Next.m_PipingLengthAndElbowOffset = new Point(pipeNameOff2.X - 10, pipeNameOff2.Y -4+ (entrancePt.Y - totalOff.Y) + heightOffset);
        }

        /// <summary>
        /// Places the device at its grid position and then calls Align. Align reads m_ReferPoisiton
        /// back after SetActualPosition has just rewritten it from that unoffset point, then adds
        /// m_Offset.
        /// </summary>
        private void InitPosition()
        {
            Point relativePosition = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(m_PipeModeCvert1.m_ReferPoisiton);
            this.SetActualPosition(relativePosition);
            this.Align();
        }

        /// <summary>
        /// Recomputes the position from the model's grid reference plus m_Offset, so the device
        /// snaps to the grid. For example, grid position (100, 200) with offset (10, 15) gives
        /// (110, 215).
        /// </summary>
        public override void Align()
        {
            var relativePosition = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(this.m_PipeModeCvert1.m_ReferPoisiton);
            var actualPosi = new Point(relativePosition.X + m_Offset.X, relativePosition.Y + m_Offset.Y);
            this.SetActualPosition(actualPosi);
        }

        public override void SetActualPosition(Point pt)
        {
            // The base call updates m_ActualPosition, which the pipe and label positions below
            // read.
            base.SetActualPosition(pt);

            // Each pipe is placed at the device position, and its own point collection is relative
            // to that.
            this.m_Pipe1.SetPosition(m_ActualPosition);
            if (this.m_Pipe_Next != null)
            {
                this.m_Pipe_Next.SetPosition(m_ActualPosition);
            }
            Canvas.SetLeft(this.m_BranchNameAndModel, base.m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(this.m_BranchNameAndModel, base.m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

            // Storing the grid reference back keeps the model position in step with the view, and
            // Align and GetEntrancePosition rely on it.
            m_PipeModeCvert1.m_ReferPoisiton = GridHelper.GetReferPosition(this.m_ActualPosition);
        }

        /// <summary>
        /// The entrance is 20 below the offset device origin. With grid position (100, 200) and
        /// offset (10, 15) it returns (110, 235).
        /// </summary>
        public override Point GetEntrancePosition()
        {
            var relativePosition = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(this.m_PipeModeCvert1.m_ReferPoisiton);
            return new Point(relativePosition.X + m_Offset.X, relativePosition.Y + m_Offset.Y + 20);
        }



        /// <summary>
        /// Rebuilds the first pipe's route with its end 16 short in X, then reverses it and shifts
        /// it so that the route's end becomes the origin. For example, an end of (150, 0) becomes
        /// 134 and exports (0, 0) then (−134, 0). The result does not depend on DownstreamDev.
        /// </summary>
        public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
        {
            ExportPosition res = new ExportPosition();
            PointCollection collec = new PointCollection();

            Point pipeNameOff = new Point(40, 20);
            var RootPt = GridHelper.GetActualPosition(this.m_PipeModeCvert1.m_ReferPoisiton);
            var totalOff = new Point(RootPt.X + m_Offset.X + pipeNameOff.X, RootPt.Y + m_Offset.Y + pipeNameOff.Y);
            var entrancePt = PipingCompoentFactory.GetEleEntrancePoisition(this.m_PipeModeCvert1.m_Pipe1.m_NextDev.m_GuidSelf);

            collec.Add(new Point(0, 0));
            collec.Add(new Point(entrancePt.X - totalOff.X - 16, entrancePt.Y - totalOff.Y));

            foreach (var pt in collec.Reverse())
            {
                // collec.Last() is the unreversed end point, so the first exported point is always
                // (0, 0).
                Point EleInConnectPt = new Point(pt.X - collec.Last().X, pt.Y - collec.Last().Y);
                res.ExportPoints.Add(EleInConnectPt);
            }

            return res;
        }

        /// <summary>
        /// Moves the device, pipes and label like SetActualPosition, but does not write the grid
        /// reference back. The model keeps its old position until SetActualPosition or
        /// SetReferencePosition runs.
        /// </summary>
        public override void Moving(Point pt)
        {
            base.Moving(pt);
            this.m_Pipe1.SetPosition(m_ActualPosition);
            if (this.m_Pipe_Next != null)
            {
                this.m_Pipe_Next.SetPosition(m_ActualPosition);
            }
            Canvas.SetLeft(this.m_BranchNameAndModel, base.m_ActualPosition.X + m_BranchNameAndModelOffset.X);
            Canvas.SetTop(this.m_BranchNameAndModel, base.m_ActualPosition.Y + m_BranchNameAndModelOffset.Y);

        }

        public override void MovingOffset(double offsetX, double offsetY)
        {
            base.MovingOffset(offsetX, offsetY);
        }

        /// <summary>
        /// Only updates the model, and nothing on screen moves until Align or SetActualPosition
        /// runs.
        /// </summary>
        public override void SetReferencePosition(Point ReferPt)
        {
            this.m_PipeModeCvert1.m_ReferPoisiton = ReferPt;
        }

        public override Point GetReferencePosition()
        {
            return this.m_PipeModeCvert1.m_ReferPoisiton;
        }

        /// <summary>
        /// The hit region is one 120 by 70 cell indexed by the root reference offset. For example,
        /// offset (2, 3) gives a rectangle at (240, 210). Only Geometry1 is set.
        /// </summary>
        public override CombinedGeometry GetEleRegion()
        {
            CombinedGeometry resGeometry = new CombinedGeometry();
            Point landeRegionPt = new Point(m_OffsetRootReferencePt.X * 120, m_OffsetRootReferencePt.Y * 70);
            RectangleGeometry rect = new RectangleGeometry(new Rect(landeRegionPt, new Size(120, 70)));
            resGeometry.Geometry1 = rect;
            return resGeometry;
        }

        /// <summary>
        /// The text is built on the calling thread, so m_ModeConverter must be non-null there.
        /// Dispatcher.Invoke then assigns the text synchronously on the thread that created this
        /// view.
        /// </summary>
        public void InitBranchMark()
        {
            string strBranchNameAndModel = string.Format("{0} : {1}", this.m_PipeModeCvert1.m_DevName,
              this.m_PipeModeCvert1.m_ModeConverter.m_ModeCvertModelCustomer);
            CurrDispatcher.Invoke(new Action(()=>{ 
                this.m_BranchNameAndModel.Text = strBranchNameAndModel;
            }));
        }
    }
}
