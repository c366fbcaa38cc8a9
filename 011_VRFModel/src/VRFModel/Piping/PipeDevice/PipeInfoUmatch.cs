/*
 * Holds one limit row: an int size-type code, an int capacity band, numeric liquid and gas sizes,
 * and a metric flag. A helper wraps size text in a PipeDimension.
 */
using System;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFModel.Piping.PipeDevice
{
    /// <summary>
    /// 制约界限信息
    /// </summary>
    [Serializable]
    public class PipeInfoUmatch
    {
        /// <summary>
        /// 尺寸类型
        /// </summary>
        private int _PipingDiaType;
        public int m_PipingDiaType
        {
            get { return _PipingDiaType; }
            set { _PipingDiaType = value; }
        }

        /// <summary>
        /// 能力Min
        /// </summary>
        private int _CapaMin;
        /// <summary>
        /// The capacity band here is a plain int, while PipeInfo stores its band as Energy.
        /// </summary>
        public int m_CapaMin
        {
            get { return _CapaMin; }
            set { _CapaMin = value; }
        }

        /// <summary>
        /// 能力Max
        /// </summary>
        private int _CapaMax;
        public int m_CapaMax
        {
            get { return _CapaMax; }
            set { _CapaMax = value; }
        }

        /// <summary>
        ///  配管尺寸 - 液配管
        /// </summary>
        private double _Liquid;
        public double m_Liquid
        {
            get { return _Liquid; }
            set { _Liquid = value; }
        }

        /// <summary>
        ///  配管尺寸 - 气配管
        /// </summary>
        private double _Gas;
        public double m_Gas
        {
            get { return _Gas; }
            set { _Gas = value; }
        }

        private bool _IsMetric;
        public bool m_IsMetric
        {
            get { return _IsMetric; }
            set { _IsMetric = value; }
        }

        /// <summary>
        /// A non-empty string is handed whole to SetValue with the Fraction unit, without the '/'
        /// split that PipeInfo.GetValue performs. Null or empty text returns the PipeDimension
        /// exactly as constructed, without SetValue.
        /// </summary>
        public static PipeDimension GetValue(string strValue)
        {
            PipeDimension value; 
            value = new PipeDimension();
            if (!string.IsNullOrEmpty(strValue))
            {
                value.SetValue(strValue, PipeDimensionUnit.Fraction);
            }
            return value;
        }
    }
}
