/*
 * Turns the text fields of a device's electrical record into a DeviceElectric holding a power-line
 * count, up to three wire sizes, and breaker, MCA and MOP ratings. GetDevElectric parses the count
 * once and then takes one of two branches on SelectorType. Both branches parse the wire sizes the
 * same way, in mm2 when IsMetric is true and in2 otherwise, and they differ only in which ratings
 * they read. Any field that is missing or fails to parse stays at zero instead of raising an
 * error.
 */
namespace VRFDataBase
{
    using System;
    using System.Linq;
    using VRFCommon;
    using VRFCommon.Units;
    using VRFModel.Common;
    using Units = VRFCommon.Units;
    public class DBValueHelper
    {
        /// <summary>
        /// PLineDia must not be null, because both branches call Contains on it before any check.
        /// Breaker, MCA and MOP may be null or left out, and each then keeps its zero default.
        /// </summary>
        public static DeviceElectric GetDevElectric(bool IsMetric, string PLineDia, string PLineCount, VRFCommon.SelectorType SelectorType, string Breaker = null, string MCA = null, string MOP = null)
        {
            int plinecount = 0;
            double breaker = 0;
            double mca = 0;
            double mop = 0;
            // int.TryParse writes 0 on failure, so a null, empty or non-numeric count gives 0,
            // which also stops the single-size copy further down.
            int.TryParse(PLineCount, out plinecount);
            // For rooftop units only the breaker and the wire sizes are read; MCA and MOP are
            // never assigned in this branch and come back as 0 even when given.
            if (SelectorType == SelectorType.RoofTop)
            {
                if (string.IsNullOrEmpty(Breaker) == false)
                {
                    breaker = Breaker.ToDoubleForDB();
                }
                // A size that is not set below keeps CalcValue 0.
                WringDia plinedia_1 = new WringDia() { CalcValue = 0 };
                WringDia plinedia_2 = new WringDia() { CalcValue = 0 };
                WringDia plinedia_3 = new WringDia() { CalcValue = 0 };
                String plinedia = PLineDia;
            
                // Slash-separated text gives one size per line, so "2.5/4/6" sets the three sizes
                // to 2.5, 4 and 6.
                if (PLineDia.Contains('/'))
                {
                    String[] temp = PLineDia.Split('/');
                    double v = 0;
                    // Only exactly three parts are used, so "2.5/4" or "1/2/3/4" leaves all three
                    // sizes at zero. Within three parts, a part that does not parse leaves only
                    // its own size at zero.
                    if (temp.Length == 3)
                    {
                        if (IsMetric)
                        {
                            if (temp[0].ToDoubleForDB(out v))
                            {
                                plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                            }
                            if (temp[1].ToDoubleForDB(out v))
                            {
                                plinedia_2.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                            }
                            if (temp[2].ToDoubleForDB(out v))
                            {
                                plinedia_3.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                            }
                        }
                        else
                        {
                            if (temp[0].ToDoubleForDB(out v))
                            {
                                plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.in2);
                            }
                            if (temp[1].ToDoubleForDB(out v))
                            {
                                plinedia_2.SetValue(v, Units.Enum.WringDiaUnit.in2);
                            }
                            if (temp[2].ToDoubleForDB(out v))
                            {
                                plinedia_3.SetValue(v, Units.Enum.WringDiaUnit.in2);
                            }
                        }
                    }
                }
                else if (!plinedia.Contains('+') || !plinedia.Contains('*'))
                {
                    double v = 0;
                    // Without a slash, the whole text is read as one number for the first size. If
                    // it does not parse, all three sizes stay at zero.
                    if (PLineDia.ToDoubleForDB(out v))
                    {
                        if (IsMetric)
                        {
                            plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                        }
                        else
                        {
                            plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.in2);
                        }
                        // With a count of 3 or more, the single size also fills the second and
                        // third lines, so "4" with count "3" gives 4/4/4. With a count of 1 or 2,
                        // those two lines stay at zero.
                        if (plinecount >= 3)
                        {
                            plinedia_2 = plinedia_3 = plinedia_1;
                        }
                    }
                }
                DeviceElectric result = new DeviceElectric
                {
                    PLineCount = plinecount,
                    PLineDia_1 = plinedia_1,
                    PLineDia_2 = plinedia_2,
                    PLineDia_3 = plinedia_3,
                    Breaker = breaker,
                    MCA = mca,
                    MOP = mop
                };
                return result;
            }
            else
            {
                // MCA and MOP are parsed only when a breaker is given. With a null or empty
                // Breaker, all three ratings return as 0 even if MCA or MOP hold values.
                if (string.IsNullOrEmpty(Breaker) == false)
                {
                    breaker = Breaker.ToDoubleForDB();
                    // For a combined rating only the leading number is kept: the text is cut at
                    // the first slash, then at the first plus. So "18+2/30" yields 18 and "20/25"
                    // yields 20.
                    if (MCA != null && (MCA.Contains('/') || MCA.Contains('+')))
                    {
                        String[] slashParts = MCA.Split('/');
                        String[] plusParts = slashParts[0].Split('+');
                        mca = plusParts[0].ToDoubleForDB();
                    }
                    else if (MCA != null)
                    {
                        mca = MCA.ToDoubleForDB();
                    }
                    // MOP is reduced the same way as MCA, keeping the number before the first
                    // slash and plus.
                    if (MOP != null && (MOP.Contains('/') || MOP.Contains('+')))
                    {
                        String[] slashParts = MOP.Split('/');
                        String[] plusParts = slashParts[0].Split('+');
                        mop = plusParts[0].ToDoubleForDB();
                    }
                    else if (MOP != null)
                    {
                        mop = MOP.ToDoubleForDB();
                    }
                }
                // From here on, the wire sizes are parsed exactly as in the rooftop branch, with
                // the same three-part and single-value rules.
                WringDia plinedia_1 = new WringDia() { CalcValue = 0 };
                WringDia plinedia_2 = new WringDia() { CalcValue = 0 };
                WringDia plinedia_3 = new WringDia() { CalcValue = 0 };
                String plinedia = PLineDia;
               
                if (PLineDia.Contains('/'))
                {

                    String[] temp = PLineDia.Split('/');
                    double v = 0;
                    if (temp.Length == 3)
                    {
                        if (IsMetric)
                        {
                            if (temp[0].ToDoubleForDB(out v))
                            {
                                plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                            }
                            if (temp[1].ToDoubleForDB(out v))
                            {
                                plinedia_2.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                            }
                            if (temp[2].ToDoubleForDB(out v))
                            {
                                plinedia_3.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                            }
                        }
                        else
                        {
                            if (temp[0].ToDoubleForDB(out v))
                            {
                                plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.in2);
                            }
                            if (temp[1].ToDoubleForDB(out v))
                            {
                                plinedia_2.SetValue(v, Units.Enum.WringDiaUnit.in2);
                            }
                            if (temp[2].ToDoubleForDB(out v))
                            {
                                plinedia_3.SetValue(v, Units.Enum.WringDiaUnit.in2);
                            }
                        }
                    }
                }
                else if (!plinedia.Contains('+') || !plinedia.Contains('*'))
                {
                    double v = 0;
                    if (PLineDia.ToDoubleForDB(out v))
                    {
                        if (IsMetric)
                        {
                            plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.mm2);
                        }
                        else
                        {
                            plinedia_1.SetValue(v, Units.Enum.WringDiaUnit.in2);
                        }
                        if (plinecount >= 3)
                        {
                            plinedia_2 = plinedia_3 = plinedia_1;
                        }
                    }
                }
                DeviceElectric result = new DeviceElectric
                {
                    PLineCount = plinecount,
                    PLineDia_1 = plinedia_1,
                    PLineDia_2 = plinedia_2,
                    PLineDia_3 = plinedia_3,
                    Breaker = breaker,
                    MCA = mca,
                    MOP = mop
                };
                return result;
            }

        }


    }
}
