/*
 * Wraps a single design water flow and copies it with WaterFlow's own Copy, so the clone does not
 * share the flow object with its source.
 */
using System;
using VRFCommon.Units;

namespace VRFModel.Common
{
    /// <summary>
    /// 水系统工况参数
    /// </summary>
    [Serializable]
    public class dgnCondition_W
    {
        private WaterFlow _WaterFlow;
        /// <summary>
        /// 水系统流量
        /// </summary>
        public WaterFlow WaterFlow
        {
            get { return _WaterFlow; }
            set
            {
                _WaterFlow = value;
            }
        }

        public dgnCondition_W Copy()
        {
            dgnCondition_W oCopy= new dgnCondition_W();
            oCopy._WaterFlow = this._WaterFlow.Copy();
            return oCopy;
        }
    }
}
