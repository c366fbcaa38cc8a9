/*
 * Models a main pipe run as a device node: one copper pipe, an optional block valve, two screen
 * points and an SSV-use flag that defaults to true. ClearReleasedRefrigerant clears released
 * refrigerant on the valve when there is one, and always on the pipe. GetPipeOfThisDev returns the
 * pipe only for the device the pipe leads to. Copy follows the map-based scheme of the other
 * device nodes but keeps the source id on the copy. ClearPipeLengthAndBlokValve resets the run to
 * zero length with no valve.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable()]
    public class P_MainPipe : BaseConnDev
    {	
        public P_MainPipe()
        {
        }

        #region Property
        private CuPipe _Pipe = new CuPipe();
        /// <summary>
        /// Null means the run has no block valve. ClearReleasedRefrigerant and Copy both handle
        /// that case.
        /// </summary>
        private BlockValve1 _BlockValve1 = null;
        private System.Windows.Point _IdrPoint = new System.Windows.Point();
        private System.Windows.Point _OdrPoint = new System.Windows.Point();
        private Boolean _IsUseSSV = true;

        public Boolean m_IsUseSSV
        {
            get { return _IsUseSSV; }
            set { UpdateProper(ref _IsUseSSV, value, "m_IsUseSSV"); }
        }

        public CuPipe m_Pipe
        {
            get { return _Pipe; }
            set { UpdateProper(ref _Pipe, value, "m_Pipe"); }
        }

        public BlockValve1 m_BlockValve1
        {
            get { return _BlockValve1; }
            set { UpdateProper(ref _BlockValve1, value, "m_BlockValve1"); }
        }

        public System.Windows.Point m_IdrPoint
        {
            get { return _IdrPoint; }
            set { UpdateProper(ref _IdrPoint, value, "m_IdrPoint"); }
        }

        public System.Windows.Point m_OdrPoint
        {
            get { return _OdrPoint; }
            set { UpdateProper(ref _OdrPoint, value, "m_OdrPoint"); }
        }
        #endregion // Property

        public void ClearReleasedRefrigerant()
        {
            if(m_BlockValve1 != null)
            {
                m_BlockValve1.ClearReleasedRefrigerant();
            }
            m_Pipe.ClearReleasedRefrigerant();
        }

        /// <summary>
        /// Returns m_Pipe only when connDev is the pipe's next device, and null for any other
        /// device.
        /// </summary>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            if (m_Pipe.m_NextDev == connDev) return m_Pipe;
            return null;
        }

        public override BaseConnDev Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            P_MainPipe newDev = new P_MainPipe();
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                // The copy keeps the source's id instead of a fresh one, so source and copy share
                // m_GuidSelf while the map is still keyed by the source.
                newDev.m_GuidSelf = this.m_GuidSelf;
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
                return ListOfGuid[this.m_GuidSelf] as P_MainPipe;
            }

            // The points are value-type structs, so assigning them gives the copy its own values.
            newDev._IdrPoint = this._IdrPoint;
            newDev._OdrPoint = this._OdrPoint;
            newDev._Pipe = this._Pipe.Copy(ref ListOfGuid) as CuPipe;
            // The null-conditional operator keeps a missing valve null. The valve is set through
            // the property, while the other fields are written directly.
            newDev.m_BlockValve1 = this.m_BlockValve1?.Copy(ref ListOfGuid) as BlockValve1;

            return newDev;

        }

        public void ClearPipeLengthAndBlokValve()
        {
            // The length is replaced with a new Length whose UI value is 0, rather than being
            // changed in place.
            m_Pipe.m_douLength = new VRFCommon.Units.Length {UIValue = 0 };
            m_BlockValve1 = null;
        }
    }
}
