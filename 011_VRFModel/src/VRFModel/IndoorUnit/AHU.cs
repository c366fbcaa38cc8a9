/*
 * Holds one air handling unit's selection data: names, fresh, return and mixed air temperatures
 * for summer and winter, two levels of cooling and heating capacity, air volumes, fan and filter
 * settings, and two plus-separated code strings. GetAHUUnit builds a new AHU for one chosen level.
 * The new AHU keeps the same AHUGuid, copies that level's capacities into the SelectCapacity
 * fields and sums that level's code string into UnitCapaCity. Copy duplicates an AHU as it stands,
 * SelectCapacity and UnitCapaCity included, but under a fresh Guid. Only the private
 * SplitDailingCode parses text; every other member is stored data or a field-by-field copy.
 */
using System;
using VRFModel.Common;

namespace VRFModel.IndoorUnit
{
    /// <summary>
    /// AHU机
    /// </summary>
    [Serializable]
    public class AHU : BaseModel
    {
        /// <summary>
        /// Presets the name, model and image. GetAHUUnit and Copy both start from this constructor
        /// and then overwrite UnitName and UnitModel with the source's values, even when those are
        /// null, while Image keeps this default.
        /// </summary>
        public AHU()
        {
            this.UnitName = "AHU";
            this.UnitModel = "AHU";
            this.Image = "IDU-AHU";
        }
        /// <summary>
        /// ahu唯一guid
        /// </summary>
        public Guid AHUGuid { get; set; }
        /// <summary>
        /// Backing field for Image. It is null until the constructor sets it, and the getter fills
        /// it in again whenever a null has been stored through the setter.
        /// </summary>
        private string _Image;
        /// <summary>
        /// AHU新风图片
        /// </summary>
        public string Image
        {
            // Stores through the base class's UpdateProper, passing the property name "Image".
            set { this.UpdateProper<string>(ref this._Image, value, "Image"); }
            get
            {
                // A null value, for instance after Image was set to null, is replaced by the
                // default image key and kept, so this getter never returns null.
                if (_Image == null)
                {
                    _Image = "IDU-AHU";
                }
                return this._Image;
            }
        }
        /// <summary>
        /// Reports whether a level-one cooling capacity has been entered. Exactly 0 gives false,
        /// and any other value, negative ones included, gives true. Heating and level-two values
        /// play no part.
        /// </summary>
        public bool IsCapacity1()
        {
            if (CoolingCapacity1 == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public bool IsImport { get; set; }
        /// <summary>
        /// True when this object came from GetAHUUnit with Capacity1 set to true, false for level
        /// two. Copy carries the flag over unchanged.
        /// </summary>
        public bool IsSelectedLevel1 { get; set; }
        /// <summary>
        /// Cooling capacity of the chosen level, filled in by GetAHUUnit from CoolingCapacity1 or
        /// CoolingCapacity2 and kept as is by Copy.
        /// </summary>
        public double SelectCapacity_Cooling { get; set; }
        public double SelectCapacity_Heating { get; set; }

        public bool IsAHUKit { get; set; }
        /// <summary>
        /// Sum of the numbers in the chosen level's code string, set by GetAHUUnit through
        /// SplitDailingCode. For example, a code string "2.5+3" gives 5.5.
        /// </summary>
        public double UnitCapaCity { get; set; }

        public bool IsDoubleChiller { get; set; }
        public int m_AhuType { get; set; }

        public bool IsHeatRecovery { get; set; }
        
        /// <summary>
        /// 空调项目
        /// </summary>
        public string ProjectName { get; set; }
        
        /// <summary>
        /// 空调机组
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceNumber { get; set; }
        
        /// <summary>
        /// 机组型号
        /// </summary>
        public string UnitModel { get; set; }

        /// <summary>
        /// 冷却能力
        /// </summary>
        public double CoolingCapacity { get; set; }

        /// <summary>
        /// 加热能力
        /// </summary>
        public double HeatingCapacity { get; set; }

        //新风
        /// <summary>
        /// 夏季空调干球温度
        /// </summary>
        public double FreshSummerDryTemp { get; set; }
        
        /// <summary>
        /// 夏季空调湿球温度
        /// </summary>
        public double FreshSummerWetTemp { get; set; }
        
        /// <summary>
        /// 冬季空调干球温度
        /// </summary>
        public double FreshWinterDryTemp { get; set; }
        
        /// <summary>
        /// 冬季空调湿球温度
        /// </summary>
        public double FreshWinterWetTemp { get; set; }

        //回风
        /// <summary>
        /// 夏季空调干球温度
        /// </summary>
        public double ReturnSummerDryTemp { get; set; }
        
        /// <summary>
        /// 夏季空调湿球温度
        /// </summary>
        public double ReturnSummerWetTemp { get; set; }

        /// <summary>
        /// 冬季空调干球温度
        /// </summary>
        public double ReturnWinterDryTemp { get; set; }

        /// <summary>
        /// 冬季空调湿球温度
        /// </summary>
        public double ReturnWinterWetTemp { get; set; }

        //混风
        /// <summary>
        /// 夏季空调干球温度
        /// </summary>
        public double MixSummerDryTemp { get; set; }
        
        /// <summary>
        /// 夏季空调湿球温度
        /// </summary>
        public double MixSummerWetTemp { get; set; }
        
        /// <summary>
        /// 冬季空调干球温度
        /// </summary>
        public double MixWinterDryTemp { get; set; }

        /// <summary>
        /// 冬季空调湿球温度
        /// </summary>
        public double MixWinterWetTemp { get; set; }
        
        /// <summary>
        /// 一级冷量
        /// </summary>
        public double CoolingCapacity1 { get; set; }

        /// <summary>
        /// 一级热量
        /// </summary>
        public double HeatingCapacity1 { get; set; }
        
        /// <summary>
        /// 二级冷量
        /// </summary>
        public double CoolingCapacity2 { get; set; }

        /// <summary>
        /// 二级热量
        /// </summary>
        public double HeatingCapacity2 { get; set; }
        
        /// <summary>
        /// 新风量
        /// </summary>
        public double FreshAirVolume { get; set; }
        
        /// <summary>
        /// 回风量
        /// </summary>
        public double ReturnAirVolume { get; set; }
       
        /// <summary>
        /// 用于计算的值
        /// </summary>
        public double InletSummerDryTemp1 { get; set; }
        /// <summary>
        /// Like the inlet value above, these temperatures are not used in any calculation in this
        /// class. GetAHUUnit and Copy carry all twelve inlet and outlet values across unchanged,
        /// whichever level is chosen.
        /// </summary>
        public double InletSummerWetTemp1 { get; set; }
        public double InletWinterDryTemp1 { get; set; }
        public double InletWinterWetTemp1 { get; set; }
        public double OutletSummerDryTemp1 { get; set; }
        public double OutletSummerWetTemp1 { get; set; }
        public double OutletWinterDryTemp1 { get; set; }
        public double OutletWinterWetTemp1 { get; set; }
        public double OutletWinterDryTemp2 { get; set; }
        public double OutletWinterWetTemp2 { get; set; }
        public double OutletSummerDryTemp2 { get; set; }
        public double OutletSummerWetTemp2 { get; set; }

        /// <summary>
        /// 风机压力类型
        /// </summary>
        public int PressureType { get; set; }

        /// <summary>
        /// 机外静压
        /// </summary>
        public double Pressure { get; set; }

        /// <summary>
        ///电机类型
        /// </summary>
        public int MotorType { get; set; }
       
        /// <summary>
        /// 风机传动方式
        /// </summary>
        public int FanDriveType { get; set; }
        
        /// <summary>
        /// 过滤网级别
        /// </summary>
        public string FilterLevel { get; set; }
        
        /// <summary>
        /// 机组尺寸
        /// </summary>
        public string UnitSize { get; set; }
        
        /// <summary>
        /// 配种代码
        /// </summary>
        public string DailingCode { get; set; }
        /// <summary>
        /// Level-two code string, read by SplitDailingCode when Capacity1 is false. It uses the
        /// same plus-separated number format as DailingCode.
        /// </summary>
        public string DailingCode2 { get; set; }
        /// <summary>
        /// 拆分型号
        /// </summary>
        /// <param name="Capacity1"></param>
        /// <returns></returns>
        private double SplitDailingCode(bool Capacity1)
        {
            // Adds up the plus-separated numbers of DailingCode when Capacity1 is true, and of
            // DailingCode2 otherwise. For example, "1.5+2+4" splits into three parts and gives
            // 7.5, and a single number such as "8" gives 8.
            double allcount = 0;
            if (Capacity1==true)
            {
                string[] p1 = DailingCode.Split('+');
                foreach (string p in p1)
                {
                    allcount = allcount + Convert.ToDouble(p);
                }
            }
            else
            {
                string[] p1 = DailingCode2.Split('+');
                foreach (string p in p1)
                {
                    allcount = allcount + Convert.ToDouble(p);
                }
            }
            return allcount;
        }
        /// <summary>
        /// Builds a level-specific copy. Capacity1 true takes CoolingCapacity1, HeatingCapacity1
        /// and DailingCode; false takes the level-two capacities and DailingCode2. A parse error
        /// from SplitDailingCode escapes from here, and no AHU is returned.
        /// </summary>
        public AHU GetAHUUnit(bool Capacity1)
        {
            AHU aHU = new AHU();
            // The Guid is kept rather than regenerated as in Copy, so both level variants built
            // from one AHU share its AHUGuid.
            aHU.AHUGuid = AHUGuid;
            aHU.IsImport = IsImport;
            if (Capacity1==true)
            {
                aHU.IsSelectedLevel1 = true;
                aHU.SelectCapacity_Cooling = CoolingCapacity1;
                aHU.SelectCapacity_Heating = HeatingCapacity1;
            }
            else
            {
                aHU.IsSelectedLevel1 = false;
                aHU.SelectCapacity_Cooling = CoolingCapacity2;
                aHU.SelectCapacity_Heating = HeatingCapacity2;
            }
            // Sums the same level's code string that matched the capacities above, so UnitCapaCity
            // and the SelectCapacity values always describe one level.
            aHU.UnitCapaCity = SplitDailingCode(Capacity1);
            aHU.IsAHUKit = IsAHUKit;
            aHU.m_AhuType = m_AhuType;
            aHU.IsDoubleChiller = IsDoubleChiller;
            aHU.IsHeatRecovery = IsHeatRecovery;

            aHU.ProjectName = ProjectName;
            aHU.UnitName = UnitName;
            aHU.DeviceNumber = DeviceNumber;
            aHU.UnitModel = UnitModel;

            aHU.CoolingCapacity = CoolingCapacity;
            aHU.HeatingCapacity = HeatingCapacity;

            aHU.FreshSummerDryTemp = FreshSummerDryTemp;
            aHU.FreshSummerWetTemp = FreshSummerWetTemp;
            aHU.FreshWinterDryTemp = FreshWinterDryTemp;
            aHU.FreshWinterWetTemp = FreshWinterWetTemp;

            aHU.ReturnSummerDryTemp = ReturnSummerDryTemp;
            aHU.ReturnSummerWetTemp = ReturnSummerWetTemp;
            aHU.ReturnWinterDryTemp = ReturnWinterDryTemp;
            aHU.ReturnWinterWetTemp = ReturnWinterWetTemp;

            aHU.MixSummerDryTemp = MixSummerDryTemp;
            aHU.MixSummerWetTemp = MixSummerWetTemp;
            aHU.MixWinterDryTemp = MixWinterDryTemp;
            aHU.MixWinterWetTemp = MixWinterWetTemp;

            // All four level capacities and both code strings are carried along, so the result can
            // itself be passed to GetAHUUnit again for either level.
            aHU.CoolingCapacity1 = CoolingCapacity1;
            aHU.HeatingCapacity1 = HeatingCapacity1;
            aHU.CoolingCapacity2 = CoolingCapacity2;
            aHU.HeatingCapacity2 = HeatingCapacity2;

            aHU.FreshAirVolume = FreshAirVolume;
            aHU.ReturnAirVolume = ReturnAirVolume;

            aHU.InletSummerDryTemp1 = InletSummerDryTemp1;
            aHU.InletSummerWetTemp1 = InletSummerWetTemp1;
            aHU.InletWinterDryTemp1 = InletWinterDryTemp1;
            aHU.InletWinterWetTemp1 = InletWinterWetTemp1;
            aHU.OutletSummerDryTemp1 = OutletSummerDryTemp1;
            aHU.OutletSummerWetTemp1 = OutletSummerWetTemp1;
            aHU.OutletWinterDryTemp1 = OutletWinterDryTemp1;
            aHU.OutletWinterWetTemp1 = OutletWinterWetTemp1;
            aHU.OutletSummerDryTemp2 = OutletSummerDryTemp2;
            aHU.OutletSummerWetTemp2 = OutletSummerWetTemp2;
            aHU.OutletWinterDryTemp2 = OutletWinterDryTemp2;
            aHU.OutletWinterWetTemp2 = OutletWinterWetTemp2;

            aHU.PressureType = PressureType;
            aHU.Pressure = Pressure;
            aHU.MotorType = MotorType;
            aHU.FanDriveType = FanDriveType;
            aHU.FilterLevel = FilterLevel;
            aHU.UnitSize = UnitSize;
            aHU.DailingCode = DailingCode;
            aHU.DailingCode2 = DailingCode2;
            return aHU;
        }
        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public AHU Copy()
        {
            // Duplicates this AHU as it is, keeping the current selection flag, SelectCapacity
            // values and UnitCapaCity rather than recomputing them from the level fields.
            AHU aHU = new AHU();
            // Of the properties declared here, only AHUGuid and Image are not taken from the
            // source: the copy gets a fresh Guid and keeps the constructor's default image.
            aHU.AHUGuid = Guid.NewGuid();
            aHU.IsImport = IsImport;
            aHU.IsSelectedLevel1 = IsSelectedLevel1;
            aHU.SelectCapacity_Cooling = SelectCapacity_Cooling;
            aHU.SelectCapacity_Heating = SelectCapacity_Heating;

            aHU.UnitCapaCity = UnitCapaCity;
            aHU.IsAHUKit = IsAHUKit;
            aHU.m_AhuType = m_AhuType;
            aHU.IsDoubleChiller = IsDoubleChiller;
            aHU.IsHeatRecovery = IsHeatRecovery;

            aHU.ProjectName = ProjectName;
            aHU.UnitName = UnitName;
            aHU.DeviceNumber = DeviceNumber;
            aHU.UnitModel = UnitModel;

            aHU.CoolingCapacity = CoolingCapacity;
            aHU.HeatingCapacity = HeatingCapacity;

            aHU.FreshSummerDryTemp = FreshSummerDryTemp;
            aHU.FreshSummerWetTemp = FreshSummerWetTemp;
            aHU.FreshWinterDryTemp = FreshWinterDryTemp;
            aHU.FreshWinterWetTemp = FreshWinterWetTemp;

            aHU.ReturnSummerDryTemp = ReturnSummerDryTemp;
            aHU.ReturnSummerWetTemp = ReturnSummerWetTemp;
            aHU.ReturnWinterDryTemp = ReturnWinterDryTemp;
            aHU.ReturnWinterWetTemp = ReturnWinterWetTemp;

            aHU.MixSummerDryTemp = MixSummerDryTemp;
            aHU.MixSummerWetTemp = MixSummerWetTemp;
            aHU.MixWinterDryTemp = MixWinterDryTemp;
            aHU.MixWinterWetTemp = MixWinterWetTemp;

            aHU.CoolingCapacity1 = CoolingCapacity1;
            aHU.HeatingCapacity1 = HeatingCapacity1;
            aHU.CoolingCapacity2 = CoolingCapacity2;
            aHU.HeatingCapacity2 = HeatingCapacity2;

            aHU.FreshAirVolume = FreshAirVolume;
            aHU.ReturnAirVolume = ReturnAirVolume;

            aHU.InletSummerDryTemp1 = InletSummerDryTemp1;
            aHU.InletSummerWetTemp1 = InletSummerWetTemp1;
            aHU.InletWinterDryTemp1 = InletWinterDryTemp1;
            aHU.InletWinterWetTemp1 = InletWinterWetTemp1;
            aHU.OutletSummerDryTemp1 = OutletSummerDryTemp1;
            aHU.OutletSummerWetTemp1 = OutletSummerWetTemp1;
            aHU.OutletWinterDryTemp1 = OutletWinterDryTemp1;
            aHU.OutletWinterWetTemp1 = OutletWinterWetTemp1;
            aHU.OutletSummerDryTemp2 = OutletSummerDryTemp2;
            aHU.OutletSummerWetTemp2 = OutletSummerWetTemp2;
            aHU.OutletWinterDryTemp2 = OutletWinterDryTemp2;
            aHU.OutletWinterWetTemp2 = OutletWinterWetTemp2;

            aHU.PressureType = PressureType;
            aHU.Pressure = Pressure;
            aHU.MotorType = MotorType;
            aHU.FanDriveType = FanDriveType;
            aHU.FilterLevel = FilterLevel;
            aHU.UnitSize = UnitSize;
            aHU.DailingCode = DailingCode;
            aHU.DailingCode2 = DailingCode2;
            return aHU;
        }
    }
}
