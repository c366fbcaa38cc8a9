/*
 * Declares safety alarm lookups by plan name, indoor series type or ID, alongside two init methods
 * for models and plans.
 */
using System.Collections.Generic;
using VRFModel.BMS;
using VRFModel.Enum;

namespace VRFDataBase.Interface
{
    public interface IDBSafetyAlarmsHelper
    {
        void InitSafetyAlarmsModels();
        void InitSafetyAlarmsPlan();

        List<SafetyAlarms> GetSafetyAlarmsPlan(string plan);
        SafetyAlarms GetSafetyAlarms(IDUSeriesType seriesType);
        SafetyAlarms GetSafetyAlarmsByID(int SafetyAlarmsID);

    }
}
