/*
 * Holds process-wide unit choices and rounding precisions that the quantity structs and
 * UnitsSymbol read on every access. Changing a property here at once changes what every UIValue
 * and symbol reports, while stored quantities stay the same. The static constructor sets only the
 * two precisions; the unit properties start at their enum's default value.
 */
using VRFCommon.Units.Enum;
using System;

namespace VRFCommon.Units
{
    /// <summary>
    /// 单位设置
    /// </summary>
    [Serializable]
    public static class UnitsSetting
    {
        static UnitsSetting()
        {
            // UI values round to 2 places and calculation values to 4 until these are reassigned.
            UIPrecision = 2;
            CalcPrecision = 4;
        }
        public static AreaUnit AreaUnit { get; set; }//面积

        public static VolumeUnit VolumeUnit { get; set; }//体积

        public static EnergyUnit PowerUnit { get; set; }//功率

        public static WindVolUnit WindVolUnit { get; set; }//风量

        public static WaterFlowUnit WaterFlowUnit { get; set; }//水流量

        public static PressureUnit PressureUnit { get; set; }//压力

        public static TemperatureUnit TemperatureUnit { get; set; }//温度

        public static WeightUnit WeightUnit { get; set; }//重量

        public static PipeDimensionUnit PipeDimensionUnit { get; set; }//管线尺寸

        public static LengthUnit LengthUnit { get; set; }//长度

        public static LengthUnit SizeUnit { get; set; }//尺寸

        /// <summary>
        /// 制冷/制热量
        /// </summary>
        public static EnergyUnit CapacityUnit { get; set; }//制冷/制热量

        public static WringDiaUnit WringDiaUnit { get; set; }//线管尺寸

        public static HeatLoadUnit HeatLoadUnit { get; set; }//热载荷

        public static CalcType CalcType { get; set; }//计算类型

        /// <summary>
        /// UI精度
        /// </summary>
        public static int UIPrecision { get; set; }
        /// <summary>
        /// 计算精度
        /// </summary>
        public static int CalcPrecision { get; set; }

        public static PointType PointType { get; set; }
    }
}
