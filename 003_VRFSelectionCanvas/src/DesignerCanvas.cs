/*
 * Holds the pointer state of the selection canvas and completes copy and move drags. While
 * dragging, a tool is assigned to ToolCopyDevice or ToolMovingDevice. Setting it back to null
 * removes the tool preview from the VmSelectionCanvas in DataContext, applies the offset from the
 * tool's origin to its end point, and resets the mouse status to Free. SetScale resizes background
 * items and remeasures. MeasureOverride sizes the canvas to its furthest child so scrolling can
 * reach it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布控件：管道夹点、连接点与工具在画布上的当前对象
    /// </summary>
    public partial class DesignerCanvas : Canvas
    {
        private ToolVmCopyDevice toolCopyDevice;
        private ToolVmMovingDevice toolMovingDevice;

        /// <summary>
        /// 画布请求宿主执行的操作
        /// </summary>
        public event CanvasActionDelegate CanvasActionEvent;

        public delegate void CanvasActionDelegate(object sender, CanvasAction action);

        /// <summary>
        /// 正在拖动的管道中间点
        /// </summary>
        public PipeMiddlePoint DragPipeMiddlePoint { get; set; }

        /// <summary>
        /// 鼠标所在的连接点
        /// </summary>
        public PipeConnector HitPipeConnector { get; set; }

        /// <summary>
        /// 鼠标所在的设备
        /// </summary>
        public DeviceVm HitDeviceVm { get; set; }

        /// <summary>
        /// 鼠标所在的管道
        /// </summary>
        public DeviceVmPipe HitDeviceVmPipe { get; set; }

        /// <summary>
        /// 右键菜单所在的设备
        /// </summary>
        public DeviceVm EditDeviceVm { get; set; }

        /// <summary>
        /// 右键菜单所在的连接点
        /// </summary>
        public PointModel EditPipeConnector { get; set; }

        /// <summary>
        /// 快速连管选中的设备
        /// </summary>
        public ObservableCollection<DeviceVm> QuickSelectDevices { get; set; } = new ObservableCollection<DeviceVm>();

        /// <summary>
        /// 快速连管选中的主管
        /// </summary>
        public DeviceVmPipe QuickSelectMainPipe { get; set; }

        /// <summary>
        /// 复制设备工具；放开鼠标后置空，这时把复制的设备放到终点
        /// </summary>
        public ToolVmCopyDevice ToolCopyDevice
        {
            get { return toolCopyDevice; }
            // The old tool is read before the field changes, so FinishCopyDevice runs with the
            // property already null. Only a change from non-null to null finishes the copy;
            // swapping one tool for another drops the first without placing anything.
            set
            {
                ToolVmCopyDevice tool = toolCopyDevice;
                toolCopyDevice = value;
                if (tool != null && value == null)
                {
                    FinishCopyDevice(tool);
                }
            }
        }

        /// <summary>
        /// 移动设备工具；放开鼠标后置空，这时把设备移到终点
        /// </summary>
        public ToolVmMovingDevice ToolMovingDevice
        {
            get { return toolMovingDevice; }
            // Same rule as ToolCopyDevice: only a change from non-null to null runs
            // FinishMovingDevice.
            set
            {
                ToolVmMovingDevice tool = toolMovingDevice;
                toolMovingDevice = value;
                if (tool != null && value == null)
                {
                    FinishMovingDevice(tool);
                }
            }
        }

        private void FinishMovingDevice(ToolVmMovingDevice tool)
        {
            // Without a VmSelectionCanvas in DataContext nothing happens, not even the status
            // reset.
            VmSelectionCanvas vmCanvas = DataContext as VmSelectionCanvas;
            if (vmCanvas == null)
                return;
            // The tool only previews; it leaves the canvas when the move ends.
            vmCanvas.Items.Remove(tool);
            // A missing end point or a zero offset skips the move; origin (100, 50) and end (130,
            // 50) move the tool's devices by dx 30, dy 0.
            if (tool.EndPoint != null)
            {
                double dx = tool.EndPoint.X - tool.OriginPoint.X;
                double dy = tool.EndPoint.Y - tool.OriginPoint.Y;
                if (dx != 0 || dy != 0)
                {
                    vmCanvas.MoveItems(tool.Devices.Cast<SelectableDesignerItemViewModelBase>(), dx, dy);
                }
            }
            vmCanvas.m_MouseOperationStatus = VRFCommon.Enum.MouseOperationStatus.Free;
        }

        private void FinishCopyDevice(ToolVmCopyDevice tool)
        {
            VmSelectionCanvas vmCanvas = DataContext as VmSelectionCanvas;
            if (vmCanvas == null)
                return;
            vmCanvas.Items.Remove(tool);
            // The tool's own devices are shifted, connectors included, and added as the copies. A
            // zero offset still adds them, but a missing end point or an empty tool adds nothing
            // and raises no event.
            if (tool.EndPoint != null && tool.Devices.Count != 0)
            {
                double dx = tool.EndPoint.X - tool.OriginPoint.X;
                double dy = tool.EndPoint.Y - tool.OriginPoint.Y;
                ObservableCollection<SelectableDesignerItemViewModelBase> copies = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                foreach (DeviceVm device in tool.Devices)
                {
                    device.MoveDeviceOffsetPoint(dx, dy);
                    copies.Add(device);
                }
                vmCanvas.AddItemsCommand.Execute(copies);
                // The copies are new indoor units: the host puts them into the project.
                CanvasActionEvent?.Invoke(this, CanvasAction.ReselectIndoor);
            }
            vmCanvas.m_MouseOperationStatus = VRFCommon.Enum.MouseOperationStatus.Free;
        }

        /// <summary>
        /// 比例尺：画布上量得的长度对应输入的实际长度，底图按此比例缩放
        /// </summary>
        public void SetScale(double canvasLength, double realLength)
        {
            VmSelectionCanvas vmCanvas = DataContext as VmSelectionCanvas;
            // Non-positive lengths are ignored, which also keeps the division below away from
            // zero.
            if (vmCanvas == null || canvasLength <= 0 || realLength <= 0)
                return;
            // A 200-unit line on the canvas for 1000 real units gives scale 5, so a background at
            // Left 10 with width 300 becomes Left 50 with width 1500. Only background items
            // change.
            double scale = realLength / canvasLength;
            foreach (DeviceVmBackground background in vmCanvas.Items.OfType<DeviceVmBackground>())
            {
                background.Left *= scale;
                background.Top *= scale;
                background.ItemWidth *= scale;
                background.ItemHeight *= scale;
            }
            // Scaled backgrounds can change the canvas extent, so the canvas is measured again.
            InvalidateMeasure();
        }

        /// <summary>
        /// 画布大小随图元扩展，滚动条才能到达所有图元
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // Starting from 0 by 0, the size grows to the furthest right and bottom edge, and the
            // constraint is not used as a limit. A child at Left 50 with desired width 100 needs
            // width 150. A child without Canvas.Left/Top counts as at 0, and children reporting a
            // NaN size are left out.
            Size size = new Size();
            foreach (UIElement element in InternalChildren)
            {
                double left = GetLeft(element);
                double top = GetTop(element);
                left = double.IsNaN(left) ? 0 : left;
                top = double.IsNaN(top) ? 0 : top;

                element.Measure(constraint);
                Size desiredSize = element.DesiredSize;
                if (!double.IsNaN(desiredSize.Width) && !double.IsNaN(desiredSize.Height))
                {
                    size.Width = Math.Max(size.Width, left + desiredSize.Width);
                    size.Height = Math.Max(size.Height, top + desiredSize.Height);
                }
            }
            return size;
        }
    }
}
