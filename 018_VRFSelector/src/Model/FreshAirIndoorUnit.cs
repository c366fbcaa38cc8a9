/*
 * Adds fresh-air demand fields, kept as text, to the indoor unit, along with a Remark and its own
 * WindRange.
 */
using System;

namespace VRFSelector.Model
{
    /// <summary>
    /// 新风机
    /// </summary>
    [Serializable]
    public class FreshAirIndoorUnit : BaseIndoor
    {
        #region 数据属性

        public string NeedFreshAir
        {
            get { return needFreshAir; }
            set { this.UpdateProperty(ref this.needFreshAir, value); }
        }//需求新风量

        public string NeedPressure
        {
            get { return this.needPressure; }
            set { this.UpdateProperty(ref needPressure, value); }
        }//需求压力

        /// <summary>
        /// Hides BaseIndoor.WindRange with a separate field. Code holding a BaseIndoor reference
        /// reads and writes the base field, so the two values can differ.
        /// </summary>
        public new string WindRange
        {
            get { return windRange; }
            set { this.UpdateProperty(ref windRange, value); }
        }//风速范围
        /// <summary>
        /// Separate from the inherited Comments property, and the two are not linked.
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set { this.UpdateProperty(ref remark, value); }
        }//备注
        #endregion

        #region 变量

        private string needFreshAir; //需求新风量

        private string needPressure; //需求压力

        private string windRange; //风速范围

        private string remark; //备注

        #endregion
    }
}
