/*
 * Builds per-unit specification tables for a report. For each indoor or outdoor unit it produces
 * one DataTable with two sections: localized attribute names with a single value and unit, then
 * attributes with both metric and imperial values and units. Which attributes appear, in what
 * order and with which unit labels comes from the attribute-setting table loaded in the
 * constructor, filtered by a numeric Type per unit family and an IsUnit flag. Values come from
 * metric or imperial specification tables, matched on frequency, model and series. The Get methods
 * split units by selector type, and the private Set methods append each unit's table to a
 * dictionary keyed by system name. The remaining public methods are thin lookups on the same
 * database helper singletons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;
using VRFModel.Report;
using VRFProject.Project;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Logic
{
 #region 设定界面值

    //设定界面值
    [Serializable]
    public class ReportParametersLogic
    {
        #region Logic

        /// <summary>
        /// Attribute-setting table read by every Set method: each row carries AttributeName,
        /// AttributeLang, Type, IsUnit and SortNumber, and per IsMetric the Unit label used for
        /// that attribute.
        /// </summary>
        System.Data.DataTable SourceData;
        /// <summary>
        /// Assigned only in the constructor, for the area and frequency current at that moment;
        /// they are not refreshed if the project's area or frequency changes later.
        /// </summary>
        DBIDUSeriesHelper dBIDUSeries;
        DBODUSeriesHelper dBODUSeries;
        /// <summary>
        /// Reads the current area and frequency once from the project container; the outdoor VRF
        /// branch below instead rereads the area for every attribute row.
        /// </summary>
        public ReportParametersLogic()
        {
            iProjectContainerHelpr projectHelper = VRFProject.ProjectContainerHelpr.GetInstance();
            Area currArea = projectHelper.GetCurrArea();
            FrequenceType currFreqType = projectHelper.GetCurrFreq();
            dBIDUSeries = DBIDUSeriesHelper.GetInstance(currArea, currFreqType);
            dBODUSeries = DBODUSeriesHelper.GetInstance(currArea, currFreqType);
            DBAttibuteSetingHelper attibuteSeting = DBAttibuteSetingHelper.GetInstance();
            SourceData = attibuteSeting.AttibuteSeting;
        }

        /// <summary>
        /// 设置室内参数信息
        /// </summary>
        /// <param name="IndoorUnits"></param>
        public Dictionary<string, List<DataTable>> GetIDUParametersData(List<ModelUnits> IndoorUnits)
        {
            // One entry per SystemName; each list holds one table per unit of that system, Umatch
            // units first, then RoofTop units, each group in input order.
            Dictionary<string, List<DataTable>> ParametersData = new Dictionary<string, List<DataTable>>();
            DataTable Source_IDUImperial;
            DataTable Source_IDUMetric;
            DBIDUSpecificationImperialHelper IDUImpl = DBIDUSpecificationImperialHelper.GetInstance();
            DBIDUSpecificationMetricHelper IDUMetric = DBIDUSpecificationMetricHelper.GetInstance();
            Source_IDUImperial = new DataTable();
            Source_IDUMetric = new DataTable();
            // Only Umatch and RoofTop indoor units are reported; units with any other selector
            // type are left out of the result, and an empty input gives an empty dictionary.
            List<ModelUnits> IDU1 = IndoorUnits.FindAll(item => item.m_SelectorType == SelectorType.Umatch);
            Source_IDUImperial = IDUImpl.IDUSpecificationImperial_Umatch;
            Source_IDUMetric = IDUMetric.IDUSpecificationMetric_Umatch;
            // Type 2 selects the Umatch indoor attribute rows in SourceData.
            SetIDUParametersData(ParametersData, IDU1, Source_IDUImperial, Source_IDUMetric, 2);
            DataTable Source_RoofTopImperial = new DataTable();
            DataTable Source_RoofTopMetric = new DataTable();
            List<ModelUnits> IDU2 = IndoorUnits.FindAll(item => item.m_SelectorType == SelectorType.RoofTop);
            Source_RoofTopImperial = IDUImpl.IDUSpecificationImperial_RoofTop;
            Source_RoofTopMetric = IDUMetric.IDUSpecificationMetric_RoofTop;
            // Type 4 selects the RoofTop attribute rows; this call adds to the same dictionary, so
            // a system holding both kinds gets both sets of tables in one list.
            SetIDUParametersData(ParametersData, IDU2, Source_RoofTopImperial, Source_RoofTopMetric, 4);
            return ParametersData;
        }

        #region 20190516 设置报告参数

        /// <summary>
        /// Type is the SourceData family number that decides which attributes appear and which unit
        /// labels are looked up; an empty unit list adds nothing to ParametersData.
        /// </summary>
        private void SetIDUParametersData(Dictionary<string, List<DataTable>> ParametersData, List<ModelUnits> IndoorUnits, DataTable Source_IDUImperial, DataTable Source_IDUMetric, int Type)
        {
            for (int i = 0; i < IndoorUnits.Count; i++)
            {
                // Column names of each report table; IsUnits is false for the header and rows of
                // the first section and true for the second, paired metric and imperial section.
                string name = "Name";
                string m_value = "M_Values";
                string m_unit = "M_Units";
                string i_value = "I_Values";
                string i_unit = "I_Units";
                string isunits = "IsUnits";
                DataTable dt = new DataTable();
                dt.Columns.Add(name); dt.Columns.Add(m_value); dt.Columns.Add(m_unit); dt.Columns.Add(i_value); dt.Columns.Add(i_unit); dt.Columns.Add(isunits);
                DataRow row = dt.NewRow();
                // Header row of the first section, filled from language keys.
                row[name] = LanguageHelper.GetControlLanguage("W12130"); row[m_value] = LanguageHelper.GetControlLanguage("W12131"); row[m_unit] = LanguageHelper.GetControlLanguage("W50001"); row[i_value] = LanguageHelper.GetControlLanguage("W12131"); row[i_unit] = LanguageHelper.GetControlLanguage("W50001"); row[isunits] = false;
                dt.Rows.Add(row);
                // Attributes of this Type with IsUnit false, ordered by SortNumber.
                var drs = SourceData.Select(string.Format("Type= {0} and IsUnit = false", Type), "SortNumber");
                // Names already added for this unit, so an attribute listed twice in SourceData
                // keeps only its first row in SortNumber order.
                List<string> strs = new List<string>();
                foreach (var item in drs)
                {
                    string AttributeName = item["AttributeName"].ToString();
                    if (!strs.Contains(AttributeName))
                    {
                        DataRow r = dt.NewRow();
                        r[name] = LanguageHelper.GetControlLanguage(item["AttributeLang"].ToString());
                        // The value comes from the metric table when it has a column of that name,
                        // otherwise from the imperial table, and the unit label is picked to
                        // match; only M_Values and M_Units are set here, so I_Values and I_Units
                        // stay empty.
                        if (Source_IDUMetric.Columns.Contains(AttributeName))
                        {
                            r[m_value] = GetAttibuteSetData(Source_IDUMetric, IndoorUnits[i].Model, IndoorUnits[i].Frequence, AttributeName, IndoorUnits[i].SeriesID);//M值
                            r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, true);
                        }
                        else
                        {
                            r[m_value] = GetAttibuteSetData(Source_IDUImperial, IndoorUnits[i].Model, IndoorUnits[i].Frequence, AttributeName, IndoorUnits[i].SeriesID);//M值
                            r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, false);
                        }
                        r[isunits] = false;
                        dt.Rows.Add(r);
                        strs.Add(AttributeName);
                    }
                }
                // Cleared so the second section deduplicates on its own; an attribute may appear
                // in both sections.
                strs.Clear();
                DataRow dr = dt.NewRow();
                // Second-section header, with separate metric and imperial headings and IsUnits
                // true.
                dr[name] = LanguageHelper.GetControlLanguage("W12130"); dr[m_value] = LanguageHelper.GetControlLanguage("W50002"); dr[m_unit] = LanguageHelper.GetControlLanguage("W50044"); dr[i_value] = LanguageHelper.GetControlLanguage("W50003"); dr[i_unit] = LanguageHelper.GetControlLanguage("W50045"); dr[isunits] = true;
                dt.Rows.Add(dr);
                // Attributes with IsUnit true have a unit system, so each row gets a metric and an
                // imperial value and label.
                var drs1 = SourceData.Select(string.Format("Type = {0} and IsUnit ='true' ", Type), "SortNumber");
                foreach (var item in drs1)
                {
                    string AttributeName = item["AttributeName"].ToString();
                    if (!strs.Contains(AttributeName))
                    {
                        DataRow r = dt.NewRow();
                        r[name] = LanguageHelper.GetControlLanguage(item["AttributeLang"].ToString());
                        // Both specification tables are queried whichever holds the column; a
                        // table without it yields an empty value rather than an error.
                        r[m_value] = GetAttibuteSetData(Source_IDUMetric, IndoorUnits[i].Model, IndoorUnits[i].Frequence, AttributeName, IndoorUnits[i].SeriesID);//M值
                        r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, true);
                        r[i_value] = GetAttibuteSetData(Source_IDUImperial, IndoorUnits[i].Model, IndoorUnits[i].Frequence, AttributeName, IndoorUnits[i].SeriesID);
                        r[i_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, false);
                        r[isunits] = true;
                        dt.Rows.Add(r);
                        strs.Add(AttributeName);
                    }
                }
                strs.Clear();
                // A system seen for the first time gets a new list; later units of the same system
                // append to it in input order.
                if (!ParametersData.ContainsKey(IndoorUnits[i].SystemName))
                {
                    List<DataTable> parameters = new List<DataTable>();
                    parameters.Add(dt);
                    ParametersData.Add(IndoorUnits[i].SystemName, parameters);
                }
                else
                {
                    ParametersData[IndoorUnits[i].SystemName].Add(dt);
                }
            }

        }

        #endregion

        #region 20190516 检查参数是否需要隐藏（性能数据）

        /// <summary>
        /// 检查参数是否需要隐藏（性能数据）
        /// </summary>
        /// <returns></returns>
        public bool ReflashDataTble(DataRow dr)
        {
            // True for the duct and cassette EER, COP, Spower and NS attributes listed below;
            // SetODUParametersData uses it to drop them from outdoor VRF reports outside the Asia
            // area. Any other name returns false.
            var attributeName = dr["AttributeName"].ToString();
            switch (attributeName)
            {
                case "EER_Duct":
                case "EER_Cassette":
                case "COP_Duct":
                case "COP_Cassette":
                case "Spower_Duct":
                case "Spower_Cassette":
                case "NS_Cooling_Duct":
                case "NS_Cooling_Cassette":
                case "NS_Heating_Duct":
                case "NS_Heating_Cassette":
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        /// <summary>
        /// 设置室外机参数信息
        /// </summary>
        /// <param name="OutdoorUnits"></param>
        public Dictionary<string, List<DataTable>> GetODUParametersData(List<ModelUnits> OutdoorUnits)
        {
            // Same shape as the indoor result: one list per SystemName, VRF outdoor units first,
            // then Umatch ones; other selector types are left out.
            Dictionary<string, List<DataTable>> ParametersData = new Dictionary<string, List<DataTable>>();
            DataTable Source_ODUImperical;
            DataTable Source_ODUMetric;
            DBODUSpecificationImperialHelper ODUImpl = DBODUSpecificationImperialHelper.GetInstance();
            DBODUSpecificationMetricHelper ODUMetric = DBODUSpecificationMetricHelper.GetInstance();
            Source_ODUImperical = new DataTable();
            Source_ODUMetric = new DataTable();
            List<ModelUnits> ODU1 = OutdoorUnits.FindAll(item => item.m_SelectorType == SelectorType.VRF);
            Source_ODUImperical = ODUImpl.ODUSpecificationImperical_VRF;
            Source_ODUMetric = ODUMetric.ODUSpecificationMetric_VRF;
            // Type 1 selects the VRF outdoor attributes; the selector argument is omitted, so it
            // defaults to VRF.
            SetODUParametersData(ParametersData, ODU1, Source_ODUImperical, Source_ODUMetric, 1);
            DataTable Source_UmatchODUImperial = new DataTable();
            DataTable Source_UmatchODUMetric = new DataTable();
            List<PreferenceParameters> parameterses = new List<PreferenceParameters>();
            List<ModelUnits> ODU2 = OutdoorUnits.FindAll(item => item.m_SelectorType == SelectorType.Umatch);
            Source_UmatchODUImperial = ODUImpl.ODUSpecificationImperical_Umatch;
            Source_UmatchODUMetric = ODUMetric.ODUSpecificationMetric_Umatch;
            // Type 3 with the Umatch selector makes the Set method look values up by the unit's
            // related indoor model instead of its own model.
            SetODUParametersData(ParametersData, ODU2, Source_UmatchODUImperial, Source_UmatchODUMetric, 3, SelectorType.Umatch);
            return ParametersData;
        }

        /// <summary>
        /// SelectorType defaults to VRF, so omitting it selects the outdoor-model lookup and the
        /// region and water-cooled filters below; any other value leaves both value sections empty
        /// apart from their header rows.
        /// </summary>
        private void SetODUParametersData(Dictionary<string, List<DataTable>> ParametersData, List<ModelUnits> OutdoorUnits, DataTable Source_ODUImperical, DataTable Source_ODUMetric, int Type, SelectorType SelectorType = SelectorType.VRF)
        {
            for (int i = 0; i < OutdoorUnits.Count; i++)
            {
                string name = "Name";
                string m_value = "M_Values";
                string m_unit = "M_Units";
                string i_value = "I_Values";
                string i_unit = "I_Units";
                string isunits = "IsUnits";
                DataTable dt = new DataTable();
                dt.Columns.Add(name); dt.Columns.Add(m_value); dt.Columns.Add(m_unit); dt.Columns.Add(i_value); dt.Columns.Add(i_unit); dt.Columns.Add(isunits);
                DataRow row = dt.NewRow();
                row[name] = LanguageHelper.GetControlLanguage("W12130"); row[m_value] = LanguageHelper.GetControlLanguage("W12131"); row[m_unit] = LanguageHelper.GetControlLanguage("W50001"); row[i_value] = LanguageHelper.GetControlLanguage("W12131"); row[i_unit] = LanguageHelper.GetControlLanguage("W50001"); row[isunits] = false;
                dt.Rows.Add(row);
                // Same IsUnit false selection as for indoor units, for this outdoor Type, ordered
                // by SortNumber.
                var drs = SourceData.Select(string.Format("Type= {0} and IsUnit = false", Type), "SortNumber");
                List<string> strs = new List<string>();
                // The selector decides how values are looked up: VRF rows are filtered by area,
                // empty value and water type, while Umatch rows are added as found.
                switch (SelectorType)
                {
                    case SelectorType.VRF:
                        foreach (var item in drs)
                        {
                            // Outside the Asia area the duct and cassette performance attributes
                            // are skipped before any lookup.
                            if (!(VRFProject.ProjectContainerHelpr.GetInstance().GetCurrArea() == Area.Asia))
                            {
                                if (ReflashDataTble(item)) { continue; }
                            }
                            string AttributeName = item["AttributeName"].ToString();
                            if (!strs.Contains(AttributeName))
                            {
                                DataRow r = dt.NewRow();
                                r[name] = LanguageHelper.GetControlLanguage(item["AttributeLang"].ToString());
                                if (Source_ODUMetric.Columns.Contains(AttributeName))
                                {
                                    // A VRF attribute with an empty value is dropped; because this
                                    // continue runs before strs.Add, a later SourceData row with
                                    // the same name is tried again.
                                    if (GetAttibuteSetData(Source_ODUMetric, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID) == "" || GetAttibuteSetData(Source_ODUMetric, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID).Equals(""))
                                        continue;

                                    r[m_value] = GetAttibuteSetData(Source_ODUMetric, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);//M值
                                    r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, true);
                                }
                                else
                                {
                                    if (GetAttibuteSetData(Source_ODUImperical, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID) == "" || GetAttibuteSetData(Source_ODUImperical, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID).Equals(""))
                                        continue;
                                    r[m_value] = GetAttibuteSetData(Source_ODUImperical, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);//M值
                                    r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, false);
                                }
                                r[isunits] = false;
                                // These water and pressure rows appear only when IsVALVAFENWater
                                // is false, but the name is recorded in strs either way, so a
                                // duplicate row for it is not added later.
                                switch (AttributeName)
                                {
                                    case "ESP":
                                    case "WaterHtCurr":
                                    case "WaterHtPower":
                                    case "MaxPressure":
                                        if (!OutdoorUnits[i].IsVALVAFENWater)
                                        {
                                            dt.Rows.Add(r);
                                        }
                                        break;
                                    default:
                                        dt.Rows.Add(r);
                                        break;
                                }
                                strs.Add(AttributeName);
                            }
                        }
                        strs.Clear();
                        break;
                    // Umatch values are read by the related indoor model and its customer model;
                    // empty values are kept as blank rows, unlike the VRF branch.
                    case SelectorType.Umatch:
                        foreach (var item in drs)
                        {
                            string AttributeName = item["AttributeName"].ToString();
                            if (!strs.Contains(AttributeName))
                            {
                                DataRow r = dt.NewRow();
                                r[name] = LanguageHelper.GetControlLanguage(item["AttributeLang"].ToString());
                                if (Source_ODUMetric.Columns.Contains(AttributeName))
                                {
                                    r[m_value] = GetUmatchAttibuteSetData(Source_ODUMetric, OutdoorUnits[i].RelativeUnitModel, OutdoorUnits[i].RelativeUnitModelCustomer, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);//M值
                                    r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, true);
                                }
                                else
                                {
                                    r[m_value] = GetUmatchAttibuteSetData(Source_ODUImperical, OutdoorUnits[i].RelativeUnitModel, OutdoorUnits[i].RelativeUnitModelCustomer, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);//M值
                                    r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, false);
                                }
                                r[isunits] = false;
                                dt.Rows.Add(r);
                                strs.Add(AttributeName);
                            }
                        }
                        strs.Clear();
                        break;
                    default:
                        break;
                }
                // Second-section header, added for every selector type even when no value rows
                // follow it.
                DataRow dr = dt.NewRow();
                dr[name] = LanguageHelper.GetControlLanguage("W12130"); dr[m_value] = LanguageHelper.GetControlLanguage("W50002"); dr[m_unit] = LanguageHelper.GetControlLanguage("W50044"); dr[i_value] = LanguageHelper.GetControlLanguage("W50003"); dr[i_unit] = LanguageHelper.GetControlLanguage("W50045"); dr[isunits] = true;
                dt.Rows.Add(dr);
                var drs1 = SourceData.Select(string.Format("Type = {0} and IsUnit ='true' ", Type), "SortNumber");
                switch (SelectorType)
                {
                    case SelectorType.VRF:
                        foreach (var item in drs1)
                        {
                            string AttributeName = item["AttributeName"].ToString();
                            // The two capacity names are mapped to CoolCap and HeatCap before the
                            // value lookup, the deduplication and the unit-label lookup all use
                            // the name.
                            if (AttributeName == "Cooling Capacity")
                                AttributeName = "CoolCap";
                            if (AttributeName == "Heating Capacity")
                                AttributeName = "HeatCap";
                            if (!strs.Contains(AttributeName))
                            {
                                DataRow r = dt.NewRow();
                                r[name] = LanguageHelper.GetControlLanguage(item["AttributeLang"].ToString());
                                // The row is skipped if either the metric or the imperial value is
                                // empty, so VRF rows in this section always carry both values.
                                if (GetAttibuteSetData(Source_ODUMetric, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID) == "" || GetAttibuteSetData(Source_ODUImperical, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID).Equals(""))
                                    continue;
                                r[m_value] = GetAttibuteSetData(Source_ODUMetric, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);//M值
                                r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, true);
                                r[i_value] = GetAttibuteSetData(Source_ODUImperical, OutdoorUnits[i].Model, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);
                                r[i_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, false);
                                r[isunits] = true;
                                // Each unit shows only one group of flow rows: WindVol and the
                                // water ranges when IsVALVAFENWater is false, the WaterODU cool
                                // and heat ranges when it is true.
                                switch (AttributeName)
                                {
                                    case "WindVol":
                                    case "WaterRange":
                                    case "ColWaterRange":
                                    case "HtWaterRange":
                                        //风冷冷重机型不显示流量相加结果 20130321
                                        if (!OutdoorUnits[i].IsVALVAFENWater)
                                        {
                                            dt.Rows.Add(r);
                                        }
                                        break;
                                    case "WaterODUCoolRange":
                                    case "WaterODUHeatRange":
                                        //水冷冷机型显示流量相加结果 20130321
                                        if (OutdoorUnits[i].IsVALVAFENWater)
                                        {
                                            dt.Rows.Add(r);
                                        }
                                        break;
                                    default:
                                        dt.Rows.Add(r);
                                        break;
                                }

                                strs.Add(AttributeName);
                            }
                        }
                        strs.Clear();
                        break;
                    case SelectorType.Umatch:
                        // Same name mapping as the VRF branch, but no empty-value filter and no
                        // water-type filter.
                        foreach (var item in drs1)
                        {
                            string AttributeName = item["AttributeName"].ToString();
                            if (AttributeName == "Cooling Capacity")
                                AttributeName = "CoolCap";
                            if (AttributeName == "Heating Capacity")
                                AttributeName = "HeatCap";
                            if (!strs.Contains(AttributeName))
                            {
                                DataRow r = dt.NewRow();
                                r[name] = LanguageHelper.GetControlLanguage(item["AttributeLang"].ToString());
                                r[m_value] = GetUmatchAttibuteSetData(Source_ODUMetric, OutdoorUnits[i].RelativeUnitModel, OutdoorUnits[i].RelativeUnitModelCustomer, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);//M值
                                r[m_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, true);
                                r[i_value] = GetUmatchAttibuteSetData(Source_ODUImperical, OutdoorUnits[i].RelativeUnitModel, OutdoorUnits[i].RelativeUnitModelCustomer, OutdoorUnits[i].Frequence, AttributeName, OutdoorUnits[i].SeriesID);
                                r[i_unit] = GetAttibuteSetUnit(SourceData, AttributeName, Type, false);
                                r[isunits] = true;
                                dt.Rows.Add(r);
                                strs.Add(AttributeName);
                            }
                        }
                        strs.Clear();
                        break;
                    default:
                        break;
                }
                // Units sharing a SystemName accumulate in one list, in input order.
                if (!ParametersData.ContainsKey(OutdoorUnits[i].SystemName))
                {
                    List<DataTable> parameters = new List<DataTable>();
                    parameters.Add(dt);
                    ParametersData.Add(OutdoorUnits[i].SystemName, parameters);
                }
                else
                {
                    ParametersData[OutdoorUnits[i].SystemName].Add(dt);
                }
            }
        }

        /// <summary>
        /// 在Attibute_setting查找单个机组参数
        /// </summary>
        /// <param name="model"></param>
        /// <param name="hz"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        private string GetAttibuteSetData(DataTable dt, string model, string hz, string field, int SeriesID)
        {
            // Returns "" when the table lacks the field column or no row matches Freq, UnitModel
            // and SeriesID; hz and SeriesID are inserted unquoted, so they are parsed as numeric
            // literals by DataTable.Select.
            string value = "";
            if (dt.Columns.Contains(field))
            {
                string filter = "Freq = " + hz + " and UnitModel = '" + model + "' and SeriesID = " + SeriesID;
                DataRow[] drCurrent = dt.Select(filter);
                // Only the first matching row is read.
                if (drCurrent.Count() > 0)
                {
                    // A request for UnitModel reads the UnitModelCustomer column instead.
                    if (field == "UnitModel")
                    {
                        field = "UnitModelCustomer";
                    }
                    value = drCurrent[0][field].ToString().ToStringForSpeciaDB();
                    // The Components value is split on ';' and joined with '+': while the result
                    // is still empty the row's UnitModelCustomer is added, and each later part is
                    // read as a column of the same row. E.g. "A;B;C" gives the customer model,
                    // then "+" and column B's value, then "+" and column C's value; a part with no
                    // column adds an empty piece.
                    if (field == "Components")
                    {
                        string components = string.Empty;
                        string[] models = value.Split(';');
                        foreach (var m in models)
                        {
                            if (string.IsNullOrEmpty(components))
                            {
                                components += GetAttibuteSetData(dt, model, hz, "UnitModelCustomer", SeriesID);
                            }
                            else
                            {
                                components = components + "+" + GetAttibuteSetData(dt, model, hz, m, SeriesID);
                            }
                        }
                        return components;
                    }

                }
            }
            return value;
        }
        /// <summary>
        /// 根据室内机型号查找室内机品牌名
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="model"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        private string GetUmatchAttibuteSetData(DataTable dt, string indoorModel, string indoorCustomerModel, string hz, string field, int SeriesID)
        {
            // IndoorUnitModel needs no lookup: the caller's customer model text is returned as
            // given.
            if (field == "IndoorUnitModel")
            {
                return indoorCustomerModel;
            }
            else
            {
                string value = string.Empty;
                string filter = string.Empty;
                DataRow[] drCurrent = null;

                if (dt.Columns.Contains(field))
                {

                    // Rows are matched on the IndoorUnitModel column against the related indoor
                    // model, not on the outdoor model; a missing column or no match returns an
                    // empty string.
                    filter = "Freq = " + hz + " and IndoorUnitModel = '" + indoorModel + "' and SeriesID = " + SeriesID;
                    drCurrent = dt.Select(filter);
                    if (drCurrent.Count() > 0)
                    {
                        if (field == "UnitModel")
                        {
                            field = "UnitModelCustomer";
                        }
                        value = drCurrent[0][field].ToString().ToStringForSpeciaDB();
                    }

                }
                return value;
            }
        }


        /// <summary>
        /// 返回BOM单位
        /// </summary>
        /// <param name="dt">BOM表格</param>
        /// <param name="AttibuteName">属性名称</param>
        /// <param name="Type">数据</param>
        /// <returns></returns>
        private string GetAttibuteSetUnit(DataTable dt, string AttibuteName, int type, bool IsMetric)
        {
            string value = "";
            // The lookup runs only when dt has no column named after the attribute, since in
            // SourceData attribute names are row values; otherwise the label is empty.
            if (!dt.Columns.Contains(AttibuteName))
            {
                // IsMetric is written as its bool text, "True" or "False", and compared as a
                // string; the first matching row's Unit is returned.
                string filter = "AttributeName = '" + AttibuteName + "' and Type = " + type + "and IsMetric ='" + IsMetric + "'";
                DataRow[] drs = dt.Select(filter);
                if (drs.Count() > 0)
                {
                    value = drs[0]["Unit"].ToString();
                }
            }
            return value;
        }

        /// <summary>
        /// Delegates to the indoor series helper obtained for the area and frequency captured in
        /// the constructor.
        /// </summary>
        public ParameterType GetIDUParameterType(int id, SelectorType selectorType)
        {

            return dBIDUSeries.GetIDUParameterType(id, selectorType);

        }
        /// <summary>
        /// Gets the attribute-setting singleton on each call rather than reusing SourceData.
        /// </summary>
        public List<ParameterInterfaceType> GetParameterInterfaces(ParameterType parameterType, bool IsMetric)
        {

            DBAttibuteSetingHelper dBAttibuteSeting = DBAttibuteSetingHelper.GetInstance();


            return dBAttibuteSeting.GetParameterInterfaces(parameterType, IsMetric);
        }

        /// <summary>
        /// Returns every row of the VRF imperial indoor specification table matching the unit's
        /// frequency, model and series, possibly none; GetDataRowValue reads a field from the
        /// result.
        /// </summary>
        public DataRow[] GetIDUImperialParameter(ModelUnits units)
        {
            DBIDUSpecificationImperialHelper iDUMetric = DBIDUSpecificationImperialHelper.GetInstance();
            string filter = "Freq = " + units.Frequence + " and UnitModel = '" + units.Model + "' and SeriesID = " + units.SeriesID;
            return iDUMetric.IDUSpecificationImperial_VRF.Select(filter);
        }

        /// <summary>
        /// Metric counterpart of GetIDUImperialParameter, with the same filter on the VRF metric
        /// table.
        /// </summary>
        public DataRow[] GetIDUMetricParameter(ModelUnits units)
        {
            DBIDUSpecificationMetricHelper iDUMetric = DBIDUSpecificationMetricHelper.GetInstance();
            string filter = "Freq = " + units.Frequence + " and UnitModel = '" + units.Model + "' and SeriesID = " + units.SeriesID;
            return iDUMetric.IDUSpecificationMetric_VRF.Select(filter);
        }

        /// <summary>
        /// Reads key from the first row only; an empty array, an empty value, "NaN" or "/" all come
        /// back as "-", so missing data always gets the same placeholder.
        /// </summary>
        public string GetDataRowValue(DataRow[] rows, string key)
        {
            string ret = string.Empty;
            if (rows.Count() > 0)
            {
                ret = rows[0][key].ToString().ToStringForSpeciaDB();
            }
            if (ret == string.Empty || ret == "NaN" || ret == "/")
            {
                return "-";
            }

            return ret;
        }

        /// <summary>
        /// Passes the capacity, the IsU flag and the refrigerant type to the piping diameter helper
        /// and returns its PipeInfo unchanged.
        /// </summary>
        public PipeInfo GetAHUPipeVaule(Energy Capa, bool IsU, RefrigerantType refType)
        {
            DBPipingDiameterHelper PipingDiameter = DBPipingDiameterHelper.GetInstance();
            return PipingDiameter.GetPipeInfo(Capa, IsU, refType);
        }


        /// <summary>
        /// Scans the AHU kit capacity table for rows whose Capacity text equals Capa; IsU picks the
        /// Cooling and Heating columns, otherwise Cooling_I and Heating_I. If several rows match
        /// the last one wins, and if none match the ref values keep what the caller passed in.
        /// </summary>
        public void GetAHUAdjustablCapacity(string Capa, ref string cooling, ref string heating, bool IsU)
        {
            DBIDUSpecificationMetricHelper iDUMetric = DBIDUSpecificationMetricHelper.GetInstance();
            foreach (DataRow dr1 in iDUMetric.AHUKITAdjustableCapacity.Rows)
            {
                string name = dr1["Capacity"].ToString().ToStringForSpeciaDB();
                if (name == Capa)
                {
                    if (IsU)
                    {
                        cooling = dr1["Cooling"].ToString().ToStringForSpeciaDB();
                        heating = dr1["Heating"].ToString().ToStringForSpeciaDB();
                    }

                    else
                    {
                        cooling = dr1["Cooling_I"].ToString().ToStringForSpeciaDB();
                        heating = dr1["Heating_I"].ToString().ToStringForSpeciaDB();
                    }

                }
            }
            // Normalizes after the scan, so e.g. cooling passed in as "" with no matching Capa
            // comes back as "-".
            if (cooling == string.Empty || cooling == "NaN" || cooling == "/")
            {
                cooling = "-";
            }
            if (heating == string.Empty || heating == "NaN" || heating == "/")
            {
                heating = "-";
            }
        }
        #endregion
    }
    #endregion
}
