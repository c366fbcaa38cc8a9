/*
 * Draws a polygon on the canvas and labels it with its area and perimeter near its centre. The
 * points come from a VmToolAreaRuler data context, and each change to its PointsArea collection
 * reassigns Points and redraws. UpdatePolygonData gets the centre, area and perimeter from
 * GeometricCalculationHelper, writes both labels and positions them around the centre.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFSelectionCanvas.Helpers;
using VRFSelector.Common;
using VRFSelector.View.SelectionCanvasControls.ViewModel;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Compoent
{
    /// <summary>
    /// VRF面积标尺 AreaRuler.xaml 的交互逻辑
    /// </summary>
    public partial class AreaRuler : UserControl
    {
        #region "Properties"
        /// <summary>
        /// 多边形坐标集合
        /// </summary>
        public PointCollection Points { get; set; }

        /// <summary>
        /// 多边形中心点
        /// </summary>
        private Point Center { get; set; }

        /// <summary>
        /// 面积
        /// </summary>
        private double Area { get; set; }

        /// <summary>
        /// 周长
        /// </summary>
        private double Perimeter { get; set; }
        #endregion

        #region "Constructor"
        /// <summary>
        /// 构造函数
        /// </summary>
        public AreaRuler()
        {
            InitializeComponent();

            // Points has no value yet here, so this call draws nothing; the real drawing happens
            // when the data context is set or the control loads.
            InitControls();//初始化控件

            this.DataContextChanged += AreaRuler_DataContextChanged;
        }
        #endregion

        #region "Events"
        //通过VmToolAreaRuler进行通讯
        private void AreaRuler_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var param = DataContext as VmToolAreaRuler;
            if (param != null)
            {
                param.PointsArea.Changed += PointsArea_Changed;
                // The direct call draws the points already in the collection, since the handler
                // attached above only runs on later changes.
                PointsArea_Changed(this, EventArgs.Empty);
            }
        }

        //通过VmToolAreaRuler进行通讯
        private void PointsArea_Changed(object sender, EventArgs e)
        {
            var param = DataContext as VmToolAreaRuler;
            if (param != null)
            {
                // Points now refers to the view model's collection, so later changes to that
                // collection and redraws use the same object.
                Points = param.PointsArea;
                InitControls();
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// 初始化控件
        /// </summary>
        public void InitControls()
        {
            DrawingPolygon();
        }

        private void DrawingPolygon()
        {
            // A null or empty collection leaves the polygon and both labels exactly as they were
            // before.
            if (Points != null && Points.Count > 0)
            {
                polygonArea.Points = Points;
                UpdatePolygonData();
            }
        }

        /// <summary>
        /// 更新标尺信息数据
        /// </summary>
        public void UpdatePolygonData()
        {
            Center = GeometricCalculationHelper.GetCenterPointOfPolygon(Points);
            // The helper results are scaled, area by 100 and perimeter by 10; for example, a
            // helper area of 1.5 becomes 150 and shows as "150.00".
            Area = GeometricCalculationHelper.GetArea(Points) * 100;
            Perimeter = GeometricCalculationHelper.GetPerimeter(Points, true) * 10;

            //绘制面积
            TextArea.Text = LanguageHelper.GetControlLanguage("C10001") + " = " + Area.ToString("F2");
            // This roughly centres the label by shifting it left 3 units per character: a
            // 12-character text with Center.X 200 starts at 164, and it sits 10 above the centre.
            Canvas.SetLeft(TextArea, Center.X - (TextArea.Text.Length * 3));
            Canvas.SetTop(TextArea, Center.Y - 10);

            //绘制标尺长
            TextPerimeter.Text = LanguageHelper.GetControlLanguage("C10002") + " = " + Perimeter.ToString("F2");
            // The perimeter label is placed by the same width rule but 10 below the centre, so the
            // two labels stack above and below it.
            Canvas.SetLeft(TextPerimeter, Center.X - (TextPerimeter.Text.Length * 3));
            Canvas.SetTop(TextPerimeter, Center.Y + 10);
        }
        #endregion

        #region "Comment events"
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);//加载语言
            // Drawing again on load covers points that were assigned before the control was
            // loaded.
            DrawingPolygon();
        }
        #endregion
    }
}
