/*
 * A serializable, bindable record for one indoor unit. It holds the design conditions that were
 * entered, data for the chosen model, catalogue ranges and the flags for selection, error and
 * connection state. Most setters pass their backing field by reference to
 * BaseViewModel.UpdateProperty. Id, SysId and IsError assign directly instead.
 * ColdDryTemp_Dampness, LWH and the four *Range properties store nothing: each read rebuilds them
 * from other fields. Units reads the shared preference object on every access. The constructor
 * creates an Indoor so that IndoorModel starts out non-null.
 */
using System;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFModel.Common;

namespace VRFSelector.Model
{
    [Serializable]
    public class BaseIndoor : BaseViewModel
    {
        /// <summary>
        /// Gives each new unit an empty Indoor, so code that reads IndoorModel straight after
        /// construction needs no null check. The auto-property setter can still replace it later.
        /// </summary>
        public BaseIndoor()
        {
            this.IndoorModel = new Indoor();
        }

        #region 数据属性

        /// <summary>
        /// Starts at 1, so ShowPanel reads 1 until something assigns it.
        /// </summary>
        private int showPanel = 1;

        /// <summary>
        /// A plain auto property with no UpdateProperty call, so assigning it goes through no
        /// shared setter logic.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The setter writes sysId directly rather than through UpdateProperty, and IsError below
        /// does the same. These two differ from the other settable data fields.
        /// </summary>
        public Guid SysId
        {
            get {return sysId;}
            set { sysId = value; }
        }

        public bool IsError
        {
            get { return isError; }
            set { isError = value; }
        }

        public bool IsUnConnected
        {
            get { return isUnConnected; }
            set { this.UpdateProperty(ref isUnConnected, value); }
        }

        public bool IsObsoleted
        {
            get { return isObsoleted; }
            set { this.UpdateProperty(ref isObsoleted, value); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { this.UpdateProperty(ref isSelected, value); }
        }

        public bool ErrorImage
        {
            get { return errorImage; }
            set { this.UpdateProperty(ref errorImage, value); }
        }
        /// <summary>
        /// 内机详细信息
        /// </summary>
        public Indoor IndoorModel { get; set; }//内机型号

        /// <summary>
        /// There is no backing field. Each read goes through
        /// PageConst.PreferenceUnitsModel.PreferenceInfo, so the value follows the current global
        /// preference rather than a copy held by this unit.
        /// </summary>
        public PreferenceUnits Units
        {
            get { return PageConst.PreferenceUnitsModel.PreferenceInfo.Units; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.UpdateProperty(ref name, value); }
        }//名称

        public string AHUName
        {
            get { return this.ahuname; }
            set { this.UpdateProperty(ref ahuname, value); }
        }//名称

        public string AHUMolde
        {
            get { return this.ahumodel; }
            set { this.UpdateProperty(ref ahumodel, value); }
        }//名称

        public Guid AhuGuid
        {
            get { return this.ahuGuid; }
            set { this.UpdateProperty(ref ahuGuid, value); }
        }
        public bool IsDoubleChiller
        {
            get { return isDoubleChiller; }
            set { this.UpdateProperty(ref isDoubleChiller, value); }
        }//是否双管
        public string Comments
        {
            get { return this.comments; }
            set { this.UpdateProperty(ref comments, value); }
        }//备注

        public string Model
        {
            get { return this.model; }
            set { this.UpdateProperty(ref model, value); }
        }//内机型号

        public double ColdDryTemp
        {
            get { return this.coldDryTemp; }
            set { this.UpdateProperty(ref coldDryTemp, value); }
        }//冷气干球

        public double ColdWebTemp
        {
            get { return this.coldWebTemp; }
            set { this.UpdateProperty(ref coldWebTemp, value); }
        }//冷气湿球

        /// <summary>
        /// 干球----湿度
        /// </summary>
        public string Dampness
        {
            get { return this.dampness; }
            set { this.UpdateProperty(ref dampness, value); }
        } //干球-湿度

        /// <summary>
        /// Built on each read with ToString under the current culture. For example, ColdDryTemp 27
        /// and Dampness "50%" give "27 / 50%". A null Dampness gives "27 / ", because concatenation
        /// treats null as empty.
        /// </summary>
        public string ColdDryTemp_Dampness
        {
            get { return ColdDryTemp.ToString() + " / " + Dampness; }
        } //干球-湿度 2017.03.13

        public double HotDryTemp
        {
            get { return this.hotDryTemp; }
            set { this.UpdateProperty(ref hotDryTemp, value); }
        }//热气干球

        #region 数据输入部分的双排管制冷量与双排管制热量

        /// <summary>
        /// These entered capacities are stored apart from ActualIndoorCapacity and
        /// HotActualCapacity, and nothing in this class copies one into the other.
        /// </summary>
        public double SpecifiedColdCapacity
        {
            get { return this.specifiedColdCapacity; }
            set { this.UpdateProperty(ref specifiedColdCapacity, value); }
        }//双排管制冷量

        public double SpecifiedHotCapacity
        {
            get { return this.specifiedHotCapacity; }
            set { this.UpdateProperty(ref specifiedHotCapacity, value); }
        }//双排管制热量

        #endregion  数据输入部分的双排管制冷量与双排管制热量

        public string Length
        {
            get { return this.length; }
            set { this.UpdateProperty(ref length, value); }
        }//长

        public string Width
        {
            get { return this.width; }
            set { this.UpdateProperty(ref width, value); }
        }//宽

        public string Height
        {
            get { return this.height; }
            set { this.UpdateProperty(ref height, value); }
        }//高

        /// <summary>
        /// Weight and WeightStr are held independently, and nothing here keeps the number and its
        /// text form in step.
        /// </summary>
        public double Weight
        {
            get { return weight; }
            set { this.UpdateProperty(ref weight, value); }
        }//重量

        public string WeightStr
        {
            get { return weightStr; }
            set { this.UpdateProperty(ref weightStr, value); }
        }//重量单位的值

        /// <summary>
        /// Stored as a string, while the heating loads are doubles, so callers must parse it before
        /// any arithmetic.
        /// </summary>
        public string MakeColdDesignLoad
        {
            get { return this.makeColdDesignLoad; }
            set { this.UpdateProperty(ref makeColdDesignLoad, value); }
        }/*制冷设计负荷*/

        /// <summary>
        /// 实际制冷量
        /// </summary>
        public double ActualIndoorCapacity
        {
            get { return actualIndoorCapacity; }
            set { this.UpdateProperty(ref actualIndoorCapacity, value); }
        }

        public double HotDesignLoad
        {
            get { return hotDesignLoad; }
            set { this.UpdateProperty(ref hotDesignLoad, value); }
        }//设计热负荷

        public double HotActualCapacity
        {
            get { return hotActualCapacity; }
            set { this.UpdateProperty(ref hotActualCapacity, value); }
        }//实际制热量

        /// <summary>
        /// 搜索指定制冷量的机器时需要重新获取开始计算（选型界面时用）
        /// </summary>
        public double MakeHotDesignLoad
        {
            get { return this.makeHotDesignLoad; }
            set { this.UpdateProperty(ref makeHotDesignLoad, value); }
        }/*制热设计负荷*/

        public double MakeHotActualLoad
        {
            get { return makeHotActualLoad; }
            set { this.UpdateProperty(ref makeHotActualLoad, value); }
        }//制热实际制热量－－

        public string PressureRange
        {
            get { return pressureRange; }
            set { this.UpdateProperty(ref pressureRange, value); }
        }//压力范围

        public string WindRange
        {
            get { return windRange; }
            set { this.UpdateProperty(ref windRange, value); }
        }//风速范围

        public string Noise
        {
            get { return this.noise; }
            set { this.UpdateProperty(ref noise, value); }
        }//噪音


        public double DesignFreshAir
        {
            get { return this.designfreshAir; }
            set { this.UpdateProperty(ref designfreshAir, value); }
        } //设置新风量

        /// <summary>
        /// 设置静压
        /// </summary>
        public double DesignStaticPressure
        {
            get { return this.designStaticPressure; }
            set { this.UpdateProperty(ref designStaticPressure, value); }
        } //设置静压

        public int ShowPanel
        {
            get { return showPanel; }
            set { this.UpdateProperty(ref showPanel, value); }
        }//显示panel面板

        public bool IsManualSelection
        {
            get { return isManualSelection; }
            set { this.UpdateProperty(ref isManualSelection, value); }
        }//是否手动选择

        public Mes Message
        {
            get { return message; }
            set { this.UpdateProperty(ref message, value); }
        }
        //长宽高
        public string LWH
        {
            // Joins the three dimension strings with ×. For example, 800, 600 and 250 give
            // "800×600×250". Null parts become empty and leave only the separators.
            get { return this.Length + "×" + this.Width + "×" + this.Height; }
            // The setter discards the value, so LWH always reflects Length, Width and Height.
            set { }
        }

        public double Capa
        {
            get { return capa; }
            set { this.UpdateProperty(ref capa, value); }
        }

        public double MinCubage
        {
            get { return minCubage; }
            set { this.UpdateProperty(ref minCubage, value); }
        }

        public double MaxCubage
        {
            get { return maxCubage; }
            set { this.UpdateProperty(ref maxCubage, value); }
        }

        public double MinCool
        {
            get { return minCool; }
            set { this.UpdateProperty(ref minCool, value); }
        }

        public double MaxCool
        {
            get { return maxCool; }
            set { this.UpdateProperty(ref maxCool, value); }
        }

        public double MinHeat
        {
            get { return minHeat; }
            set { this.UpdateProperty(ref minHeat, value); }
        }

        public double MaxHeat
        {
            get { return maxHeat; }
            set { this.UpdateProperty(ref maxHeat, value); }
        }

        public double MinWind
        {
            get { return minWind; }
            set { this.UpdateProperty(ref minWind, value); }
        }

        public double MaxWind
        {
            get { return maxWind; }
            set { this.UpdateProperty(ref maxWind, value); }
        }

        public string Image
        {
            get { return image; }
            set { this.UpdateProperty(ref image, value); }
        }

        /// <summary>
        /// Formats the two stored bounds on each read with the current culture. For example,
        /// MinCubage 2.2 and MaxCubage 3.6 give "2.2~3.6", and bounds left unset give "0~0".
        /// </summary>
        public string CubageRange
        {
            get {
                return string.Format("{0}~{1}", MinCubage, MaxCubage);
            }
        }

        /// <summary>
        /// Same pattern as CubageRange, using MinWind and MaxWind.
        /// </summary>
        public string AirWindRange
        {
            get
            {
                return string.Format("{0}~{1}", MinWind, MaxWind);
            }
        }

        /// <summary>
        /// Same pattern, using MinCool and MaxCool.
        /// </summary>
        public string CoolRange
        {
            get
            {
                return string.Format("{0}~{1}", MinCool, MaxCool);
            }
        }

        /// <summary>
        /// Same pattern, using MinHeat and MaxHeat.
        /// </summary>
        public string HeatRange
        {
            get
            {
                return string.Format("{0}~{1}", MinHeat, MaxHeat);
            }
        }
        #endregion

        #region 变量

        private string image;

        private double coldWebTemp;//冷气湿球

        private double coldDryTemp;//冷气干球

        private string dampness;//干球-湿度

        private double hotDryTemp;//热气干球

        private double specifiedColdCapacity;//名义制冷量

        private double specifiedHotCapacity;//名义制热量

        private string length;//长

        private string width;//宽

        private string height;//高

        private double weight;//重量

        private string weightStr;//重量单位的值

        private string makeColdDesignLoad;/*制冷设计负荷*/

        private double actualIndoorCapacity;

        private double hotDesignLoad;//设计热负荷

        private double hotActualCapacity;//实际制热量

        /// <summary>
        /// 搜索指定制冷量的机器时需要重新获取开始计算（选型界面时用）
        /// </summary>
        private double makeHotDesignLoad;/*制热设计负荷*/

        private double makeHotActualLoad;//制热实际制热量－－

        private string pressureRange;//压力范围

        private string noise;//噪音

        private string name;//名称

        private string ahuname;//机组名称

        private string ahumodel;//机组类型

        private Guid ahuGuid;//机组

        private bool isDoubleChiller; //是否双管

        private double designfreshAir; //设置新风量

        private double designStaticPressure; //设计静压

        private string comments; //备注

        private string model; //内机型号

        private bool isManualSelection; //手动选择

        /// <summary>
        /// FreshAirIndoorUnit hides WindRange with its own field. A value written through a
        /// FreshAirIndoorUnit reference lands in that field, not in this one.
        /// </summary>
        private string windRange;
        private Guid sysId;//系统ID
        private bool isError;//是否错误

        private bool isUnConnected;

        private bool errorImage;

        private bool isObsoleted = false;

        private bool isSelected = false;//是否选中

        private Mes message;


        #region 额定制冷容量

        /// <summary>
        /// These bounds feed the *Range strings. The class checks no ordering, so a minimum above
        /// its maximum is shown as stored.
        /// </summary>
        private double capa;

        private double minCubage;

        private double maxCubage;

        private double minCool;

        private double maxCool;

        private double minHeat;

        private double maxHeat;

        private double minWind;

        private double maxWind;
        #endregion
        #endregion
    }
}
