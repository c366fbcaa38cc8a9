/*
 * Code-behind for a WPF user control that edits the water system design of the current outdoor
 * design held by a VmOutdoor. InitControl has to run before any handler. It keeps the view model
 * and the WaterSystemDesignModel, defaults null generator labels from localized text, and binds
 * the control to the model. The handlers then change the bound model directly. They grow or shrink
 * the floor-heating list, push a selected room's heat load index into its row, and relabel the
 * generator to match the chosen water tank. Every handler logs an exception before rethrowing it.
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
    /// UCWaterSystemDesign.xaml 的交互逻辑
    /// </summary>
    public partial class UCWaterSystemDesign : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Kept from InitControl; its GetHeatingRooms fills the floor-heating list when no rows
        /// exist.
        /// </summary>
        private VmOutdoor vmOutdoor;
        /// <summary>
        /// Shared with the bindings through DataContext, so edits here appear in the view.
        /// </summary>
        private WaterSystemDesign system;
        public UCWaterSystemDesign()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaves non-null labels as they are, so a design reopened after a tank choice keeps that
        /// choice's labels.
        /// </summary>
        public void InitControl(VmOutdoor vm)
        {
            this.vmOutdoor = vm;
            this.system = this.vmOutdoor.CurrentOutdoorDesign.WaterSystemDesignModel;
            if (this.system.HotWaterModel.GeneratorTitleName == null)
            {
                this.system.HotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14031");
            }
            if (this.system.HotWaterModel.GeneratorName == null)
            {
                this.system.HotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14033");
            }
            this.DataContext = this.system;
        }

        private void BtnAddItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no rows the view model supplies them; otherwise the last row's clone is
                // appended, e.g. two rows become three with the third matching the second.
                if (this.system.FloorHeatingModel.FloorHeatingCollection.Count <= 0)
                {
                    this.vmOutdoor.GetHeatingRooms();
                }
                else
                {
                    HeatingRoomModel t = this.system.FloorHeatingModel.FloorHeatingCollection[this.system.FloorHeatingModel.FloorHeatingCollection.Count - 1].CloneObject();
                    this.system.FloorHeatingModel.FloorHeatingCollection.Add(t);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }
        }

        private void BtnRemoveItem_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image imgRemove = sender as Image;
                // The row that owns the clicked image is its DataContext, and that row is removed.
                HeatingRoomModel heatingRoom = imgRemove.DataContext as HeatingRoomModel;
                this.system.FloorHeatingModel.FloorHeatingCollection.Remove(heatingRoom);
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
                // A change that only deselects has no added item and is ignored.
                if (e.AddedItems.Count > 0)
                {
                    ComboBox cb = sender as ComboBox;
                    // The row bound to this combo box takes the chosen HeatingRoom's heat load
                    // index UIValue.
                    HeatingRoomModel heatingRoom = cb.DataContext as HeatingRoomModel;
                    HeatingRoom room = e.AddedItems[0] as HeatingRoom;
                    heatingRoom.HeatLoadIndex = room.m_HeatLoadIndex.UIValue;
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
                    WaterTank tank = e.AddedItems[0] as WaterTank;
                    // A tank with no inside coil switches the labels to W14032/W14034; any other
                    // selection restores the W14031/W14033 defaults.
                    if (null != tank && !tank.m_IsInSideCoil)
                    {
                        this.system.HotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14032");
                        this.system.HotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14034");
                    }
                    else
                    {
                        this.system.HotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14031");
                        this.system.HotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14033");
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                // Rethrown with a bare throw after logging, so the caller sees the original stack.
                throw;
            }
        }

        private void BtnOutdoorUnitDeisgn_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
