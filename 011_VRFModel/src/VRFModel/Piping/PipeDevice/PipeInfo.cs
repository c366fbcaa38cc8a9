/*
 * Stores one pipe-sizing row: refrigerant type, pipe type, a capacity band, and size strings for
 * the liquid, low-pressure gas and high-pressure gas lines. Each line also has a separate Increas
 * variant. Two GetValue methods turn size text into a PipeDimension and always tag it with the
 * Fraction unit. The static one parses a caller-supplied string that may hold two sizes split by
 * '/'. The instance one picks one of the six stored strings by DiaType and IsIncrease.
 */
using System;
using System.Linq;
using VRFCommon.Units;
using VRFModel.Enum;
using VRFCommon.Units.Enum;

namespace VRFModel.Piping.PipeDevice
{
    [Serializable]
    public class PipeInfo
    {
        /// <summary>
        /// 冷媒类型
        /// </summary>
        private RefrigerantType _RefType;

        public RefrigerantType m_RefrigerantType
        {
            get { return _RefType; }
            set { _RefType = value; }
        }

        /// <summary>
        /// 配管类型
        /// </summary>
        private PipeType _PipeType;

        public PipeType m_PipeType
        {
            get { return _PipeType; }
            set { _PipeType = value; }
        }

        /// <summary>
        /// 能力Min
        /// </summary>
        private Energy _MinCapa;

        public Energy m_MinCapa
        {
            get { return _MinCapa; }
            set { _MinCapa = value; }
        }

        /// <summary>
        /// 能力Max
        /// </summary>
        private Energy _MaxCapa;

        public Energy m_MaxCapa
        {
            get { return _MaxCapa; }
            set { _MaxCapa = value; }
        }

        /// <summary>
        /// 配管范围（液）
        /// </summary>
        private string _Liquid;

        public string m_Liquid
        {
            get { return _Liquid; }
            set { _Liquid = value; }
        }

        /// <summary>
        /// 配管范围（气低压吸引）
        /// </summary>
        private string _Gas_LowEsp;

        public string m_Gas_LowEsp
        {
            get { return _Gas_LowEsp; }
            set { _Gas_LowEsp = value; }
        }

        /// <summary>
        /// 配管范围（气高压吸引）
        /// </summary>
        private string _Gas_HighEsp;

        public string m_Gas_HighEsp
        {
            get { return _Gas_HighEsp; }
            set { _Gas_HighEsp = value; }
        }

        /// <summary>
        /// Used instead of m_Liquid when the instance GetValue is called with IsIncrease true; the
        /// two gas Increas fields below work the same way for their lines.
        /// </summary>
        private string _LiquidIncreas;
        
        public string m_LiquidIncreas
        {
            get { return _LiquidIncreas; }
            set { _LiquidIncreas = value; }
        }

        private string _Gas_LowEspIncreas;

        public string m_Gas_LowEspIncreas
        {
            get { return _Gas_LowEspIncreas; }
            set { _Gas_LowEspIncreas = value; }
        }

        private string _Gas_HighEspIncreas;

        public string m_Gas_HighEspIncreas
        {
            get { return _Gas_HighEspIncreas; }
            set { _Gas_HighEspIncreas = value; }
        }

        /// <summary>
        /// Returns a fresh PipeDimension; a null or empty strValue leaves it as constructed,
        /// without calling SetValue.
        /// </summary>
        public static PipeDimension GetValue(string strValue, bool IsIncrease = false)
        {
            PipeDimension value;
            value = new PipeDimension();
            if (!string.IsNullOrEmpty(strValue))
            {
                // Text with '/' is read as "first/second", and only the first two parts matter.
                // Example: "A/B" gives A when IsIncrease is false and B when it is true, while
                // "A/-" gives A either way because a dash second part falls back to the first.
                if (strValue.Contains('/'))
                {
                    string[] array = strValue.Split('/');
                    if (IsIncrease)
                    {
                        if (array[1] == "-")
                        {
                            value.SetValue(array[0], PipeDimensionUnit.Fraction);
                        }
                        else
                        {
                            value.SetValue(array[1], PipeDimensionUnit.Fraction);
                        }
                    }
                    else
                    {
                        value.SetValue(array[0], PipeDimensionUnit.Fraction);
                    }
                }
                else
                {
                    // Text with no '/' is used whole, whatever IsIncrease says.
                    value.SetValue(strValue, PipeDimensionUnit.Fraction);
                }
            }
            return value;
        }

        /// <summary>
        /// Unlike the static overload, the stored string is passed to SetValue as it is, with no
        /// empty check and no '/' split, so the field must already hold a single size.
        /// </summary>
        public PipeDimension GetValue(DiaType diaType, bool IsIncrease = false)
        {
            PipeDimension value; value = new PipeDimension();
            switch (diaType)
            {
                case DiaType.GasLow:
                    if (IsIncrease)
                    {
                        value.SetValue(m_Gas_LowEspIncreas, PipeDimensionUnit.Fraction);
                    }
                    else
                    {
                        value.SetValue(m_Gas_LowEsp, PipeDimensionUnit.Fraction);
                    }
                    break;
                case DiaType.GasHigh:
                    if (IsIncrease)
                    {
                        value.SetValue(m_Gas_HighEspIncreas, PipeDimensionUnit.Fraction);
                    }
                    else
                    {
                        value.SetValue(m_Gas_HighEsp, PipeDimensionUnit.Fraction);
                    }
                    break;
                case DiaType.Liquid:
                // Liquid and any DiaType without its own case both read the liquid strings.
                default:
                    if (IsIncrease)
                    {
                        value.SetValue(m_LiquidIncreas, PipeDimensionUnit.Fraction);
                    }
                    else
                    {
                        value.SetValue(m_Liquid, PipeDimensionUnit.Fraction);
                    }
                    break;
            }
            return value;
        }
    }
}
