/*
 * Chooses and builds the piping system class for a project system from
 * PrjSys.m_ODUInfo.m_ODUType.m_FuncType, passing the whole ProjectSystem to the chosen
 * constructor.
 */
using System;
using VRFModel.Enum;
using VRFProject.Piping.PipingSys;
using VRFProject.OutdoorUnit;
using VRFProject.IndoorUnit;

namespace VRFProject.Piping
{
    [Serializable]
    public class PipingSysFactory
    {
        /// <summary>
        /// Function Name:: CreatPipingSys
        /// Description:: 工厂类，依据当前项目系统（机组类别）申请不同的类型
        /// </summary>
        public static BasePipingSys CreatPipingSys(ProjectSystem PrjSys)
        {
            BasePipingSys PipingSys = null;
            // Any FuncType not listed falls through with PipingSys still null, and that null is
            // returned.
            switch (PrjSys.m_ODUInfo.m_ODUType.m_FuncType)
            {
                case FuncType.CoolingOnly:
                case FuncType.Heatpump:
                case FuncType.WaterHeatpump:
                    PipingSys = new HeatPumpPipingSys(PrjSys);
                    break;
                case FuncType.HeatRecovery:
                case FuncType.WaterHeatRecovery:
                    // The HW variant is picked only when m_HRHotWaterSystem exists and has heating
                    // or hot water enabled; a null system or both flags false gives
                    // HeatRecoveryPipingSys.
                    if (PrjSys.m_HRHotWaterSystem != null && (PrjSys.m_HRHotWaterSystem.m_bHeating || PrjSys.m_HRHotWaterSystem.m_bHotWater))
                        PipingSys = new HWHeatRecoveryPipingSys(PrjSys);
                    else
                        PipingSys = new HeatRecoveryPipingSys(PrjSys);
                    break;
                case FuncType.HeatWater:
                    // Assumes m_HotWaterSystem is set and holds at least one generator; only the
                    // first generator's type decides, Translator versus any other type.
                    if (PrjSys.m_HotWaterSystem.m_obGenerator[0].m_GeneratorType == VRFModel.Enum.GeneratorType.Translator)
                        PipingSys = new HeatWater_TranslatorPipingSys(PrjSys);
                    else
                        PipingSys = new HeatWater_GeneratorPipingSys(PrjSys);
                    break;
            }
            return PipingSys;
        }
    }
}
