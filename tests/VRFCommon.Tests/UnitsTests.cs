/*
 * Tests for the unit layer of the common library: value types that keep a calculation value in SI
 * units and show it in the unit chosen in the static UnitsSetting, their type converters used by
 * text bindings, pipe sizes stepped through inch fractions, database number parsing under a comma
 * culture, the sorted key list of a Hashtable, and the logger's level files. UnitsSetting is
 * static state that every test here writes, so parallel runs are turned off for the assembly and
 * each test sets every setting it reads back.
 */
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using VRFCommon;
using VRFCommon.Helper;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VRFCommon.Tests
{
    [Collection("UserFolder")]
    public class UnitsTests
    {
        [Fact]
        public void LengthConvertsBetweenUnitsAndShowsTheChosenSymbol()
        {
            // The settings are static, so the test sets the length unit and both precisions itself
            // instead of relying on what an earlier test left behind.
            UnitsSetting.LengthUnit = LengthUnit.ft;
            UnitsSetting.UIPrecision = 2;
            UnitsSetting.CalcPrecision = 4;
            Length length = new Length();
            length.UIValue = 10;
            // UIValue is read in the chosen unit: 10 ft × 0.3048 gives the 3.048 m kept as
            // CalcValue, and GetValue converts it back out as 10 × 12 = 120 inches.
            Assert.Equal(3.048, length.CalcValue);
            Assert.Equal(120, length.GetValue(LengthUnit.inch), 6);
            Assert.Equal("ft", UnitsSymbol.LengthSymbol);
            UnitsSetting.CapacityUnit = EnergyUnit.kBtu;
            Assert.Equal("kBtu/h", UnitsSymbol.CapacitySymbol);
        }

        [Fact]
        public void LengthAndAreaTypedAsTextAreReadInTheChosenUnitAndShowBack()
        {
            // the views' TextBox bindings convert through the type's converter
            UnitsSetting.LengthUnit = LengthUnit.m;
            UnitsSetting.AreaUnit = AreaUnit.ft2;
            UnitsSetting.UIPrecision = 2;
            TypeConverter length = TypeDescriptor.GetConverter(typeof(Length));
            TypeConverter area = TypeDescriptor.GetConverter(typeof(Area2));

            // Metres are both the display and the calculation unit here, so the text 3.2 goes in
            // and comes back out unchanged.
            Length height = (Length)length.ConvertFrom("3.2");
            Assert.Equal(3.2, height.CalcValue);
            Assert.Equal("3.2", length.ConvertToString(height));
            // Square feet are the display unit, so the text 100 is read as 100 × 0.092903 = 9.2903
            // m², and it shows back as 100.
            Area2 room = (Area2)area.ConvertFrom("100");
            Assert.Equal(9.2903, room.CalcValue);
            Assert.Equal("100", area.ConvertToString(room));
        }

        [Fact]
        public void PipeDimensionMapsMillimetresToInchFractionsAndStepsUp()
        {
            PipeDimension pipe = new PipeDimension();
            // Value holds the size as millimetre text. 12.7 mm shows as 1/2, and one IncreaseSize
            // step gives 5/8. The test expects a 2-1/8 size to step to the text NaN.
            pipe.Value = "12.7";
            Assert.Equal("1/2", pipe.GetValue(PipeDimensionUnit.Fraction));
            Assert.Equal("5/8", pipe.IncreaseSize().GetValue(PipeDimensionUnit.Fraction));
            Assert.Equal("NaN", PipeDimensionCvrt.IncreaseSize("2-1/8", PipeDimensionUnit.Fraction));
        }
    }

    [Collection("UserFolder")]
    public class ValueExtensionsTests
    {
        [Fact]
        public void DatabaseNumbersParseUnderACommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                UnitsSetting.PointType = PointType.comma;
                Assert.Equal(1.5, "1.5".ToDoubleForDB());
                // On text that is not a number, the out overload returns false and sets the result
                // to NaN, not 0.
                Assert.False("abc".ToDoubleForDB(out double result));
                Assert.True(double.IsNaN(result));
            }
            finally
            {
                // Point type and culture are restored in finally, so tests that run later see the
                // default settings even if an assertion fails.
                UnitsSetting.PointType = PointType.point;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    public class UtiltityTests
    {
        [Fact]
        public void HashKeySortReturnsTheKeysInAscendingOrder()
        {
            // The keys k00 to k19 are zero padded, so text order and numeric order agree. Adding
            // them in reverse means the expected order can only come from the sort.
            string[] keys = Enumerable.Range(0, 20).Select(i => "k" + i.ToString("00")).ToArray();
            System.Collections.Hashtable table = new System.Collections.Hashtable();
            foreach (string key in keys.Reverse())
            {
                table.Add(key, key.Length);
            }
            Assert.Equal(keys, Units.Utiltity.HashKeySort(table).Keys.Cast<string>());
        }
    }

    [Collection("UserFolder")]
    public class LoggerTests
    {
        [Fact]
        public void AStringMessageReachesTheLevelsLogFile()
        {
            // The Guid makes the message unique, so an older log line cannot satisfy the check.
            string message = "logger test " + System.Guid.NewGuid();
            VRFHelper.Logger.Log(LogType.Warn, message);
            string[] files = Directory.GetFiles(AppDataPathHelper.GetLogsFolder(), "Warn*");
            Assert.Contains(files, f => ReadShared(f).Contains(message));
        }

        /// <summary>
        /// The file is opened with FileShare.ReadWrite because the logger may still have it open
        /// for writing.
        /// </summary>
        private static string ReadShared(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
