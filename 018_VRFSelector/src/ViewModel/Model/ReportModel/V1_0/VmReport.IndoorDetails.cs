/*
 * Builds the indoor-unit, wiring, design-condition and outdoor electrical sections of a system
 * report from a ProjectSystem, turning unit values into display strings. The indoor methods walk
 * the system's indoor units and pair a common design row from GetIdrDetailrInfo with electrical
 * rows filled from dbIDUSeriesHelper lookups. AHU models joined by "+" yield one electrical row
 * per part through GetIdrElectricCollocate. The outdoor methods iterate the basic units of
 * system.m_ODUInfo and resolve sizes, ETAS data and net weights through dbODUSeriesHelper. Values
 * that are absent or hidden by configInfo are shown as "-" or "/", and the pipe-dimension unit
 * setting sets the metric flag passed to the size, PI and ETAS lookups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel;
using VRFModel.Enum;
using VRFModel.IndoorUnit;

using VRFModel.OutdoorUnit;
using VRFModel.Report;
using VRFProject;
using VRFProject.Wring;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFCommon;
using VRFSelector.Common;
using VRFDataBase;
using VRFCommon.OEMConfigManager;
using VRFProject.OutdoorUnit;
using VRFProject.IndoorUnit;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class VmReport : BaseViewModel
    {
        #region 室内机

        /// <summary>
        /// 获取独立机的详细资料
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        private IdrDetail GetUmatchIdrDetailsInfo(ProjectSystem system)
        {
            // Builds one design row and one electrical row per unit in system.m_SysIDU, added in
            // the same loop step so the two lists stay index-aligned; an empty m_SysIDU yields an
            // IdrDetail with two empty lists. Unlike GetIdrDetailsInfo, AHU models are not split
            // here, and breaker and wire data are filled only for RoofTop selector systems.
            IdrDetail idrDetail = new IdrDetail();

            List<IdrDgnContext> lIdrDgnContext = new List<IdrDgnContext>();
            List<IdrElectricCollocate> lIdrElectricCollocate = new List<IdrElectricCollocate>();

            //每一台内机
            foreach (var idu in system.m_SysIDU)
            {
                // GetIdrDetailrInfo fills the name, model, remark and design conditions; the lines
                // below add the actual and rated capacities, the localized series description and
                // the joined controller models.
                IdrDgnContext idrDgnContext = GetIdrDetailrInfo(idu);
                idrDgnContext.m_ActlTC = idu.m_IDUInfo.m_douActual_C.UIValue_Capa.ToString();
                idrDgnContext.m_ActlSC = idu.m_IDUInfo.m_douActual_S.UIValue_Capa.ToString();
                idrDgnContext.m_ActlH = idu.m_IDUInfo.m_douActual_H.UIValue_Capa.ToString();
                idrDgnContext.m_RtTC = idu.m_IDUInfo.m_douCapa_C.UIValue_Capa.ToString();
                idrDgnContext.m_RtH = idu.m_IDUInfo.m_douCapa_H.UIValue_Capa.ToString();
                idrDgnContext.m_Describe = LanguageHelper.GetControlLanguage(idu.m_IDUInfo.m_strSeriesName);
                idrDgnContext.m_Controller = GetControllerList(idu);

                var idrElectricCollocate = new IdrElectricCollocate();
                idrElectricCollocate.m_Model = idu.m_IDUInfo.m_strModelCustomer;

                // metric_bool is true only when pipe dimensions are set to Decimal; it is passed
                // to both size lookups.
                bool metric_bool = UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal ? true : false;

                idrElectricCollocate.m_size = dbIDUSeriesHelper.GetIDUSize_String(metric_bool, idu.m_IDUInfo.m_strModel, system.m_SelectorType);
                // When the string size lookup returns the placeholder "-×-×-", the size is taken
                // instead from GetIDUSize's result via ToString, so the report shows whatever that
                // object formats to.
                if (idrElectricCollocate.m_size == "-×-×-")
                {
                    idrElectricCollocate.m_size = dbIDUSeriesHelper.GetIDUSize(metric_bool, idu.m_IDUInfo.m_strModel, system.m_SelectorType).ToString();
                }
                idrElectricCollocate.m_NetWeight = idu.m_IDUInfo.m_NetWeight.UIValue.ToString();
                idrElectricCollocate.m_PressureRange = getPressureRangeInfo(idu.m_IDUInfo);
                idrElectricCollocate.m_Noise = idu.m_IDUInfo.GetUnitNosie();
                idrElectricCollocate.m_Airflow = idu.m_IDUInfo.GetUnitAirFlow();
                // Commas in the power-supply text are replaced by spaces, e.g. "A,B" becomes "A
                // B".
                idrElectricCollocate.m_PowerSupply = idu.m_IDUInfo.m_ElectricSource.ToString().Replace(",", " ");

                // Only RoofTop systems get breaker and wire text here; other selector types leave
                // both at IdrElectricCollocate's defaults. The wire text has the form
                // "diameter*count", e.g. 2.5 and 3 give "2.5*3".
                if (system.m_SelectorType == SelectorType.RoofTop)
                {
                    idrElectricCollocate.m_Breaker = idu.m_IDUInfo.m_DevElectric.GetBreaker(idu.m_IDUInfo.m_strModel);
                    idrElectricCollocate.m_Wiresectioncores = string.Format("{0}*{1}", idu.m_IDUInfo.m_DevElectric.GetWringDia(), idu.m_IDUInfo.m_DevElectric.GetPLineCount());
                }

                lIdrDgnContext.Add(idrDgnContext);
                lIdrElectricCollocate.Add(idrElectricCollocate);
            }

            idrDetail.m_IdrDgnContext = lIdrDgnContext;
            idrDetail.m_IdrElectricCollocate = lIdrElectricCollocate;

            return idrDetail;
        }

        /// <summary>
        /// 获取机外静压
        /// 机外静压范围如果为0，则报告机外静压值
        /// 机外静压范围不为0，则报告机外静压范围
        /// </summary>
        /// <param name="pressure"></param>
        /// <returns></returns>
        private string GetOdrPressure(string pressure, string model)
        {
            // A range "a~b" keeps the text up to and including the tilde and converts only b
            // through Pressure.UIValue, while a single value is converted whole. double.TryParse
            // sets lastVal to 0 when parsing fails, so the NaN start value never reaches Pressure
            // and unparsable text is shown as the converted 0.
            var lastVal = double.NaN;

            if (pressure.Contains("~"))
            {
                // For "50~150", IndexOf returns 2, the text after it is "150", preVal is "50~",
                // and the result is "50~" followed by the UIValue of 150.
                double.TryParse(pressure.Substring(pressure.IndexOf("~") + 1), out lastVal);
                var preVal = pressure.Substring(0, pressure.IndexOf("~") + 1);
                return preVal + new Pressure { CalcValue = lastVal }.UIValue;
            }

            double.TryParse(pressure, out lastVal);
            return new Pressure { CalcValue = lastVal }.UIValue.ToString();
        }

        /// <summary>
        /// 获取室内机的信息-普通的室内机
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        private IdrDetail GetIdrDetailsInfo(ProjectSystem system)
        {
            // Builds rows for the ordinary indoor units in m_SysIDU and then for the units in
            // m_SysXRZ, appending both to the same two lists. Each row gets id = m_GuidSelf, which
            // ties a design row to its electrical rows: one AHU can add several electrical rows
            // against a single design row, so the two lists are not index-aligned.
            IdrDetail idrDetail = new IdrDetail();
            List<IdrDgnContext> lIdrDgnContext = new List<IdrDgnContext>();
            List<IdrElectricCollocate> lIdrElectricCollocate = new List<IdrElectricCollocate>();

            /* 普通内机 室内机报告 */
            //每一台内机
            foreach (SystemIDU idu in system.m_SysIDU)
            {
                IdrDgnContext idrDgnContext = GetIdrDetailrInfo(idu);
                idrDgnContext.id = idu.m_GuidSelf;
                idrDgnContext.m_ActlTC = idu.m_IDUInfo.m_douActual_C.UIValue_Capa.ToString();
                idrDgnContext.m_ActlSC = idu.m_IDUInfo.m_douActual_S.UIValue_Capa.ToString();
                idrDgnContext.m_ActlH = idu.m_IDUInfo.m_douActual_H.UIValue_Capa.ToString();
                idrDgnContext.m_RtTC = idu.m_IDUInfo.m_douCapa_C.UIValue_Capa.ToString();
                idrDgnContext.m_RtH = idu.m_IDUInfo.m_douCapa_H.UIValue_Capa.ToString();
                idrDgnContext.m_Describe = LanguageHelper.GetControlLanguage(idu.m_IDUInfo.m_strSeriesName);
                idrDgnContext.m_Controller = GetControllerList(idu);
                // The rated airflow and allowed pressure range go into the design row here as well
                // as into the electrical row below.
                idrDgnContext.m_RtAirflow = idu.m_IDUInfo.GetUnitAirFlow();
                idrDgnContext.m_RtESP = getPressureRangeInfo(idu.m_IDUInfo);
                //AHU机组
                if (idu.m_IDUInfo.m_strModel.Contains("+") && idu.m_IDUInfo.m_IDUType == IDUType.AHU)
                {
                    // A combined AHU model such as "A+B" is split on '+', and each part becomes
                    // its own electrical row carrying the parent unit's id while the design row
                    // stays single. modelCustomerArr is indexed with the same i, so the customer
                    // model must split into at least as many parts as m_strModel. A non-AHU model
                    // containing '+' takes the else branch unsplit.
                    var modelArr = idu.m_IDUInfo.m_strModel.Split('+');
                    var modelCustomerArr = idu.m_IDUInfo.m_strModelCustomer.Split('+');
                    for (int i = 0; i < modelArr.ToList().Count; i++)
                    {
                        IdrElectricCollocate idrElectricpi = GetIdrElectricCollocate(idu, modelArr[i], modelCustomerArr[i]);
                        lIdrElectricCollocate.Add(idrElectricpi);
                    }
                }
                else
                {
                    var idrElectricCollocate = new IdrElectricCollocate();
                    idrElectricCollocate.id = idu.m_GuidSelf;
                    idrElectricCollocate.m_Model = idu.m_IDUInfo.m_strModelCustomer;

                    bool metric_bool = UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal ? true : false;

                    idrElectricCollocate.m_size = dbIDUSeriesHelper.GetIDUSize_String(metric_bool, idu.m_IDUInfo.m_strModel, system.m_SelectorType);
                    if (idrElectricCollocate.m_size == "-×-×-")
                    {
                        idrElectricCollocate.m_size = dbIDUSeriesHelper.GetIDUSize(metric_bool, idu.m_IDUInfo.m_strModel, system.m_SelectorType).ToString();
                    }
                    idrElectricCollocate.m_NetWeight = idu.m_IDUInfo.m_NetWeight.UIValue.ToString();
                    idrElectricCollocate.m_PressureRange = getPressureRangeInfo(idu.m_IDUInfo);
                    idrElectricCollocate.m_Noise = idu.m_IDUInfo.GetUnitNosie();
                    idrElectricCollocate.m_Airflow = idu.m_IDUInfo.GetUnitAirFlow();
                    idrElectricCollocate.m_PowerSupply = idu.m_IDUInfo.m_ElectricSource.ToString().Replace(",", " ");
                    // In this method the breaker is filled for every selector type, not only for
                    // RoofTop.
                    idrElectricCollocate.m_Breaker = idu.m_IDUInfo.m_DevElectric.GetBreaker(idu.m_IDUInfo.m_strModel);

                    // configInfo.getShowWireDiameter chooses between the "diameter*count" text and
                    // a "/" placeholder.
                    if (configInfo.getShowWireDiameter())
                    {
                        idrElectricCollocate.m_Wiresectioncores = string.Format("{0}*{1}", idu.m_IDUInfo.m_DevElectric.GetWringDia(), idu.m_IDUInfo.m_DevElectric.GetPLineCount());
                    }
                    else
                    {
                        idrElectricCollocate.m_Wiresectioncores = "/";
                    }

                    // GetIDUPI returns a '|'-separated string that must have at least four parts:
                    // index 0 goes to m_PIC, index 1 to m_PIH and index 2 to m_MaxPI.
                    string[] strPI = dbIDUSeriesHelper.GetIDUPI(metric_bool, idu.m_IDUInfo.m_strModel).Split('|');
                    // When both of the first two parts are "/", the fourth part fills both m_PIC
                    // and m_PIH; e.g. "/|/|x|y" gives m_PIC = m_PIH = "y" and m_MaxPI = "x".
                    if (strPI[0] == "/" && strPI[1] == "/")
                    {
                        idrElectricCollocate.m_PIC = strPI[3];
                        idrElectricCollocate.m_PIH = strPI[3];
                    }
                    else
                    {
                        idrElectricCollocate.m_PIC = strPI[0];
                        idrElectricCollocate.m_PIH = strPI[1];
                    }

                    idrElectricCollocate.m_MaxPI = strPI[2];

                    lIdrElectricCollocate.Add(idrElectricCollocate);
                }
                lIdrDgnContext.Add(idrDgnContext);
            }
            // Units in m_SysXRZ go through the same steps as the non-AHU branch above, without the
            // AHU split, and their rows follow all m_SysIDU rows in both lists.
            foreach (var systemIDU in system.m_SysXRZ)
            { 
                IdrDgnContext idrDgnContext = GetIdrDetailrInfo(systemIDU);
                idrDgnContext.id = systemIDU.m_GuidSelf;
                idrDgnContext.m_ActlTC = systemIDU.m_IDUInfo.m_douActual_C.UIValue_Capa.ToString();
                idrDgnContext.m_ActlSC = systemIDU.m_IDUInfo.m_douActual_S.UIValue_Capa.ToString();
                idrDgnContext.m_ActlH = systemIDU.m_IDUInfo.m_douActual_H.UIValue_Capa.ToString();
                idrDgnContext.m_RtTC = systemIDU.m_IDUInfo.m_douCapa_C.UIValue_Capa.ToString();
                idrDgnContext.m_RtH = systemIDU.m_IDUInfo.m_douCapa_H.UIValue_Capa.ToString();
                idrDgnContext.m_Describe = LanguageHelper.GetControlLanguage(systemIDU.m_IDUInfo.m_strSeriesName);
                idrDgnContext.m_Controller = GetControllerList(systemIDU);
                idrDgnContext.m_RtAirflow = systemIDU.m_IDUInfo.GetUnitAirFlow();
                idrDgnContext.m_RtESP = getPressureRangeInfo(systemIDU.m_IDUInfo);

                var idrElectricCollocate = new IdrElectricCollocate();
                idrElectricCollocate.id = systemIDU.m_GuidSelf;
                idrElectricCollocate.m_Model = systemIDU.m_IDUInfo.m_strModelCustomer;
                bool metric_bool = UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal ? true : false;
                idrElectricCollocate.m_size = dbIDUSeriesHelper.GetIDUSize_String(metric_bool, systemIDU.m_IDUInfo.m_strModel, system.m_SelectorType);
                if (idrElectricCollocate.m_size == "-×-×-")
                {
                    idrElectricCollocate.m_size = dbIDUSeriesHelper.GetIDUSize(metric_bool, systemIDU.m_IDUInfo.m_strModel, system.m_SelectorType).ToString();
                }
                idrElectricCollocate.m_NetWeight = systemIDU.m_IDUInfo.m_NetWeight.UIValue.ToString();
                idrElectricCollocate.m_PressureRange = getPressureRangeInfo(systemIDU.m_IDUInfo);
                idrElectricCollocate.m_Noise = systemIDU.m_IDUInfo.GetUnitNosie();
                idrElectricCollocate.m_Airflow = systemIDU.m_IDUInfo.GetUnitAirFlow();
                idrElectricCollocate.m_PowerSupply = systemIDU.m_IDUInfo.m_ElectricSource.ToString().Replace(",", " ");
                idrElectricCollocate.m_Breaker = systemIDU.m_IDUInfo.m_DevElectric.GetBreaker(systemIDU.m_IDUInfo.m_strModel);
                if (configInfo.getShowWireDiameter())
                {
                    idrElectricCollocate.m_Wiresectioncores = string.Format("{0}*{1}", systemIDU.m_IDUInfo.m_DevElectric.GetWringDia(), systemIDU.m_IDUInfo.m_DevElectric.GetPLineCount());
                }
                else
                {
                    idrElectricCollocate.m_Wiresectioncores = "/";
                }
                string[] strPI = dbIDUSeriesHelper.GetIDUPI(metric_bool, systemIDU.m_IDUInfo.m_strModel).Split('|');
                if (strPI[0] == "/" && strPI[1] == "/")
                {
                    idrElectricCollocate.m_PIC = strPI[3];
                    idrElectricCollocate.m_PIH = strPI[3];
                }
                else
                {
                    idrElectricCollocate.m_PIC = strPI[0];
                    idrElectricCollocate.m_PIH = strPI[1];
                }
                idrElectricCollocate.m_MaxPI = strPI[2];
                lIdrElectricCollocate.Add(idrElectricCollocate);
                lIdrDgnContext.Add(idrDgnContext);
            }
            idrDetail.m_IdrDgnContext = lIdrDgnContext;
            idrDetail.m_IdrElectricCollocate = lIdrElectricCollocate;

            return idrDetail;
        }
        #endregion

        #region 控制线

        /// <summary>
        /// 获取控制线的选型结果
        /// </summary>
        /// <param name="WringSys"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        private Wirings GetWiringInfoType(BaseWringSys WringSys, ProjectSystem system)
        {
            // Copies the outdoor units, indoor units and, where the wiring system type has them,
            // mode converters and generators into a Wirings object, choosing the fields by the
            // runtime type of WringSys. For a type that matches none of the four branches, only
            // the diagram path is set before sorting.
            Wirings wiring = new Wirings();
            wiring.m_WringDiagramFilePath = GetWringDiagram(system);

            // The checks form an if-else chain, so only the first matching branch runs.
            if (WringSys is HeatPumpWringSys)
            {
                HeatPumpWringSys wringSys = WringSys as HeatPumpWringSys;
                wiring.m_ODUs = wringSys.m_ODU;
                wiring.m_IDUs = wringSys.m_WIDU.ToList();
            }
            else if (WringSys is HeatRecoveryWringSys)
            {
                HeatRecoveryWringSys wringSys = WringSys as HeatRecoveryWringSys;
                wiring.m_ODUs = wringSys.m_ODU;
                wiring.m_ModeCvert = wringSys.m_ModeCvert.ToList();
                // Heat-recovery wiring gathers its indoor units through GetAllIndoorUnitList
                // instead of reading one collection directly.
                wiring.m_IDUs = wringSys.GetAllIndoorUnitList();
            }
            else if (WringSys is HeatWaterWring)
            {
                HeatWaterWring wringSys = WringSys as HeatWaterWring;
                wiring.m_ODUs = wringSys.m_ODU;
                wiring.m_IDUs = wringSys.m_IDU.ToList();
                wiring.m_Generator = wringSys.m_Generator.ToList();
            }
            else if (WringSys is HWHeatRecoveryWringSys)
            {
                HWHeatRecoveryWringSys wringSys = WringSys as HWHeatRecoveryWringSys;
                wiring.m_ODUs = wringSys.m_ODU;
                wiring.m_ModeCvert = wringSys.m_ModeCvert.ToList();
                wiring.m_IDUs = wringSys.GetAllIndoorUnitList();
                wiring.m_Generator = wringSys.GetAllGeneratorList();
            }
            // SortIDUs runs after every branch, so the indoor-unit order in the report is set by
            // Wirings and not by the wiring system's collections.
            wiring.SortIDUs();
            return wiring;
        }

        #endregion

        #region MyRegion

        private IdrElectricCollocate GetIdrElectricCollocate(SystemIDU idu, string Model, string ModelCustomer)
        {
            // Builds an electrical row for one part of a split AHU model. The data come from the
            // KIT catalogue entry for the part model and not from idu.m_IDUInfo, while the id
            // comes from the parent unit so that the row can be matched to its design row.
            var idrElectricCollocate = new IdrElectricCollocate();
            idrElectricCollocate.id = idu.m_GuidSelf;
            idrElectricCollocate.m_Model = ModelCustomer;

            bool metric_bool = UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal ? true : false;

            // The size comes straight from GetIDUSize here, with no string lookup or placeholder
            // check, and the selector type is read from the unit itself.
            idrElectricCollocate.m_size = dbIDUSeriesHelper.GetIDUSize(metric_bool, Model, idu.m_SelectorType).ToString();

            // Find returns null when no KIT entry has this model, and the property reads below
            // would then throw, so every part model must exist in m_ltKITInfo.
            var kitInfo = dbIDUSeriesHelper.m_ltKITInfo.Find(item => item.m_strModel == Model);
            //重量、电气
            idrElectricCollocate.m_NetWeight = kitInfo.m_NetWeight.UIValue.ToString();
            idrElectricCollocate.m_PressureRange = getPressureRangeInfo(kitInfo);
            idrElectricCollocate.m_Noise = kitInfo.GetUnitNosie();
            idrElectricCollocate.m_Airflow = kitInfo.GetUnitAirFlow();
            idrElectricCollocate.m_PowerSupply = kitInfo.m_ElectricSource.ToString().Replace(",", " ");
            idrElectricCollocate.m_Breaker = kitInfo.m_DevElectric.GetBreaker(Model);

            if (configInfo.getShowWireDiameter())
            {
                idrElectricCollocate.m_Wiresectioncores = string.Format("{0}*{1}", kitInfo.m_DevElectric.GetWringDia(),
                    kitInfo.m_DevElectric.GetPLineCount());
            }
            else
            {
                idrElectricCollocate.m_Wiresectioncores = "/";
            }

            // The PI lookup uses the split part model, so each row built from one AHU carries
            // the PI values of its own part.
            string[] strPI = dbIDUSeriesHelper.GetIDUPI(metric_bool, Model).Split('|');
            if (strPI[0] == "/" && strPI[1] == "/")
            {
                idrElectricCollocate.m_PIC = strPI[3];
                idrElectricCollocate.m_PIH = strPI[3];
            }
            else
            {
                idrElectricCollocate.m_PIC = strPI[0];
                idrElectricCollocate.m_PIH = strPI[1];
            }

            idrElectricCollocate.m_MaxPI = strPI[2];
            return idrElectricCollocate;
        }

        private string GetControllerList(SystemIDU systemIDU)
        {
            // Joins the customer models of the unit's controllers with ';' in collection order,
            // e.g. controllers "C1" and "C2" give "C1;C2"; a unit with no controllers gives an
            // empty string. The empty-string check adds the first model without a leading
            // separator.
            ObservableCollection<VRFModel.BMS.Controller> controllerList = systemIDU.m_obController;
            string strModel_User = string.Empty;
            //获取所有模块型号
            foreach (VRFModel.BMS.Controller item in controllerList)
            {
                if (strModel_User == string.Empty)
                {
                    strModel_User = item.m_ModelCustomer;
                }
                else
                {
                    strModel_User = strModel_User + ";" + item.m_ModelCustomer;
                }
            }

            return strModel_User;
        }

        /// <summary>
        /// 室内机明细
        /// </summary>
        /// <param name="systemIdu"></param>
        /// <returns></returns>
        private IdrDgnContext GetIdrDetailrInfo(SystemIDU systemIdu)
        {
            //室内工况
            BaseIDUDgnContext dgnContext = systemIdu.m_IDUDgnContext;

            BaseIDUInfo item = systemIdu.m_IDUInfo;

            // Builds the common design row used by every indoor-unit report path, and callers add
            // capacities and other per-unit values afterwards. m_IDUDgnContext must be non-null
            // because its conditions are read without a check, while a null m_IDUInfo only leaves
            // the two model fields unset.
            IdrDgnContext idrDgnContext = new IdrDgnContext();

            idrDgnContext.m_Name = systemIdu.m_IDUName;

            if (systemIdu.m_IDUInfo != null)
            {
                idrDgnContext.m_Model = systemIdu.m_IDUInfo.m_strModelCustomer;
                // 添加配件KIT的商品型号
                idrDgnContext.m_strComponentModelCustomer = systemIdu.m_IDUInfo.m_strComponentModelCustomer;
            }

            idrDgnContext.m_Remark = systemIdu.m_Remark == null ? "" : systemIdu.m_Remark;
            idrDgnContext.m_TmpC = dgnContext.m_dgnCondition_C.Indoor_DB.UIValue.ToString();
            idrDgnContext.m_TmpC_WB = dgnContext.m_dgnCondition_C.Indoor_WB.UIValue.ToString();
            // Humidity is read as a fraction and shown as a percent with two decimals, e.g. 0.465
            // gives "46.50".
            idrDgnContext.m_InRelativeHumidityC = string.Format("{0:N2}", dgnContext.m_dgnCondition_C.Indoor_Humidity * 100d);
            idrDgnContext.m_TmpH = dgnContext.m_dgnCondition_H.Indoor_DB.UIValue.ToString();
            // Heating wet bulb is always reported as "-"; only the heating dry bulb comes from the
            // context.
            idrDgnContext.m_TmpH_WB = "-";

            if (dgnContext.m_IsAboveOdu == DropFromIdu.OduAbove)
            {
                idrDgnContext.m_DiffH = PageCommon.ConvertToString(dgnContext.m_douFailToODU.UIValue);
            }
            else
            {
                idrDgnContext.m_DiffH = PageCommon.ConvertToString(dgnContext.m_douFailToODU.UIValue);
            }

            //新风室内机的设计工况
            if (dgnContext is FreshAirDgnContex)
            {
                // Fresh-air contexts supply only the design pressure and the airflow from
                // m_douWindLoad; the required capacities stay unset for them.
                var freshAirDgnContex = dgnContext as FreshAirDgnContex;

                idrDgnContext.m_DgnESP = freshAirDgnContex.m_douDgnPressure.UIValue.ToString();
                idrDgnContext.m_DgnAirflow = freshAirDgnContex.m_douWindLoad.UIValue.ToString();
            }
            //只有一次回气室内机
            else if (dgnContext.m_strSeriesFlag != null && dgnContext.m_strSeriesFlag != "XRZModel(Hidden)")
            {
                // This branch reads every other context whose series flag is neither null nor
                // "XRZModel(Hidden)" as a NormalIDUDgnContext. The as-cast yields null for any
                // other type, so such contexts must be NormalIDUDgnContext or the next reads
                // throw. Contexts with a null flag or that flag skip the required loads and design
                // pressure.
                var normalIDUDgnContext = dgnContext as NormalIDUDgnContext;

                idrDgnContext.m_ReqTC = normalIDUDgnContext.m_douCoolingLoad.UIValue_Capa.ToString();
                idrDgnContext.m_ReqH = normalIDUDgnContext.m_douHeatingLoad.UIValue_Capa.ToString();
                idrDgnContext.m_ReqSC = normalIDUDgnContext.m_douSensibleLoad.UIValue_Capa.ToString();
                idrDgnContext.m_DgnESP = normalIDUDgnContext.m_douDgnPressure.UIValue.ToString();
            }

            //中央机组AHU
            if (item is AHUKIT)
            {
                // The AHUKIT check is independent of the context branches above. It adds "min~max"
                // ranges for capacity and airflow through UIValue, and for m_Cubage through plain
                // ToString of the raw values.
                var kit = item as AHUKIT;

                idrDgnContext.m_CapaRangeC = kit.m_CoolCap_Min.UIValue_Capa.ToString() + "~" + kit.m_CoolCap_Max.UIValue_Capa.ToString();
                idrDgnContext.m_CapaRangeH = kit.m_HeatCap_Min.UIValue_Capa.ToString() + "~" + kit.m_HeatCap_Max.UIValue_Capa.ToString();
                idrDgnContext.m_SugAirflowRange = kit.m_WindVol_Min.UIValue.ToString() + "~" + kit.m_WindVol_Max.UIValue.ToString();
                idrDgnContext.m_VolumeRangeH = kit.m_Cubage_Min.ToString() + "~" + kit.m_Cubage_Max.ToString();
            }

            return idrDgnContext;
        }

        /// <summary>
        /// 取得机外静压范围
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string getPressureRangeInfo(BaseIDUInfo item)
        {
            // Returns the stored allowed-pressure-range text for FreshAir_D, FreshAir_X, Duct,
            // UmatchIDU and RoofTop units, checked in that order. Any other type returns "-", and
            // so does a null item, because every is check is false for null.
            string exPressureMType = string.Empty;

            //FreshAir_D
            if (item is FreshAir_D)
            {
                var kit = item as FreshAir_D;
                return kit.m_strAllowPressureRange;
            }
            //FreshAir_X
            else if (item is FreshAir_X)
            {
                var kit = item as FreshAir_X;
                return kit.m_strAllowPressureRange;
            }
            //表冷器机组
            else if (item is Duct)
            {
                var kit = item as Duct;
                return kit.m_strAllowPressureRange;
            }
            //独立式非标机
            else if (item is UmatchIDU)
            {
                var kit = item as UmatchIDU;
                return kit.m_strAllowPressureRange;
            }
            //Roof TOP
            else if (item is RoofTop)
            {
                var kit = item as RoofTop;
                return kit.m_strAllowPressureRange;
            }

            return "-";
        }
        #endregion

        #region 切换工况显示
        // 获取室外机展示数据
        private Condition GetConditionInfo(ProjectSystem system)
        {
            // Fills the system-level design conditions from m_ODUDgnContext. Cooling shows indoor
            // dry bulb, wet bulb and humidity plus outdoor dry bulb; heating shows indoor dry bulb
            // plus outdoor dry bulb, wet bulb and humidity; the remaining cells are "-".
            // Humidities are fractions multiplied by 100 before PageCommon.ConvertToString, e.g.
            // 0.6 becomes 60.
            Condition condition = new Condition();

            condition.m_InDBTC = system.m_ODUDgnContext.m_dgnCondition_C.Indoor_DB.UIValue.ToString();     //室内干球温度
            condition.m_InWBTC = system.m_ODUDgnContext.m_dgnCondition_C.Indoor_WB.UIValue.ToString();     //室内湿球温度
            condition.m_InRelativeHumidityC = PageCommon.ConvertToString(system.m_ODUDgnContext.m_dgnCondition_C.Indoor_Humidity * 100d);       //室内相对湿度
            condition.m_OutDBTC = system.m_ODUDgnContext.m_dgnCondition_C.Outdoor_DB.UIValue.ToString();     //室外干球温度
            condition.m_OutWBTC = "-";      //室外湿球温度
            condition.m_OutRelativeHumidityC = "-";     //室外相对湿度
            condition.m_InDBTH = system.m_ODUDgnContext.m_dgnCondition_H.Indoor_DB.UIValue.ToString();     //室内干球温度
            condition.m_InWBTH = "-";      //室内湿球温度
            condition.m_InRelativeHumidityH = "-";      //室内相对湿度
            condition.m_OutDBTH = system.m_ODUDgnContext.m_dgnCondition_H.Outdoor_DB.UIValue.ToString();     //室外干球温度
            condition.m_OutWBTH = system.m_ODUDgnContext.m_dgnCondition_H.Outdoor_WB.UIValue.ToString();     //室外湿球温度
            condition.m_OutRelativeHumidityH = PageCommon.ConvertToString(system.m_ODUDgnContext.m_dgnCondition_H.Outdoor_Humidity * 100d);      //室外相对湿度

            // Water flow is read only for Water-series outdoor units; other series show "-" and
            // never touch m_dgnCondition_W.
            condition.m_OutWaterFlow = system.m_ODUInfo.m_ODUType.m_SeriesType == ODUSeriesType.Water ? system.m_ODUDgnContext.m_dgnCondition_W.WaterFlow.UIValue.ToString() : "-";  //进水水流量

            condition.m_Altitude = system.m_ODUDgnContext.m_douAltitude.UIValue.ToString();                 //安装高度

            return condition;
        }

        /// <summary>
        /// 获取室外机电气匹配
        /// </summary>
        /// <returns></returns>
        private List<OdrElectricCollocate> getElectricCollocateInfo(ProjectSystem system)
        {
            // Builds one electrical row per basic unit of the system's outdoor unit, keyed by the
            // basic unit's id and carrying both its customer model and its standard model.
            List<OdrElectricCollocate> lOdrElectricCollocate = new List<OdrElectricCollocate>();

            foreach (var m_Item in system.m_ODUInfo.m_obBasicUnits)
            {
                OdrElectricCollocate odrElectricCollocate = new OdrElectricCollocate();

                odrElectricCollocate.id = m_Item.m_GuidSelf;
                odrElectricCollocate.m_Model = m_Item.m_strModelCustomer;
                odrElectricCollocate.m_ModelStand = m_Item.m_strModel;

                bool metric_bool = UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal ? true : false;

                // RoofTop systems look up the outdoor size by the first indoor unit's model, so
                // m_SysIDU must hold at least one unit. When that lookup returns "-×-×-", the
                // basic unit's own model is tried next.
                if (system.m_SelectorType == SelectorType.RoofTop)
                {
                    odrElectricCollocate.m_Size = dbODUSeriesHelper.GetODUSize(metric_bool, system.m_SysIDU[0].m_IDUInfo.m_strModel, system.m_SelectorType);
                }
                else
                {
                    odrElectricCollocate.m_Size = dbODUSeriesHelper.GetODUSize(metric_bool, m_Item.m_strModel, system.m_SelectorType);
                }

                if (odrElectricCollocate.m_Size == "-×-×-")
                {
                    odrElectricCollocate.m_Size = dbODUSeriesHelper.GetODUSize(metric_bool, m_Item.m_strModel, system.m_SelectorType);
                }

                // For RoofTop and Umatch systems the basic unit's m_iSeriesID is overwritten with
                // the outdoor unit's series id. This write changes the project model itself, and
                // for Umatch it is the id that getBaseODUInfo then uses to find the catalogue
                // entry.
                if (system.m_SelectorType == SelectorType.RoofTop || system.m_SelectorType == SelectorType.Umatch)
                {
                    m_Item.m_iSeriesID = system.m_ODUInfo.m_iSeriesID;
                }

                // RoofTop weight comes from the m_RoofTopODUInfo of the first indoor unit, and the
                // as-cast requires that unit to be a RoofTop. Other systems look up the catalogue
                // entry by customer model, and when none is found the weight is left unset.
                if (system.m_SelectorType == SelectorType.RoofTop)
                {
                    RoofTop rt = system.m_SysIDU[0].m_IDUInfo as RoofTop;
                    BaseODUInfo roofodu = rt.m_RoofTopODUInfo;
                    if (roofodu != null)
                    {
                        odrElectricCollocate.m_NetWeight = roofodu.m_NetWeight.UIValue.ToString();
                    }

                }
                else
                {
                    var info = getBaseODUInfo(m_Item);
                    if (info != null)
                    {
                        odrElectricCollocate.m_NetWeight = info.m_NetWeight.UIValue.ToString();
                    }
                }

                odrElectricCollocate.m_Breaker = m_Item.m_DevElectric.GetBreaker(m_Item.m_strModel);
                if (configInfo.getShowWireDiameter())
                {
                    odrElectricCollocate.m_Wiresectioncores = string.Format("{0}*{1}", m_Item.m_DevElectric.GetWringDia(),
                      m_Item.m_DevElectric.GetPLineCount());
                }
                else
                {
                    odrElectricCollocate.m_Wiresectioncores = "/";
                }

                // An MCA or MOP value of NaN is shown as "/", and FLA is always "/".
                odrElectricCollocate.m_MCA = double.IsNaN(m_Item.m_DevElectric.MCA) ? "/" : m_Item.m_DevElectric.MCA.ToString();
                odrElectricCollocate.m_MOP = double.IsNaN(m_Item.m_DevElectric.MOP) ? "/" : m_Item.m_DevElectric.MOP.ToString();
                odrElectricCollocate.m_FLA = "/";
                lOdrElectricCollocate.Add(odrElectricCollocate);
            }

            return lOdrElectricCollocate;
        }

        /// <summary>
        /// 获取ETAS信息
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        private List<OdrETAS> getETASInfo(ProjectSystem system)
        {
            // Produces one ETAS row per basic unit from the catalogue lookup by standard model.
            // The object created on the first line is replaced by the lookup result, whose m_Model
            // is then overwritten with the customer model.
            List<OdrETAS> lOdrETAS = new List<OdrETAS>();

            foreach (var m_Item in system.m_ODUInfo.m_obBasicUnits)
            {
                var odrETAS = new OdrETAS();
                bool metric_bool = UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal ? true : false;
                odrETAS = dbODUSeriesHelper.GetODUETAS(metric_bool, m_Item.m_strModel);
                odrETAS.m_Model = m_Item.m_strModelCustomer;

                lOdrETAS.Add(odrETAS);
            }

            return lOdrETAS;
        }

        /// <summary>
        /// 根据模块信息取出模块
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private BaseODUInfo getBaseODUInfo(BasicUnit unit)
        {
            // Finds the catalogue outdoor unit, in the series given by unit.m_iSeriesID, whose
            // customer model equals the basic unit's. FirstOrDefault returns null when nothing
            // matches, which callers must check.
            ODUSeries odus = dbODUSeriesHelper.GetODUSeries_BySeriesId(unit.m_iSeriesID);
            List<BaseODUInfo> ltinfo = odus.m_ltODU;
            BaseODUInfo oduinfo = ltinfo.FirstOrDefault(item => item.m_strModelCustomer == unit.m_strModelCustomer);
            return oduinfo;
        }

        private string getBasicUnitInfo(BaseODUInfo m_ODUInfo)
        {
            // For a multi-module outdoor unit, SetComponentsCustomer must run before
            // m_strComponentsCustomer is read so that the combined text is current; with exactly
            // one module, that module's customer model is returned. At least one basic unit is
            // required because index 0 is read otherwise.
            var basicunits = m_ODUInfo.m_obBasicUnits;
            if (basicunits.Count > 1)
            {
                m_ODUInfo.SetComponentsCustomer();
                return m_ODUInfo.m_strComponentsCustomer;
            }
            else
            {
                return basicunits[0].m_strModelCustomer;
            }
        }

        private double getBasicUnitRefCharge(BaseODUInfo m_ODUInfo)
        {
            // Sums the refrigerant charge of all basic units, each taken through GetValue with the
            // current weight unit and UI precision; an empty list gives 0. For example, charges of
            // 5.2 and 6.3 give 11.5.
            double charge = 0;
            var basicunits = m_ODUInfo.m_obBasicUnits;
            foreach (var item in basicunits)
            {
                charge += item.m_RefCharge.GetValue(UnitsSetting.WeightUnit, UnitsSetting.UIPrecision);
            }
            return charge;
        }
        #endregion     

    }
}
