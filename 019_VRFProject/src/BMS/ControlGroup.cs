/*
 * Groups outdoor systems for building-management control: a control group keeps a list of wrapped
 * systems and an optional group-wide controller, and pushes group registration and wiring resets
 * into those systems when the controller or the member list changes. Each wrapper can also hold
 * its own local controller or gateway, routed by the system's selector type. A wiring group keeps
 * indoor-unit entries, a controller and an indoor-unit identifier. Every property setter goes
 * through the base class's UpdateProper with its own property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using VRFModel.Common;

namespace VRFProject.BMS
{
    [Serializable]
    public class ControlGroup : BaseModel
    {
        /// <summary>
        /// A new identity is generated per instance; ClearSystemGroupInfo hands it to
        /// RemoveGroupControlGroup so that a system drops this particular group.
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();
        public Guid m_GuidSelf 
        {
            get { return _GuidSelf; }
            set { 
                UpdateProper(ref _GuidSelf, value, "m_GuidSelf"); 
            }
        }

        private string _GroupName;
        public string m_GroupName 
        {
            get { return _GroupName; }
            set { 
                UpdateProper(ref _GroupName, value, "m_GroupName");
            }
        }

        private VRFModel.BMS.CentralizedController _GlobalController;
        public VRFModel.BMS.CentralizedController m_GlobalController 
        {
            get { return _GlobalController; }
            set { UpdateProper(ref _GlobalController, value, "m_GlobalController"); }
        }

        /// <summary>
        /// Members are matched by their wrapped system's m_GuidSelf, not by wrapper reference, so a
        /// different BMS_ODU around the same system still finds the stored entry.
        /// </summary>
        private ObservableCollection<BMS_ODU> _ODUs = new ObservableCollection<BMS_ODU>();
        public ObservableCollection<BMS_ODU> m_ODUs 
        {
            get { return _ODUs; }
            // AddController and DelController iterate the backing field, so replacing the
            // collection here changes which members they reach.
            set { UpdateProper(ref _ODUs , value, "m_ODUs"); }
        }

        private Material _Material;
        public Material m_Material
        {
            get { return _Material; }
            set { UpdateProper(ref _Material , value, "m_Material"); }
        }

        public void EditGroupName(string NewName)
        {
            m_GroupName = NewName;
        }

        /// <summary>
        /// 主控
        /// </summary>
        /// <param name="controller"></param>
        public void AddController(VRFModel.BMS.CentralizedController controller)
        {
            // The controller is stored before the loop. Members added earlier without a controller
            // are registered with this group here, and every member's wiring is reset.
            m_GlobalController = controller;
            //主控 加载设置
            foreach (var odu in _ODUs)
            {
                //odu 做出变化
                odu.m_ODUSys.SetGroupControlGroup(this);
                //重绘布线
                odu.m_ODUSys.ResetWringSys();
            }
        }

        public void DelController()
        {
            // Only wiring is reset here; members keep whatever group registration AddController
            // gave them.
            m_GlobalController = null;
            //主控 加载设置
            foreach (var odu in _ODUs)
            {
                //重绘布线
                odu.m_ODUSys.ResetWringSys();
            }
        }


        /// <summary>
        /// 直接挂线
        /// </summary>
        /// <param name="ODUSys"></param>
        public void AddOutdoorUnit(OutdoorUnit.ProjectSystem ODUSys)
        {
            var odu = new BMS_ODU(ODUSys);
            // Registration happens only when a group controller already exists. Otherwise it is
            // deferred until AddController walks the list. No wiring reset is done here.
            if (m_GlobalController != null)
            {
                odu.m_ODUSys.SetGroupControlGroup(this);
            }
            m_ODUs.Add(odu);
        }

        /// <summary>
        /// 有线加入布线分组，自带本地控制器 
        /// </summary>
        /// <param name="ODUSys"></param>
        /// <param name="localController"></param>
        public void AddOutdoorUnitAndLocalControl(OutdoorUnit.ProjectSystem ODUSys,VRFModel.BMS.CentralizedController localController)
        {
            var odu = new BMS_ODU(ODUSys);
            // The local device is routed by selector type. VRF systems store it as a controller,
            // RoofTop and Umatch store it as a gateway, and other types store nothing.
            odu.AddController(localController); //存储主控数据
            m_ODUs.Add(odu);

            // Group registration here comes after the member is added, unlike AddOutdoorUnit, but
            // the result is the same: a registered member that is present in the list.
            if (m_GlobalController != null)
            {
                odu.m_ODUSys.SetGroupControlGroup(this);
            }
        }

        /// <summary>
        /// 从布线删除信息
        /// </summary>
        /// <param name="ODU"></param>
        public void RemoveOutdoorUnit(BMS_ODU ODU)
        {
            // If no member wraps the same system, the call does nothing. Only the first match is
            // removed. It does not unregister the system from the group; ClearSystemGroupInfo
            // handles that.
            BMS_ODU findODU = m_ODUs.FirstOrDefault(item => item.m_ODUSys.m_GuidSelf == ODU.m_ODUSys.m_GuidSelf);
            if (findODU != null)
            {
                m_ODUs.Remove(findODU);
            }
        }

        /// <summary>
        /// 处理移除系统对于布线组数据的影响
        /// </summary>
        /// <param name="ODU"></param>
        public void ClearSystemGroupInfo(BMS_ODU ODU,bool IsConnectInGroup)
        {
            // Same lookup as RemoveOutdoorUnit, but the member stays in the list. Its system is
            // unregistered from this group by this group's GUID.
            BMS_ODU findODU = m_ODUs.FirstOrDefault(item => item.m_ODUSys.m_GuidSelf == ODU.m_ODUSys.m_GuidSelf);
            if (findODU != null)
            {
                findODU.m_ODUSys.RemoveGroupControlGroup(m_GuidSelf);
                // When the system is not connected within the group, both its local controller and
                // its gateway are removed, whatever its selector type. The wrapper's own
                // controller and gateway properties are left unchanged.
                if(IsConnectInGroup == false)
                {
                    //移除本地主控器
                    findODU.m_ODUSys.RemoveLocalCentralControl();
                    //移除networkGateWay
                    findODU.m_ODUSys.RemoveLocalGateway();
                }
            }
        }
        
    }

    [Serializable]
    public class Material
    {
    }

    [Serializable]
    public class BMS_ODU : BaseModel
    {
        private VRFProject.OutdoorUnit.ProjectSystem _ODUSys;
        /// <summary>
        /// The constructor assigns the field directly, so it bypasses UpdateProper. AddController
        /// and DelController dereference m_ODUSys, so it must not be null.
        /// </summary>
        public BMS_ODU(OutdoorUnit.ProjectSystem ODUSys)
        {
            _ODUSys = ODUSys;
        }

        public VRFProject.OutdoorUnit.ProjectSystem m_ODUSys
        {
            get { return _ODUSys; }
            set { UpdateProper(ref _ODUSys, value, "m_ODUSys"); }
        }

        private VRFModel.BMS.CentralizedController _LoaclController;
        public VRFModel.BMS.CentralizedController m_LoaclController
        {
            get { return _LoaclController; }
            set { UpdateProper(ref _LoaclController, value, "m_LoaclController"); }
        }

        private VRFModel.BMS.CentralizedController _Localgateway;
        public VRFModel.BMS.CentralizedController m_LocalGateway
        {
            get { return _Localgateway; }
            set { UpdateProper(ref _Localgateway, value, "m_LocalGateway"); }
        }

        /// <summary>
        /// The wrapper property and the system are updated together, so they stay in step. For
        /// example, a RoofTop system sets m_LocalGateway and calls SetLocalGateway, leaving
        /// m_LoaclController untouched.
        /// </summary>
        public void AddController(VRFModel.BMS.CentralizedController controller)
        {
            switch (m_ODUSys.m_SelectorType)
            {
                case VRFCommon.SelectorType.VRF:
                    {
                        m_LoaclController = controller;
                        m_ODUSys.SetLocalCentralControl(m_LoaclController);
                        break;
                    }
                case VRFCommon.SelectorType.RoofTop:
                case VRFCommon.SelectorType.Umatch:
                    {
                        m_LocalGateway = controller;
                        m_ODUSys.SetLocalGateway(m_LocalGateway);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors AddController: it clears only the slot that matches the selector type and
        /// removes the same kind of device from the system.
        /// </summary>
        public void DelController()
        {
            switch (m_ODUSys.m_SelectorType)
            {
                case VRFCommon.SelectorType.VRF:
                    {
                        m_LoaclController = null;
                        m_ODUSys.RemoveLocalCentralControl();
                        break;
                    }
                case VRFCommon.SelectorType.RoofTop:
                case VRFCommon.SelectorType.Umatch:
                    {
                        m_LocalGateway = null;
                        m_ODUSys.RemoveLocalGateway();
                        break;
                    }
                default:
                    break;
            }
        }
    }
    
    [Serializable]
    public class WringGroup : BaseModel
    {
        private Guid _GuidSelf = Guid.NewGuid();
        public Guid m_GuidSelf
        {
            get { return _GuidSelf; }
            set { UpdateProper(ref _GuidSelf, value, "m_GuidSelf"); }
        }

        private Guid _Standard_IDU;
        public Guid m_Standard_IDU
        {
            get { return _Standard_IDU; }
            set
            {
                UpdateProper(ref _Standard_IDU, value, "m_Standard_IDU");
            }
        }

        private string _GroupName;
        public string m_GroupName
        {
            get { return _GroupName; }
            set
            {
                UpdateProper(ref _GroupName, value, "m_GroupName");
            }
        }

        private VRFModel.BMS.Controller _WringController;
        public VRFModel.BMS.Controller m_WringController
        {
            get
            {
                return _WringController;
            }
            set
            {
                UpdateProper(ref _WringController, value, "m_WringController");
            }
        }

        /// <summary>
        /// Starts as an empty collection, so readers of m_IDUs get a non-null list unless a setter
        /// assigns null.
        /// </summary>
        private ObservableCollection<WG_IDU> _IDUs = new ObservableCollection<WG_IDU>();
        public ObservableCollection<WG_IDU> m_IDUs
        {
            get { return _IDUs; }
            set { UpdateProper(ref _IDUs, value, "m_IDUs"); }
        }

    }

}
