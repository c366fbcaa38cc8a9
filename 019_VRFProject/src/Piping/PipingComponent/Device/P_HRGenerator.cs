/*
 * Models a piping device that holds a copper pipe, m_ToModeCvertUnit, a water pipe and a Generator
 * model. It reports no pipe through GetPipeOfThisDev. Copy clones it through the shared
 * original-to-copy map, and the two pipes are copied through that same map so devices behind them
 * join the same copy.
 */
using System;
using System.Collections.Generic;
using VRFModel.HotWater;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable]
    public class P_HRGenerator : BaseConnDev
    {
        public P_HRGenerator()
        {
            // The device type is fixed here, although Copy later overwrites it with the source's
            // type.
            this.m_DevType = VRFProject.Piping.Enum.DevType.HRGenerator;
        }

        private CuPipe _ToModeCvertUnit = new CuPipe();
        /// <summary>
        /// 至热回收单元管信息
        /// </summary>
        public CuPipe m_ToModeCvertUnit
        {
            get { return _ToModeCvertUnit; }
            set
            {
                UpdateProper<CuPipe>(ref _ToModeCvertUnit, value, "m_ToModeCvertUnit");
            }
        }

        private WaterPipe _WaterPipe = new WaterPipe();
        public WaterPipe m_WaterPipe
        {
            get { return _WaterPipe; }
            set
            {
                UpdateProper<WaterPipe>(ref _WaterPipe, value, "m_WaterPipe");
            }
        }


        private Generator _Generator = new Generator();
        public Generator m_Generator
        {
            get { return _Generator; }
            set
            {
                UpdateProper<Generator>(ref _Generator, value, "m_Generator");
            }
        }

        /// <summary>
        /// Returns null for every connDev, so this device's pipes cannot be found through this
        /// lookup.
        /// </summary>
        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }


        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_HRGenerator P_HRGenerator = new P_HRGenerator();
            // The copy is registered under the original's guid before the upstream device is
            // copied, so cycles resolve to this copy.
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                P_HRGenerator.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(this.m_GuidSelf, P_HRGenerator);
                P_HRGenerator.m_DevType = this.m_DevType;
                P_HRGenerator.m_ReferPoisiton = this.m_ReferPoisiton;
                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        P_HRGenerator.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        P_HRGenerator.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    P_HRGenerator.m_UpstreamDev = null;
                }
                P_HRGenerator.m_DevName = this.m_DevName;
                P_HRGenerator.m_Describe = this.m_Describe;
            }
            else
            {
                // This device was already copied in this pass, so the existing instance is
                // returned.
                return ListOfGuid[this.m_GuidSelf] as P_HRGenerator;
            }
            // The backing fields are assigned directly, so the copy raises no change notifications
            // for its pipes or its Generator.
            P_HRGenerator._ToModeCvertUnit = (CuPipe)this._ToModeCvertUnit.Copy(ref ListOfGuid);
            P_HRGenerator._WaterPipe = this._WaterPipe.Copy(ref ListOfGuid) as WaterPipe;
            P_HRGenerator._Generator = this._Generator.Copy();
            return P_HRGenerator;
        }
    }
}
