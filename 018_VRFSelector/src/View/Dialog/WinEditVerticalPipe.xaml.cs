/*
 * Edits an existing vertical pipe or builds a new one, and lets the user pick its system, the pipe
 * designs on the floors above and below, and its branch direction. All changes go through
 * VmVerticalPipeEdit, which holds the VerticalPipe being edited. The branch radio buttons and the
 * pipe's m_VerticalPipeBranchDirection are kept in step both ways: radio clicks write the
 * property, and PropertyChanged on the pipe rewrites the radios. On confirm the view model decides
 * whether the pipe can be saved, and IsAddToSystem passes what AddVerticalPipeToSystem returned
 * back to the caller.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
using VRFProject.OutdoorUnit;
using VRFSelector.Common;
using VRFSelector.View.UserControls;
using VRFSelector.ViewModel;
using VRFSelectionCanvas.Model;
using VRFProject;
using VRFModel.Canvas;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinEditVerticalPipe.xaml 的交互逻辑
    /// </summary>
    public partial class WinEditVerticalPipe : BaseWindow
    {
        public VmVerticalPipeEdit vm;
        /// <summary>
        /// Read by the caller after closing; stays false on cancel or when saving is refused.
        /// </summary>
        public bool IsAddToSystem = false;

        public WinEditVerticalPipe(bool IsEdit, BuildFloor floor, DeviceData data, VmOutdoor outdoor)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            ProjectSystem tempSystem;
            // In edit mode the system is looked up by guid in the current project, then the pipe
            // by device guid. If no system matches, control falls to the else branch and a new
            // pipe is built from floor and data.
            if (IsEdit && (tempSystem = PageConst.ProjectHelper.GetCurrProject()
                                                        .m_ProjectSystem
                                                        .FirstOrDefault(item => item.m_GuidSelf == data.m_SysGuid)) != null)
            {
                VerticalPipe tempVerticalPipe = tempSystem.GetVerticalPipe(data.m_DeviceGuid);
                if (tempVerticalPipe != null)
                {
                    vm = new VmVerticalPipeEdit(IsEdit, tempVerticalPipe, outdoor);
                    DataContext = vm;
                    // Combo indices are set only for floors the pipe already connects to, so an
                    // unset side keeps its default selection.
                    if (vm.m_VerticalPipe.m_FloorUp != null)
                    {
                        PipeUp.SelectedIndex = vm.GetVerticalPiprIndex(true);
                    }
                    if (vm.m_VerticalPipe.m_FloorDown != null)
                    {
                        PipeDown.SelectedIndex = vm.GetVerticalPiprIndex(false);
                    }
                }
            }
            else
            {
                VerticalPipe tempVerticalPipe = new VerticalPipe(floor, data);
                vm = new VmVerticalPipeEdit(IsEdit, tempVerticalPipe, outdoor);
                DataContext = vm;
            }
            // Radios are synced from the pipe first, then the handler is subscribed, so later
            // changes to the branch direction from anywhere update the radios.
            SetRadionButtonCheckedStatus();
            vm.m_VerticalPipe.PropertyChanged += M_VerticalPipe_PropertyChanged;
        }

        private void M_VerticalPipe_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(VerticalPipe.m_VerticalPipeBranchDirection))
            {
                SetRadionButtonCheckedStatus();
            }
        }

        /// <summary>
        /// 根据分支方向设置单选按钮的选中状态
        /// </summary>
        private void SetRadionButtonCheckedStatus()
        {
            // Directions other than Down and Up leave both radios as they were.
            switch (vm.m_VerticalPipe.m_VerticalPipeBranchDirection)
            {
                case VerticalPipeBranchDirection.Down:
                    RadioBranchP1Down.IsChecked = true;
                    break;
                case VerticalPipeBranchDirection.Up:
                    RadioBranchP1Up.IsChecked = true;
                    break;
            }
        }
        /// <summary>
        /// 确定按钮点击事件 执行的方法
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If IsAllowSave refuses, the C30006 key is thrown and shown as a localized
                // message while the window stays open.
                if (vm.IsAllowSave())
                {
                    IsAddToSystem = vm.AddVerticalPipeToSystem();
                    this.Close();
                }
                else
                {
                    throw new Exception("C30006");
                }
            }
            catch (Exception ex)
            {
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

        /// <summary>
        /// 垂直管段下拉框 选择 方法
        /// </summary>
        private void VerticalPipe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VerticalPipeDesign temp_PipeDesign = null;
            VerticalPipeDesign pipeDesign;
            // temp_PipeDesign is the newly added design, or null when the selection was cleared.
            // verticalPipeDesign below is the combo's current item and gates the whole update.
            if (e.AddedItems.Count != 0 && (pipeDesign = e.AddedItems[0] as VerticalPipeDesign) != null)
            {
                temp_PipeDesign = pipeDesign;
            }
            ComboBox comboBox = sender as ComboBox;
            VerticalPipeDesign verticalPipeDesign;
            if (comboBox != null && (verticalPipeDesign = comboBox.SelectedItem as VerticalPipeDesign) != null)
            {
                // Both combo boxes share this handler; PipeUp is matched by name, and every other
                // combo is treated as the down side.
                if (comboBox.Name == nameof(PipeUp))
                {
                    // If the view model reports a closed loop with the down floor for the new
                    // design, the up list is reinitialised and the choice is not applied. The
                    // check is skipped when no down floor is set.
                    if (vm.m_VerticalPipe.m_FloorDown != null && vm.IsVertivalPipeClosedloop(vm.m_VerticalPipe.m_FloorDown, temp_PipeDesign, false))
                    {
                        vm.InitVerticalUpPipes(true);
                        return;
                    }
                    vm.SetPipeData(verticalPipeDesign, true);
                    vm.UpdataVerticalPipeSelectSource(verticalPipeDesign, true);
                }
                else
                {
                    // Mirror of the up case: a closed loop against the up floor resets the down
                    // list and skips applying the choice.
                    if (vm.m_VerticalPipe.m_FloorUp != null && vm.IsVertivalPipeClosedloop(vm.m_VerticalPipe.m_FloorUp, temp_PipeDesign, true))
                    {
                        vm.InitVerticalDownPipes(true);
                        return;
                    }
                    vm.SetPipeData(verticalPipeDesign, false);
                    vm.UpdataVerticalPipeSelectSource(verticalPipeDesign, false);
                }
            }
        }


        /// <summary>
        /// 系统下拉框选择 执行的方法
        /// </summary>
        private void SystemSelected_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            ProjectSystem temp;
            if (comboBox != null && (temp = comboBox.SelectedItem as ProjectSystem) != null)
            {
                vm.EditVerticalPipeSysGuid(temp);
                vm.InitAvailableVerticalPipe();

                // Compares floor guids. If the system's device and the pipe share a floor,
                // m_IsConnectToODU becomes YES; if the system is on floor A and the pipe on floor
                // B, it becomes NO.
                if (temp.m_SystemDeviceData.m_FloorGuid == vm.m_VerticalPipe.m_DeviceData.m_FloorGuid)
                {
                    vm.m_VerticalPipe.m_IsConnectToODU = OutdoorFloorVerticalPipeType.YES;
                }
                else
                {
                    vm.m_VerticalPipe.m_IsConnectToODU = OutdoorFloorVerticalPipeType.NO;
                }
            }
        }


        /// <summary>
        /// 垂直管段单选按钮选择事件
        /// </summary>
        private void RadioBranchP1Status_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton temp = sender as RadioButton;
            if (temp != null)
            {
                // If the pipe's setter raises PropertyChanged, SetRadionButtonCheckedStatus runs
                // and sets IsChecked to the value it already has. WPF then raises no further
                // Checked event, so the cycle ends. Unknown radio names fall back to Down.
                switch (temp.Name)
                {
                    case nameof(RadioBranchP1Down):
                        vm.m_VerticalPipe.m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Down;
                        break;
                    case nameof(RadioBranchP1Up):
                        vm.m_VerticalPipe.m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Up;
                        break;
                    default:
                        vm.m_VerticalPipe.m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Down;
                        break;
                }
            }
        }
    }
}
