/*
 * Code-behind for a user control that edits the hot-water and floor-heating part of the current
 * outdoor design. InitControl must be called first: it takes the design model from the outdoor
 * view model, fills in default generator label texts where they are missing, and makes the model
 * the control's DataContext. The event handlers then change that same model. They add or remove
 * floor-heating rooms, reset a room's heat load index when its room type changes, and switch the
 * generator labels to match the selected water tank. Every handler logs an exception and then
 * rethrows it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFCommon;
using VRFModel.HotWater;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// Interaction logic for UCHRWaterSystemDesign.xaml
    /// </summary>
    public partial class UCHRWaterSystemDesign : UserControl
    {
        #region iev
        /// <summary>
        /// Set only by InitControl, and every handler dereferences these fields, so InitControl has
        /// to run before the view raises any event.
        /// </summary>
        private VmOutdoor vmOutdoor;
        private HRWaterSystemDesign system;
        #endregion
        public UCHRWaterSystemDesign()
        {
            InitializeComponent();
        }

        public void InitControl(VmOutdoor vm)
        {
            vmOutdoor = vm;
            system = vmOutdoor.CurrentOutdoorDesign.HRWaterSystemDesignModel;
            // Only null labels are replaced, so labels that were already set, for example by an
            // earlier tank selection, survive a repeated InitControl.
            if (system.HRHotWaterModel.GeneratorTitleName == null)
            {
                system.HRHotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14031");
            }
            if (system.HRHotWaterModel.GeneratorName == null)
            {
                system.HRHotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14033");
            }

            // The view's bindings resolve against the design model, and the generator labels are
            // filled in before this assignment.
            DataContext = system;
        }

        /// <summary>
        /// 地板供暖Item添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty list has no item to clone, so the view model reloads the rooms and
                // nothing is added; with 3 rooms, the room at index 2 is cloned and the count
                // becomes 4.
                if (system.FloorHeatingModel.FloorHeatingCollection.Count <= 0)//如果没有重新获取
                {
                    vmOutdoor.HRGetHeatingRooms();
                    return;
                }
                HeatingRoomModel roomCopy = system.FloorHeatingModel.FloorHeatingCollection[system.FloorHeatingModel.FloorHeatingCollection.Count - 1].CloneObject();//克隆最后一个数据对象
                system.FloorHeatingModel.FloorHeatingCollection.Add(roomCopy);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // A bare throw rethrows the same exception with its original stack trace after it
                // has been logged.
                throw;
            }

        }

        /// <summary>
        /// 地板供暖Item删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRemoveItem_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The sender is the remove image inside a room row, and its DataContext is that
                // row's room.
                Image image = sender as Image;
                HeatingRoomModel room = image.DataContext as HeatingRoomModel;
                system.FloorHeatingModel.FloorHeatingCollection.Remove(room);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }

        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // AddedItems is empty when the selection is cleared, and the current load index is
                // then left as it is.
                if (e.AddedItems.Count > 0)
                {
                    ComboBox combox = sender as ComboBox;
                    VRFModel.HotWater.HeatingRoom cloneMark = e.AddedItems[0] as VRFModel.HotWater.HeatingRoom;
                    //给当前房间的负荷指数重新初始化
                    HeatingRoomModel o = combox.DataContext as HeatingRoomModel;
                    // Any load index the user entered is overwritten with the UI value of the
                    // newly selected room type.
                    o.HeatLoadIndex = cloneMark.m_HeatLoadIndex.UIValue;

                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }

        }

        private void ComboBox_WaterTankSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    WaterTank waterTank = e.AddedItems[0] as WaterTank;
                    //根据是否是入水箱，初始化发生器
                    if (waterTank != null && !waterTank.m_IsInSideCoil)
                    {
                        system.HRHotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14032");
                        system.HRHotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14034");
                    }
                    else
                    {
                        system.HRHotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14031");
                        system.HRHotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14033");
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }

        }

        private void TextBlock_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private void ChkFloorHeating_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ChkHotWater_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
