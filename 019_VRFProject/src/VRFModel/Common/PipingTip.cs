/*
 * Serializable tip that also carries the pipes and connected devices it refers to, with both lists
 * starting empty.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFCommon.Units;
using VRFProject.Piping.PipingComponent;

namespace VRFModel.Common
{
    [Serializable]
    public class PipingTip : Tip
    {

        //管集合
        private List<BasePipe> _Pipes = new List<BasePipe>();
        public List<BasePipe> m_Pipes
        {
            get { return _Pipes; }
            set { _Pipes = value; }
        }

        /// <summary>
        /// Backs m_Devs; despite its name, it holds any connected device type.
        /// </summary>
        private List<BaseConnDev> _IDUs = new List<BaseConnDev>();
        public List<BaseConnDev> m_Devs
        {
            get { return _IDUs; }
            set { _IDUs = value; }
        }
    }
}
