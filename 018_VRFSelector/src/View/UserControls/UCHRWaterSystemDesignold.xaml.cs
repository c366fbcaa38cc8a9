/*
 * Code-behind for a WPF user control that edits the heat-recovery water system design of the
 * current outdoor design in a VmOutdoor. InitControl must be called first. It stores the view
 * model and the design model, fills any null generator labels with localized defaults, and binds
 * the control to the model. The event handlers then change that same bound model. They add, clone
 * or remove floor-heating rows, copy a chosen room's heat load index into a row, and switch the
 * generator labels when a water tank is picked. Each handler logs any exception through
 * VRFHelper.Logger and rethrows it.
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
    /// Interaction logic for UCHRWaterSystemDesignold.xaml
    /// </summary>
    public partial class UCHRWaterSystemDesignold : UserControl
    {
        /// <summary>
        /// Set by InitControl; asked to fill the floor-heating list through HRGetHeatingRooms when
        /// it is empty.
        /// </summary>
        private VmOutdoor vmOutdoor;
        /// <summary>
        /// The same object becomes the DataContext, so the handlers' edits to it are what the
        /// bindings display.
        /// </summary>
        private HRWaterSystemDesign system;
        public UCHRWaterSystemDesignold()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only null labels get defaults, so labels already set by a loaded design or an earlier
        /// tank choice are kept.
        /// </summary>
        public void InitControl(VmOutdoor vm)
        {
            this.vmOutdoor = vm;
            this.system = this.vmOutdoor.CurrentOutdoorDesign.HRWaterSystemDesignModel;
            if (this.system.HRHotWaterModel.GeneratorTitleName == null)
            {
                this.system.HRHotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14031");
            }
            if (this.system.HRHotWaterModel.GeneratorName == null)
            {
                this.system.HRHotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14033");
            }
            // Assigned after the defaults so the bindings first read the filled-in labels.
            this.DataContext = this.system;
        }

        private void BtnAddItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty list is filled by the view model; otherwise the last row is cloned and
                // appended, e.g. three rows become four, the fourth a copy of the third.
                if (this.system.FloorHeatingModel.FloorHeatingCollection.Count <= 0)
                {
                    this.vmOutdoor.HRGetHeatingRooms();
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
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        private void BtnRemoveItem_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The clicked image's DataContext is the row template's item, so the row that owns
                // the image is the one removed.
                Image imgRemove = sender as Image;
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
                // Skips selection changes that only remove an item, where AddedItems is empty.
                if (e.AddedItems.Count > 0)
                {
                    ComboBox cb = sender as ComboBox;
                    // The combo box sits in a row, so its DataContext is that row, which receives
                    // the selected room's heat load index as a UIValue.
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
                    // A tank without an inside coil gets the W14032/W14034 labels; a tank with
                    // one, or an item that is not a WaterTank, gets back the defaults that
                    // InitControl uses.
                    if (null != tank && !tank.m_IsInSideCoil)
                    {
                        this.system.HRHotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14032");
                        this.system.HRHotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14034");
                    }
                    else
                    {
                        this.system.HRHotWaterModel.GeneratorTitleName = LanguageHelper.GetControlLanguage("W14031");
                        this.system.HRHotWaterModel.GeneratorName = LanguageHelper.GetControlLanguage("W14033");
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
    }
}
