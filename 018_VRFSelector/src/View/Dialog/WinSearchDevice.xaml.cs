/*
 * A dialog that searches the drawing's devices for the text in the search box and lists them, and
 * a double-click on a listed device centres the selection canvas on that device. The constructor
 * keeps the drawing view model and canvas that are passed in, and later searches and double-clicks
 * reuse them. It makes the search view model the data context and runs a first search with the
 * box's starting text. It also shows the working floor's name when the canvas's data context is a
 * VmSelectionCanvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.SelectionCanvasControls;
using VRFSelector.ViewModel;

namespace VRFSelector.View.Dialog
{
    public partial class WinSearchDevice : BaseWindow
    {
        private VmSearchDevice vmSearchDevice;
        private VmDrawing vm;
        private SelectionCanvas canvas;

        public WinSearchDevice(SelectionCanvas selectionCanvas, VmDrawing vmDrawing)
        {
            // The language is set from the current culture before InitializeComponent, so bindings
            // format values for that culture.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);     
            InitializeComponent();
            LanguageHelper.GetElement(this);

            vmSearchDevice = new VmSearchDevice();
            vm = vmDrawing;
            canvas = selectionCanvas;
            this.DataContext = vmSearchDevice;
            vmSearchDevice.Search(vm, SearchText.Text);

            var canvasVM = selectionCanvas.DataContext as VRFSelectionCanvas.VmSelectionCanvas;
            if (canvasVM != null)
            {
                // If no floor node matches the working layer's floor, the label is left empty.
                FloorName.Text = vmDrawing.m_VmRoomDevManagement.GetFloorNode(canvasVM.m_WorkingLayer.FloorGuid)?.Name ?? string.Empty;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DeviceList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Point position = e.GetPosition(DeviceList);
            // If the hit test at the click point finds nothing, the method returns and the
            // double-click does nothing.
            HitTestResult result = VisualTreeHelper.HitTest(DeviceList, position);
            if (result == null) return;

            // The method walks up from the visual that was hit to its row. A click outside any row
            // gives null and is ignored.
            ListViewItem item = Utils.FindVisualParent<ListViewItem>(result.VisualHit);
            if (item != null)
            {
                DeviceInfo info = item.DataContext as DeviceInfo;
                // The device is looked up on its own floor's canvas, which need not be the working
                // floor.
                BuildFloorNode floor = vm.m_VmRoomDevManagement.GetFloorNode(info.m_floorGuid);
                if (floor != null)
                {
                    canvas.FocusCanvasCenterToDevice(floor.m_Canvas.GetItems(info.m_deviceGuid));
                }
            }
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            vmSearchDevice.Search(vm, SearchText.Text);
        }
    }
}
