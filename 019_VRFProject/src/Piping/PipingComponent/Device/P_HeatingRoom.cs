/*
 * Represents a floor-heating room as a leaf device in the piping graph, carrying its total heating
 * load and an image name. The load constructor sets the device type, the load and the image name.
 * The parameterless constructor leaves them at their defaults, and Copy then fills them from the
 * source. GetPipeOfThisDev returns null for every device. Copy follows the same map-based scheme
 * as the other device nodes and adds a copy of the load.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable()]
    public class P_HeatingRoom : BaseConnDev
    {
        private Energy _TotalHeatingLoad;
        private string _strImgName = string.Empty;

        public P_HeatingRoom(Energy TotalHeatingLoad)
        {
            m_DevType = Enum.DevType.HeatingRoom;
            _TotalHeatingLoad = TotalHeatingLoad;
            _strImgName = "FloorHeating";
        }

        /// <summary>
        /// Leaves the device type unset, the load null and the image name empty. Copy overwrites
        /// all three from the source.
        /// </summary>
        public P_HeatingRoom()
        {
        }

        public string m_strImgName
        {
            get { return _strImgName; }
            // Unlike the load, the image name is assigned directly without UpdateProper.
            set
            {
                _strImgName = value;
            }
        }


        public Energy m_TotalHeatingLoad
        {
            get { return _TotalHeatingLoad; }
            set { UpdateProper(ref _TotalHeatingLoad, value, "m_TotalHeatingLoad"); }
        }

        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_HeatingRoom newDev = new P_HeatingRoom();
            // A source already in the map returns its existing copy. Otherwise the new node is
            // registered under the source id before the upstream recursion, so cycles resolve to
            // this copy.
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
                return ListOfGuid[this.m_GuidSelf] as P_HeatingRoom;
            }

            // Energy.Copy is called on the load, so Copy needs a non-null load, as supplied by the
            // load constructor or the setter.
            newDev._TotalHeatingLoad = this._TotalHeatingLoad.Copy();
            newDev._strImgName = this._strImgName;
            return newDev;
        }
    }//end class
}//end namespace
