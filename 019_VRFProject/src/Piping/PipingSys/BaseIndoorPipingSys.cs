/*
 * Keeps the devices placed for one piping system: block valves, branches and P_IDU wrappers built
 * from the SystemIDU collections passed in. The constructor wraps each SystemIDU in a P_IDU type
 * unless it is building a copy. RefreshIDU_KIT_XRZ appends wrappers when a different XRZ
 * collection arrives. Copy builds an empty copy-mode instance and fills it using the shared
 * ListOfGuid dictionary, so devices already present in that dictionary are reused rather than
 * copied again. The Canvas methods are overridable hooks: the base versions accept every
 * connection and do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// Class Name:: BaseIndoorPipingSys
    /// Description:: 项目系统中的所有配管部件的基类
    /// </summary>
    [Serializable]
    public class BaseIndoorPipingSys : BaseModel
    {
        /// <summary>
        /// Unlike the other collections, this one is recreated by its getter whenever the field is
        /// null, so m_obBlockValve never returns null even after a null is set.
        /// </summary>
        private ObservableCollection<BaseBlockValve> _obBlockValve = new ObservableCollection<BaseBlockValve>();

        /// <summary>
        /// Field Name:: _obBranch
        /// Description:: 页面上布置的手动分歧管缓存集合
        /// </summary>
        private ObservableCollection<BaseBranch> _obBranch = new ObservableCollection<BaseBranch>();

        /// <summary>
        /// Field Name:: _obIDU
        /// Description:: 页面上再放置的P_IDU集合
        /// </summary>
        private ObservableCollection<P_IDU> _obIDU = new ObservableCollection<P_IDU>();

        /// <summary>
        /// These hold the collections handed in, not copies of them; _SysIDU is always assigned by
        /// the constructor, while _SysXRZ stays null when building a copy or when SysXRZ is null.
        /// </summary>
        private ObservableCollection<SystemIDU> _SysIDU;

        private ObservableCollection<SystemIDU> _SysXRZ;

        /// <summary>
        /// Field Name:: m_SysXRZ
        /// </summary>
        public ObservableCollection<SystemIDU> m_SysXRZ
        {
            get
            {
                return _SysXRZ;
            }
            set
            {
                // Every setter here goes through the base class UpdateProper with the property's
                // own name as a string literal, so keep the literal in step if a property is
                // renamed.
                UpdateProper(ref _SysXRZ, value, "m_SysXRZ");
            }
        }

        /// <summary>
        /// Description : 所有的室内机
        /// </summary>
        public ObservableCollection<SystemIDU> m_SysIDU
        {
            get
            {
                return _SysIDU;
            }
            set
            {
                UpdateProper(ref _SysIDU, value, "m_SysIDU");
            }
        }

        /// <summary>
        /// Field Name:: m_obBlockValve
        /// Description:: 页面上布置的阻断阀缓存集合
        /// </summary>
        public ObservableCollection<BaseBlockValve> m_obBlockValve
        {
            get
            {
                if (_obBlockValve == null)
                {
                    _obBlockValve = new ObservableCollection<BaseBlockValve>();
                }
                return _obBlockValve;
            }
            set
            {
                UpdateProper(ref _obBlockValve, value, "m_obBlockValve");
            }
        }

        /// <summary>
        /// Field Name:: m_obBranch
        /// Description:: 页面上布置的手动分歧管缓存集合
        /// </summary>
        public ObservableCollection<BaseBranch> m_obBranch
        {
            get
            {
                return _obBranch;
            }
            set
            {
                UpdateProper(ref _obBranch, value, "m_obBranch");
            }
        }

        /// <summary>
        /// Field Name:: m_obIDU
        /// Description:: 页面上再放置的P_IDU集合
        /// </summary>
        public ObservableCollection<P_IDU> m_obIDU
        {
            get { return _obIDU; }
            set { UpdateProper(ref _obIDU, value, "m_obIDU"); }
        }

        /// <summary>
        /// Function Name:: BaseIndoorPipingSys
        /// Description:: 构造函数
        /// </summary>
        /// <param name="SysIDU">所有的室内机和机组</param>
        /// <param name="SysXRZ">新繁组合的室内机</param>
        public BaseIndoorPipingSys(ObservableCollection<SystemIDU> SysIDU, ObservableCollection<SystemIDU> SysXRZ, bool IsCopy)
        {
            _SysIDU = SysIDU;

            P_IDU devIDU = null;
            // With IsCopy true nothing is wrapped and _SysXRZ is left unset; Copy relies on this
            // to start from an empty m_obIDU and fill it with copied devices.
            if (!IsCopy)
            {
                if (SysXRZ != null)
                {
                    _SysXRZ = SysXRZ;

                    // XRZ entries are always wrapped as plain P_IDU and are added before the
                    // SysIDU entries, so they come first in m_obIDU.
                    foreach (SystemIDU IDU in SysXRZ)
                    {
                        devIDU = new P_IDU(IDU);
                        m_obIDU.Add(devIDU);
                    }
                }

                // SysIDU is enumerated without a null check, unlike SysXRZ, so a non-copy build
                // needs it non-null.
                foreach (SystemIDU device in SysIDU)
                {
                    // An AHUKIT gets a P_CombineKIT when m_bIsComponent is set and a P_AHUKIT
                    // otherwise; every other IDU info type gets a plain P_IDU.
                    if (device.m_IDUInfo is AHUKIT)
                    {
                        if ((device.m_IDUInfo as AHUKIT).m_bIsComponent)
                        {
                            devIDU = new P_CombineKIT(device);
                        }
                        else
                        {
                            devIDU = new P_AHUKIT(device);
                        }
                    }
                    else
                        devIDU = new P_IDU(device);

                    m_obIDU.Add(devIDU);
                }
            }
        }

        /// <summary>
        /// Appends one P_IDU per entry only when SysXRZ is non-null and a different collection
        /// reference from the stored one; null or the same instance changes nothing, and wrappers
        /// already in m_obIDU are kept.
        /// </summary>
        public void RefreshIDU_KIT_XRZ(ObservableCollection<SystemIDU> SysXRZ)
        {
            P_IDU devIDU = null;
            if (SysXRZ != null)
            {
                if (_SysXRZ != SysXRZ)
                {
                    _SysXRZ = SysXRZ;

                    foreach (SystemIDU IDU in SysXRZ)
                    {
                        devIDU = new P_IDU(IDU);
                        m_obIDU.Add(devIDU);
                    }
                }
            }
        }

        /// <summary>
        /// Function Name:: Copy
        /// Description:: 复制一个新的当前配管系统类型，用于配置校验及选型
        /// </summary>
        /// <param name="PrjSys">新的一个项目系统</param>
        /// <param name="ListOfGuid">需要带入的配管的GUID</param>
        /// <returns>新复制的一份返回</returns>
        public virtual BaseIndoorPipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // Built in copy mode, so DevPs starts with no P_IDU wrappers and no XRZ reference;
            // only PrjSys.m_SysIDU is stored.
            BaseIndoorPipingSys DevPs = new BaseIndoorPipingSys(PrjSys.m_SysIDU, PrjSys.m_SysXRZ, true);
            // A branch already in ListOfGuid under its m_GuidSelf is reused; otherwise the
            // branch's own Copy runs and receives the same dictionary by ref.
            foreach (BaseBranch Dev in m_obBranch)
            {
                if (ListOfGuid.ContainsKey(Dev.m_GuidSelf))
                {
                    DevPs.m_obBranch.Add(ListOfGuid[Dev.m_GuidSelf] as BaseBranch);
                }
                else
                {
                    DevPs.m_obBranch.Add(Dev.Copy(ref ListOfGuid) as BaseBranch);
                }
            }
            P_IDU DevIDU;
            P_IDU PIDU;

            // Each copy, reused or new, is matched against wrappers already in DevPs by the GUID
            // of its m_IDU; on a match the existing wrapper is updated through UpDataP_IDU instead
            // of adding a second one. For example, two source wrappers whose m_IDU share a GUID
            // leave one entry, carrying the second one's name, description and GuidSelf.
            foreach (P_IDU Dev in m_obIDU)
            {
                if (ListOfGuid.ContainsKey(Dev.m_GuidSelf))
                {
                    // The dictionary entry must be a P_IDU, since the lookup on the next line
                    // reads DevIDU.m_IDU.
                    DevIDU = ListOfGuid[Dev.m_GuidSelf] as P_IDU;
                    PIDU = DevPs.m_obIDU.FirstOrDefault(it => it.m_IDU.m_GuidSelf == DevIDU.m_IDU.m_GuidSelf);
                    if (PIDU == null) DevPs.m_obIDU.Add(DevIDU);
                    else UpDataP_IDU(DevIDU, PIDU);
                }
                else
                {
                    DevIDU = Dev.Copy(ref ListOfGuid) as P_IDU;
                    PIDU = DevPs.m_obIDU.FirstOrDefault(it => it.m_IDU.m_GuidSelf == DevIDU.m_IDU.m_GuidSelf);
                    if (PIDU == null) DevPs.m_obIDU.Add(DevIDU);
                    else UpDataP_IDU(DevIDU, PIDU);
                }
            }
            return DevPs;
        }

        /// <summary>
        /// Function Name :: UpDataP_IDU
        /// Description :: 更改P_IDU数据
        /// </summary>
        /// <param name="P_IDU">数据来源</param>
        /// <param name="P_idu">被更改的P_IDU</param>
        public void UpDataP_IDU(P_IDU P_IDU, P_IDU P_idu)
        {
            if (P_idu != null)
            {
                P_idu.m_Describe = P_IDU.m_Describe;
                P_idu.m_DevName = P_IDU.m_DevName;
                P_idu.m_GuidSelf = P_IDU.m_GuidSelf;
                P_idu.m_IsShowError = P_IDU.m_IsShowError;
                P_idu.m_ReferPoisiton = P_IDU.m_ReferPoisiton;
                P_idu.m_UpstreamDev = P_IDU.m_UpstreamDev;
            }
        }

        /// <summary>
        /// Function Name :: CanvasConnect
        /// Description :: 页面上接下的时候判断配管是否允许连
        /// 如果子类重写，基类这个方法不包括HR机组的连接
        /// </summary>
        /// <param name="pipe">待连接配管</param>
        /// <param name="device">待接下设备</param>
        /// <returns>允许连返回true</returns>
        public virtual bool CanvasConnect(BasePipe pipe, BaseConnDev device)
        {
            return true;
        }

        /// <summary>
        /// Function Name :: CanvasSetUpStreamDevPosition_Idr
        /// </summary>
        /// <param name="device">接的设备</param>
        public virtual void CanvasSetUpStreamDevPosition_Idr(BaseConnDev device)
        {
        }

        /// <summary>
        /// Function Name :: CanvasDisConnect
        /// Description :: 页面上断开时候后的动作
        /// 如果子类重写，基类这个方法不包括HR机组的动作
        /// </summary>
        /// <param name="pipe">配管对象</param>
        /// <param name="device">设备</param>
        public virtual void CanvasDisConnect(BasePipe pipe, BaseConnDev device)
        {
        }
    }
}
