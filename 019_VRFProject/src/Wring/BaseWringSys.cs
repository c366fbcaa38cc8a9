/*
 * Holds the wiring data shared by every wiring-system kind: outdoor units wrapped for wiring, the
 * system type, the local centralized controller and gateway, main-line lengths, monitoring-box ids
 * and a list of global control-group ids. Derived constructors run base(ODU) first, so m_ODU is
 * filled before they set m_WringSysType and their own device lists. After deserialization a hook
 * turns an embedded control group into its id, and the id-list helpers keep that list free of
 * duplicates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using VRFModel.Common;
using VRFProject.Wring.WringDevice;
using VRFModel.OutdoorUnit;
using System.Collections.ObjectModel;

using System.Xml.Serialization;

using VRFModel.Enum;
using System.Runtime.Serialization;
using VRFModel.BMS;
using VRFProject.BMS;
namespace VRFProject.Wring
{
    [Serializable]
    public abstract class BaseWringSys : BaseModel
    {
        /// <summary>
        /// Runs after deserialization; when the data still carries a whole ControlGroup object,
        /// only its m_GuidSelf is kept in m_GlobalControlGroupID and the object reference is
        /// dropped, so later code works from the id.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            // 如果是旧格式
            if (m_GlobalControlGroup != null)
            {
                m_GlobalControlGroupID = m_GlobalControlGroup.m_GuidSelf;
                m_GlobalControlGroup = null;
            } 
        }
        private List<VRFProject.Wring.WringDevice.W_ODU> _ODU = new List<VRFProject.Wring.WringDevice.W_ODU>();
        public BaseWringSys(BaseODUInfo ODU)
        {
            if (ODU.m_obBasicUnits.Count > 0)
            {
                // Units are wrapped from largest to smallest capacity, so capacities 20, 14 and 10
                // give the order 20, 14, 10; equal capacities keep their source order because
                // OrderByDescending is stable.
                foreach (var item in ODU.m_obBasicUnits.OrderByDescending(item => item.m_douUnitCapa.CalcValue))
                {
                    VRFProject.Wring.WringDevice.W_ODU iODU = new VRFProject.Wring.WringDevice.W_ODU(item,ODU.IsMetric);
                    this.m_ODU.Add(iODU);
                }
                // The last, smallest-capacity unit is flagged master; with no basic units the list
                // stays empty and no master is set.
                this.m_ODU[this.m_ODU.Count-1].m_IsMaster =true;
            }
        }

        public WringSysType m_WringSysType { get; set; }

        public List<VRFProject.Wring.WringDevice.W_ODU> m_ODU
        {
            get { return _ODU; }
            set { _ODU = value; }
        }
        private ObservableCollection<Guid> _obWringGroups = new ObservableCollection<Guid>();
        /// <summary>
        /// 集中控制本地线
        /// </summary>
        /// <returns></returns>
        public ControlGroup m_GlobalControlGroup { get; set; }

        public Guid m_GlobalControlGroupID { get; set; }

        public CentralizedController m_LocalCentralController { get; set; }

        /// <summary>
        /// 网关本地线
        /// </summary>
        /// <returns></returns>
        public CentralizedController m_LocalGateway { get; set; }

        /// <summary>
        /// 主线长
        /// </summary>
        /// <returns></returns>
        public double m_WringLength { get; set; }

        /// <summary>
        /// 主线长
        /// </summary>
        /// <returns></returns>
        public VRFCommon.Units.Length m_CustomWringLength { get; set; }

        /// <summary>
        /// 是否修改过主线
        /// </summary>
        /// <returns></returns>
        public bool m_IsCheckCustom { get; set; }

        /// <summary>
        /// 监控盒列表
        /// </summary>
        public ObservableCollection<Guid> m_obWringGroups
        {
            get { return _obWringGroups; }
            set { UpdateProper(ref _obWringGroups, value); }
        }
    
        /// <summary>
        /// 接口全局控制组集合
        /// </summary>
        public ObservableCollection<Guid> m_GlobalControlGroupIDList = new ObservableCollection<Guid>();

        public void AddGlobalControlGroupIDList(Guid id)
        {
            // An id already present is ignored, so each control group appears at most once.
            if (m_GlobalControlGroupIDList.Contains(id)) { return; }
            m_GlobalControlGroupIDList.Add(id);
        }

        /// <summary>
        /// 判断接口组中是否存在数据
        /// </summary>
        /// <returns></returns>
        public bool IsGlobalControlGroupIDListEmpty()
        {
            // Recreates the list when it is null, then returns true when it holds at least one id.
            if (m_GlobalControlGroupIDList == null)
            {
                m_GlobalControlGroupIDList = new ObservableCollection<Guid>();
            }
            return m_GlobalControlGroupIDList.Count != 0;
        }

        /// <summary>
        /// 获取接口组中的第一个数据
        /// </summary>
        /// <returns></returns>
        public Guid GetFirstGlobalControlGroupIDList()
        {
            // Throws ArgumentOutOfRangeException on an empty list, so call it only after
            // IsGlobalControlGroupIDListEmpty has returned true.
            return m_GlobalControlGroupIDList[0];
        }

        public void RemoveGlobalControlGroupID(Guid id)
        {
            if (m_GlobalControlGroupIDList.Contains(id)) { m_GlobalControlGroupIDList.Remove(id); }
        }

        public ObservableCollection<Guid> GetGlobalControlGroupIDList()
        {
            // Returns the live collection rather than a copy, so a caller's changes alter this
            // system's list directly.
            return m_GlobalControlGroupIDList;
        }
    }
}
