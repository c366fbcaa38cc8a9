using System;

namespace VRFSelectionLogic.Enum
{
    // ODU列表的类型定义
    // 0：普通模式/非AHUKIT，非FreshAir模式
    // 1：One set
    // 2：One set AHUKIT
    // 3：Only AHUKIT
    // 4：Only FreshAir
    public enum ODUSelectionType
    {
        /// <summary>
        /// The header list covers values 0 to 4 only; 5 to 8 have no description there. Values are
        /// explicit, so reordering is harmless but renumbering changes stored meaning.
        /// </summary>
        Normal = 0,
        OneSetFreshAir = 1,
        OneSetAHUKIT = 2,
        OnlyAHUKIT = 3,
        OnlyFreshAir = 4,
        HaveAHUKIT = 5,
        HaveFreshAir = 6,
        UMatch = 7,
        HaveFreshAHUKIT = 8
    }

    // IDU列表的类型定义
    // 0：普通模式/非AHUKIT，非FreshAir模式
    // 1：IDU and DUCT
    // 2：IDU and FreshAir
    // 3：IDU AHUKIT
    // 4：UnitMatch
    public enum IDUSelectionType
    {
        Normal = 0,
        Duct = 1,
        FreshAir = 2,
        AHUKIT = 3,
        Umatch = 4,
        Umatch_Duct = 5
    }

    public enum SeriesTypeForCoeff_n
    {
        /// <summary>
        /// Values are zero-based and consecutive, Series1 being 0 and Series4 being 3.
        /// </summary>
        Series1 = 0, Series2 = 1, Series3 = 2, Series4 = 3
    }

    /// <summary>
    /// Series ids (IndoorSeries/OutdoorSeries.SeriesID of the product database) that the selection rules single out.
    /// </summary>
    public enum SeriesName_INT
    {
        New_AirFlowVariableType = 4,
        _V6_R_多功能一拖多 = 31,
        _V6_Y_多功能一拖多 = 32
    }
}
