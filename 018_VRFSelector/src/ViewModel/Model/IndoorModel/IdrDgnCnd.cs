/*
 * Holds an indoor design condition and validates it through IDataErrorInfo. WPF bindings ask the
 * indexer for each property. The indexer passes the property name to ValidateProperty with the
 * nested metadata class, whose attributes hold the allowed ranges and error keys. Error returns
 * null, so there is never an object-level error.
 */
using System;
using System.ComponentModel;
using VRFSelector.View.ValidationClass;

namespace VRFSelector.ViewModel.Model.IndoorModel
{
    /// <summary>
    /// 室内设计工况：名称、制冷干球/湿球、制热干球（显示单位）、相对湿度（小数）
    /// </summary>
    [Serializable]
    public class IdrDgnCnd : BaseViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Same ranges as the indoor unit's design inputs (Indoor.IndoorMetaData).
        /// </summary>
        private class IdrDgnCndMetaData
        {
            /// <summary>
            /// The name must be 1–20 characters long. Cooling dry bulb must be 16–45, cooling wet
            /// bulb 0–99, and heating dry bulb −7–30, all under key ErrorMessage001.
            /// </summary>
            [Length(1, 20, ErrorMessage = "ErrorMessage003")]
            public string m_DgnName { get; set; }
            [TemperatureRange(16.0, 45, ErrorMessage = "ErrorMessage001")]
            public double m_DB_C { get; set; }
            [TemperatureRange(0.0, 99, ErrorMessage = "ErrorMessage001")]
            public double m_WB_C { get; set; }
            [TemperatureRange(-7.0, 30, ErrorMessage = "ErrorMessage001")]
            public double m_DB_H { get; set; }
        }

        public string Error
        {
            get { return null; }
        }

        public string this[string columnName]
        {
            // m_RH has no entry in the metadata class, so it gets no range rule here.
            get { return this.ValidateProperty<IdrDgnCndMetaData>(columnName); }
        }

        private string dgnName;
        public string m_DgnName
        {
            get { return dgnName; }
            set { UpdateProperty(ref dgnName, value, "m_DgnName"); }
        }

        private double db_C;
        public double m_DB_C
        {
            get { return db_C; }
            set { UpdateProperty(ref db_C, value, "m_DB_C"); }
        }

        private double wb_C;
        public double m_WB_C
        {
            get { return wb_C; }
            set { UpdateProperty(ref wb_C, value, "m_WB_C"); }
        }

        private double db_H;
        public double m_DB_H
        {
            get { return db_H; }
            set { UpdateProperty(ref db_H, value, "m_DB_H"); }
        }

        /// <summary>
        /// This value is stored as a fraction, not a percent.
        /// </summary>
        private double rh;
        public double m_RH
        {
            get { return rh; }
            set { UpdateProperty(ref rh, value, "m_RH"); }
        }
    }
}
