/*
 * Tests the VRFSelector helpers that keep static state or write into the user data folder:
 * language dictionaries, enum name lists, the open-file history, remembered customer entries, and
 * property validation with range messages. Several tests change process-wide statics such as
 * ComboBoxHelper.DataSet_All or UnitsSetting. They restore them in finally blocks so that later
 * tests in the DataLayer collection start from the metric, file-backed defaults.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using VRFCommon.Helper;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.View.ValidationClass;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.IndoorModel;
using VRFSelector.ViewModel.Model.WelcomeModel;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The program's helpers over the user data folder (language files, open-file history, the
    /// remembered customer and designer entries), enum lists and the input validation of the
    /// design-condition grid.
    /// </summary>
    [Collection("DataLayer")]
    public class CommonTests
    {
        [Fact]
        public void LanguageListedAtLoginLoadsItsTexts()
        {
            // as VmLogin and the login window do
            LanguageHelper.getXMLLanguageList();
            // The listed language keys match the LangaugeTypeEnum names in their enum order.
            Assert.Equal(EnumHelper.EnumToList<LangaugeTypeEnum>(), LanguageHelper.languageList.Keys.ToList());

            // Loading a language by name swaps the dictionary that GetControlLanguage reads; a key
            // the dictionary lacks comes back unchanged.
            LanguageHelper.GetLanguageDic("中文", false);
            Assert.StartsWith("室外机", LanguageHelper.GetControlLanguage("Error010"));
            LanguageHelper.GetLanguageDic("English", false);
            Assert.StartsWith("Outdoor unit", LanguageHelper.GetControlLanguage("Error010"));
            Assert.Equal("NoSuchKey", LanguageHelper.GetControlLanguage("NoSuchKey"));
        }

        [Fact]
        public void EnumNamesListedForTheOutdoorTypesParseBack()
        {
            // VmOutdoor lists the outdoor types by name and turns the chosen name back into FuncType
            var names = EnumHelper.EnumToList<FuncType>();
            // Both sides are ordered by name, so only the round trip from name to value is
            // compared, not the listing order.
            Assert.Equal(EnumHelper.EnumToEnumList<FuncType>().OrderBy(f => f.ToString()), names.Select(EnumHelper.StringToEnum<FuncType>).OrderBy(f => f.ToString()));
        }

        [Fact]
        public void OpenFileHistoryKeepsTheLatestFirstAndOnce()
        {
            // Saving a.vrfx again with another file type moves it to the front and replaces its
            // type instead of adding a second entry.
            SaveDocPath.SaveHistoryList(FileType.Normal, "/p/a.vrfx");
            SaveDocPath.SaveHistoryList(FileType.Normal, "/p/b.vrfx");
            SaveDocPath.SaveHistoryList(FileType.Crush, "/p/a.vrfx");

            var history = SaveDocPath.GetHistoryList();
            Assert.Equal(new[] { "/p/a.vrfx", "/p/b.vrfx" }, history.Select(h => h.Path));
            Assert.Equal(FileType.Crush, history[0].FlieType);

            // Removing by path leaves only b.vrfx.
            SaveDocPath.RemovePath("/p/a.vrfx");
            Assert.Equal("/p/b.vrfx", Assert.Single(SaveDocPath.GetHistoryList()).Path);
        }

        [Fact]
        public void SavedCustomerIsRememberedAndUpdatedByName()
        {
            // The first name has a trailing space. The second save, trimmed, updates that same
            // row, so exactly one "Ann Lee" row remains with the new job.
            ComboBoxHelper.UpdateOrSave("CustomerInfo", "Ann Lee ", "Engineer", "Co", "Street 1", "123", "456", true);
            ComboBoxHelper.UpdateOrSave("CustomerInfo", "Ann Lee", "Manager", "Co", "Street 1", "123", "456", true);

            DataRow last = ComboBoxHelper.GetLastOneInfo("CustomerInfo");
            Assert.Equal("Ann Lee", last["Name"]);
            Assert.Equal("Manager", last["Job"]);
            Assert.Single(ComboBoxHelper.GetInfoByType("CustomerInfo"), r => (string)r["Name"] == "Ann Lee");
            // The update is checked in ProjectInfo.xml on disk as well as in memory.
            DataSet written = new DataSet();
            written.ReadXml(AppDataPathHelper.GetUserConfigFilePath("ProjectInfo.xml"));
            Assert.Contains(written.Tables[0].Rows.Cast<DataRow>(), r => (string)r["Name"] == "Ann Lee" && (string)r["Job"] == "Manager");
        }

        [Fact]
        public void CustomerIsSavedAfterAnEmptyContactFileWasWritten()
        {
            // a first run saves the still-empty table, then the program starts again
            ComboBoxHelper.DataSet_All = null;
            // Reading DataSet_All right after nulling it gets a freshly loaded set, whose first
            // table is cleared and written out as an empty file.
            ComboBoxHelper.DataSet_All.Tables[0].Clear();
            ComboBoxHelper.WriteDataSetToXML();
            ComboBoxHelper.DataSet_All = null;
            try
            {
                ComboBoxHelper.UpdateOrSave("CustomerInfo", "Bo Chen", "Engineer", "Co", "Street 2", "789", "012", true);

                // Nulling the set again makes GetLastOneInfo read the file back, which proves the
                // save reached disk.
                ComboBoxHelper.DataSet_All = null;
                Assert.Equal("Bo Chen", ComboBoxHelper.GetLastOneInfo("CustomerInfo")?["Name"]);
            }
            finally
            {
                // The file is deleted and the cache nulled so that later tests load the helper's
                // starting data.
                File.Delete(AppDataPathHelper.GetUserConfigFilePath("ProjectInfo.xml"));
                ComboBoxHelper.DataSet_All = null;
            }
        }

        [Fact]
        public void DesignConditionOutOfRangeGivesItsMessage()
        {
            IdrDgnCnd condition = new IdrDgnCnd { m_DgnName = "Office", m_DB_C = 27 };
            // An in-range value gives an empty message, while 50 falls outside 16 to 45 and gives
            // ErrorMessage001 filled with those bounds.
            Assert.Equal(string.Empty, condition["m_DB_C"]);

            condition.m_DB_C = 50;
            Assert.Equal(string.Format(LanguageHelper.GetControlLanguage("ErrorMessage001"), 16, 45), condition["m_DB_C"]);
        }

        [Fact]
        public void NewDesignConditionWithoutNameGivesTheLengthMessage()
        {
            // the row VmIdrDgnCnd.AddInrDgnCnd adds has no name yet
            IdrDgnCnd condition = new IdrDgnCnd();
            // A nameless row gets ErrorMessage003 with the bounds 1 and 20.
            Assert.Equal(string.Format(LanguageHelper.GetControlLanguage("ErrorMessage003"), 1, 20), condition["m_DgnName"]);
        }

        [Fact]
        public void PropertyValidationCollectsTheOutOfRangeMember()
        {
            Dictionary<string, string> errors = null;
            // A valid value leaves errors null; an invalid one fills it under the property's name.
            Assert.True(new CoolingRoom().IsPropertyValid<CoolingRoomMetaData>("m_DB_C", 27.0, ref errors));
            Assert.Null(errors);

            Assert.False(new CoolingRoom().IsPropertyValid<CoolingRoomMetaData>("m_DB_C", 50.0, ref errors));
            Assert.Equal(string.Format(LanguageHelper.GetControlLanguage("ErrorMessage001"), 16, 45), errors["m_DB_C"]);
        }

        [Fact]
        public void IndoorRangesAreCheckedAndShownInTheirOwnUnits()
        {
            // pressure in inWG, air volume in CFM, capacity in kBtu/h and temperature in °F; the
            // indoor unit takes 0 to 500 Pa (2 inWG), 0 to 5000 m³/h and 0 to 400 kW
            LanguageHelper.getXMLLanguageList();
            LanguageHelper.GetLanguageDic("English", false);
            // These unit settings are process-wide statics, reset in finally to Pa, m³/h, kW and
            // °C.
            UnitsSetting.PressureUnit = PressureUnit.inWG;
            UnitsSetting.WindVolUnit = WindVolUnit.CFM;
            UnitsSetting.CapacityUnit = EnergyUnit.kBtu;
            UnitsSetting.TemperatureUnit = TemperatureUnit.F;
            try
            {
                string message = LanguageHelper.GetControlLanguage("ErrorMessage001");
                // 1.5 inWG is within the 2 inWG limit, and 3 is not.
                Assert.Equal(string.Empty, new Indoor { StaticPressure = 1.5 }["StaticPressure"]);
                Assert.Equal(string.Format(message, 0, 2), new Indoor { StaticPressure = 3 }["StaticPressure"]);
                Assert.Equal(string.Empty, new Indoor { FreshAir = 2000 }["FreshAir"]);
                // The 5000 m³/h limit is shown as 2942.91 CFM.
                Assert.Equal(string.Format(message, 0, 2942.91), new Indoor { FreshAir = 6000 }["FreshAir"]);
                // The 400 kW limit is shown as 1364.8 kBtu/h.
                Assert.Equal(string.Format(message, 0, 1364.8), new Indoor { Heating = 2000 }["Heating"]);
            }
            finally
            {
                UnitsSetting.PressureUnit = PressureUnit.Pa;
                UnitsSetting.WindVolUnit = WindVolUnit.m3h;
                UnitsSetting.CapacityUnit = EnergyUnit.kW;
                UnitsSetting.TemperatureUnit = TemperatureUnit.C;
            }
        }

        /// <summary>
        /// A plain class that holds the value; the rule is read from CoolingRoomMetaData, which
        /// IsPropertyValid takes as its type argument.
        /// </summary>
        private class CoolingRoom
        {
            public double m_DB_C { get; set; }
        }

        private class CoolingRoomMetaData
        {
            /// <summary>
            /// The 16 to 45 range and the message key that IsPropertyValid reports.
            /// </summary>
            [TemperatureRange(16.0, 45, ErrorMessage = "ErrorMessage001")]
            public double m_DB_C { get; set; }
        }
    }
}
