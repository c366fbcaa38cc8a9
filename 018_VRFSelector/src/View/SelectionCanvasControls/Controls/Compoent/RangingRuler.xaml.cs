/*
 * Draws a measuring ruler between two points on its own canvas. It consists of a dashed line
 * between points offset from each end by TickHeight, two light-blue ticks joining each real end to
 * its offset point, an optional name label, and a length label at the middle. Only StartPoint and
 * EndPoint have a change callback, so changes to other properties reach the drawn paths only at
 * the next DrawRectangle call. The length label is a text box that GetFocusStatus makes editable
 * and RemoveFocusStatus makes read-only again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Compoent
{
    /// <summary>
    /// RangingRuler.xaml 的交互逻辑
    /// </summary>
    public partial class RangingRuler : UserControl
    {
        /// <summary>
        /// 当前dep名称
        /// </summary>
        public static readonly DependencyProperty LangKeyProperty = DependencyProperty.Register("LangKey", typeof(string), typeof(RangingRuler), new PropertyMetadata(null));
        /// <summary>
        /// Only its null-ness is checked in code: a non-null key shows TextName and null hides it.
        /// </summary>
        public string LangKey
        {
            get { return (string)GetValue(LangKeyProperty); }
            set { SetValue(LangKeyProperty, value); }
        }
        /// <summary>
        /// 判断是否可编辑
        /// </summary>
        public static readonly DependencyProperty IsEditProperty = DependencyProperty.Register("IsEdit", typeof(bool), typeof(RangingRuler), new PropertyMetadata(false));
        public bool IsEdit
        {
            get { return (bool)GetValue(IsEditProperty); }
            set { SetValue(IsEditProperty, value); }
        }
        /// <summary>
        /// 标尺起始点
        /// </summary>
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(PointModel), typeof(RangingRuler), new PropertyMetadata(new PointModel(0, 0, PointStatus.RightUpRound), OnPointChanged));
        /// <summary>
        /// The default is a PointModel at (0, 0), the same as EndPoint's default, so a fresh ruler
        /// has zero length and draws nothing until a point is set.
        /// </summary>
        public PointModel StartPoint
        {
            get { return (PointModel)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); }
        }
        /// <summary>
        /// 标尺结束点
        /// </summary>
        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(PointModel), typeof(RangingRuler), new PropertyMetadata(new PointModel(0, 0, PointStatus.RightUpRound), OnPointChanged));
        public PointModel EndPoint
        {
            get { return (PointModel)GetValue(EndPointProperty); }
            set { SetValue(EndPointProperty, value); }
        }
        public static readonly DependencyProperty TickIntervalProperty = DependencyProperty.Register("TickInterval", typeof(double), typeof(RangingRuler), new PropertyMetadata(20.0));
        public double TickInterval
        {
            get { return (double)GetValue(TickIntervalProperty); }
            set { SetValue(TickIntervalProperty, value); }
        }
        public static readonly DependencyProperty TickHeightProperty = DependencyProperty.Register("TickHeight", typeof(double), typeof(RangingRuler), new PropertyMetadata(20.0));
        public double TickHeight
        {
            get { return (double)GetValue(TickHeightProperty); }
            set { SetValue(TickHeightProperty, value); }
        }
        public static readonly DependencyProperty TickColorProperty = DependencyProperty.Register("TickColor", typeof(Brush), typeof(RangingRuler), new PropertyMetadata(Brushes.Black));
        public Brush TickColor
        {
            get { return (Brush)GetValue(TickColorProperty); }
            set { SetValue(TickColorProperty, value); }
        }
        /// <summary>
        /// 标尺临时长度
        /// </summary>
        public double TempLength { get; set; }
        public RangingRuler()
        {
            InitializeComponent();
            // Bindings inside RulerCanvas resolve against this control's own properties.
            RulerCanvas.DataContext = this;
        }

        private static void OnPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting both points one after the other redraws twice; each draw rebuilds the canvas
            // from scratch, so the last call decides what is shown.
            RangingRuler sender = (RangingRuler)d;
            sender.DrawRectangle();
        }

        public void DrawRectangle()
        {
            // Label visibility is updated even when the points below are missing or equal.
            if (LangKey != null)
            {
                this.TextName.Visibility = Visibility.Visible;
            }
            else
            {
                this.TextName.Visibility = Visibility.Collapsed;
            }
            // Every draw starts from an empty canvas, removing the previous paths and labels. The
            // labels are added back only at the end, so a null point or a zero distance leaves the
            // canvas empty.
            this.RulerCanvas.Children.Clear();
            if (StartPoint != null && EndPoint != null)
            {
                var dis = GeometricCalculationHelper.GetDistanceBetweenPoints(StartPoint, EndPoint);
                if (dis == 0) return;
                // Both offset points come from the same start-to-end line and TickHeight, one
                // anchored at each end; the dashed ruler runs between them.
                var startPoint = GeometricCalculationHelper.GetVerticalDirectionEndPoint(StartPoint.GetPoint(), EndPoint.GetPoint(), StartPoint.GetPoint(), TickHeight);//设置一端标尺起始点
                var endPoint = GeometricCalculationHelper.GetVerticalDirectionEndPoint(StartPoint.GetPoint(), EndPoint.GetPoint(), EndPoint.GetPoint(), TickHeight);//另一端结束点
                //获取标尺path
                Path rulerPath = new Path()
                {
                    Stroke = TickColor,
                    StrokeThickness = 2,
                    StrokeDashArray = new DoubleCollection()
                    {
                        3,2
                    },
                    Data = new PathGeometry()
                    {
                        Figures = new PathFigureCollection()
                        {
                           new PathFigure()
                           {
                              StartPoint =startPoint,
                              Segments=new PathSegmentCollection()
                              {
                                  new LineSegment()
                                  {
                                   Point = endPoint
                                  }
                              }
                              
                           }
                        }
                    }
                };
                // The two light-blue paths join each real end point to its offset point, marking
                // where the measurement starts and stops.
                Path rulerStartPath = new Path()
                {
                    Stroke = Brushes.LightBlue,
                    StrokeThickness = 2,
                    Data = new PathGeometry()
                    {
                        Figures = new PathFigureCollection()
                        {
                           new PathFigure()
                           {
                              StartPoint =StartPoint.GetPoint(),
                              Segments=new PathSegmentCollection()
                              {
                                  new LineSegment()
                                  {
                                   Point = startPoint
                                  }
                              }

                           }
                        }
                    }
                };
                Path rulerEndPath = new Path()
                {
                    Stroke = Brushes.LightBlue,
                    StrokeThickness = 2,
                    Data = new PathGeometry()
                    {
                        Figures = new PathFigureCollection()
                        {
                           new PathFigure()
                           {
                              StartPoint =EndPoint.GetPoint(),
                              Segments=new PathSegmentCollection()
                              {
                                  new LineSegment()
                                  {
                                   Point = endPoint
                                  }
                              }

                           }
                        }
                    }
                };
                // Midpoint of the dashed line, used to place the length label.
                var rulerTextPoint_X = (startPoint.X + endPoint.X) / 2;
                var rulerTextPoint_Y = (startPoint.Y + endPoint.Y) / 2;

                // The shown value is ten times the helper's distance, with two decimals: a
                // distance of 5 reads 50.00.
                this.TextLength.Text = (GeometricCalculationHelper.GetDistanceBetweenPoints(StartPoint, EndPoint) * 10).ToString("F2");//代表标尺长度

                // TempLength keeps the unscaled distance, so it is a tenth of the displayed
                // number.
                this.TempLength = GeometricCalculationHelper.GetDistanceBetweenPoints(StartPoint, EndPoint);//记录初始长度
                // The name label sits at the start-side offset point, 10 units above it.
                Canvas.SetLeft(this.TextName, startPoint.X);
                Canvas.SetTop(this.TextName, startPoint.Y - 10);
                // Shifts the label left by three units per character to roughly centre it: "50.00"
                // has 5 characters, so it starts 15 units left of the midpoint and 10 units above
                // it.
                Canvas.SetLeft(this.TextLength, rulerTextPoint_X - this.TextLength.Text.Length * 3);
                Canvas.SetTop(this.TextLength, rulerTextPoint_Y - 10);
                // Paths are added before the labels so the text is drawn on top of them.
                RulerCanvas.Children.Add(rulerPath);
                RulerCanvas.Children.Add(rulerStartPath);
                RulerCanvas.Children.Add(rulerEndPath);
                RulerCanvas.Children.Add(this.TextName);
                RulerCanvas.Children.Add(this.TextLength);
            }

        }

        private void TextLength_PreviewKeyDown(object sender, TextCompositionEventArgs e)
        {
        }

        public void GetFocusStatus()
        {
            // Making the box editable, focusing it and selecting all its text lets typed input
            // replace the shown length at once.
            this.TextLength.IsReadOnly = false;
            this.TextLength.Focus();
            this.TextLength.SelectAll();
        }

        public void RemoveFocusStatus()
        {
            // Only locks the box again; the text is not read back or redrawn here.
            this.TextLength.IsReadOnly = true;
        }
    }
}
