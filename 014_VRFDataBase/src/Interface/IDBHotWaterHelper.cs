/*
 * Declares water tank queries: tank lists filtered by outlet wind orientation, solar
 * connectability and heating mode, per-model limits on tank count and tank volume, and per-model
 * maximum heating load and generator power. The HR-prefixed variants also take an Energy capacity,
 * and HRGetWaterTank takes no BasicUnit list.
 */
namespace VRFDataBase.Interface
{
    using VRFCommon.Units;

    using System.Collections.Generic;

    using VRFModel.Enum;
    using VRFModel.HotWater;
    using VRFModel.OutdoorUnit;

    public interface IDBHotWaterHelper
    {
        List<WaterTank> GetWaterTank(OutWindOrentation OutWindOrentation, bool CanConnSolar, bool bHeating, List<BasicUnit> basicUnits);

        int GetWaterTankCountLimit(string UnitModel);

        double GetWaterTanVolLimit(string UnitModel);

        //回收型水箱查询
        double GetHRWaterTanVolLimit(Energy Capa, string UnitModel);

        int GetHRWaterTankCountLimit(Energy Capa, string UnitModel);
        double HeatingMaxLoad(string UnitModel);
        double GeneratorMaxPower(string UnitModel);
        //回收型水箱查询
        List<WaterTank> HRGetWaterTank(OutWindOrentation OutWindOrentation, bool CanConnSolar, bool bHeating);
    }
}
