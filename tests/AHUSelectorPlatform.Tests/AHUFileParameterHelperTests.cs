/*
 * Checks that AHUFileParameterHelper reads back the ExportParameter list that SerializeHelper
 * wrote to an .ahudata file, and that reading a missing file throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AHUSelectorPlatform.Model;
using FileUtility;
using Xunit;

namespace AHUSelectorPlatform.Tests
{
    public class AHUFileParameterHelperTests
    {
        private static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);

        [Fact]
        public void AhuSelectionsAreReadFromAnAhuDataFile()
        {
            string path = TempFile(".ahudata");
            SerializeHelper.SerializeObjectToFile(path, new List<ExportParameter> { new ExportParameter { UnitName = "AHU-1", IsAHUKit = 1 } });
            List<ExportParameter> list = AHUFileParameterHelper.GetInstance().ReadAhuDataFile(path);
            Assert.Equal("AHU-1", Assert.Single(list).UnitName);
            // TempFile gives a fresh Guid name, so no file exists at this path, and the helper
            // must throw.
            Assert.ThrowsAny<Exception>(() => AHUFileParameterHelper.GetInstance().ReadAhuDataFile(TempFile(".ahudata")));
        }
    }
}
