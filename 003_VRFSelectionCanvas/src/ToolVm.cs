/*
 * Defines the temporary canvas items that tools draw. A base class carries floor and layer data.
 * Device drag tools handle copying and moving, and there are polyline, scale, ranging and area
 * rulers. The device tools record the dragged device, the whole group, the start point at the
 * dragged device's centre, and the preview and end points. The copy tool also bounds how far up
 * and left its end point may go. The rulers keep their points in observable collections that raise
 * change events as points are added.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布工具基类
    /// </summary>
    [Serializable]
    public partial class ToolVm : DesignerItemViewModelBase
    {
        private ToolData _ToolData = new ToolData();

        public ToolVm()
        {
            // Every tool here keeps BlockType.Tool, since no subclass in this file sets another.
            m_BlockType = BlockType.Tool;
        }

        /// <summary>
        /// 工具所在的楼层与图层
        /// </summary>
        public ToolData m_ToolData
        {
            get { return _ToolData; }
            set { UpdateProperty(ref _ToolData, value); }
        }
    }

    /// <summary>
    /// 拖动设备的工具：起点为所拖设备的中心，终点确定后整组设备按位移处理
    /// </summary>
    [Serializable]
    public partial class ToolVmDevice : ToolVm
    {
        private PointModel _PreviewPoint;
        private PointModel _EndPoint;

        public ToolVmDevice(DeviceVm deviceVm, IList devices)
        {
            DeviceVm = deviceVm;
            // OfType drops null entries and anything that is not a DeviceVm. Because the result is
            // copied into a new collection, later changes to devices are not seen.
            Devices = new ObservableCollection<DeviceVm>(devices.OfType<DeviceVm>());
            OriginPoint = deviceVm.GetCenterPositionPoint();
            // The preview starts at the origin; EndPoint stays null until a drop is recorded.
            _PreviewPoint = new PointModel(OriginPoint);
        }

        /// <summary>
        /// 鼠标所拖的设备
        /// </summary>
        public DeviceVm DeviceVm { get; private set; }

        /// <summary>
        /// 一起处理的设备
        /// </summary>
        public ObservableCollection<DeviceVm> Devices { get; private set; }

        public PointModel OriginPoint { get; private set; }

        public PointModel PreviewPoint
        {
            get { return _PreviewPoint; }
            set { UpdateProperty(ref _PreviewPoint, value); }
        }

        /// <summary>
        /// 放开鼠标时的位置；为空表示没有移动
        /// </summary>
        public PointModel EndPoint
        {
            get { return _EndPoint; }
            set { UpdateProperty(ref _EndPoint, value); }
        }
    }

    /// <summary>
    /// 复制设备工具
    /// </summary>
    [Serializable]
    public partial class ToolVmCopyDevice : ToolVmDevice
    {
        /// <summary>
        /// Example: an origin of (300, 200), with devices at Left 100 and 250 and Top 50 and 120,
        /// gives (200, 150). Moving by end point minus origin, an end point there puts the leftmost
        /// copy at Left 0 and the topmost at Top 0. With no devices, both minima are 0 and
        /// DiffLeftTop equals the origin.
        /// </summary>
        public ToolVmCopyDevice(DeviceVm deviceVm, IList devices)
            : base(deviceVm, devices)
        {
            // The origin may come no nearer the canvas edge than this, so no copy lands left of
            // or above the canvas.
            DiffLeftTop = new PointModel(OriginPoint.X - Devices.Select(item => item.Left).DefaultIfEmpty(0).Min(),
                OriginPoint.Y - Devices.Select(item => item.Top).DefaultIfEmpty(0).Min());
        }

        /// <summary>
        /// 终点的最小坐标
        /// </summary>
        public PointModel DiffLeftTop { get; private set; }
    }

    /// <summary>
    /// 移动设备工具
    /// </summary>
    [Serializable]
    public partial class ToolVmMovingDevice : ToolVmDevice
    {
        /// <summary>
        /// Adds no state; the type alone tells a move drag from a copy drag.
        /// </summary>
        public ToolVmMovingDevice(DeviceVm deviceVm, IList devices)
            : base(deviceVm, devices)
        {
        }
    }

    /// <summary>
    /// 折线尺：已确定的点与跟随鼠标的预览点
    /// </summary>
    [Serializable]
    public class ToolVmRuler : ToolVm
    {
        private ObservableCollection<PointModel> _Points = new ObservableCollection<PointModel>();
        private ObservableCollection<PointModel> _PreviewPoints = new ObservableCollection<PointModel>();

        /// <summary>
        /// 在点击处开始画：一个已确定的点加一个预览点
        /// </summary>
        public ToolVmRuler(Point point)
        {
            // Creates two separate PointModel objects at the click, one in each collection.
            _Points.Add(new PointModel(point));
            _PreviewPoints.Add(new PointModel(point));
        }

        public ObservableCollection<PointModel> Points
        {
            get { return _Points; }
            set { UpdateProperty(ref _Points, value); }
        }

        public ObservableCollection<PointModel> PreviewPoints
        {
            get { return _PreviewPoints; }
            set { UpdateProperty(ref _PreviewPoints, value); }
        }
    }

    /// <summary>
    /// 比例尺
    /// </summary>
    [Serializable]
    public class ToolVmScaleRuler : ToolVmRuler
    {
        /// <summary>
        /// Holds the same state as the polyline ruler; only the type differs, as with the ranging
        /// ruler below.
        /// </summary>
        public ToolVmScaleRuler(Point point)
            : base(point)
        {
        }
    }

    /// <summary>
    /// 测距尺
    /// </summary>
    [Serializable]
    public class ToolVmRangingRuler : ToolVmRuler
    {
        public ToolVmRangingRuler(Point point)
            : base(point)
        {
        }
    }

    /// <summary>
    /// 面积尺：轮廓点，起画时为起点与跟随鼠标的点
    /// </summary>
    [Serializable]
    public class ToolVmAreaRuler : ToolVm
    {
        private ObservableCollection<PointModel> _Points = new ObservableCollection<PointModel>();

        public ToolVmAreaRuler(Point point)
        {
            // Creates two separate objects, so moving the trailing point leaves the start fixed.
            _Points.Add(new PointModel(point));
            _Points.Add(new PointModel(point));
        }

        public ObservableCollection<PointModel> Points
        {
            get { return _Points; }
            set { UpdateProperty(ref _Points, value); }
        }
    }
}
