/*
 * Models a block valve device in the piping graph that owns one outgoing copper pipe, m_Pipe1,
 * whose m_NextDev is the downstream device. The constructor flag picks between the standard and
 * the BlockValve1 device type, and only the standard form creates its own PipingBlockValve.
 * GetPipeOfThisDev and ClearReleasedRefrigerant act on that one pipe. Copy deep-copies the valve,
 * its upstream device and its pipe through a shared Guid dictionary, so each device in the
 * connected graph is copied once.
 */
using System;
using VRFProject.Piping.PipingComponent.Device;
using VRFModel.Common;
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping.Enum;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class BlockValve1 : BaseBlockValve
    {
        /// <summary>
        /// A true standard gives DevType.BlockValveStandard and a new PipingBlockValve; false sets
        /// only the device type.
        /// </summary>
        public BlockValve1(Boolean standard = false)
        {
            if (standard)
            {
                m_DevType = VRFProject.Piping.Enum.DevType.BlockValveStandard;
                m_BlockValve = new PipingBlockValve();
            }
            else
            {
                m_DevType = VRFProject.Piping.Enum.DevType.BlockValve1;
            }
        }

        public BlockValve1(BaseBlockValve baseValve)
        {
            m_DevType = VRFProject.Piping.Enum.DevType.BlockValve1;
        }

        private CuPipe _Pipe1 = new CuPipe();

        public CuPipe m_Pipe1
        {
            get { return _Pipe1; }
            set { this.UpdateProper(ref _Pipe1, value); }
        }

        public override void ClearReleasedRefrigerant()
        {
            m_Pipe1.ClearReleasedRefrigerant();
        }

        /// <summary>
        /// Returns m_Pipe1 only when connDev is the device that pipe leads to, otherwise null.
        /// </summary>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            if (m_Pipe1.m_NextDev == connDev)
            {
                return m_Pipe1;
            }
            else
                return null;
        }

        public override BaseConnDev Copy(ref System.Collections.Generic.Dictionary<Guid, BaseModel> ListOfGuid)
        {
            BlockValve1 copyBlockValve = new BlockValve1();
            // The dictionary maps each original Guid to its copy; registering this valve before
            // copying its neighbours lets a pipe or upstream device that leads back here reuse
            // this copy instead of recursing without end.
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                copyBlockValve.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(m_GuidSelf, copyBlockValve);

                // Overwrites the non-standard type set by the default constructor, so a copied
                // standard valve stays standard.
                copyBlockValve.m_DevType = m_DevType;

                copyBlockValve.m_ReferPoisiton = this.m_ReferPoisiton;

                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        copyBlockValve.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        copyBlockValve.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    copyBlockValve.m_UpstreamDev = null;
                }


                copyBlockValve.m_DevName = this.m_DevName;
                copyBlockValve.m_Describe = this.m_Describe;
            }
            else
            {
                return ListOfGuid[this.m_GuidSelf] as BlockValve1;
            }

            // The pipe is copied after the valve is registered, so its downstream device can
            // resolve this valve as its upstream through the dictionary.
            copyBlockValve.m_BlockValve = this.m_BlockValve.Copy();

            copyBlockValve._Pipe1 = (CuPipe)this._Pipe1.Copy(ref ListOfGuid);

            return copyBlockValve;
        }
    }
}
