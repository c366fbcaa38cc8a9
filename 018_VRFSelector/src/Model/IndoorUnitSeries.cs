/*
 * Describes one indoor-unit series for display. Catalogue figures are held as preformatted
 * strings, column captions come from LanguageHelper on each read, and IndoorCollection holds the
 * units of the series. The display strings and Units go through UpdateProperty. SeriesFlag,
 * IduLogicType, IndoorSeriesType, IduType and IndoorCollection are plain auto properties without
 * it.
 */
using System;
using System.Collections.ObjectModel;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.Model
{
    /// <summary>
    /// 内机系列
    /// </summary>
    [Serializable]
    public class IndoorUnitSeries : BaseViewModel
    {
        #region 数据属性

        /// <summary>
        /// 用于标识是那个情况创建的对象
        /// </summary>
        public string SeriesFlag { get; set; }
        /// <summary>
        /// 内机的类型（M,P,X,F）
        /// </summary>
        public string IduLogicType { get; set; }

        /// <summary>
        /// 内机系列类型
        /// </summary>
        public IndoorSeriesTypeEnum IndoorSeriesType { get; set; }
        /// <summary>
        /// 内机类型
        /// </summary>
        public IDUType IduType { get; set; }

        public string ImageName
        {
            get { return imageName; }
            set { this.UpdateProperty(ref imageName, value); }
        }

        public string IndoorName
        {
            get { return indoorName; }
            set { this.UpdateProperty(ref indoorName, value); }
        }

        /// <summary>
        /// Capacity is text, like the other catalogue figures, so any units or formatting are
        /// already baked into the string.
        /// </summary>
        public string Capacity
        {
            get { return capacity; }
            set { this.UpdateProperty(ref capacity, value); }
        }

        public string FasnAireFlowRate
        {
            get { return fasnAireFlowRate; }
            set { this.UpdateProperty(ref fasnAireFlowRate, value); }
        }

        public string SoundPressureLevel
        {
            get { return soundPressureLevel; }
            set { this.UpdateProperty(ref soundPressureLevel, value); }
        }

        public string InputPower
        {
            get { return inputPower; }
            set { this.UpdateProperty(ref inputPower, value); }
        }

        /// <summary>
        /// Looked up by key on every read with no cached field, so a changed language shows once
        /// the binding reads the property again.
        /// </summary>
        public string SeriesName_Lang
        {
            get { return LanguageHelper.GetControlLanguage("seriesName_Lang"); }
        }

        public string Capacity_Lang
        {
            get { return LanguageHelper.GetControlLanguage("capacity_Lang"); }
        }

        public string FanAireFlowRate_Lang
        {
            get { return LanguageHelper.GetControlLanguage("fanAireFlowRate_Lang"); }
        }

        public string SoundPressureLevel_Lang
        {
            get { return LanguageHelper.GetControlLanguage("soundPressureLevel_Lang"); }
        }

        public string InputPower_Lang
        {
            get { return LanguageHelper.GetControlLanguage("inputPower_Lang"); }
        }

        /// <summary>
        /// Unlike BaseIndoor.Units, this is stored per instance and must be assigned; it is not
        /// read from the global preferences.
        /// </summary>
        public PreferenceUnits Units
        {
            get { return units; }
            set { this.UpdateProperty(ref units, value); }
        }

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a collection.
        /// </summary>
        public ObservableCollection<IndoorInfo> IndoorCollection { get; set; }



        #endregion

        #region 变量

        /// <summary>
        /// 用于标示类型
        /// </summary>
        private int seriesFlag;

        private string imageName;

        private string indoorName;

        private string capacity;

        private string fasnAireFlowRate;

        private string soundPressureLevel;

        private string inputPower;

        private PreferenceUnits units;

        #endregion
    }
}
