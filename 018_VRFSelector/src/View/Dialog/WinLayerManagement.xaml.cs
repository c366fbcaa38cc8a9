/*
 * Drives a dialog that sets view flags (lock, display, connector, capacity, tag) for floor layers
 * on the canvas held by the VmLayerManagement passed in, and creates or deletes layers. The view
 * model is the DataContext, so toggle state lives in its fields and in each LayerManagement item,
 * and the click handlers forward that state to VmCanvas. A new layer is built in a hidden panel.
 * Opening the panel calls InitNewLayer, choosing a system reveals the layer controls, and Create
 * passes the prepared layer to the canvas. IsWinClose lets the owner see that the window has
 * closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelector.Common;
using VRFSelector.ViewModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinLayerManagement.xaml 的交互逻辑
    /// </summary>
    public partial class WinLayerManagement : BaseWindow
    {
        /// <summary>
        /// Supplies the canvas and the shared flags and new-layer fields that every handler below
        /// reads.
        /// </summary>
        VmLayerManagement vmLayer = null;
        /// <summary>
        /// Set to true only by the Closed handler, so the owner can poll it for a window that is
        /// not shown modally.
        /// </summary>
        public bool IsWinClose = false;
        public WinLayerManagement(VmLayerManagement vm, bool IsNewLayer = false)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            vmLayer = vm;
            this.DataContext = vmLayer;
            // Reads the layer count once, at construction.
            LayerCount.Text = vmLayer.VmCanvas.m_Layers.Count.ToString();
            // When opened for a new layer, the create panel is shown and prepared before the
            // window appears, the same as pressing the add-layer button.
            if (IsNewLayer)
            {
                NewLayerPanl.Visibility = Visibility.Visible;
                Init();
            }

        }

        private void WinLayermanagement_Loaded(object sender, RoutedEventArgs e)
        {
            // Each header toggle starts checked only if the canvas reports that the flag is set
            // for all devices.
            m_Lock.IsChecked = vmLayer.VmCanvas.IsAllLockSelect();
            m_Display.IsChecked = vmLayer.VmCanvas.IsAllDisplaySelect();
            m_Connector.IsChecked = vmLayer.VmCanvas.IsAllConnectorSelect();
            m_Capacity.IsChecked = vmLayer.VmCanvas.IsAllCapacitySelect();
            m_Tag.IsChecked = vmLayer.VmCanvas.IsAllTagSelect();
        }
        private void WinLayermanagement_Closed(object sender, EventArgs e)
        {
            IsWinClose = true;
        }
        //set device lock status
        private void SetAllDeviceLockStatus_Click(object sender, RoutedEventArgs e)
        {
            // Applies the view model's current lock flag to every device in one call; the four
            // handlers below do the same for their own flags.
            vmLayer.VmCanvas.SetAllDeviceLockStatus(vmLayer.m_Lock);
        }
        //set device display status
        private void SetAllDeviceDisplayStatus_Click(object sender, RoutedEventArgs e)
        {
            vmLayer.VmCanvas.SetAllDeviceDisplayStatus(vmLayer.m_Display);
        }
        //set device connector point status
        private void SetAllDeviceConnectorStatus_Click(object sender, RoutedEventArgs e)
        {
            vmLayer.VmCanvas.SetAllDeviceConnectorStatus(vmLayer.m_Connector);
        }
        //set device capacity status
        private void SetAllDeviceCapacityStatus_Click(object sender, RoutedEventArgs e)
        {
            vmLayer.VmCanvas.SetAllDeviceCapacityStatus(vmLayer.m_Capacity);
        }
        //set device tag status
        private void SetAllDeviceTagStatus_Click(object sender, RoutedEventArgs e)
        {
            vmLayer.VmCanvas.SetAllDeviceTagStatus(vmLayer.m_Tag);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnAddLayer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the bubbling MouseDown as handled keeps it from reaching the window's
            // MouseDown handler, which hides the panel whenever it is visible and would close it
            // right after it opens.
            e.Handled = true;
            NewLayerPanl.Visibility = Visibility.Visible;
            Init();
        }

        private void Init()
        {
            // Resets the view model's new-layer data before the panel is used.
            vmLayer.InitNewLayer();
        }

        private void SelectedSys_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SystemInfo cbi = SelectedSys.SelectedItem as SystemInfo;
            if (cbi != null)
            {
                // Guid.Empty is treated as no real system, so the layer controls stay hidden, just
                // as they are when nothing is selected.
                if (cbi.m_sysGuid == Guid.Empty)
                {
                    LayerContral.Visibility = Visibility.Hidden;
                }
                else
                {
                    LayerContral.Visibility = Visibility.Visible;
                }
            }
            else
            {
                LayerContral.Visibility = Visibility.Hidden;
            }
        }

        private void BtnCreate_Click(object sender, RoutedEventArgs e)
        {
            SystemInfo cbi = SelectedSys.SelectedItem as SystemInfo;
            if (cbi != null)
            {
                // When a system is chosen, the device status is set for the new layer using the
                // layer-control settings and that system's Guid before the layer is added. With
                // Guid.Empty this still runs and passes the empty Guid.
                vmLayer.VmCanvas.SetDeviceLayerStatus(vmLayer.m_NewLayer, vmLayer.m_LayerContral, cbi.m_sysGuid);
            }
            // The layer is added even when no system is selected.
            vmLayer.VmCanvas.AddLayer(vmLayer.m_NewLayer);

            NewLayerPanl.Visibility = Visibility.Hidden;

        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            NewLayerPanl.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A click anywhere in the window that is not marked handled closes the create panel
        /// without adding a layer.
        /// </summary>
        private void WinLayermanagement_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NewLayerPanl.Visibility == Visibility.Visible)
            {
                NewLayerPanl.Visibility = Visibility.Hidden;
            }
        }

        private void m_Lock_Click(object sender, RoutedEventArgs e)
        {
            // Only acts on a multi-selection: the clicked toggle's state is copied onto every
            // selected layer, so one click sets, say, three layers to locked.
            if (LayerList.SelectedItems.Count > 1)
            {
                RibbonToggleButton rbtn = e.OriginalSource as RibbonToggleButton;
                foreach (var item in LayerList.SelectedItems)
                {
                    LayerManagement layer = item as LayerManagement;
                    // Each selected item is assumed to be a LayerManagement and the click source a
                    // RibbonToggleButton with a non-null IsChecked.
                    layer.m_Lock = rbtn.IsChecked.Value;
                }
            }
        }

        private void m_Display_Click(object sender, RoutedEventArgs e)
        {
            if (LayerList.SelectedItems.Count > 1)
            {
                RibbonToggleButton rbtn = e.OriginalSource as RibbonToggleButton;
                foreach (var item in LayerList.SelectedItems)
                {
                    LayerManagement layer = item as LayerManagement;
                    layer.m_Display = rbtn.IsChecked.Value;
                }
            }
        }

        private void m_Connector_Click(object sender, RoutedEventArgs e)
        {
            if (LayerList.SelectedItems.Count > 1)
            {
                RibbonToggleButton rbtn = e.OriginalSource as RibbonToggleButton;
                foreach (var item in LayerList.SelectedItems)
                {
                    LayerManagement layer = item as LayerManagement;
                    layer.m_Connector = rbtn.IsChecked.Value;
                }
            }
        }

        private void m_Tag_Click(object sender, RoutedEventArgs e)
        {
            if (LayerList.SelectedItems.Count > 1)
            {
                RibbonToggleButton rbtn = e.OriginalSource as RibbonToggleButton;
                foreach (var item in LayerList.SelectedItems)
                {
                    LayerManagement layer = item as LayerManagement;
                    layer.m_Tag = rbtn.IsChecked.Value;
                }
            }
        }

        /// <summary>
        /// Handles a delete Button; the row's LayerManagement arrives through the button's
        /// DataContext, and a missing one does nothing.
        /// </summary>
        private void DelLayer_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                var layer = (sender as Button).DataContext as LayerManagement;
                if (layer != null)
                {
                    vmLayer.VmCanvas.DeleteFloorLayer(layer.LayerGuid);
                }
                    
            }
        }

        /// <summary>
        /// Overload for an Image used as the delete control via a mouse-button event; it deletes by
        /// LayerGuid in the same way.
        /// </summary>
        private void DelLayer_Click(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image)
            {
                
                var layer = (sender as Image).DataContext as LayerManagement;
                if (layer != null)
                {
                    vmLayer.VmCanvas.DeleteFloorLayer(layer.LayerGuid);
                }
            }
        }
    }
}
