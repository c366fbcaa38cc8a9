/*
 * A Thumb on a device that moves it by each drag delta through VmSelectionCanvas.MoveItems. The
 * canvas is reached through the DeviceVm in DataContext and its Parent; without either, the drag
 * does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls.Primitives;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 设备拖动手柄：拖动时移动设备（已选择时移动全部已选择的设备），可撤销
    /// </summary>
    public class DragThumb : Thumb
    {
        public DragThumb()
        {
            DragDelta += DragThumb_DragDelta;
        }

        private void DragThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            DeviceVm device = DataContext as DeviceVm;
            VmSelectionCanvas vmCanvas = device == null ? null : device.Parent as VmSelectionCanvas;
            if (vmCanvas == null)
                return;
            // A selected device drags every selected DeviceVm, leaving other selected items such
            // as pipes behind; an unselected device moves alone.
            List<SelectableDesignerItemViewModelBase> items = device.IsSelected
                ? vmCanvas.SelectedItems.OfType<DeviceVm>().Cast<SelectableDesignerItemViewModelBase>().ToList()
                : new List<SelectableDesignerItemViewModelBase> { device };
            vmCanvas.MoveItems(items, e.HorizontalChange, e.VerticalChange);
        }
    }
}
