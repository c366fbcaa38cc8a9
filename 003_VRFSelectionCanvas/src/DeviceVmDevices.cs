/*
 * Concrete canvas devices: indoor and outdoor units, Y, four-way and eight-way branches, and the
 * main pipe object that links an outdoor unit straight to indoor units. Each constructor sets
 * m_BlockType, creates the connector model matching its kind, and then assigns the data, whose
 * hook sizes the box. Branch classes keep one pipe per outlet and report the devices below them by
 * following each pipe's m_NextDev and recursing through GetDownStreamDeviceVm.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 室内机
    /// </summary>
    [Serializable]
    public class DeviceVmIndoor : DeviceVm
    {
        public DeviceVmIndoor(Point point, DeviceData data)
            : base(point)
        {
            m_BlockType = BlockType.Indoor;
            m_IndoorOutdoorType = IndoorOutdoorType.Indoor;
            m_DeviceConnector = new DeviceConnectorModel(this);
            m_DeviceData = data;
        }
    }

    /// <summary>
    /// 室外机：放置时归入给定系统
    /// </summary>
    [Serializable]
    public class DeviceVmOutdoor : DeviceVm
    {
        /// <summary>
        /// The system guid is written into the given data object itself, so the caller's instance
        /// carries it as well; it is set after the data is assigned.
        /// </summary>
        public DeviceVmOutdoor(Point point, DeviceData data, Guid sysGuid)
            : base(point)
        {
            m_BlockType = BlockType.Outdoor;
            m_IndoorOutdoorType = IndoorOutdoorType.Outdoor;
            m_DeviceConnector = new DeviceConnectorModel(this);
            m_DeviceData = data;
            m_DeviceData.m_SysGuid = sysGuid;
        }
    }

    /// <summary>
    /// 分歧管基类：总管一端
    /// </summary>
    [Serializable]
    public class DeviceVmBranch : DeviceVm
    {
        /// <summary>
        /// The total pipe is not followed when downstream devices are collected.
        /// </summary>
        private DeviceVmPipe _PipeTotal;

        public DeviceVmBranch(Point point)
            : base(point)
        {
        }

        /// <summary>
        /// 总管
        /// </summary>
        public DeviceVmPipe m_PipeTotal
        {
            get { return _PipeTotal; }
            set { UpdateProperty(ref _PipeTotal, value); }
        }

        /// <summary>
        /// 分支管下游的设备
        /// </summary>
        protected ObservableCollection<DeviceVm> GetDownStreamDeviceVm(params DeviceVmPipe[] branches)
        {
            // Walks depth-first in outlet order, with the branch itself first: a Y whose outlet 1
            // leads to indoor A and whose outlet 2 leads to Y2 feeding B and C gives [Y, A, Y2, B,
            // C]. Unconnected outlets (a null pipe or no next device) are skipped, so a T4 with
            // two pipes still works. A pipe leading straight back to this branch is ignored, and a
            // device reached twice is listed twice.
            ObservableCollection<DeviceVm> returnValue = new ObservableCollection<DeviceVm>();
            returnValue.Add(this);
            foreach (DeviceVmPipe pipe in branches)
            {
                if (pipe != null && pipe.m_NextDev != null && pipe.m_NextDev != this)
                {
                    foreach (DeviceVm dev in pipe.m_NextDev.GetDownStreamDeviceVm())
                        returnValue.Add(dev);
                }
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Y 型分歧管
    /// </summary>
    [Serializable]
    public class DeviceVmBranchY : DeviceVmBranch
    {
        private DeviceVmPipe _PipeBranch1;
        private DeviceVmPipe _PipeBranch2;

        public DeviceVmBranchY(Point point, DeviceData data)
            : base(point)
        {
            // Unlike indoor and outdoor units, branches leave m_IndoorOutdoorType at Default.
            m_BlockType = BlockType.BranchY;
            m_DeviceConnector = new BranchYConnectorModel(this);
            m_DeviceData = data;
        }

        public DeviceVmPipe m_PipeBranch1
        {
            get { return _PipeBranch1; }
            set { UpdateProperty(ref _PipeBranch1, value); }
        }

        public DeviceVmPipe m_PipeBranch2
        {
            get { return _PipeBranch2; }
            set { UpdateProperty(ref _PipeBranch2, value); }
        }

        /// <summary>
        /// 插入管道时总管点与第一分支点先落在插入点上，布局后由连接点控件重新定位设备
        /// </summary>
        public void InitBranchYInsertPointPosition()
        {
            // The cast relies on the constructor having set a BranchYConnectorModel; any other
            // connector type there would throw InvalidCastException.
            BranchYConnectorModel connector = (BranchYConnectorModel)m_DeviceConnector;
            // Both the total point and the first branch point go to the top-left corner; branch 2
            // stays where it was.
            connector.TotalConnector.SetPoint(Left, Top);
            connector.Branch1Connector.SetPoint(Left, Top);
        }

        public override ObservableCollection<DeviceVm> GetDownStreamDeviceVm()
        {
            return GetDownStreamDeviceVm(m_PipeBranch1, m_PipeBranch2);
        }
    }

    /// <summary>
    /// 四分歧管
    /// </summary>
    [Serializable]
    public class DeviceVmBranchT4 : DeviceVmBranch
    {
        private DeviceVmPipe _PipeBranch1;
        private DeviceVmPipe _PipeBranch2;
        private DeviceVmPipe _PipeBranch3;
        private DeviceVmPipe _PipeBranch4;

        public DeviceVmBranchT4(Point point, DeviceData data)
            : base(point)
        {
            m_BlockType = BlockType.BranchT4;
            m_DeviceConnector = new BranchT4ConnectorModel(this);
            m_DeviceData = data;
        }

        public DeviceVmPipe m_PipeBranch1 { get { return _PipeBranch1; } set { UpdateProperty(ref _PipeBranch1, value); } }
        public DeviceVmPipe m_PipeBranch2 { get { return _PipeBranch2; } set { UpdateProperty(ref _PipeBranch2, value); } }
        public DeviceVmPipe m_PipeBranch3 { get { return _PipeBranch3; } set { UpdateProperty(ref _PipeBranch3, value); } }
        public DeviceVmPipe m_PipeBranch4 { get { return _PipeBranch4; } set { UpdateProperty(ref _PipeBranch4, value); } }

        public override ObservableCollection<DeviceVm> GetDownStreamDeviceVm()
        {
            return GetDownStreamDeviceVm(m_PipeBranch1, m_PipeBranch2, m_PipeBranch3, m_PipeBranch4);
        }
    }

    /// <summary>
    /// 八分歧管
    /// </summary>
    [Serializable]
    public class DeviceVmBranchT8 : DeviceVmBranch
    {
        private DeviceVmPipe _PipeBranch1;
        private DeviceVmPipe _PipeBranch2;
        private DeviceVmPipe _PipeBranch3;
        private DeviceVmPipe _PipeBranch4;
        private DeviceVmPipe _PipeBranch5;
        private DeviceVmPipe _PipeBranch6;
        private DeviceVmPipe _PipeBranch7;
        private DeviceVmPipe _PipeBranch8;

        public DeviceVmBranchT8(Point point, DeviceData data)
            : base(point)
        {
            m_BlockType = BlockType.BranchT8;
            m_DeviceConnector = new BranchT8ConnectorModel(this);
            m_DeviceData = data;
        }

        public DeviceVmPipe m_PipeBranch1 { get { return _PipeBranch1; } set { UpdateProperty(ref _PipeBranch1, value); } }
        public DeviceVmPipe m_PipeBranch2 { get { return _PipeBranch2; } set { UpdateProperty(ref _PipeBranch2, value); } }
        public DeviceVmPipe m_PipeBranch3 { get { return _PipeBranch3; } set { UpdateProperty(ref _PipeBranch3, value); } }
        public DeviceVmPipe m_PipeBranch4 { get { return _PipeBranch4; } set { UpdateProperty(ref _PipeBranch4, value); } }
        public DeviceVmPipe m_PipeBranch5 { get { return _PipeBranch5; } set { UpdateProperty(ref _PipeBranch5, value); } }
        public DeviceVmPipe m_PipeBranch6 { get { return _PipeBranch6; } set { UpdateProperty(ref _PipeBranch6, value); } }
        public DeviceVmPipe m_PipeBranch7 { get { return _PipeBranch7; } set { UpdateProperty(ref _PipeBranch7, value); } }
        public DeviceVmPipe m_PipeBranch8 { get { return _PipeBranch8; } set { UpdateProperty(ref _PipeBranch8, value); } }

        public override ObservableCollection<DeviceVm> GetDownStreamDeviceVm()
        {
            // All eight outlets are passed in order; null ones are skipped by the base walk.
            return GetDownStreamDeviceVm(m_PipeBranch1, m_PipeBranch2, m_PipeBranch3, m_PipeBranch4,
                m_PipeBranch5, m_PipeBranch6, m_PipeBranch7, m_PipeBranch8);
        }
    }

    /// <summary>
    /// 主管：室外机与室内机直接相连时，两端设备的上游指向此对象，其上游为室外机
    /// </summary>
    [Serializable]
    public class DeviceVmMainPipe : DeviceVm
    {
        private DeviceVmPipe _MainPipe;

        /// <summary>
        /// No connector and no data are set, so the box stays 0 by 0 at (0, 0), and
        /// GetConnectionPositionPoint returns (0, 0) through the centre fallback.
        /// </summary>
        public DeviceVmMainPipe(DeviceVmPipe pipe)
            : base(new Point(0, 0))
        {
            m_BlockType = BlockType.Pipe;
            m_IndoorOutdoorType = IndoorOutdoorType.MainPipe;
            // The constructor fills the backing field directly, and later changes go through
            // UpdateProperty.
            _MainPipe = pipe;
        }

        /// <summary>
        /// 主管的上游即其室外侧设备，也就是根设备（两端设备的上游又指回主管，故不再上溯）
        /// </summary>
        public override DeviceVm GetRootDeviceVm()
        {
            // With no upstream set, the object is its own root.
            return m_UpstreamDev ?? this;
        }

        /// <summary>
        /// 主管对应的管道
        /// </summary>
        public DeviceVmPipe m_MainPipe
        {
            get { return _MainPipe; }
            set { UpdateProperty(ref _MainPipe, value); }
        }
    }
}
