using System.Collections.Generic;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;

namespace VRFDataBase.Interface
{
    /// <summary>
    /// Hot-water tank compatibility and limits per unit model. Tank count and per-tank volume
    /// limits are separate, so a selection must check both of them.
    /// </summary>
    public interface iDBHotWaterHelper
    {
        /// <summary>
        /// 得到appTable.xml中表格type为TankCompatible的信息
        /// </summary>
        List<WaterTank> GetWaterTank(OutWindOrentation OutWindOrentation, bool CanConnSolar, bool bHeating, List<BasicUnit> basicUnits);
        /// <summary>
        /// 机组可连接最大水箱个数
        /// </summary>
        int GetWaterTankCountLimit(string UnitModel);

        /// <summary>
        /// 机组每台可带水箱最大容量
        /// </summary>
        double GetWaterTanVolLimit(string UnitModel);
        /// <summary>
        /// 机组HR水箱容量限制
        /// </summary>
        /// <param name="Capa">机组能力</param>
        /// <param name="UnitModel">机组型号</param>
        double GetHRWaterTanVolLimit(Energy Capa, string UnitModel);

        /// <summary>
        /// 机组HR水箱容量限制
        /// </summary>
        /// <param name="Capa">机组能力</param>
        /// <param name="UnitModel">机组型号</param>
        int GetHRWaterTankCountLimit(Energy Capa, string UnitModel);
        /// <summary>
        /// 主机最大制热量
        /// </summary>
        /// <param name="UnitModel">机组型号</param>
        double HeatingMaxLoad(string UnitModel);
        /// <summary>
        /// 发电机最大发电量
        /// </summary>
        /// <param name="UnitModel">机组型号</param>
        double GeneratorMaxPower(string UnitModel);
        /// <summary>
        /// 得到HR发生机表格type中的首选水箱的方法
        /// </summary>
        List<WaterTank> HRGetWaterTank(OutWindOrentation OutWindOrentation, bool CanConnSolar, bool bHeating);
    }
}
