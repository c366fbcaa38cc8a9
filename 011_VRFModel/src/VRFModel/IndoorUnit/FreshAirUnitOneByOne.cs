using System;

namespace VRFModel.IndoorUnit
{
	/// <summary>
	/// 新风一拖一实体类
	/// 独立品 新风一拖一部分
	/// </summary>
	[Serializable]
    public class FreshAirUnitOneByOne
    {
        //独立品 新风一拖一部分 开始
        /// <summary>
        /// 额定制冷量
        /// </summary>
        private double UnitCapa;
        /// <summary>
        /// （新风一拖一）最大制冷能力
        /// </summary>
        private double CapaMax;
        /// <summary>
        /// （新风一拖一）最小制冷能力
        /// </summary>
        private double CapaMin;

        //独立品 新增单位制 开始
        private bool IsMertric;
        //独立品 新增单位制 结束

        public double m_UnitCapa
        {
            // Plain field access with no change notification, unlike the models derived from
            // BaseIDUInfo.
            get
            {
                return this.UnitCapa;
            }
            set
            {
                this.UnitCapa = value;
            }
        }

        public double m_CapaMax
        {
            get
            {
                return this.CapaMax;
            }
            set
            {
                this.CapaMax = value;
            }
        }

        public double m_CapaMin
        {
            get
            {
                return this.CapaMin;
            }
            set
            {
                this.CapaMin = value;
            }
        }

        //独立品 新增单位制 开始
        public bool m_IsMertric
        {
            // Only stores the unit system flag; the capacities are not converted when it changes.
            get
            {
                return this.IsMertric;
            }
            set
            {
                this.IsMertric = value;
            }
        }
        //独立品 新增单位制 结束
        //独立品 新风一拖一部分 结束
    }
}
