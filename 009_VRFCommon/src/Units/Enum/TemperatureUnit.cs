/*
 * Enumerations naming the units or formats a value can be shown in, one type per kind of quantity,
 * plus CalcType for metric or imperial and PointType with point and comma. Each member takes an
 * implicit value from 0 in declared order, so inserting or reordering members changes the numbers
 * of those after it.
 */
namespace VRFCommon.Units.Enum
{
    public enum WaterFlowUnit
    {
        m3h,
        GPM
    }

    public enum EnergyUnit
    {
        kW,
        kBtu,
        W
    }

    public enum VolumeUnit
    {
        L,
        gal,
    }

    public enum TemperatureUnit
    {
        C,
        F
    }

    public enum PressureUnit
    {
        Pa,
        inWG
    }

    public enum HeatLoadUnit
    {
        w_m2,
        Btu_ft2_h
    }

    public enum PipeDimensionUnit
    {
        Decimal,
        Fraction
    }

    public enum LengthUnit
    {
        m,
        ft,
        mm,
        inch
    }

    public enum CalcType
    {
        Metric,
        Imperial
    }

    public enum AreaUnit
    {
        ft2,
        in2,
        m2
    }

    public enum WringDiaUnit
    {
        mm2,
        in2,
        AWG,
    }


    public enum WindVolUnit
    {
        m3h,
        CFM
    }

    public enum WeightUnit
    {
        kg,
        Lbs,
        Oz,
    }

    public enum PointType
    {
        point,
        comma,
    }
}
