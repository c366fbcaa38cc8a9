/*
 * Selection-time series types for indoor units, layered on IndoorUnitSeries with database and
 * matching data. These include the series id, display order, the outdoor-series flag, EXV support,
 * selector and refrigerant type, the outdoor function type and the allowed power supplies.
 * Subclasses add the columns that only some series have.
 */
using System;
using System.Collections.ObjectModel;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon;

namespace VRFSelector.Model
{
    /// <summary>
    /// 内机系列（选型用）：IndoorUnitSeries 的显示信息加上数据库系列的选型信息
    /// </summary>
    [Serializable]
    public class BaseIDUSeries : IndoorUnitSeries
    {
        public int SeriesID { get; set; }

        public int DisplayOrder { get; set; }

        public string ODUSeriesFlag { get; set; }

        public bool m_IsSupportEXV { get; set; }

        public SelectorType m_SelectorType { get; set; }

        public RefrigerantType m_RefrigerantType { get; set; }

        /// <summary>
        /// 可配外机的功能类型
        /// </summary>
        public FuncType OduType { get; set; }

        /// <summary>
        /// 可选电源
        /// </summary>
        public ObservableCollection<ElectricSource> PowerList { get; set; } = new ObservableCollection<ElectricSource>();
    }

    /// <summary>
    /// 普通内机系列
    /// </summary>
    [Serializable]
    public class NormalIDUSeries : BaseIDUSeries
    {
        /// <summary>
        /// AirFlowRate is declared here and again in DuctIDUSeries rather than on the base, so
        /// AHUKITSeries has no such property.
        /// </summary>
        public string AirFlowRate { get; set; }
    }

    /// <summary>
    /// 风管机系列（带机外静压）
    /// </summary>
    [Serializable]
    public class DuctIDUSeries : BaseIDUSeries
    {
        public string AirFlowRate { get; set; }

        /// <summary>
        /// ESP is kept as a plain string.
        /// </summary>
        public string ESP { get; set; }
    }

    /// <summary>
    /// AHU KIT 系列
    /// </summary>
    [Serializable]
    public class AHUKITSeries : BaseIDUSeries
    {
    }
}
