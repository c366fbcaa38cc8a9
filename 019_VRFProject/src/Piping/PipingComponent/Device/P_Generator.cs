/*
 * Wraps a hot-water generator model as a device node in the piping graph, together with a copper
 * pipe toward the outdoor unit and a water pipe. The constructor sets the device type, and the
 * three properties write through the base UpdateProper helper. GetPipeOfThisDev returns null for
 * every device, so looking up a connecting pipe through this node finds nothing. Copy deep-copies
 * the node through a map of source ids to copies that is shared across the whole graph copy.
 */
using System;
using System.Collections.Generic;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable()]
    public class P_Generator : BaseConnDev
    {

        /// <summary>
        /// All three start non-null. Copy calls Copy on each of them without a null check, so they
        /// must still be set whenever the node is copied.
        /// </summary>
        private CuPipe _ToOutdoorUnit = new CuPipe();
        private WaterPipe _WaterPipe = new WaterPipe();
        private VRFModel.HotWater.Generator _Generator = new VRFModel.HotWater.Generator();

        public P_Generator()
        {
            m_DevType = Enum.DevType.Generator;
        }

        public CuPipe m_ToOutdoorUnit
        {
            get { return _ToOutdoorUnit; }
            set { UpdateProper(ref _ToOutdoorUnit, value, "m_ToOutdoorUnit"); }
        }
        public WaterPipe m_WaterPipe
        {
            get { return _WaterPipe; }
            set { UpdateProper(ref _WaterPipe, value, "m_WaterPipe"); }
        }
        public VRFModel.HotWater.Generator m_Generator
        {
            get { return _Generator; }
            set { UpdateProper(ref _Generator, value, "m_Generator"); }
        }

        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        /// <summary>
        /// ListOfGuid maps each source object's id to its copy. If this device is already mapped,
        /// the existing copy is returned, so a device reached twice yields one copy. Otherwise the
        /// copy gets a fresh id and is registered under the source id before the upstream device is
        /// copied. A path that leads back here then finds the entry instead of recursing without
        /// end.
        /// </summary>
        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_Generator newDev = new P_Generator();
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
                return ListOfGuid[this.m_GuidSelf] as P_Generator;
            }

            // Copy assigns the backing fields directly and skips the setters. The pipes receive
            // the shared map, while the generator model's own Copy takes no map.
            newDev._ToOutdoorUnit = this._ToOutdoorUnit.Copy(ref ListOfGuid) as CuPipe;
            newDev._WaterPipe = this._WaterPipe.Copy(ref ListOfGuid) as WaterPipe;
            newDev._Generator = this._Generator.Copy();

            return newDev;
        }

    }//end class
}//end namespace
