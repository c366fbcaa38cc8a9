/*
 * Holds one indoor unit's specification as display strings: capacities, airflow, pressure, sound,
 * size and range texts. Each setter hands its field and its own property name to UpdateProperty.
 * The two string lists start empty rather than null. CloneObject makes a partial copy that carries
 * the model name, the three capacities, airflow, pressure, sound, size and series. It leaves out
 * Id, the lists and the range texts.
 */
using System;
using System.Collections.Generic;
using VRFSelector.View.ValidationClass;

namespace VRFSelector.ViewModel.Model
{
    /// <summary>
    /// 室内机信息
    /// </summary>
    [Serializable]
    public class IndoorInfo:BaseViewModel
    {
        /// <summary>
        /// 室内机唯一标识
        /// </summary>
        public Guid Id { get; set; }

        private string modelName;
        /// <summary>
        /// 型号显示名称
        /// </summary>
        public string ModelName
        {
            get { return modelName; }
            set
            {
                // The name passed must match the property, so renaming ModelName means changing
                // this string too; the same holds for every setter below.
                this.UpdateProperty(ref modelName, value, "ModelName");
            }
        }

        /// <summary>
        /// Starts as an empty list so it can be enumerated before anything is assigned; assigning
        /// null would end that.
        /// </summary>
        private List<string> odupowerList = new List<string>();
        /// <summary>
        /// 眼见集合
        /// </summary>
        public List<string> ODUPowerList
        {
            get { return odupowerList; }
            set
            {
                this.UpdateProperty(ref odupowerList, value, "ODUPowerList");
            }
        }

        private List<string> roofTopowerList = new List<string>();
        /// <summary>
        /// 眼见集合
        /// </summary>
        public List<string> RoofToPowerList
        {
            get { return roofTopowerList; }
            set
            {
                this.UpdateProperty(ref roofTopowerList, value, "RoofToPowerList");
            }
        }


        /// <summary>
        /// Capacities are kept as preformatted text, so no arithmetic is done on them here.
        /// </summary>
        private string tc;
        /// <summary>
        /// Tc 制冷量
        /// </summary>
        public string Tc
        {
            get { return tc; }
            set
            {
                this.UpdateProperty(ref tc, value, "Tc");
            }
        }

        private string hc;
        /// <summary>
        /// Hc 制热量
        /// </summary>
        public string Hc
        {
            get { return hc; }
            set
            {
                this.UpdateProperty(ref hc, value, "Hc");
            }
        }

        private string sc;
        /// <summary>
        /// Sc 显热量
        /// </summary>
        public string Sc
        {
            get { return sc; }
            set
            {
                this.UpdateProperty(ref sc, value, "Sc");
            }
        }

        private string airflow;
        /// <summary>
        /// 室内机风量
        /// </summary>
        public string Airflow
        {
            get { return airflow; }
            set
            {
                this.UpdateProperty(ref airflow, value, "Airflow");
            }
        }

        private string pressureRange;
        /// <summary>
        /// 余压范围
        /// </summary>
        public string PressureRange
        {
            get { return pressureRange; }
            set
            {
                this.UpdateProperty(ref pressureRange, value, "PressureRange");
            }
        }

        private string sound;
        /// <summary>
        /// 噪音
        /// </summary>
        public string Sound
        {
            get { return sound; }
            set
            {
                this.UpdateProperty(ref sound, value, "Sound");
            }
        }

        private string hxWxD;
        /// <summary>
        /// 尺寸
        /// </summary>
        public string HxWxD
        {
            get { return hxWxD; }
            set
            {
                this.UpdateProperty(ref hxWxD, value, "HxWxD");
            }
        }

        private string cubageRange;
        /// <summary>
        /// 各规格对应重量集合
        /// </summary>
        public string CubageRange
        {
            get { return cubageRange; }
            set
            {
                this.UpdateProperty(ref cubageRange, value, "CubageRange");
            }
        }

        private string windRange;

        public string WindRange
        {
            get { return windRange; }
            set
            {
                this.UpdateProperty(ref windRange, value, "WindRange");
            }
        }

        private string coolRange;
        public string CoolRange
        {
            get { return coolRange; }
            set
            {
                this.UpdateProperty(ref coolRange, value, "CoolRange");
            }
        }

        private string heatRange;
        public string HeatRange
        {
            get { return heatRange; }
            set
            {
                this.UpdateProperty(ref heatRange, value, "HeatRange");
            }
        }

        private string sensibleRange;
        /// <summary>
        /// 规格条件下的显热段范围
        /// </summary>
        public string SensibleRange
        {
            get { return sensibleRange; }
            set
            {
                this.UpdateProperty(ref sensibleRange, value, "SensibleRange");
            }
        }

        /// <summary>
        /// A plain auto property that does not go through UpdateProperty, unlike the rest. It is
        /// still carried over by CloneObject.
        /// </summary>
        public string SeriesFlag { get; set; }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public IndoorInfo CloneObject()
        {
            // The copy keeps Id at Guid.Empty and gets its own fresh empty lists. CubageRange,
            // WindRange, CoolRange, HeatRange and SensibleRange stay null.
            IndoorInfo info = new IndoorInfo();
            info.ModelName = this.ModelName;
            info.Tc = this.Tc;
            info.Hc = this.Hc;
            info.Sc = this.Sc;
            info.Airflow = this.Airflow;
            info.PressureRange = this.PressureRange;
            info.Sound = this.Sound;
            info.HxWxD = this.HxWxD;
            info.SeriesFlag = this.SeriesFlag;
            return info;
        }
    }
}
