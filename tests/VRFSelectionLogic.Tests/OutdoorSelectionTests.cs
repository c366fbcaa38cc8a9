/*
 * Checks outdoor-unit selection against the seed series. Series reads the series for a flag.
 * Indoors picks indoor units by model from the first VRF indoor series, allowing repeats. System
 * builds a design context with fixed cooling and heating conditions and loads derived from the
 * total indoor capacity. SelectUnit returns an outdoor model, or a failed unit with an error tip
 * in Mes. The remaining tests look at the capacity-ratio range that limits the choice, and at the
 * correction that filters units by it.
 */
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFSelectionLogic.Common;
using VRFSelectionLogic.OutdoorDesignContext;
using Xunit;

namespace VRFSelectionLogic.Tests
{
    /// <summary>
    /// Outdoor selection as ProjectSystem.SelectUnit runs it: the series of the system's flag from
    /// the data layer, the system's indoor units and its design context (VmOutdoor's
    /// SetOutdoorContext: design ratio 135 %), then ODUSelectHelper.SelectUnit. Seed heat-pump
    /// series VRF_HP offers 22.4, 28.0, 33.5 and 50.4 kW (22.4 + 28.0); heat recovery VRF_HR the same.
    /// </summary>
    [Collection("DataLayer")]
    public class OutdoorSelectionTests
    {
        private static List<ODUSeries> Series(string flag)
        {
            return DBODUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetODUSeries(flag);
        }

        private static List<BaseIDUInfo> Indoors(params string[] models)
        {
            // Only the first indoor series returned for these arguments is searched. First throws
            // if a model is not in it.
            List<BaseIDUInfo> units = DBIDUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetIDUSeries(1, SelectorType.VRF)[0].m_ltIDU;
            // A repeated model name yields the same unit object again, so 12 names give 12
            // entries.
            return models.Select(m => units.First(u => u.m_strModel == m)).ToList();
        }

        private static BaseODUDgnContext System(List<ODUSeries> series, FuncType func, List<BaseIDUInfo> idus)
        {
            // Loads derive from total capacity. For 25.8 kW: cooling and heating 20.64 kW (80 %),
            // sensible 12.9 kW (50 %).
            double capa = idus.Sum(u => u.m_douUnitCapa.CalcValue);
            return new BaseODUDgnContext
            {
                m_strSeriesFlag = series[0].m_strSeriesFlag,
                m_FuncType = func,
                m_douDgnCapaRatio = 1.35,
                m_ElectricSource = series[0].m_ElectricSource1,
                m_dgnCondition_C = new dgnCondition_C { Indoor_DB = new Temperature { CalcValue = 27 }, Indoor_WB = new Temperature { CalcValue = 19 }, Outdoor_DB = new Temperature { CalcValue = 35 } },
                m_dgnCondition_H = new dgnCondition_H { Indoor_DB = new Temperature { CalcValue = 20 }, Outdoor_DB = new Temperature { CalcValue = 7 }, Outdoor_WB = new Temperature { CalcValue = 6 } },
                m_dgnCondition_W = new dgnCondition_W(),
                m_douMaxLength = new Length(),
                m_douMaxFail = new Length(),
                m_SysIDUCapa = new Energy { CalcValue = capa },
                m_SysIDUReq_C = new Energy { CalcValue = capa * 0.8 },
                m_SysIDUReq_H = new Energy { CalcValue = capa * 0.8 },
                m_SysIDUReq_S = new Energy { CalcValue = capa * 0.5 },
                m_douWindLoad = new WindVol()
            };
        }

        [Fact]
        public void PicksTheSmallestCombinationWithinTheCapacityRatio()
        {
            // 3 x 7.1 + 4.5 = 25.8 kW of indoor units: 22.4 (115 %) is above the heat-pump ratio
            // 0.8..1.1 and 33.5 (77 %) below it, so 28.0 (92 %) is chosen.
            List<ODUSeries> series = Series("VRF_HP");
            List<BaseIDUInfo> idus = Indoors("XC-D71Q4/A", "XC-D71Q4/A", "XC-D71Q4/A", "XC-D45Q4/A");
            BaseODUDgnContext context = System(series, FuncType.Heatpump, idus);
            var mes = new Mes();

            BaseODUInfo odu = ODUSelectHelper.GetInstance().SelectUnit(new CalcSetting(), series, idus, context, mes);

            Assert.Equal("XV-280WM/A", odu.m_strModel);
            // Actual ratio = indoor total / outdoor capacity = 25.8 / 28.0 ≈ 0.921.
            Assert.Equal(25.8 / 28.0, odu.m_douActualCapaRatio, 3);
            Assert.DoesNotContain(mes.m_Tips, t => t.m_MesType == MesType.Error);
        }

        [Fact]
        public void RefusesWhenNoCombinationIsWithinTheRatio()
        {
            // 12 x 7.1 = 85.2 kW: even 50.4 kW is at 169 %.
            List<ODUSeries> series = Series("VRF_HP");
            List<BaseIDUInfo> idus = Indoors(Enumerable.Repeat("XC-D71Q4/A", 12).ToArray());
            var mes = new Mes();

            // 12 x 7.1 = 85.2 kW; 85.2 / 50.4 ≈ 1.69, far above 1.1.
            BaseODUInfo odu = ODUSelectHelper.GetInstance().SelectUnit(new CalcSetting(), series, idus, System(series, FuncType.Heatpump, idus), mes);

            // A failed selection still returns an object: an empty model and the FailedUnit image,
            // with Error015 in the tips.
            Assert.True(string.IsNullOrEmpty(odu.m_strModel));
            Assert.Equal("FailedUnit", odu.m_strImgName);
            Assert.Contains(mes.m_Tips, t => t.m_LangKey == "Error015");
        }

        [Fact]
        public void TheUmatchCorrectionKeepsTheUnitsInsideTheRatio()
        {
            // 25.8 kW of indoor units against 0.8..1.1: only 28.0 kW (92 %) is inside.
            List<ODUSeries> series = Series("VRF_HP");
            List<BaseIDUInfo> idus = Indoors("XC-D71Q4/A", "XC-D71Q4/A", "XC-D71Q4/A", "XC-D45Q4/A");
            BaseODUDgnContext context = System(series, FuncType.Heatpump, idus);
            // The range from GetCapaRange is stored on the context handed to the correction.
            context.m_SysCapaRatioRange = ODUSelectHelper.GetInstance().GetCapaRange(series[0], idus);
            List<BaseODUInfo> odus = series[0].m_ltODU.Select(o => VRFHelper.DeepCopy<BaseODUInfo>(o)).ToList();

            // Of 22.4 (115 %), 28.0 (92 %), 33.5 (77 %) and 50.4 (51 %), only 28.0 lies within
            // 0.8..1.1.
            List<BaseODUInfo> kept = ODUCalcHelper.GetInstance().ModifyUmatchAllUnitCapacity(new CalcSetting(), odus, context, idus);

            Assert.Equal(new[] { "XV-280WM/A" }, kept.Select(o => o.m_strModel));
        }

        [Fact]
        public void TheRatioRangeFollowsTheOutdoorFunction()
        {
            List<BaseIDUInfo> idus = Indoors("XC-D71Q4/A");
            ODUSelectHelper helper = ODUSelectHelper.GetInstance();

            CapaRange heatPump = helper.GetCapaRange(Series("VRF_HP")[0], idus);
            CapaRange heatRecovery = helper.GetCapaRange(Series("VRF_HR")[0], idus);
            // The third argument replaces the upper bound, here raising heat recovery's 1.35 to
            // 1.5.
            CapaRange raisedBound = helper.GetCapaRange(Series("VRF_HR")[0], idus, 1.5);

            // Heat pump uses 0.8..1.1; heat recovery allows the wider 0.5..1.35.
            Assert.Equal(new[] { 0.8, 1.1 }, new[] { heatPump.low, heatPump.high });
            Assert.Equal(new[] { 0.5, 1.35 }, new[] { heatRecovery.low, heatRecovery.high });
            Assert.Equal(1.5, raisedBound.high);
        }
    }
}
