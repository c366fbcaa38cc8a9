/*
 * Represents a translator device in the hot-water piping graph. It holds a copper pipe to the
 * indoor side, a copper pipe to the water tank and a hot-water Generator model. The constructor
 * sets the device type, and the three properties write through the base UpdateProper helper.
 * GetPipeOfThisDev returns null for every device. Copy follows the map-based scheme shared by the
 * other device nodes.
 */
using System;
using System.Collections.Generic;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable()]
    public class P_Translator : BaseConnDev
    {
        /// <summary>
        /// All three start non-null. Copy calls Copy on each of them without a null check, so they
        /// must still be set whenever the node is copied.
        /// </summary>
        private CuPipe _ToIndoor = new CuPipe();
        private CuPipe _ToWaterTank = new CuPipe(); 
        private VRFModel.HotWater.Generator _Translator = new VRFModel.HotWater.Generator();

        public P_Translator()
        {
            m_DevType = Enum.DevType.Translator;
        }

        public CuPipe m_ToIndoor
        {
            get { return _ToIndoor; }
            set { UpdateProper(ref _ToIndoor, value, "m_ToIndoor"); }
        }
        public CuPipe m_ToWaterTank
        {
            get { return _ToWaterTank; }
            set { UpdateProper(ref _ToWaterTank, value, "m_ToWaterTank"); }
        }
        public VRFModel.HotWater.Generator m_Translator
        {
            get { return _Translator; }
            set { UpdateProper(ref _Translator, value, "m_Translator"); }
        }


        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        /// <summary>
        /// If ListOfGuid already maps this source id, the existing copy is returned, so a node
        /// reached twice is copied once. Otherwise the new node gets a fresh id and is registered
        /// before the upstream device is copied, so a path leading back here stops at the
        /// registered copy.
        /// </summary>
        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_Translator newDev = new P_Translator();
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
                return ListOfGuid[this.m_GuidSelf] as P_Translator;
            }
            // Both pipes receive the shared map, while the model's Copy takes none. The fields are
            // assigned directly rather than through the setters.
            newDev._ToIndoor = this._ToIndoor.Copy(ref ListOfGuid) as CuPipe;
            newDev._ToWaterTank = this._ToWaterTank.Copy(ref ListOfGuid) as CuPipe;
            newDev._Translator = this._Translator.Copy();

            return newDev;

        }

    }//end class
}//end namespace
