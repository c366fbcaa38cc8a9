/*
 * Models a water pipe with a diameter string. Copy duplicates the pipe and copies its downstream
 * device through the shared guid map.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;

namespace VRFProject.Piping.PipingComponent
{
    [Serializable]
    public class WaterPipe : BasePipe
    {
        /// <summary>
        /// 管径
        /// </summary>
        private string _strDiameter;
        public string m_strDiameter
        {
            get { return _strDiameter; }
            set
            {
                UpdateProper<string>(ref _strDiameter, value, "m_strDiameter");
            }
        }



        /// <summary>
        /// The next device is copied through the map, so a device already copied in this pass is
        /// returned rather than duplicated. The length goes through its own Copy.
        /// </summary>
        public override BasePipe Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            WaterPipe Pipe = new WaterPipe();
            Pipe.m_strDiameter = this.m_strDiameter;
            if (this.m_NextDev != null) Pipe.m_NextDev = this.m_NextDev.Copy(ref ListOfGuid);
            Pipe.m_douLength = this.m_douLength.Copy();
            Pipe.m_iElbows = this.m_iElbows;
            Pipe.m_DevName = this.m_DevName;
            Pipe.m_IsShowError = this.m_IsShowError;
            return Pipe;
        }

    }
}
