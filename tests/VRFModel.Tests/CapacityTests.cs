/*
 * Checks how indoor and outdoor units turn rated capacity and input power into actual values
 * through their coefficients, for plain, modular and Umatch units. It also checks how the second
 * amendment scales demand when the indoor units ask for more than the outdoor unit gives. Values
 * are built with the kW helper and compared to four or three decimal places. The assembly
 * attribute turns off parallel running for every test in this assembly.
 */
using System.Collections.Generic;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.Helper;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VRFModel.Tests
{
    public class CapacityTests
    {
        /// <summary>
        /// Only CalcValue is set on the new Energy.
        /// </summary>
        private static Energy kW(double v) { return new Energy { CalcValue = v }; }

        [Fact]
        public void OutdoorActualCapacityIsRatedTimesCoefficients()
        {
            var odu = new BaseODUInfo
            {
                m_ODUType = new ODUType { m_SelectorType = SelectorType.RoofTop },
                m_douCapa_C = kW(10), m_douCapa_H = kW(12), m_douPI_C = kW(3), m_douPI_H = kW(4),
                m_douCoeff_a_C = 0.9, m_douCoeff_b_C = 1, m_douCoeff_d_C = 1, m_douCoeff_e = 1, m_douCoeff_n = 0.8,
                m_douCoeff_a_H = 0.5, m_douCoeff_b_H = 1, m_douCoeff_c = 1, m_douCoeff_d_H = 1,
                m_douCoeff_PI_C = 1.1, m_douCoeff_d_PI_C = 1, m_douCoeff_PI_H = 2, m_douCoeff_d_PI_H = 1,
            };
            odu.CalcActualCapa();
            // Cooling is 10 × a_C 0.9 with the other factors at 1, giving 9, and sensible is 9 × n
            // 0.8 = 7.2. Heating is 12 × a_H 0.5 = 6, cooling input is 3 × 1.1 = 3.3, and heating
            // input is 4 × 2 = 8.
            Assert.Equal(9, odu.m_douActual_C.CalcValue, 4);
            Assert.Equal(7.2, odu.m_douActual_S.CalcValue, 4);
            Assert.Equal(6, odu.m_douActual_H.CalcValue, 4);
            Assert.Equal(3.3, odu.m_douActualPI_C.CalcValue, 4);
            Assert.Equal(8, odu.m_douActualPI_H.CalcValue, 4);
        }

        [Fact]
        public void ModularOutdoorUnitSumsItsRecalculatedModules()
        {
            // The unit's own rated fields stay empty; for a VRF unit the result comes from the
            // basic units added below.
            var odu = new BaseODUInfo { m_ODUType = new ODUType { m_SelectorType = SelectorType.VRF } };
            foreach (double rated in new[] { 10.0, 20.0 })
            {
                odu.m_obBasicUnits.Add(new BasicUnit
                {
                    m_douCapa_C = kW(rated), m_douCapa_H = kW(rated), m_douPI_C = kW(1), m_douPI_H = kW(1),
                    m_douCoeff_a_C = 0.5, m_douCoeff_b_C = 1, m_douCoeff_d_C = 1, m_douCoeff_e = 1, m_douCoeff_n = 1,
                    m_douCoeff_a_H = 1, m_douCoeff_b_H = 1, m_douCoeff_c = 1, m_douCoeff_d_H = 1,
                    m_douCoeff_PI_C = 1, m_douCoeff_d_PI_C = 1, m_douCoeff_PI_H = 1, m_douCoeff_d_PI_H = 1,
                });
            }
            odu.CalcActualCapa();
            // Each module gives rated × 0.5 for cooling, 5 and 10, which sum to 15. Heating with
            // a_H 1 gives 10 + 20 = 30, and the input powers of 1 each sum to 2.
            Assert.Equal(15, odu.m_douActual_C.CalcValue, 4);
            Assert.Equal(30, odu.m_douActual_H.CalcValue, 4);
            Assert.Equal(2, odu.m_douActualPI_C.CalcValue, 4);
        }

        [Fact]
        public void UmatchOutdoorUnitCalledThroughTheBaseUsesItsOwnCoefficients()
        {
            // The unit is declared as BaseODUInfo, yet the call still reaches the Umatch
            // calculation, which uses the u coefficients.
            BaseODUInfo odu = new UmatchODU
            {
                m_ODUType = new ODUType { m_SelectorType = SelectorType.Umatch },
                m_douCapa_C = kW(10), m_douCapa_H = kW(10), m_douPI_C = kW(2), m_douPI_H = kW(2),
                m_douCoeff_u_a_C = 0.9, m_douCoeff_u_a_H = 0.8, m_douCoeff_u_b = 0.5,
                m_douCoeff_u_a_PI_C = 1.5, m_douCoeff_u_a_PI_H = 1,
            };
            odu.CalcActualCapa();
            // Cooling is 10 × u_a_C 0.9 × u_b 0.5 = 4.5 and heating is 10 × 0.8 × 0.5 = 4. Cooling
            // input is 2 × u_a_PI_C 1.5 = 3, with no u_b factor.
            Assert.Equal(4.5, odu.m_douActual_C.CalcValue, 4);
            Assert.Equal(4, odu.m_douActual_H.CalcValue, 4);
            Assert.Equal(3, odu.m_douActualPI_C.CalcValue, 4);
        }

        [Fact]
        public void IndoorActualCapacityIsRatedTimesCoefficientsAndSubclassesUseTheirOwn()
        {
            BaseIDUInfo idu = new BaseIDUInfo
            {
                m_douCapa_C = kW(5), m_douCapa_H = kW(6),
                m_douCoeff_m_C = 1, m_douCoeff_b_C = 0.9, m_douCoeff_e = 1, m_douCoeff_n = 0.8,
                m_douCoeff_m_H = 1, m_douCoeff_b_H = 0.5, m_douCoeff_c = 1,
            };
            idu.CalcActualCapa();
            // Cooling is 5 × b_C 0.9 = 4.5, sensible is 4.5 × n 0.8 = 3.6, and heating is 6 × b_H
            // 0.5 = 3.
            Assert.Equal(4.5, idu.m_douActual_C.CalcValue, 4);
            Assert.Equal(3.6, idu.m_douActual_S.CalcValue, 4);
            Assert.Equal(3, idu.m_douActual_H.CalcValue, 4);

            BaseIDUInfo umatch = new UmatchIDU
            {
                m_douCapa_C = kW(14), m_douCapa_H = kW(10),
                m_douCoeff_u_a_C = 0.5, m_douCoeff_u_a_H = 1, m_douCoeff_u_b = 0.5,
            };
            umatch.CalcActualCapa();
            // A UmatchIDU reports SelectorType.Umatch without the field being set here.
            Assert.Equal(SelectorType.Umatch, umatch.m_SelectorType);
            // Cooling is 14 × u_a_C 0.5 × u_b 0.5 = 3.5, and heating is 10 × 1 × 0.5 = 5.
            Assert.Equal(3.5, umatch.m_douActual_C.CalcValue, 4);
            Assert.Equal(5, umatch.m_douActual_H.CalcValue, 4);
        }

        [Fact]
        public void SecondAmendmentScalesIndoorUnitsWhenTheirDemandExceedsTheOutdoorUnit()
        {
            var idu = new BaseIDUInfo { m_douActual_C = kW(12), m_douActual_S = kW(12), m_douActual_H = kW(8) };
            var odu = new BaseODUInfo { m_douActual_C = kW(10), m_douActual_S = kW(10), m_douActual_H = kW(10) };
            // The second correction method is used with a cooling simultaneity factor of 1, so the
            // whole indoor demand is compared with the outdoor capacity.
            var setting = new CalcSetting { m_CorrectionMethodType = CorrectionMethodType.Second, m_MaxIDUUseAtTheSameTimeFactor_C = 1 };

            SecondAmendment amendment = new SecondAmendmentHelper(new List<BaseIDUInfo> { idu }, odu, setting).GetSecondAmendment();
            Assert.True(amendment.IDU_SecondAmendment_C);
            // Cooling demand of 12 exceeds the outdoor 10, so the flag is set and the coefficient
            // is 10/12. Heating demand of 8 is below 10, so no heating amendment is flagged, yet
            // its coefficient still reads 8/10 = 0.8.
            Assert.Equal(10.0 / 12, amendment.Coeff_SecondAmendment_C, 6);
            Assert.False(amendment.IDU_SecondAmendment_H);
            Assert.Equal(0.8, amendment.Coeff_SecondAmendment_H, 6);

            idu.SecondAmendment = amendment;
            odu.SecondAmendment = amendment;
            // Assigning the amendment scales indoor cooling to 12 × 10/12 = 10 and outdoor heating
            // to 10 × 0.8 = 8.
            Assert.Equal(10, idu.m_douActual_C.CalcValue, 3);
            Assert.Equal(8, odu.m_douActual_H.CalcValue, 3);

            setting.m_CorrectionMethodType = CorrectionMethodType.OneTime;
            // With the one-time method the cooling coefficient is 1, so nothing is scaled.
            Assert.Equal(1, new SecondAmendmentHelper(new List<BaseIDUInfo> { idu }, odu, setting).GetSecondAmendment().Coeff_SecondAmendment_C);
        }

        [Fact]
        public void ACopiedIndoorUnitScalesItsAmendedCapacityOnce()
        {
            var idu = new BaseIDUInfo { m_douActual_C = kW(10) };
            idu.SecondAmendment = new SecondAmendment { IDU_SecondAmendment_C = true, Coeff_SecondAmendment_C = 0.9 };
            // The copy's actual cooling is 10 × 0.9 = 9, while its transit field keeps the
            // unscaled 10. The coefficient is therefore applied once and not again on copying.
            BaseIDUInfo copy = idu.Copy();
            Assert.Equal(9, copy.m_douActual_C.CalcValue, 4);
            Assert.Equal(10, copy.m_douActual_C_Transit.CalcValue, 4);
        }
    }
}
