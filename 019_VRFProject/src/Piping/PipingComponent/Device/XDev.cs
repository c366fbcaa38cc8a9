/*
 * Represents a generic draggable device node whose image name and drag tip text are plain strings.
 * The constructor sets the device type and the default image name. GetPipeOfThisDev returns null
 * for every device. Copy uses the same map-based scheme as the other device nodes and carries over
 * both strings.
 */
using System;
using System.Collections.Generic;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable()]
    public class XDev : BaseConnDev
    {
        private string _strImgName;
        /// <summary>
        /// drag text
        /// </summary>
        private string _dragText;

        public XDev()
        {
            m_DevType = Enum.DevType.XDev;
            _strImgName = "XDev";
        }

        public string m_strImgName
        {
            get { return _strImgName; }
            set { UpdateProper(ref _strImgName, value, "m_strImgName"); }
        }

        /// <summary>
        /// Drag device tip name text
        /// </summary>
        public string m_dragText
        {
            get { return _dragText; }
            set { UpdateProper(ref _dragText, value, "m_dragText"); }
        }


        public override BasePipe GetPipeOfThisDev(BaseConnDev connDev)
        {
            return null;
        }

        /// <summary>
        /// Returns the existing copy when the source id is already in ListOfGuid. Otherwise it
        /// gives the copy a fresh id and registers it under the source id before copying the
        /// upstream device, so a cycle through the upstream chain ends at this entry.
        /// </summary>
        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            XDev newDev = new XDev();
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
                return ListOfGuid[this.m_GuidSelf] as XDev;
            }

            // Strings are immutable, so sharing the references gives the copy values that cannot
            // change under it.
            newDev._strImgName = this._strImgName;
            newDev._dragText = this._dragText;
            return newDev;
        }

    }//end class
}//end namespace
