/*
 * Base view model for a device on the canvas. Its box comes from the position given at
 * construction and the width and length of its DeviceData, and its connection points live in a
 * ConnectorModel that moves with it. Devices form a tree through m_UpstreamDev and m_UpstreamPipe:
 * GetRootDeviceVm climbs it, and GetDownStreamDeviceVm, overridden by branches, walks down it.
 * Derived constructors assign the connector before the data, so the data hook runs with the
 * connector already set.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布设备基类：设备数据、连接点模型及与上游设备/管道的联系
    /// </summary>
    [Serializable]
    public class DeviceVm : DesignerItemViewModelBase
    {
        private double _Angle;
        // The alignments are kept as numbers, so the model loads where WPF is absent.
        private int _VerticalAlignment;
        private int _HorizontalAlignment;
        private DeviceData _DeviceData;
        private ConnectorModel _DeviceConnector;
        private IndoorOutdoorType _IndoorOutdoorType;
        private DeviceVm _UpstreamDev;
        private DeviceVmPipe _UpstreamPipe;
        private bool _SkipPosition;
        private PointPosition _AutoPriorityPointPosition;
        private PointModel _WindowReturnHitTestPoint;
        private PointModel _WindowReturnPointConnectModel;
        private double _FixedAngel;
        private double _IncreAngel;

        /// <summary>
        /// The point becomes the top-left corner; the size stays 0 until m_DeviceData is assigned.
        /// </summary>
        public DeviceVm(Point point)
        {
            Left = point.X;
            Top = point.Y;
        }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public double Angle
        {
            get { return _Angle; }
            set { UpdateProperty(ref _Angle, value); }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return (VerticalAlignment)_VerticalAlignment; }
            set { UpdateProperty(ref _VerticalAlignment, (int)value); }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return (HorizontalAlignment)_HorizontalAlignment; }
            set { UpdateProperty(ref _HorizontalAlignment, (int)value); }
        }

        /// <summary>
        /// 设备数据
        /// </summary>
        public DeviceData m_DeviceData
        {
            get { return _DeviceData; }
            // The previous data is taken before storing so the hook receives both. Assigning null
            // stores it but skips the hook, leaving ItemWidth and ItemHeight as they were.
            set
            {
                DeviceData old = _DeviceData;
                UpdateProperty(ref _DeviceData, value);
                if (value != null)
                {
                    Device_DeviceModelChanged(old, value);
                }
            }
        }

        /// <summary>
        /// 连接点模型
        /// </summary>
        public ConnectorModel m_DeviceConnector
        {
            get { return _DeviceConnector; }
            set { UpdateProperty(ref _DeviceConnector, value); }
        }

        /// <summary>
        /// 内外机侧
        /// </summary>
        public IndoorOutdoorType m_IndoorOutdoorType
        {
            get { return _IndoorOutdoorType; }
            set { UpdateProperty(ref _IndoorOutdoorType, value); }
        }

        /// <summary>
        /// 上游设备
        /// </summary>
        public DeviceVm m_UpstreamDev
        {
            get { return _UpstreamDev; }
            set { UpdateProperty(ref _UpstreamDev, value); }
        }

        /// <summary>
        /// 上游管道
        /// </summary>
        public DeviceVmPipe m_UpstreamPipe
        {
            get { return _UpstreamPipe; }
            set { UpdateProperty(ref _UpstreamPipe, value); }
        }

        /// <summary>
        /// 为 true 时移动连接点不带动其连接的管端
        /// </summary>
        public bool m_SkipPosition
        {
            get { return _SkipPosition; }
            set { UpdateProperty(ref _SkipPosition, value); }
        }

        /// <summary>
        /// 自动连接时优先使用的连接点位置
        /// </summary>
        public PointPosition m_AutoPriorityPointPosition
        {
            get { return _AutoPriorityPointPosition; }
            set { UpdateProperty(ref _AutoPriorityPointPosition, value); }
        }

        /// <summary>
        /// 多于两个连接点时，等待用户选择连接点的管端
        /// </summary>
        public PointModel m_WindowReturnHitTestPoint
        {
            get { return _WindowReturnHitTestPoint; }
            set { UpdateProperty(ref _WindowReturnHitTestPoint, value); }
        }

        /// <summary>
        /// 用户选定的连接点
        /// </summary>
        public PointModel m_WindowReturnPointConnectModel
        {
            get { return _WindowReturnPointConnectModel; }
            set { UpdateProperty(ref _WindowReturnPointConnectModel, value); }
        }

        /// <summary>
        /// 右键菜单中输入的固定旋转角度
        /// </summary>
        public double m_FixedAngel
        {
            get { return _FixedAngel; }
            set { UpdateProperty(ref _FixedAngel, value); }
        }

        /// <summary>
        /// 右键菜单中输入的增量旋转角度
        /// </summary>
        public double m_IncreAngel
        {
            get { return _IncreAngel; }
            set { UpdateProperty(ref _IncreAngel, value); }
        }

        /// <summary>
        /// 移入图层
        /// </summary>
        public void EditLayerGuid(Guid layerGuid)
        {
            // Without device data the call does nothing.
            if (m_DeviceData != null)
                m_DeviceData.m_LayerGuid = layerGuid;
        }

        /// <summary>
        /// 设备数据变化
        /// </summary>
        protected virtual void Device_DeviceModelChanged(DeviceData OldData, DeviceData NewData)
        {
            // Data width maps to the horizontal size and data length to the vertical, so m_Width
            // 800 and m_Length 400 give an 800 by 400 box. Overrides replace this unless they call
            // the base method.
            ItemWidth = NewData.m_Width;
            ItemHeight = NewData.m_Length;
        }

        /// <summary>
        /// 设备中心点
        /// </summary>
        public PointModel GetCenterPositionPoint()
        {
            // Left 100, Top 50 and a 40 by 20 size give (120, 60); each call returns a new point
            // marked IsFree.
            return new PointModel(Left + ItemWidth / 2, Top + ItemHeight / 2, PointStatus.IsFree);
        }

        /// <summary>
        /// 设备的上游连接点（优先位置所在的点）
        /// </summary>
        public PointModel GetConnectionPositionPoint()
        {
            // Without a connector model, as on a main pipe object, the centre is used instead.
            if (m_DeviceConnector == null)
                return GetCenterPositionPoint();
            return m_DeviceConnector.GetUpstreamPointModel(m_AutoPriorityPointPosition);
        }

        /// <summary>
        /// 沿上游找到根设备；没有上游设备时即为自身
        /// </summary>
        public virtual DeviceVm GetRootDeviceVm()
        {
            // Each call climbs one upstream link, so for A whose upstream is B, whose upstream is
            // C with none, A returns C. Only a device naming itself as upstream is caught here;
            // DeviceVmMainPipe overrides this to stop the climb.
            if (m_UpstreamDev != null && m_UpstreamDev != this)
                return m_UpstreamDev.GetRootDeviceVm();
            return this;
        }

        /// <summary>
        /// 垂直镜像翻转
        /// </summary>
        public void VerticalMirrorFlip(bool isFlip)
        {
            // False leaves the flag alone and true toggles it, so two calls with true restore it.
            if (isFlip && m_DeviceData != null)
            {
                m_DeviceData.m_IsVerticalMirrorFlip = !m_DeviceData.m_IsVerticalMirrorFlip;
            }
        }

        /// <summary>
        /// 按偏移移动设备及其连接点
        /// </summary>
        public void MoveDeviceOffsetPoint(double dx, double dy)
        {
            // The box and the connector points shift by the same offset so the points stay on the
            // device; dx 10, dy -5 moves Left 100 to 110 and Top 50 to 45.
            Left += dx;
            Top += dy;
            if (m_DeviceConnector != null)
                m_DeviceConnector.MoveConnectPoint(dx, dy);
        }

        /// <summary>
        /// 断开连接点
        /// </summary>
        public virtual void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition)
        {
            // The position is passed straight to the connector; with no connector, nothing
            // happens.
            if (m_DeviceConnector != null)
                m_DeviceConnector.DisConnect(pointPosition);
        }

        /// <summary>
        /// 下游设备
        /// </summary>
        public virtual ObservableCollection<DeviceVm> GetDownStreamDeviceVm()
        {
            // A plain device is a leaf: the list holds only itself, and branch classes add what
            // lies below.
            ObservableCollection<DeviceVm> returnValue = new ObservableCollection<DeviceVm>();
            returnValue.Add(this);
            return returnValue;
        }
    }
}
