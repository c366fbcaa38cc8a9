/*
 * Lets the user choose a connection point for a branch device. Each connector button's data
 * context is a PointModel, and the control's data context is a DeviceVmBranch. Moving the pointer
 * over a free point switches it to IsOver and back again on leave. A click stores the point as the
 * branch's returned connection model unless its status is ConnectionFail.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using VRFSelector.Common;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Compoent
{
    /// <summary>
    /// BranchConnectEdit.xaml 的交互逻辑
    /// </summary>
    public partial class BranchConnectEdit : UserControl
    {
        public BranchConnectEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选择连接点
        /// </summary>
        private void Connector_Click(object sender, RoutedEventArgs e)
        {
            var param = this.DataContext as DeviceVmBranch;
            //当前按钮
            var btn = sender as Button;
            var model = btn.DataContext as PointModel;
            if (model != null)
            {
                // Only failed points are refused; any other status, including IsOver while
                // hovered, is stored as the chosen point.
                if (model.PointStatus != PointStatus.ConnectionFail)
                {
                    param.m_WindowReturnPointConnectModel = model;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);
        }

        //鼠标划入连接点
        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                PointModel point = btn.DataContext as PointModel;
                // Only free points get the hover state, so points in any other status keep it
                // while the pointer is over them.
                if (point.PointStatus == PointStatus.IsFree)
                {
                    point.PointStatus = PointStatus.IsOver;
                }
            }
        }

        //鼠标划出连接点
        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                PointModel point = btn.DataContext as PointModel;
                // Only the hover state is undone, so a status set elsewhere while the pointer was
                // over the point is not overwritten with IsFree.
                if (point.PointStatus == PointStatus.IsOver)
                {
                    point.PointStatus = PointStatus.IsFree;
                }
            }
        }
    }
}
