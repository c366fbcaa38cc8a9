/*
 * Wraps an outdoor unit and its basic unit as a device node in the piping graph and builds the
 * canvas DeviceData that describes it. The info constructor sets the device type and adds a block
 * valve when the unit type has a built-in SSV. InitDeviceDate fills DeviceData from the project
 * system and the basic unit, then calls Register to hook the data's PropertyChanged. The
 * OnDeserialized callback calls Register again after the node is read back. Copy builds the copied
 * node around the basic unit and outdoor unit already present in the shared map.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFProject.Piping.Enum;
using VRFModel.OutdoorUnit;
using VRFSelectionCanvas.Model;
using VRFModel.Enum;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable()]
    public class P_ODU : BaseConnDev
    {   
        /// <summary>
        /// Leaves the type and the unit unset. Copy uses this constructor and fills in what it
        /// carries over.
        /// </summary>
        public P_ODU() { }

        public P_ODU(BaseODUInfo ODU) 
        {
            m_DevType = DevType.ODU;
            m_ODU = ODU;
            // A valve is created here only when the unit type has a built-in SSV. Otherwise the
            // valve stays null.
            if (ODU.m_ODUType.m_IsSSVBulitIn)
                _BlockValve = new BlockValve1(true);
        }

        /// <summary>
        /// Runs after deserialization of this object finishes, so m_DeviceData is already restored
        /// when Register checks it.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            Register();
        }


        #region Property

        private DeviceData _DeviceData;
        private BasicUnit _BasicUnit = null;
        private VRFModel.OutdoorUnit.BaseODUInfo _ODU = null;
        private BaseBlockValve _BlockValve = null;

        /// <summary>
        /// system and m_BasicUnit must both be non-null, since both are dereferenced. An existing
        /// DeviceData is reused and overwritten, so repeated calls update one object. Name comes
        /// from the system, and model and size come from the basic unit. Block type, wind mode and
        /// connect mode are fixed to Outdoor, Up and GasAndLiquidPipe.
        /// </summary>
        public void InitDeviceDate(OutdoorUnit.ProjectSystem system) 
        {
            if (m_DeviceData == null) 
            {
                m_DeviceData = new DeviceData();
            }
            m_DeviceData.m_SysGuid = system.m_GuidSelf;
            m_DeviceData.m_DeviceGuid = this.m_GuidSelf;
            m_DeviceData.m_BlockType = VRFSelectionCanvas.Enum.BlockType.Outdoor;
            m_DeviceData.m_Name = system.m_ODUName;
            m_DeviceData.m_Model = this.m_BasicUnit.m_strModel;
            m_DeviceData.m_CustomerModel = this.m_BasicUnit.m_strModelCustomer;
            m_DeviceData.m_TopViewType = this.m_BasicUnit.m_TopViewType;
            m_DeviceData.m_Width = this.m_BasicUnit.m_Width;
            m_DeviceData.m_Height = this.m_BasicUnit.m_Height;
            m_DeviceData.m_Length = this.m_BasicUnit.m_Length;
            m_DeviceData.m_DeviceWindMode = VRFSelectionCanvas.Enum.WindMode.Up;
            m_DeviceData.m_DeviceConnectMode = VRFSelectionCanvas.Enum.DeviceConnectMode.GasAndLiquidPipe;
            Register();
        }
        /// <summary>
        /// Removing the handler before adding it leaves one subscription even when Register runs
        /// again, as it does on every InitDeviceDate and after deserialization. It does nothing
        /// while DeviceData is null.
        /// </summary>
        private void Register()
        {
            if (m_DeviceData != null) 
            {
                m_DeviceData.PropertyChanged -= M_DeviceData_PropertyChanged;
                m_DeviceData.PropertyChanged += M_DeviceData_PropertyChanged;
            }
        }

        private void M_DeviceData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            
        }

        public VRFSelectionCanvas.Model.DeviceData m_DeviceData
        {
            get { return _DeviceData; }
            set { UpdateProper(ref _DeviceData, value, "m_DeviceData"); }
        }


        public BaseBlockValve m_BlockValve
        {
            get { return _BlockValve; }
            set { UpdateProper(ref _BlockValve, value, "m_BlockValve"); }
        }

        /// <summary>
        /// Basic Unit of ODU, it includes core unit,additional unit and branch unit
        /// </summary>
        public BasicUnit m_BasicUnit
        {
            get { return _BasicUnit; }
            set { UpdateProper(ref _BasicUnit, value, "m_BasicUnit"); }
        }

        public BaseODUInfo m_ODU
        {
            get { return _ODU; }
            set { UpdateProper(ref _ODU, value, "m_ODU"); }
        } 
        #endregion Property

        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        /// <summary>
        /// A source already in ListOfGuid returns its existing copy. Otherwise the copy gets a
        /// fresh id and is registered before the upstream recursion, so a path back to this unit
        /// resolves to the same copy.
        /// </summary>
        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_ODU newDev = new P_ODU();
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                newDev.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(this.m_GuidSelf, newDev);
                newDev.m_DevType = this.m_DevType;
                newDev.m_ReferPoisiton = this.m_ReferPoisiton;
                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        newDev.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        newDev.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    newDev.m_UpstreamDev = null;
                }
                newDev.m_DevName = this.m_DevName;
                newDev.m_Describe = this.m_Describe;
            }
            else
            {
                return ListOfGuid[this.m_GuidSelf] as P_ODU;
            }
            // Precondition: the basic unit and the outdoor unit must already be registered in the
            // map under their source ids, or the indexer throws KeyNotFoundException. DeviceData
            // and the block valve are not set on the copy.
            newDev._BasicUnit = ListOfGuid[this._BasicUnit.m_GuidSelf] as VRFModel.OutdoorUnit.BasicUnit;
            newDev._ODU = ListOfGuid[this._ODU.m_GuidSelf] as VRFModel.OutdoorUnit.BaseODUInfo;
            return newDev;
        }
    }
}
