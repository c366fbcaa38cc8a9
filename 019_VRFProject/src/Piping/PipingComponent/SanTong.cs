/*
 * Models a piping device that carries two water pipes and reports no pipe through
 * GetPipeOfThisDev. Copy clones it through the shared original-to-copy map, so an upstream device
 * is copied once and later visits return the same copy.
 */
using System;
using System.Collections.Generic;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class SanTong : BaseConnDev
    {
        public SanTong()
        {
            this.m_DevType = VRFProject.Piping.Enum.DevType.SanTong;
        }

        private WaterPipe _WaterPipe1 = new WaterPipe();
        public WaterPipe m_WaterPipe1
        {
            get { return _WaterPipe1; }
            set
            {
                UpdateProper<WaterPipe>(ref _WaterPipe1,value,"m_WaterPipe1");
            }
        }

        private WaterPipe _WaterPipe2 = new WaterPipe();
        public WaterPipe m_WaterPipe2
        {
            get { return _WaterPipe2; }
            set
            {
                UpdateProper<WaterPipe>(ref _WaterPipe2, value, "m_WaterPipe2");
            }
        }



        /// <summary>
        /// Returns null for any connDev.
        /// </summary>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }


        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            SanTong SanTong = new SanTong();
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                // The copy gets a fresh guid. The original's guid stays the map key, so later
                // lookups still find this copy.
                SanTong.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(this.m_GuidSelf, SanTong);
                SanTong.m_DevType = this.m_DevType;
                SanTong.m_ReferPoisiton = this.m_ReferPoisiton;
                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        SanTong.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        SanTong.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    SanTong.m_UpstreamDev = null;
                }
                SanTong.m_DevName = this.m_DevName;
                SanTong.m_Describe = this.m_Describe;

            }
            else
            {
                // A device that was already copied returns its existing copy, and its pipes are
                // not copied again.
                return ListOfGuid[this.m_GuidSelf] as SanTong;
            }

            // Each water pipe's Copy also copies its m_NextDev through the same map, so the
            // devices downstream of both outlets join the copied graph.
            SanTong._WaterPipe1 = (WaterPipe)this._WaterPipe1.Copy(ref ListOfGuid);
            SanTong._WaterPipe2 = (WaterPipe)this._WaterPipe2.Copy(ref ListOfGuid);
            
            return SanTong;
        }

    }
}
