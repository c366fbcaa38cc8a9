/*
 * Lets the user tick indoor units and add them to a room, working directly on the
 * VmRoomDevManagement passed in as DataContext. Each check box reports its IDUNodex to the view
 * model, and confirming hands the selected list to the build tree for the selected room node.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.DrawingModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinBatchAddIDUToRoom.xaml 的交互逻辑
    /// </summary>
    public partial class WinBatchAddIDUToRoom : BaseWindow
    {
        public WinBatchAddIDUToRoom(VmRoomDevManagement vmRoomDevManagement)
        {
            // Set before InitializeComponent so bindings in the window format values with the
            // current culture instead of WPF's default en-US.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
            DataContext = vmRoomDevManagement;
       }


        /// <summary>
        /// 确定将当前选择的室内机添加到选择的房间内
        /// </summary>
        private void BtnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                VmRoomDevManagement vmRoomDevManagement = this.DataContext as VmRoomDevManagement;
                // Only a RoomNode selection is updated; with any other node selected, the window
                // closes without changes.
                if(vmRoomDevManagement.m_SelectNode is RoomNode roomNode)
                {
                    vmRoomDevManagement.m_BuildTree.UpdateRoomIDUList(roomNode, vmRoomDevManagement.m_IDUSelected);
                }
  
                this.Close();
            }
            catch (Exception ex)
            {
                // Exception messages are used as language keys; on failure the window stays open.
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        /// <summary>
        /// 取消按钮点击事件，关闭窗体
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        private void WinEditIDUInstellHeight_Closed(object sender, EventArgs e)
        {
            this.Close();
        }

        private void IDUChexkBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // Each check box's DataContext is its IDUNodex; IsChecked may be null and is passed
            // through unchanged.
            if(checkBox != null && checkBox.DataContext is IDUNodex iduNode)
            {
                VmRoomDevManagement vmRoomDevManagement = this.DataContext as VmRoomDevManagement;
                vmRoomDevManagement.IDUSelectedChange(iduNode, checkBox.IsChecked);
            }
        }
    }
}
