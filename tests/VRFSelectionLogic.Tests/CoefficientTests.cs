using Microsoft.Extensions.DependencyInjection;
using VRFDataBase;
using VRFDataBase.Interface;
using VRFModel.Enum;
using VRFSelectionLogic.Coefficient;
using Xunit;

namespace VRFSelectionLogic.Tests
{
    /// <summary>
    /// The length/height factor b: the inputs are placed on the coefficient.xml grid (Drop0 for
    /// normal series) and the database rows at the cell's corners are interpolated.
    /// </summary>
    [Collection("DataLayer")]
    public class CoefficientTests
    {
        private static ODUType HeatPump()
        {
            return DBODUSeriesHelper.GetInstance(Area.Europe, FrequenceType._50Hz).GetODUSeries("VRF_HP")[0].m_ODUType;
        }

        [Fact]
        public void AFactorBetweenGridPointsIsInterpolatedFromTheCornerRows()
        {
            // 55 m, 25 m and 61.45 kW lie halfway along every axis (10..100 m, 0..50 m,
            // 22.4..100.5 kW), so the result is the mean of the eight corner rows.
            Assert.Equal(0.9312, CoefficientHelper.GetIDUCoeff_b_C(HeatPump(), 55, 25, 61.45), 4);
            Assert.Equal(0.9695, CoefficientHelper.GetIDUCoeff_b_H(HeatPump(), 55, 25, 61.45), 4);
        }

        [Fact]
        public void EachSeriesTypeReadsItsOwnTableAtTheSamePoint()
        {
            // The seed gives every table the same rows; the slim table (type 2) is set apart here.
            IDbExecutor db = AppServices.Provider.GetRequiredService<IDbExecutor>();
            db.Execute("update CoefficientFallLengthCooling set Coefficien=0.5 where Type=2");
            db.Execute("update CoefficientFallLengthHeating set Coefficien=0.6 where Type=2");
            ODUType slim = new ODUType { m_SeriesType = ODUSeriesType.Slim };

            Assert.Equal(0.8624, CoefficientHelper.GetIDUCoeff_b_C(HeatPump(), 100, 50, 100.5), 4);
            Assert.Equal(0.5, CoefficientHelper.GetIDUCoeff_b_C(slim, 100, 50, 100.5), 4);
            Assert.Equal(0.939, CoefficientHelper.GetIDUCoeff_b_H(HeatPump(), 100, 50, 100.5), 4);
            Assert.Equal(0.6, CoefficientHelper.GetIDUCoeff_b_H(slim, 100, 50, 100.5), 4);
        }

        [Fact]
        public void AFactorOutsideTheGridKeepsTheEdgeValue()
        {
            Assert.Equal(0.928, CoefficientHelper.GetIDUCoeff_b_C(HeatPump(), 150, 0, 22.4), 4);
        }
    }
}
