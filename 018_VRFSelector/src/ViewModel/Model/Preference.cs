/*
 * Groups the user's preferences: language text, units, view options, prices and calculation
 * settings, each set through UpdateProperty. The constructor creates all four sub-objects, so they
 * are not null until replaced. CloneObject copies only the unit choices, field by field, into a
 * new PreferenceUnits.
 */
using System;
using VRFModel.Common;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 偏好信息model
    /// </summary>
    [Serializable]
    public class Preference:BaseViewModel
    {
        public Preference()
        {
            Units = new PreferenceUnits();
            Views = new PreferenceView();
            Prices = new PreferencePrices();
            this.m_CalcSetting = new CalcSetting();
        }

        private string languagestr;
        
        public string LanguageStr
        {
            get { return languagestr; }
            set
            {
                this.UpdateProperty(ref this.languagestr, value, "LanguageStr");
            }
        }

        private PreferenceUnits units;
        /// <summary>
        /// 单位
        /// </summary>
        public PreferenceUnits Units
        {
            get { return units; }
            set
            {
                this.UpdateProperty(ref units, value, "Units");
            }
        }

        private PreferenceView views;
        /// <summary>
        /// 显示信息
        /// </summary>
        public PreferenceView Views
        {
            get { return views; }
            set
            {
                this.UpdateProperty(ref views, value, "Views");
            }
        }

        private PreferencePrices prices;
        /// <summary>
        /// 报价
        /// </summary>
        public PreferencePrices Prices
        {
            get { return prices; }
            set
            {
                this.UpdateProperty(ref prices, value, "Prices");
            }
        }

        private CalcSetting _CalcSetting;
        /// <summary>
        /// 计算时使用的多种参数集合
        /// </summary>
        public CalcSetting m_CalcSetting
        {
            get { return _CalcSetting; }
            set
            {
                this.UpdateProperty(ref _CalcSetting, value, "m_CalcSetting");
            }
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public PreferenceUnits CloneObject()
        {
            // Returns a PreferenceUnits, not a Preference, so Views, Prices, m_CalcSetting and
            // LanguageStr are left out, and Units must be non-null here. Most units are copied
            // together with their display string; for example, LengthUnit brings LengthUnitStr
            // along. HandSetting and PipeDimensionUnit are copied on their own.
            PreferenceUnits clone = new PreferenceUnits();
            clone.CalcType = this.Units.CalcType;
            clone.CalcTypeStr = this.Units.CalcTypeStr;
            
            clone.HandSetting = this.Units.HandSetting;
            clone.LengthUnit = this.Units.LengthUnit;
            clone.LengthUnitStr = this.Units.LengthUnitStr;
            clone.PipeDimensionUnit = this.Units.PipeDimensionUnit;
            clone.PowerUnit = this.Units.PowerUnit;
            clone.PowerUnitStr = this.Units.PowerUnitStr;
         
            clone.TemperatureUnit = this.Units.TemperatureUnit;
            clone.TemperatureUnitStr = this.Units.TemperatureUnitStr;
            clone.VolumeUnit = this.Units.VolumeUnit;
            clone.VolumeUnitStr = this.Units.VolumeUnitStr;
            clone.HeatLoadUnitStr = this.Units.HeatLoadUnitStr;
            clone.WeightUnit = this.Units.WeightUnit;
            clone.WeightUnitStr = this.Units.WeightUnitStr;
            clone.WindVolUnit = this.Units.WindVolUnit;
            clone.WindVolUnitStr = this.Units.WindVolUnitStr;
            clone.WaterFlowUnit = this.Units.WaterFlowUnit;
            clone.WaterFlowUnitStr = this.Units.WaterFlowUnitStr;
            return clone;
        
        }
   
    }
}
