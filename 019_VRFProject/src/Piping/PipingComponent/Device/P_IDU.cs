/*
 * Wraps a system indoor unit as a device node in the piping graph and watches it for a change to a
 * component AHU kit, which it relays as its own event. The public constructor subscribes to the
 * unit's PropertyChanged, and ReleaseRefer removes that subscription. The error-display,
 * upstream-connection and SSV-connection flags are plain properties written through UpdateProper.
 * Copy builds the copied node around the unit copy already registered in the shared map and
 * subscribes the new node to that unit.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFProject.Piping.Enum;
using VRFModel.Enum;

namespace VRFProject.Piping.PipingComponent.Device
{
    /// <summary>
    /// Class Describe: IDU Support pipe info about IDU
    /// </summary>
    [Serializable()]
    public class P_IDU : BaseConnDev
    {

        /// <summary>
        /// Used by Copy. It subscribes to nothing, because Copy hooks the copied unit itself.
        /// </summary>
        protected P_IDU() { }

        /// <summary>
        /// IDU must be non-null, since it is dereferenced to subscribe the handler.
        /// </summary>
        public P_IDU(IndoorUnit.SystemIDU IDU)
        {
            m_IDU = IDU;
            IDU.PropertyChanged += IDU_PropertyChanged;
            m_DevType = DevType.IDU;
        }

        /// <summary>
        /// The combine event is raised only when the IDU info is replaced by an AHU2 kit marked as
        /// a component. Nothing is raised when no handler is subscribed.
        /// </summary>
        void IDU_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_IDUInfo":
                    if (m_IDU.m_IDUInfo.m_IDUType == IDUType.AHU)
                    {
                        VRFModel.IndoorUnit.AHUKIT ahuKit = m_IDU.m_IDUInfo as VRFModel.IndoorUnit.AHUKIT;
                        if (ahuKit != null && ahuKit.m_bIsComponent && SingleUnitHaveChangedToCombineKITEvent != null)
                        {
                            SingleUnitHaveChangedToCombineKITEvent(m_IDU);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handlers receive the wrapped unit whose info has just become a component kit.
        /// </summary>
        public delegate void SingleUnitHaveChangedToCombineKITHandler(IndoorUnit.SystemIDU IDU);
        public event SingleUnitHaveChangedToCombineKITHandler SingleUnitHaveChangedToCombineKITEvent;

        private Boolean _IsShowError = false;
        private IndoorUnit.SystemIDU _IDU = null;
        private Boolean _IsConnectUpstream = false;
        private Boolean _IsConnectSSV = false;

        public IndoorUnit.SystemIDU m_IDU
        {
            get { return _IDU; }
            set { UpdateProper(ref _IDU, value, "m_IDU"); }
        }

        public Boolean m_IsShowError
        {
            get { return _IsShowError; }
            set { UpdateProper(ref _IsShowError, value, "m_IsShowError"); }
        }

        public Boolean m_IsConnectUpstream
        {
            get { return _IsConnectUpstream; }
            set { UpdateProper(ref _IsConnectUpstream, value, "m_IsConnectUpstream"); }
        }

        public Boolean m_IsConnectSSV
        {
            get { return _IsConnectSSV; }
            set { UpdateProper(ref _IsConnectSSV, value, "m_IsConnectSSV"); }
        }

        /// <summary>
        /// Release the reference of member objects. 
        /// e.g. delete the events reference
        /// </summary>
        public virtual void ReleaseRefer()
        {
            // Requires m_IDU to be non-null, and it should be paired with the subscription made by
            // the constructor or by Copy.
            m_IDU.PropertyChanged -= IDU_PropertyChanged;
        }

        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        /// <summary>
        /// Resets only the SSV flag and leaves the upstream-connection flag unchanged.
        /// </summary>
        public void ClearUpstreamExistSSV()
        {
            m_IsConnectSSV = false;
        }

        /// <summary>
        /// A source already in ListOfGuid returns its existing copy. Otherwise the copy gets a
        /// fresh id and is registered under the source id before the upstream device is copied, so
        /// a path back here reuses it.
        /// </summary>
        public override BaseConnDev Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            P_IDU newDev = new P_IDU();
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
                return ListOfGuid[this.m_GuidSelf] as P_IDU;
            }
            // Only the error flag and the unit carry over to the copy. The copy's upstream and SSV
            // flags stay at false.
            newDev._IsShowError = this._IsShowError;
            if (this.m_IDU != null)
            {
                // Precondition: the unit must already be copied and registered in ListOfGuid under
                // its source id, because the dictionary indexer throws KeyNotFoundException
                // otherwise.
                newDev._IDU = ListOfGuid[this.m_IDU.m_GuidSelf] as IndoorUnit.SystemIDU;
                // The copy subscribes to the copied unit, so changes on that unit raise the copy's
                // event and not the source's event.
                newDev._IDU.PropertyChanged += newDev.IDU_PropertyChanged;
            }
            return newDev;
        }
    }
}
