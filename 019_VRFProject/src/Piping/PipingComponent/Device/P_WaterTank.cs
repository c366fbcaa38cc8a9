/*
 * Represents a water tank as a leaf device in the hot-water piping graph, carrying one WaterTank
 * model. The constructor sets the device type, and GetPipeOfThisDev returns null for every device.
 * Copy reuses an existing copy from the shared map, or registers a fresh one before copying the
 * upstream device, and then copies the tank model.
 */
using System;
using System.Collections.Generic;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable()]
    public class P_WaterTank : BaseConnDev
    {

        /// <summary>
        /// Starts non-null. Copy calls Copy on it without a check, so it must still be set when the
        /// node is copied.
        /// </summary>
        private VRFModel.HotWater.WaterTank _WaterTank = new VRFModel.HotWater.WaterTank();

        public P_WaterTank()
        {
            m_DevType= Enum.DevType.WaterTank;
        }

        public VRFModel.HotWater.WaterTank m_WaterTank
        {
            get { return _WaterTank; }
            set { UpdateProper(ref _WaterTank, value, "m_WaterTank"); }
        }

        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_WaterTank newDev = new P_WaterTank();
            // Registering the new node before the upstream recursion lets a path back to this tank
            // resolve to the same copy instead of recursing again.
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
                return ListOfGuid[this.m_GuidSelf] as P_WaterTank;
            }

            newDev._WaterTank = this._WaterTank.Copy();
            return newDev;
        }

    }//end class
}//end namespace
