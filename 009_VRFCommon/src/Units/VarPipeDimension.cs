/*
 * Stores a pipe diameter as a decimal number together with the fraction label looked up for it,
 * and returns whichever form the global pipe dimension unit setting asks for. Every write goes
 * through the decimal path: the text is parsed to a double and also passed to
 * VarPipeDimensionCvrt, which finds the group of decimal diameters holding that exact value and
 * returns the fraction string at the same position. Reading in fraction form therefore depends on
 * the decimal having matched one of the listed sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VRFCommon.Units
{
    [Serializable]
    public struct VarPipeDimension
    {
        private double _Decimal;
        private string _Fraction;
        /// <summary>
        /// Reads follow UnitsSetting.PipeDimensionUnit, but writes always parse the text as a
        /// decimal, so both stored forms are set together.
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue(UnitsSetting.PipeDimensionUnit);
            }
            set
            {
                SetValue(value, Enum.PipeDimensionUnit.Decimal);
            }
        }

        /// <summary>
        /// Only the Decimal unit is handled; any other unit type leaves both fields unchanged.
        /// </summary>
        private void SetValue(string strValue, Enum.PipeDimensionUnit UnitType)
        {
            if (UnitType == Enum.PipeDimensionUnit.Decimal)
            {
                this._Decimal = strValue.ToDoubleForDB();
                // Values with no exact match store "NaN" as the fraction, for example "9.71".
                this._Fraction = VarPipeDimensionCvrt.Cvert(strValue, UnitType);
            }

        }
        public string GetValue(Enum.PipeDimensionUnit UnitType)
        {
            if (UnitType == Enum.PipeDimensionUnit.Decimal)
            {
                return this._Decimal.ToString();
            }
            else
            {
                // A default-constructed value has a null fraction, so it reads as "0".
                if (string.IsNullOrEmpty(this._Fraction))
                {
                    return "0";
                }
                else
                {
                    return this._Fraction;
                }
            }

        }

        public VarPipeDimension Copy()
        {
            return new VarPipeDimension() { _Decimal = this._Decimal,_Fraction=this._Fraction };
        }
    }

    public static class VarPipeDimensionCvrt
    {
        /// <summary>
        /// Each inner list holds the decimal diameters that share one label, and its position
        /// selects the entry in Fraction with the same index; both lists have 16 entries.
        /// </summary>
        private static List<List<double>> _Decimal = new List<List<double>>()
        {
            new List<double>()
            {
                6.5,

            },
            new List<double>()
            {
                9.52,9.7
            },
            new List<double>()
            {
                 12.6,12.9
            },
            new List<double>()
            {
                 16
            },
            new List<double>()
            {
                 16.3
            },
            new List<double>()
            {
                 19,
                 19.2,19.3
            },
            new List<double>()
            {
                 22.3,22.4
            },
            new List<double>()
            {
                 25.5,25.6
            },
            new List<double>()
            {
                 28.7,28.9
            },
            new List<double>()
            {
                 32,32.1
            },
            new List<double>()
            {
                 34.9
            },
               new List<double>()
            {
                 38.3
            },
            new List<double>()
            {
                 41.2
            },
            new List<double>()
            {
                 44.7
            },
        new List<double>()
            {

            },
        new List<double>()
            {
                 53.9
            }
        };

        private static List<string> Fraction = new List<string>() { "1/4", "3/8", "1/2", "5/8", "21/32", "3/4", "7/8", "1", "1-1/8", "1-1/4", "1-3/8", "1-1/2", "1-5/8", "1-3/4", "2", "2-1/8" };
        public static string Cvert(string strValue, Enum.PipeDimensionUnit UnitType)
        {
            // The value must equal a listed diameter exactly, for example 9.7 is found in group 1
            // and returns "3/8", and 53.9 is found in group 15 and returns "2-1/8".
            var index = GetIndexOfDia(strValue.ToDoubleForDB());
            if (index != -1 && index < Fraction.Count)
            {

                return Fraction[index];
            }
            else
            {
                return "NaN";
            }
        }
        private static int GetIndexOfDia(double dou)
        {
            // Returns -1 when no group contains the value; an empty group matches nothing.
            return _Decimal.FindIndex(item => item.Contains(dou));
        }
    }
}
