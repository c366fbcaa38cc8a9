/*
 * Draws an eight-outlet branch device on a WPF canvas, with one VP_CuPipe per outlet plus text
 * labels for the branch name and model and for the variable-pipe marks of the total and each
 * outlet. The constructor builds the labels, subscribes to the model's PropertyChanged and calls
 * Init. Init creates the pipes before positioning, because SetActualPosition moves every pipe and
 * label. Canvas positions come from the model's grid reference point via GridHelper, shifted by
 * m_Offset and fixed per-outlet anchors. Label text is always set through the dispatcher captured
 * in the constructor.
 */
using VRFProject.Piping.PipingComponent.Device;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFSelector.View.PipingCompoent.Enum;
using VRFSelector.View.ViewCommon;
using VRFModel.Common;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;
using Size = System.Windows.Size;

namespace VRFSelector.View.PipingCompoent
{
	[Serializable]
	public class VP_BranchT8 : VP_BaseDevELe
	{
		#region   field

		/// <summary>
		/// Dispatcher of the thread that built this view; InitBranchMark and InitVariablePipeMark
		/// push label text through it with a synchronous Invoke.
		/// </summary>
		private Dispatcher CurrDispatcher;
		/// <summary>
		/// Backing field for m_PipeBranchT8; InitPosition, Align and GetEntrancePosition read it
		/// directly, the other members go through the property.
		/// </summary>
		private BranchT8 _PipeBranchT8;
		#endregion field

		#region constructor

		/// <summary>
		/// OffsetRootPt is kept only for GetEleRegion, which scales it by 120 horizontally and 70
		/// vertically into canvas units.
		/// </summary>
		public VP_BranchT8(BranchT8 branchT8 ,Point OffsetRootPt):base(branchT8)
		{
            // Captured before Init, because Init calls InitBranchMark, which already needs the
            // dispatcher.
            CurrDispatcher = Dispatcher.FromThread(Thread.CurrentThread);

            this.m_Type = PipingCompoentType.BranchT8;
			this.m_PipeBranchT8 = branchT8;
			// The branch model becomes the binding source for this element.
			this.DataContext = m_PipeBranchT8;
			this.m_OffsetRootReferencePt = OffsetRootPt;

			this.m_BranchNameAndModel=new TextBlock();
			this.m_BranchNameAndModel.FontSize = 9;
			// TryFindResource returns null when no style with this key is in scope; the labels
			// then keep their default style.
			Object animatedStyle = this.TryFindResource("TextBlockAnimated");
			if (animatedStyle != null)
			{
				this.m_BranchNameAndModel.Style = (Style)animatedStyle;
			}


			this.m_VarPipe_T = new TextBlock();
			this.m_VarPipe_1 = new TextBlock();
			this.m_VarPipe_2 = new TextBlock();
			this.m_VarPipe_3 = new TextBlock();
			this.m_VarPipe_4 = new TextBlock();
			this.m_VarPipe_5 = new TextBlock();
			this.m_VarPipe_6 = new TextBlock();
			this.m_VarPipe_7 = new TextBlock();
			this.m_VarPipe_8 = new TextBlock();

			this.m_VarPipe_T.FontSize = 9;
			this.m_VarPipe_1.FontSize = 9;
			this.m_VarPipe_2.FontSize = 9;
			this.m_VarPipe_3.FontSize = 9;
			this.m_VarPipe_4.FontSize = 9;
			this.m_VarPipe_5.FontSize = 9;
			this.m_VarPipe_6.FontSize = 9;
			this.m_VarPipe_7.FontSize = 9;
			this.m_VarPipe_8.FontSize = 9;
			
			if (animatedStyle != null)
			{
				this.m_VarPipe_T.Style=(Style)animatedStyle;
				this.m_VarPipe_1.Style = (Style)animatedStyle;
				this.m_VarPipe_2.Style = (Style)animatedStyle;
				this.m_VarPipe_3.Style = (Style)animatedStyle;
				this.m_VarPipe_4.Style = (Style)animatedStyle;
				this.m_VarPipe_5.Style = (Style)animatedStyle;
				this.m_VarPipe_6.Style = (Style)animatedStyle;
				this.m_VarPipe_7.Style = (Style)animatedStyle;
				this.m_VarPipe_8.Style = (Style)animatedStyle;
			}
            // Subscribed before Init so later changes to the device name or customer model refresh
            // the name label.
            m_PipeBranchT8.PropertyChanged += new PropertyChangedEventHandler(m_PipeBranchT8_PropertyChanged);
			// Init runs last because it fills and positions the TextBlocks created above.
			Init();
		}	
		#endregion contructor

		#region  property

		/// <summary>
		/// Model this view draws; the setter is protected, so outside code can only replace it
		/// through a derived class.
		/// </summary>
		public BranchT8 m_PipeBranchT8
		{
			get { return this._PipeBranchT8; }
			protected set { this._PipeBranchT8 = value; }
		}

		/// <summary>
		/// Shows "name : model"; its offset is relative to m_ActualPosition and is set in IntiPipe.
		/// </summary>
		public TextBlock m_BranchNameAndModel { get; set; }
		public Point m_BranchNameAndModelOffset{ get; set;}

		/// <summary>
		/// Mark for the total branch (m_branchTotal); m_VarPipe_1 to m_VarPipe_8 show the marks for
		/// outlets 1 to 8.
		/// </summary>
		public TextBlock m_VarPipe_T { get; set; }

		public TextBlock m_VarPipe_1 { get; set; }
	
		public TextBlock m_VarPipe_2 { get; set; }
		
		public TextBlock m_VarPipe_3 { get; set; }
	
		public TextBlock m_VarPipe_4 { get; set; }
	
		public TextBlock m_VarPipe_5 { get; set; }
	
		public TextBlock m_VarPipe_6 { get; set; }
	
		public TextBlock m_VarPipe_7 { get; set; }
	
		public TextBlock m_VarPipe_8 { get; set; }

		/// <summary>
		/// Label offsets below are relative to m_ActualPosition and are assigned in IntiPipe.
		/// </summary>
		public Point m_VarPipe_TOffset { get; set; }

		public Point m_VarPipe_1Offset { get; set; }

		public Point m_VarPipe_2Offset { get; set; }

		public Point m_VarPipe_3Offset { get; set; }

		public Point m_VarPipe_4Offset { get; set; }

		public Point m_VarPipe_5Offset { get; set; }

		public Point m_VarPipe_6Offset { get; set; }

		public Point m_VarPipe_7Offset { get; set; }

		public Point m_VarPipe_8Offset { get; set; }

		/// <summary>
		/// Views of the model's m_Pipe1 to m_Pipe8, created in IntiPipe; they stay null until Init
		/// has run.
		/// </summary>
		public VP_CuPipe m_Pipe1 { get; set; }
				
		public VP_CuPipe m_Pipe2 { get; set; }
				
		public VP_CuPipe m_Pipe3 { get; set; }
			
		public VP_CuPipe m_Pipe4 { get; set; }
				
		public VP_CuPipe m_Pipe5 { get; set; }
			
		public VP_CuPipe m_Pipe6 { get; set; }
			
		public VP_CuPipe m_Pipe7 { get; set; }
			
		public VP_CuPipe m_Pipe8 { get; set; }
		#endregion property

		#region   event

		/// <summary>
		/// Only a name or customer model change rebuilds the label; other property names are
		/// ignored, so variable-pipe marks refresh only when InitVariablePipeMark is called.
		/// </summary>
		private void m_PipeBranchT8_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "m_DevName":
				case "m_strModelCustomer":
					{
						InitBranchMark();
					}

					break;
			}
		}
		#endregion event

		#region    function

		/// <summary>
		/// Order matters: pipes and label offsets must exist before InitPosition places them, and
		/// InitDownstreamAHUKIT reads the pipes built by IntiPipe.
		/// </summary>
		private void Init()
		{
			IntiPipe();
			InitPosition();
			InitBranchMark();
			InitVariablePipeMark();

			InitDownstreamAHUKIT();
		}

		/// <summary>
		/// For each outlet whose next device is a P_AHUKIT or BranchYCombinedKIT, asks the factory
		/// to refresh that device's gas pipe, passing this view as its upstream. An outlet with a
		/// null next device fails both type tests and is skipped.
		/// </summary>
		private void InitDownstreamAHUKIT()
		{
			if (m_Pipe1.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe1.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe1.m_Pipe.m_NextDev.m_GuidSelf, this);
			}

			if (m_Pipe2.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe2.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe2.m_Pipe.m_NextDev.m_GuidSelf, this);
			}
			
			if (m_Pipe3.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe3.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe3.m_Pipe.m_NextDev.m_GuidSelf, this);
			}

			if (m_Pipe4.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe4.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe4.m_Pipe.m_NextDev.m_GuidSelf, this);
			}
			
			if (m_Pipe5.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe5.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe5.m_Pipe.m_NextDev.m_GuidSelf, this);
			}

			if (m_Pipe6.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe6.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe6.m_Pipe.m_NextDev.m_GuidSelf, this);
			}
			
			if (m_Pipe7.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe7.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe7.m_Pipe.m_NextDev.m_GuidSelf, this);
			}

		    if (m_Pipe8.m_Pipe.m_NextDev is P_AHUKIT || m_Pipe8.m_Pipe.m_NextDev is BranchYCombinedKIT)
			{
				PipingCompoentFactory.RefreshDownStreamAHUGasePipe(m_Pipe8.m_Pipe.m_NextDev.m_GuidSelf, this);
			}

        }

		/// <summary>
		/// Outlet anchors sit at y=25 inside the element; p1 is at x=42, and from p2 on the anchors
		/// are 120 apart. Each pipe route starts at the element's canvas origin (actual refer point
		/// plus m_Offset) plus its anchor and ends at the next device's entrance. Every model pipe
		/// must have a non-null m_NextDev here, or reading m_GuidSelf throws.
		/// </summary>
		private void IntiPipe()
		{
			
			// Offset of the element from its grid reference point; Align and GetEntrancePosition
			// add the same value.
			m_Offset = new Point(10, 15);
			Point referpoint_actual = GridHelper.GetActualPosition(m_PipeBranchT8.m_ReferPoisiton);
			Point p1=new Point(42,25);
			Point p2=new Point(140,25);
			Point p3=new Point(260,25);
			Point p4=new Point(380,25);
			Point p5=new Point(500,25);
			Point p6=new Point(620,25);
			Point p7=new Point(740,25);
			Point p8=new Point(860,25);

			// Example: with an actual refer point of (0,0), outlet 1 starts at (0+10+42, 0+15+25)
			// = (52,40).
			Point spot_actual2 = new Point(referpoint_actual.X + m_Offset.X + p1.X, referpoint_actual.Y + m_Offset.Y + p1.Y);
			Point spot_actual_next2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe1.m_NextDev.m_GuidSelf);
			// Route points are relative to the outlet start, not absolute canvas coordinates.
			PointCollection points = GetPoints(spot_actual2, spot_actual_next2, p1);

			Point spot_actual3 = new Point(referpoint_actual.X + m_Offset.X + p2.X, referpoint_actual.Y + m_Offset.Y + p2.Y);
			Point spot_actual_next3 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe2.m_NextDev.m_GuidSelf);
			PointCollection points3 = GetPoints(spot_actual3, spot_actual_next3, p2);


			Point spot_actual4 = new Point(referpoint_actual.X + m_Offset.X + p3.X, referpoint_actual.Y + m_Offset.Y + p3.Y);
			Point spot_actual_next4 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe3.m_NextDev.m_GuidSelf);
			PointCollection points4 = GetPoints(spot_actual4, spot_actual_next4, p3);

			Point spot_actual5 = new Point(referpoint_actual.X + m_Offset.X + p4.X, referpoint_actual.Y + m_Offset.Y + p4.Y);
			Point spot_actual_next5 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe4.m_NextDev.m_GuidSelf);
			PointCollection points5 = GetPoints(spot_actual5, spot_actual_next5, p4);

			Point spot_actual6 = new Point(referpoint_actual.X + m_Offset.X + p5.X, referpoint_actual.Y + m_Offset.Y + p5.Y);
			Point spot_actual_next6 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe5.m_NextDev.m_GuidSelf);
			PointCollection points6 = GetPoints(spot_actual6, spot_actual_next6, p5);

			Point spot_actual7 = new Point(referpoint_actual.X + m_Offset.X + p6.X, referpoint_actual.Y + m_Offset.Y + p6.Y);
			Point spot_actual_next7 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe6.m_NextDev.m_GuidSelf);
			PointCollection points7 = GetPoints(spot_actual7, spot_actual_next7, p6);

			Point spot_actual8 = new Point(referpoint_actual.X + m_Offset.X + p7.X, referpoint_actual.Y + m_Offset.Y + p7.Y);
			Point spot_actual_next8 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe7.m_NextDev.m_GuidSelf);
			PointCollection points8 = GetPoints(spot_actual8, spot_actual_next8, p7);

			Point spot_actual9 = new Point(referpoint_actual.X + m_Offset.X + p8.X, referpoint_actual.Y + m_Offset.Y + p8.Y);
			Point spot_actual_next9 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe8.m_NextDev.m_GuidSelf);
			PointCollection points9 = GetPoints(spot_actual9, spot_actual_next9, p8);

			// Each VP_CuPipe gets its anchor so it can draw relative to the element position
			// passed to SetPosition.
			m_Pipe1 = new VP_CuPipe(m_PipeBranchT8.m_Pipe1, points, p1);
			m_Pipe2 = new VP_CuPipe(m_PipeBranchT8.m_Pipe2, points3, p2);
			m_Pipe3 = new VP_CuPipe(m_PipeBranchT8.m_Pipe3, points4, p3);
			m_Pipe4 = new VP_CuPipe(m_PipeBranchT8.m_Pipe4, points5, p4);
			m_Pipe5 = new VP_CuPipe(m_PipeBranchT8.m_Pipe5, points6, p5);
			m_Pipe6 = new VP_CuPipe(m_PipeBranchT8.m_Pipe6, points7, p6);
			m_Pipe7 = new VP_CuPipe(m_PipeBranchT8.m_Pipe7, points8, p7);
			m_Pipe8 = new VP_CuPipe(m_PipeBranchT8.m_Pipe8, points9, p8);

			// Name label sits 18 units above the element origin.
			m_BranchNameAndModelOffset = new Point(0, -18);
		
			// Diameter label goes 5 units right of the outlet anchor, and the length and elbow
			// label a further 10 below it.
			m_Pipe1.m_PipingDiameterOffset = new Point(p1.X+5, p1.Y);
			m_Pipe1.m_PipingLengthAndElbowOffset = new Point(p1.X + 5, p1.Y +10);
			
			m_Pipe2.m_PipingDiameterOffset = new Point(p2.X + 5, p2.Y);
			m_Pipe2.m_PipingLengthAndElbowOffset = new Point(p2.X + 5, p2.Y + 10);

			m_Pipe3.m_PipingDiameterOffset = new Point(p3.X + 5, p3.Y);
			m_Pipe3.m_PipingLengthAndElbowOffset = new Point(p3.X + 5, p3.Y + 10);

			m_Pipe4.m_PipingDiameterOffset = new Point(p4.X + 5, p4.Y);
			m_Pipe4.m_PipingLengthAndElbowOffset = new Point(p4.X + 5, p4.Y + 10);

			m_Pipe5.m_PipingDiameterOffset = new Point(p5.X + 5, p5.Y);
			m_Pipe5.m_PipingLengthAndElbowOffset = new Point(p5.X + 5, p5.Y + 10);

			m_Pipe6.m_PipingDiameterOffset = new Point(p6.X + 5, p6.Y);
			m_Pipe6.m_PipingLengthAndElbowOffset = new Point(p6.X + 5, p6.Y +10);

			m_Pipe7.m_PipingDiameterOffset = new Point(p7.X + 5, p7.Y);
			m_Pipe7.m_PipingLengthAndElbowOffset = new Point(p7.X + 5, p7.Y + 10);

			m_Pipe8.m_PipingDiameterOffset = new Point(p8.X + 5, p8.Y);
			m_Pipe8.m_PipingLengthAndElbowOffset = new Point(p8.X + 5, p8.Y + 10);

			// Total mark sits left of and below the element; each outlet mark sits 30 below its
			// anchor, under the diameter and length labels.
			m_VarPipe_TOffset = new Point(-10,55);
			m_VarPipe_1Offset = new Point(p1.X + 5, p1.Y + 30);
			m_VarPipe_2Offset = new Point(p2.X + 5, p2.Y + 30);
			m_VarPipe_3Offset = new Point(p3.X + 5, p3.Y + 30);
			m_VarPipe_4Offset = new Point(p4.X + 5, p4.Y + 30);
			m_VarPipe_5Offset = new Point(p5.X + 5, p5.Y + 30);
			m_VarPipe_6Offset = new Point(p6.X + 5, p6.Y + 30);
			m_VarPipe_7Offset = new Point(p7.X + 5, p7.Y + 30);
			m_VarPipe_8Offset = new Point(p8.X + 5, p8.Y + 30);
		}

		/// <summary>
		/// Builds an L-shaped route relative to the start: the origin, a vertical leg to the end's
		/// Y, then a horizontal leg to the end's X. Example: start (52,40), end (100,180) gives
		/// (0,0), (0,140), (48,140).
		/// </summary>
		private PointCollection GetPoints(Point P_StartPoint, Point P_EndPoint,Point OffsetPoint)
		{
			PointCollection p = new PointCollection();
			p.Add(new Point(0, 0));
			p.Add(new Point(0, P_EndPoint.Y-P_StartPoint.Y));
			p.Add(new Point(P_EndPoint.X - P_StartPoint.X, P_EndPoint.Y - P_StartPoint.Y));
			return p;
		}

		/// <summary>
		/// Same L route as GetPoints but stops 16 units short on the horizontal leg. Example: start
		/// (52,40), end (100,180) gives (0,0), (0,140), (32,140).
		/// </summary>
		private PointCollection GetPointsReverse(Point P_StartPoint, Point P_EndPoint,Point OffsetPoint)
		{
			PointCollection p = new PointCollection();
			p.Add(new Point(0, 0));
			p.Add(new Point(0, P_EndPoint.Y - P_StartPoint.Y));
			p.Add(new Point(P_EndPoint.X - P_StartPoint.X - 16, P_EndPoint.Y - P_StartPoint.Y));
			return p;
		}

		/// <summary>
		/// First places the element at the actual refer point, which also writes the refer point
		/// back to the model, then Align adds m_Offset.
		/// </summary>
		private void InitPosition()
		{
			Point pt = GridHelper.GetActualPosition(_PipeBranchT8.m_ReferPoisiton);
			this.SetActualPosition(pt);
			this.Align();
		}

		/// <summary>
		/// Example: an actual refer point of (100,200) puts the element at (110,215);
		/// SetActualPosition then writes the refer point back from that position.
		/// </summary>
		public override void Align()
		{
			Point pt_actual_refer = GridHelper.GetActualPosition(_PipeBranchT8.m_ReferPoisiton);
			Point pt = new Point(pt_actual_refer.X + m_Offset.X, pt_actual_refer.Y + m_Offset.Y);
			this.SetActualPosition(pt);
			
		}

		/// <summary>
		/// After the base call, m_ActualPosition is the new origin; every pipe and label is
		/// re-placed from it with its stored offset.
		/// </summary>
		public override void SetActualPosition(Point pt)
		{
			base.SetActualPosition(pt);

			m_Pipe1.SetPosition(m_ActualPosition);
			m_Pipe2.SetPosition(m_ActualPosition);
			m_Pipe3.SetPosition(m_ActualPosition);
			m_Pipe4.SetPosition(m_ActualPosition);
			m_Pipe5.SetPosition(m_ActualPosition);
			m_Pipe6.SetPosition(m_ActualPosition);
			m_Pipe7.SetPosition(m_ActualPosition);
			m_Pipe8.SetPosition(m_ActualPosition);

			Canvas.SetLeft(this.m_BranchNameAndModel, m_ActualPosition.X + this.m_BranchNameAndModelOffset.X);
			Canvas.SetTop(this.m_BranchNameAndModel, m_ActualPosition.Y + this.m_BranchNameAndModelOffset.Y);

			Canvas.SetLeft(this.m_VarPipe_T, m_ActualPosition.X + this.m_VarPipe_TOffset.X);
			Canvas.SetTop(this.m_VarPipe_T, m_ActualPosition.Y + this.m_VarPipe_TOffset.Y);
			
			Canvas.SetLeft(this.m_VarPipe_1, m_ActualPosition.X + this.m_VarPipe_1Offset.X);
			Canvas.SetTop(this.m_VarPipe_1, m_ActualPosition.Y + this.m_VarPipe_1Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_2, m_ActualPosition.X + this.m_VarPipe_2Offset.X);
			Canvas.SetTop(this.m_VarPipe_2, m_ActualPosition.Y + this.m_VarPipe_2Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_3, m_ActualPosition.X + this.m_VarPipe_3Offset.X);
			Canvas.SetTop(this.m_VarPipe_3, m_ActualPosition.Y + this.m_VarPipe_3Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_4, m_ActualPosition.X + this.m_VarPipe_4Offset.X);
			Canvas.SetTop(this.m_VarPipe_4, m_ActualPosition.Y + this.m_VarPipe_4Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_5, m_ActualPosition.X + this.m_VarPipe_5Offset.X);
			Canvas.SetTop(this.m_VarPipe_5, m_ActualPosition.Y + this.m_VarPipe_5Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_6, m_ActualPosition.X + this.m_VarPipe_6Offset.X);
			Canvas.SetTop(this.m_VarPipe_6, m_ActualPosition.Y + this.m_VarPipe_6Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_7, m_ActualPosition.X + this.m_VarPipe_7Offset.X);
			Canvas.SetTop(this.m_VarPipe_7, m_ActualPosition.Y + this.m_VarPipe_7Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_8, m_ActualPosition.X + this.m_VarPipe_8Offset.X);
			Canvas.SetTop(this.m_VarPipe_8, m_ActualPosition.Y + this.m_VarPipe_8Offset.Y);

			// Keeps the model's grid reference in step with the drawn position; Moving does not do
			// this, so the model changes only when SetActualPosition runs.
			m_PipeBranchT8.m_ReferPoisiton = GridHelper.GetReferPosition(m_ActualPosition);
		}

		/// <summary>
		/// Entrance is the element origin moved 4 units down. Example: actual refer point (100,200)
		/// gives (110,219).
		/// </summary>
		public override Point GetEntrancePosition()
		{
			Point referpoint_actual = GridHelper.GetActualPosition(_PipeBranchT8.m_ReferPoisiton);


			Point entrance = new Point(referpoint_actual.X + m_Offset.X, referpoint_actual.Y + m_Offset.Y + 4);
			return entrance;
		}

		/// <summary>
		/// Finds the outlet whose next device is DownstreamDev (by reference), rebuilds its
		/// shortened route with GetPointsReverse and returns it reversed and rebased on its end
		/// point. If several outlets match, the last one wins; if none match, the result has no
		/// points.
		/// </summary>
		public override ExportPosition GetEleBranchExportPositionOfDownStream(BaseConnDev DownstreamDev)
		{
			ExportPosition ExportPt = new ExportPosition();
			
			PointCollection points = new PointCollection();
			// Reassigns the same (10,15) offset that IntiPipe uses.
			m_Offset = new Point(10, 15);
			Point referpoint_actual = GridHelper.GetActualPosition(m_PipeBranchT8.m_ReferPoisiton);
			Point p1 = new Point(42, 25);
			Point p2 = new Point(140, 25);
			Point p3 = new Point(260, 25);
			Point p4 = new Point(380, 25);
			Point p5 = new Point(500, 25);
			Point p6 = new Point(620, 25);
			Point p7 = new Point(740, 25);
			Point p8 = new Point(860, 25);

			if (m_PipeBranchT8.m_Pipe1.m_NextDev == DownstreamDev)
			{
				Point spot_actual2 = new Point(referpoint_actual.X + m_Offset.X + p1.X, referpoint_actual.Y + m_Offset.Y + p1.Y);
				Point spot_actual_next2 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe1.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual2, spot_actual_next2, p1);
			}

			if (m_PipeBranchT8.m_Pipe2.m_NextDev == DownstreamDev)
			{
				Point spot_actual3 = new Point(referpoint_actual.X + m_Offset.X + p2.X, referpoint_actual.Y + m_Offset.Y + p2.Y);
				Point spot_actual_next3 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe2.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual3, spot_actual_next3, p2);
			}

			if (m_PipeBranchT8.m_Pipe3.m_NextDev == DownstreamDev)
			{
				Point spot_actual4 = new Point(referpoint_actual.X + m_Offset.X + p3.X, referpoint_actual.Y + m_Offset.Y + p3.Y);
				Point spot_actual_next4 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe3.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual4, spot_actual_next4, p3);
			}

			if (m_PipeBranchT8.m_Pipe4.m_NextDev == DownstreamDev)
			{
				Point spot_actual5 = new Point(referpoint_actual.X + m_Offset.X + p4.X, referpoint_actual.Y + m_Offset.Y + p4.Y);
				Point spot_actual_next5 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe4.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual5, spot_actual_next5, p4);
			}

			if (m_PipeBranchT8.m_Pipe5.m_NextDev == DownstreamDev)
			{
				Point spot_actual6 = new Point(referpoint_actual.X + m_Offset.X + p5.X, referpoint_actual.Y + m_Offset.Y + p5.Y);
				Point spot_actual_next6 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe5.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual6, spot_actual_next6, p5);
			}

			if (m_PipeBranchT8.m_Pipe6.m_NextDev == DownstreamDev)
			{
				Point spot_actual7 = new Point(referpoint_actual.X + m_Offset.X + p6.X, referpoint_actual.Y + m_Offset.Y + p6.Y);
				Point spot_actual_next7 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe6.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual7, spot_actual_next7, p6);
			}

			if (m_PipeBranchT8.m_Pipe7.m_NextDev == DownstreamDev)
			{
				Point spot_actual8 = new Point(referpoint_actual.X + m_Offset.X + p7.X, referpoint_actual.Y + m_Offset.Y + p7.Y);
				Point spot_actual_next8 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe7.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual8, spot_actual_next8, p7);
			}

			if (m_PipeBranchT8.m_Pipe8.m_NextDev == DownstreamDev)
			{
				Point spot_actual9 = new Point(referpoint_actual.X + m_Offset.X + p8.X, referpoint_actual.Y + m_Offset.Y + p8.Y);
				Point spot_actual_next9 = PipingCompoentFactory.GetEleEntrancePoisition(m_PipeBranchT8.m_Pipe8.m_NextDev.m_GuidSelf);
				points = GetPointsReverse(spot_actual9, spot_actual_next9, p8);
			}

			// Reverses the route and subtracts its last point so the end becomes (0,0). Example:
			// (0,0), (0,140), (32,140) becomes (0,0), (-32,0), (-32,-140).
			foreach (var item in points.Reverse())
			{
				Point p = new Point(item.X-points.Last().X,item.Y-points.Last().Y);
				ExportPt.ExportPoints.Add(p);
			}
			return ExportPt;
		}

		/// <summary>
		/// Re-places the pipes and labels while dragging, the same way SetActualPosition does, but
		/// leaves the model's reference point unchanged.
		/// </summary>
		public override void Moving(Point pt)
		{
			base.Moving(pt);
			m_Pipe1.SetPosition(m_ActualPosition);
			m_Pipe2.SetPosition(m_ActualPosition);
			m_Pipe3.SetPosition(m_ActualPosition);
			m_Pipe4.SetPosition(m_ActualPosition);
			m_Pipe5.SetPosition(m_ActualPosition);
			m_Pipe6.SetPosition(m_ActualPosition);
			m_Pipe7.SetPosition(m_ActualPosition);
			m_Pipe8.SetPosition(m_ActualPosition);

			Canvas.SetLeft(this.m_BranchNameAndModel, m_ActualPosition.X + this.m_BranchNameAndModelOffset.X);
			Canvas.SetTop(this.m_BranchNameAndModel, m_ActualPosition.Y + this.m_BranchNameAndModelOffset.Y);

			Canvas.SetLeft(this.m_VarPipe_T, m_ActualPosition.X + this.m_VarPipe_TOffset.X);
			Canvas.SetTop(this.m_VarPipe_T, m_ActualPosition.Y + this.m_VarPipe_TOffset.Y);

			Canvas.SetLeft(this.m_VarPipe_1, m_ActualPosition.X + this.m_VarPipe_1Offset.X);
			Canvas.SetTop(this.m_VarPipe_1, m_ActualPosition.Y + this.m_VarPipe_1Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_2, m_ActualPosition.X + this.m_VarPipe_2Offset.X);
			Canvas.SetTop(this.m_VarPipe_2, m_ActualPosition.Y + this.m_VarPipe_2Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_3, m_ActualPosition.X + this.m_VarPipe_3Offset.X);
			Canvas.SetTop(this.m_VarPipe_3, m_ActualPosition.Y + this.m_VarPipe_3Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_4, m_ActualPosition.X + this.m_VarPipe_4Offset.X);
			Canvas.SetTop(this.m_VarPipe_4, m_ActualPosition.Y + this.m_VarPipe_4Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_5, m_ActualPosition.X + this.m_VarPipe_5Offset.X);
			Canvas.SetTop(this.m_VarPipe_5, m_ActualPosition.Y + this.m_VarPipe_5Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_6, m_ActualPosition.X + this.m_VarPipe_6Offset.X);
			Canvas.SetTop(this.m_VarPipe_6, m_ActualPosition.Y + this.m_VarPipe_6Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_7, m_ActualPosition.X + this.m_VarPipe_7Offset.X);
			Canvas.SetTop(this.m_VarPipe_7, m_ActualPosition.Y + this.m_VarPipe_7Offset.Y);

			Canvas.SetLeft(this.m_VarPipe_8, m_ActualPosition.X + this.m_VarPipe_8Offset.X);
			Canvas.SetTop(this.m_VarPipe_8, m_ActualPosition.Y + this.m_VarPipe_8Offset.Y);
		}

		/// <summary>
		/// Only the base behaviour runs here; the pipes and labels are not re-placed, unlike in
		/// Moving.
		/// </summary>
		public override void MovingOffset(double offsetX, double offsetY)
		{
			base.MovingOffset(offsetX, offsetY);

		}

		/// <summary>
		/// Stores the grid point only; nothing is redrawn until Align or SetActualPosition runs.
		/// </summary>
		public override void SetReferencePosition(Point ReferPt)
		{
			m_PipeBranchT8.m_ReferPoisiton = ReferPt;
		}

		public override Point GetReferencePosition()
		{
			return m_PipeBranchT8.m_ReferPoisiton;
		}

		/// <summary>
		/// Region is two rectangles scaled from the root offset by 120x70: a 960x70 one at the root
		/// and a 1080x70 one a row below. Example: root offset (1,2) gives (120,140) and (120,210).
		/// CombinedGeometry's default mode unites them.
		/// </summary>
		public override CombinedGeometry GetEleRegion()
		{
			CombinedGeometry combinedGeometry1 = new CombinedGeometry();
			Point xypoint = new Point((m_OffsetRootReferencePt.X) * 120,
				(m_OffsetRootReferencePt.Y) * 70);

			RectangleGeometry rectGeometry1 = new RectangleGeometry(new Rect(xypoint, new Size(960, 70)));
			RectangleGeometry rectGeometry2 = new RectangleGeometry(new Rect(new Point(xypoint.X, xypoint.Y + 70),
				new Size(1080, 70)));

			combinedGeometry1.Geometry1 = rectGeometry1;
			combinedGeometry1.Geometry2 = rectGeometry2;

			return combinedGeometry1;
		}

		/// <summary>
		/// Text is built on the calling thread and then assigned on the view's thread. Example:
		/// name "A" and customer model "M" show "A : M".
		/// </summary>
		public void InitBranchMark()
		{
			string strBranchNameAndModel = String.Format("{0} : {1}",
				m_PipeBranchT8.m_DevName, (m_PipeBranchT8.m_strModelCustomer));

			CurrDispatcher.Invoke(new Action(() =>
			{
				m_BranchNameAndModel.Text = (strBranchNameAndModel);
			}));

		}

		/// <summary>
		/// Computes all nine marks first, then assigns them in one dispatcher call; a branch with
		/// no variable pipes gets an empty label.
		/// </summary>
		public void InitVariablePipeMark()
		{
			string TID = InitBranchPipeMark(m_PipeBranchT8.m_branchTotal, "T_R/E:");
			string T1D = InitBranchPipeMark(m_PipeBranchT8.m_Branch1, "1_R/E:");
			string T2D = InitBranchPipeMark(m_PipeBranchT8.m_Branch2, "2_R/E:");
			string T3D = InitBranchPipeMark(m_PipeBranchT8.m_Branch3, "3_R/E:");
			string T4D = InitBranchPipeMark(m_PipeBranchT8.m_Branch4, "4_R/E:");
			string T5D = InitBranchPipeMark(m_PipeBranchT8.m_Branch5, "5_R/E:");
			string T6D = InitBranchPipeMark(m_PipeBranchT8.m_Branch6, "6_R/E:");
			string T7D = InitBranchPipeMark(m_PipeBranchT8.m_Branch7, "7_R/E:");
			string T8D = InitBranchPipeMark(m_PipeBranchT8.m_Branch8, "8_R/E:");


			CurrDispatcher.Invoke(new Action(() =>
			{
				m_VarPipe_T.Text = TID;
				m_VarPipe_1.Text = T1D;
				m_VarPipe_2.Text = T2D;
				m_VarPipe_3.Text = T3D;
				m_VarPipe_4.Text = T4D;
				m_VarPipe_5.Text = T5D;
				m_VarPipe_6.Text = T6D;
				m_VarPipe_7.Text = T7D;
				m_VarPipe_8.Text = T8D;
			}));

		
		}

		/// <summary>
		/// Returns "" when all three variable pipes have an empty m_strModel. Otherwise it appends
		/// a line for each non-empty one, showing m_strModelCustomer cut before its first '('.
		/// Example: id "3_R/E:", HG customer model "ABC(x)" and LQ "DEF" give
		/// "3_R/E:\nHG:ABC\nLQ:DEF".
		/// </summary>
		public string InitBranchPipeMark(BranchPipe bp, string id)
		{
			string strIdToShow = id;
			// The emptiness test is on m_strModel, but the shown text comes from
			// m_strModelCustomer.
			if (String.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel) && String.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel) && String.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
			{
				strIdToShow = "";
			}
			else
			{
				if (!String.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
				{
					// Split on '(' keeps the whole string when it has no parenthesis.
					strIdToShow += "\n" + "HG:" + bp.m_varPipe_GH.m_strModelCustomer.Split(new char[] { '(' })[0];
				}
				if (!String.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
				{
					strIdToShow += "\n" + "LG:" + bp.m_varPipe_GL.m_strModelCustomer.Split(new char[] { '(' })[0];
				}
				if (!String.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
				{
					strIdToShow += "\n" + "LQ:" + bp.m_varPipe_L.m_strModelCustomer.Split(new char[] { '(' })[0];
				}
			}
			return strIdToShow;
		}

		#endregion function
	}
}
