/*
 * Checks two project rules. Setting the context's area switches the outdoor pipe-adjustment
 * calculation and the releasable-refrigerant type. The static load total adds the indoor units
 * into an outdoor design context. The first test changes one context three times in a row, so its
 * last assertion depends on the value the North American step left behind. The second test passes
 * the normal unit twice, which shows that a repeated entry counts once per occurrence.
 */
using System.Collections.ObjectModel;
using VRFCommon.Units;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFProject.Project;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelectionLogic.OutdoorDesignContext;
using Xunit;

namespace VRFProject.Tests
{
    /// <summary>
    /// Rules the jobs rest on: the area defaults of the project context and the load totals used
    /// for outdoor-unit selection.
    /// </summary>
    public class ProjectRuleTests
    {
        [Fact]
        public void AreaSetsPipeAdjustmentAndReleasableRefrigerant()
        {
            ProjectContext context = new ProjectContext();

            context.m_Area = Area.Europe;
            Assert.Equal(ODUSwitchOption.NoCrPipeAdjustment, context.m_CalcSetting.m_OdrModifyFactorOption.m_ODUCalcType);
            Assert.Equal(ReleasableRefrigerantType.Europe, context.m_ReleasableRefrigerantType);

            // The same context is reused, so this step must come before the Asia step, which
            // checks that the North American refrigerant is kept.
            context.m_Area = Area.North_American;
            Assert.Equal(ODUSwitchOption.CrPipeAdjustment, context.m_CalcSetting.m_OdrModifyFactorOption.m_ODUCalcType);
            Assert.Equal(ReleasableRefrigerantType.North_American, context.m_ReleasableRefrigerantType);

            // Other areas keep the refrigerant chosen before.
            context.m_Area = Area.Asia;
            Assert.Equal(ReleasableRefrigerantType.North_American, context.m_ReleasableRefrigerantType);
        }

        [Fact]
        public void LoadTotalsCountCoolingUnitsAndFreshAirSeparately()
        {
            SystemIDU normal = new SystemIDU
            {
                m_IDUInfo = new VRFModel.IndoorUnit.BaseIDUInfo { m_douUnitCapa = new Energy { CalcValue = 5.6 } },
                m_IDUDgnContext = new NormalIDUDgnContext
                {
                    m_douCoolingLoad = new Energy { CalcValue = 5 },
                    m_douHeatingLoad = new Energy { CalcValue = 6 },
                    m_douSensibleLoad = new Energy { CalcValue = 4 },
                },
            };
            SystemIDU freshAir = new SystemIDU
            {
                m_IDUInfo = new VRFModel.IndoorUnit.BaseIDUInfo { m_douUnitCapa = new Energy { CalcValue = 14 } },
                m_IDUDgnContext = new FreshAirDgnContex { m_douWindLoad = new WindVol { CalcValue = 1200 } },
            };

            // Trace: cooling 5 + 5 = 10, heating 6 + 6 = 12 and sensible 4 + 4 = 8 come only from
            // the normal unit, listed twice. Air volume 1200 comes only from the fresh-air unit.
            // Capacity counts every entry: 5.6 + 14 + 5.6 = 25.2.
            BaseODUDgnContext context = Project.Project.CalcAllIndoorUnitTotalLoadRequired(
                new ObservableCollection<SystemIDU> { normal, freshAir, normal }, new BaseODUDgnContext());

            Assert.Equal(10, context.m_SysIDUReq_C.CalcValue);
            Assert.Equal(12, context.m_SysIDUReq_H.CalcValue);
            Assert.Equal(8, context.m_SysIDUReq_S.CalcValue);
            Assert.Equal(1200, context.m_douWindLoad.CalcValue);
            // Compared to 6 decimals because the floating-point sum of 5.6 + 14 + 5.6 need not
            // equal 25.2 exactly.
            Assert.Equal(25.2, context.m_SysIDUCapa.CalcValue, 6);
        }
    }
}
