using System;

namespace AHUSelectorPlatform.Model
{
    /// <summary>
    /// 文件存储的参数
    /// </summary>
    [Serializable]
    public class ExportParameter
    {
        /// <summary>
        /// 是否是AHU单元
        /// </summary>
        public int IsAHUKit { set; get; }
        /// <summary>
        /// 是否是双冷源
        /// </summary>
        public int IsDoubleChiller { set; get; }
        /// <summary>
        /// 是否有热回收
        /// </summary>
        public int IsHeatRecovery { set; get; }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName { set; get; }
        /// <summary>
        /// 机组名称
        /// </summary>
        public string UnitName { set; get; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceNumber { set; get; }
        /// <summary>
        /// 型号
        /// </summary>
        public string UnitModel { set; get; }
        /// <summary>
        /// 冷量 kW
        /// </summary>
        public double CoolingCapacity { set; get; }
        /// <summary>
        /// 热量 kW
        /// </summary>
        public double HeatingCapacity { set; get; }
        /// <summary>
        /// 夏季新风干球温度
        /// </summary>
        public double FreshSummerDryTemp { set; get; }
        /// <summary>
        /// 夏季新风湿球温度
        /// </summary>
        public double FreshSummerWetTemp { set; get; }
        /// <summary>
        /// 冬季新风干球温度
        /// </summary>
        public double FreshWinterDryTemp { set; get; }
        /// <summary>
        /// 冬季新风湿球温度
        /// </summary>
        public double FreshWinterWetTemp { set; get; }
        /// <summary>
        /// 夏季回风干球温度
        /// </summary>
        public double ReturnSummerDryTemp { set; get; }
        /// <summary>
        /// 夏季回风湿球温度
        /// </summary>
        public double ReturnSummerWetTemp { set; get; }
        /// <summary>
        /// 冬季回风干球温度
        /// </summary>
        public double ReturnWinterDryTemp { set; get; }
        /// <summary>
        /// 冬季回风湿球温度
        /// </summary>
        public double ReturnWinterWetTemp { set; get; }
        /// <summary>
        /// 夏季混风干球温度
        /// </summary>
        public double MixSummerDryTemp { set; get; }
        /// <summary>
        /// 夏季混风湿球温度
        /// </summary>
        public double MixSummerWetTemp { set; get; }
        /// <summary>
        /// 冬季混风干球温度
        /// </summary>
        public double MixWinterDryTemp { set; get; }
        /// <summary>
        /// 冬季混风湿球温度
        /// </summary>
        public double MixWinterWetTemp { set; get; }

        /// <summary>
        /// 双冷源系统：第一系统冷量
        /// </summary>
        public double CoolingCapacity1 { set; get; }
        /// <summary>
        /// 双冷源系统：第一系统热量
        /// </summary>
        public double HeatingCapacity1 { set; get; }

        /// <summary>
        /// 双冷源系统：第二系统冷量
        /// </summary>
        public double CoolingCapacity2 { set; get; }
        /// <summary>
        /// 双冷源系统：第二系统热量
        /// </summary>
        public double HeatingCapacity2 { set; get; }

        /// <summary>
        /// 新风量
        /// </summary>
        public double FreshAirVolume { set; get; }
        /// <summary>
        /// 回风量
        /// </summary>
        public double ReturnAirVolume { set; get; }

        /// <summary>
        /// 表冷器入口参数：夏季干球温度（进风）
        /// </summary>
        public double InletSummerDryTemp1 { set; get; }
        /// <summary>
        /// 表冷器入口参数：夏季湿球温度（进风）
        /// </summary>
        public double InletSummerWetTemp1 { set; get; }
        /// <summary>
        /// 表冷器入口参数：冬季干球温度（进风）
        /// </summary>
        public double InletWinterDryTemp1 { set; get; }
        /// <summary>
        /// 表冷器入口参数：冬季湿球温度（进风）
        /// </summary>
        public double InletWinterWetTemp1 { set; get; }

        /// <summary>
        /// 表冷器出口参数：夏季干球温度（进风）
        /// </summary>
        public double OutletSummerDryTemp1 { set; get; }
        /// <summary>
        /// 表冷器出口参数：夏季湿球温度（进风）
        /// </summary>
        public double OutletSummerWetTemp1 { set; get; }
        /// <summary>
        /// 表冷器出口参数：冬季干球温度（进风）
        /// </summary>
        public double OutletWinterDryTemp1 { set; get; }
        /// <summary>
        /// 表冷器出口参数：冬季湿球温度（进风）
        /// </summary>
        public double OutletWinterWetTemp1 { set; get; }

        /// <summary>
        /// 表冷器出口参数：夏季干球温度（出风）
        /// </summary>
        public double OutletSummerDryTemp2 { set; get; }
        /// <summary>
        /// 表冷器出口参数：夏季湿球温度（出风）
        /// </summary>
        public double OutletSummerWetTemp2 { set; get; }
        /// <summary>
        /// 表冷器出口参数：冬季干球温度（出风）
        /// </summary>
        public double OutletWinterDryTemp2 { set; get; }
        /// <summary>
        /// 表冷器出口参数：冬季湿球温度（出风）
        /// </summary>
        public double OutletWinterWetTemp2 { set; get; }

        /// <summary>
        /// 压力类型
        /// </summary>
        public int PressureType { set; get; }
        /// <summary>
        /// 机器外静压
        /// </summary>
        public double Pressure { set; get; }

        /// <summary>
        /// 电机类型
        /// </summary>
        public int MotorType { set; get; }

        /// <summary>
        /// 风机传动方式
        /// </summary>
        public int FanDriveType { set; get; }

        /// <summary>
        /// 空气过滤效率等级
        /// </summary>
        public string FilterLevel { set; get; }

        /// <summary>
        /// 机组尺寸
        /// </summary>
        public string UnitSize { set; get; }

        /// <summary>
        /// 电话拨号代码
        /// </summary>
        public string DailingCode { set; get; }
        /// <summary>
        /// 双冷源电话拨号代码
        /// </summary>
        public string DailingCode2 { set; get; }
    }
}
