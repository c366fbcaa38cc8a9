/*
 * Chooses one indoor unit model from lists of indoor unit series against a design load context,
 * and can also return every model of a series with corrected capacities and pressures. The first
 * SelectUnit sends the work to one of five private routines, chosen by the indoor type of the
 * first series. Each routine deep-copies the matching models and corrects their capacities through
 * IDUCalcHelper. It then narrows them by load, and by pressure or airflow where the type needs it,
 * through IDUFilteHelper, and hands the counts to IDUCheckHelper; a failed check sets the image
 * name to "FailedUnit". The second SelectUnit only refreshes pressure text on a unit already
 * chosen, and the class is reached through one lazily created shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFModel;
using VRFModel.Common;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFSelectionLogic.Common;
using VRFSelectionLogic.IndoorDesignContext;
using VRFDataBase;
using VRFCommon;
using VRFModel.Enum;
using VRFSelectionLogic.Enum;

namespace VRFSelectionLogic
{
    //小管机选型工具类
    [Serializable()]
    public class IDUSelectHelper
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call; the private constructor below
        /// keeps other code from creating more.
        /// </summary>
        private static IDUSelectHelper Instance = null;
        private IDUSelectHelper()
        {

        }

        /// <summary>
        /// Returns the shared instance, creating it only when none exists yet, so every caller
        /// works with the same object.
        /// </summary>
        public static IDUSelectHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new IDUSelectHelper();
            }

            return Instance;
        }

        #region 小管机选型接口

        /// <summary>
        /// 同一个室内机系列下所有机型选型，原来的室内机选型接口，保持不动
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltIDUSeries"></param>
        /// <param name="IDUDgnContext"></param>
        /// <param name="SelectorType"></param>
        /// <returns></returns>
        public BaseIDUInfo SelectUnit(CalcSetting Setting, List<IDUSeries> ltIDUSeries, BaseIDUDgnContext IDUDgnContext, Mes _Mes, SelectorType SelectorType)
        {

            // This empty unit is the result when the series list is null or empty, because then no
            // routine runs.
            BaseIDUInfo _SelectedUnit = new BaseIDUInfo();
            if (ltIDUSeries != null && ltIDUSeries.Count > 0)
            {
                // Only the first series decides the routine, so the whole list is treated as that
                // series' type; for example, a list that starts with a FreshAir_D series goes to
                // FreshAirUnitSelection.
                switch (GetSelectionType(ltIDUSeries[0]))
                {
                    case IDUSelectionType.Normal:
                        _SelectedUnit = NormalUnitSelection(Setting, ltIDUSeries, IDUDgnContext, _Mes, SelectorType);
                        break;
                    case IDUSelectionType.Duct:
                        _SelectedUnit = DuctUnitSelection(Setting, ltIDUSeries, IDUDgnContext, _Mes, SelectorType);
                        break;
                    case IDUSelectionType.FreshAir:
                        _SelectedUnit = FreshAirUnitSelection(Setting, ltIDUSeries, IDUDgnContext, _Mes, SelectorType);
                        break;
                    case IDUSelectionType.AHUKIT:
                        _SelectedUnit = AHUKITSelection(Setting, ltIDUSeries, IDUDgnContext, _Mes, SelectorType);
                        break;
                    case IDUSelectionType.Umatch:
                    // Both Umatch kinds share one routine, which checks the series type itself and
                    // adds a pressure filter for Umatch_Duct.
                    case IDUSelectionType.Umatch_Duct:
                        _SelectedUnit = UmatchUnitSelection(Setting, ltIDUSeries, IDUDgnContext, _Mes, SelectorType);
                        break;
                    default:
                        break;
                }
            }
            // Set after the switch so that every returned unit, including an empty or failed one,
            // carries the context's EXV and refrigerant choices; IDUDgnContext is read here even
            // when the list was empty.
            _SelectedUnit.m_IsSelectEXV = IDUDgnContext.m_IsSelectEXV;
            _SelectedUnit.m_RefrigerantSelected = IDUDgnContext.m_RefrigerantSelected;
            return _SelectedUnit;
        }

        /// <summary>
        /// 选型室内机
        /// </summary>
        /// <returns>室内机型号</returns>
        public BaseIDUInfo SelectUnit(List<IDUSeries> ltIDUSeries, BaseIDUInfo IDU, BaseIDUDgnContext IDUDgnContext)
        {
            // No selection happens in this overload: the given unit is kept and only its allowed
            // pressure range text is recomputed for duct and fresh-air types.
            if (ltIDUSeries != null && ltIDUSeries.Count > 0)
            {
                IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                switch (GetSelectionType(ltIDUSeries[0]))
                {
                    case IDUSelectionType.Duct:
                        // A unit that is not a Duct is returned unchanged rather than raising an
                        // error.
                        Duct _Duct = IDU as Duct;
                        if (_Duct!=null)
                        {
                            _Duct.m_strAllowPressureRange = CalcHelper.SatifyPressure_ForDuctUnit(_Duct);
                        }
                        break;
                    case IDUSelectionType.FreshAir:
                        // Fresh-air series hold both X and D models, so the unit's own type, not
                        // the series type, picks the pressure calculation.
                        if (IDU.m_IDUType == IDUType.FreshAir_X)
                        {
                            FreshAir_X _FreshAirX = IDU as FreshAir_X;
                            if (_FreshAirX != null)
                            {
                                _FreshAirX.m_strAllowPressureRange = CalcHelper.SatifyPressure_ForFreshAir_XUnit(_FreshAirX);
                            }
                        }
                        else
                        {
                            FreshAir_D _FreshAirD = IDU as FreshAir_D;
                            if (_FreshAirD != null)
                            {
                                // The D calculation also takes the context's m_douWindLoad UIValue
                                // and returns a second string through out, which is stored as the
                                // corrected airflow text.
                                FreshAirDgnContex _TmpFreshAirDgn = IDUDgnContext as FreshAirDgnContex;
                                string strEnthalpyOut = "";
                                _FreshAirD.m_strAllowPressureRange = CalcHelper.SatifyPressure_ForFreshAir_DUnit(_FreshAirD, _TmpFreshAirDgn.m_douWindLoad.UIValue, out strEnthalpyOut);
                                _FreshAirD.m_strCorrAirFlow = strEnthalpyOut;
                            } 
                        }
       
                        break;
                    // These types have no pressure-dependent text, so the unit passes through
                    // untouched.
                    case IDUSelectionType.Normal:
                    case IDUSelectionType.AHUKIT:
                    case IDUSelectionType.Umatch:
                    case IDUSelectionType.Umatch_Duct:
                        break;
                    default:
                        break;
                } 
            }

            // As in the selecting overload, the context's EXV and refrigerant flags are stamped on
            // the unit before it is returned.
            IDU.m_IsSelectEXV = IDUDgnContext.m_IsSelectEXV;
            IDU.m_RefrigerantSelected = IDUDgnContext.m_RefrigerantSelected;
            return IDU;
        }


        /// <summary>
        /// Returns every model of the series for the selector type, with corrected capacities and,
        /// for duct and fresh-air types, computed pressures, so all candidates can be shown. At
        /// least one series is required because ltIDUSeries[0] is read.
        /// </summary>
        public List<BaseIDUInfo> GetAllUnitAfterModify(CalcSetting Setting,  List<IDUSeries> ltIDUSeries,  BaseIDUDgnContext IDUDgnContext,SelectorType SelectorType)
        {
            // Passing false requests deep copies, so the capacity and pressure changes below never
            // touch the series' own model objects.
            List<BaseIDUInfo> ltIndoorUnits = GetAllIndoorUnits(ltIDUSeries, SelectorType,false);
            IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
            switch (GetSelectionType(ltIDUSeries[0]))
            {
                case IDUSelectionType.Normal:
                case IDUSelectionType.AHUKIT:
                case IDUSelectionType.Umatch:
                    ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, IDUDgnContext);
                    break;
                // Umatch_Duct is kept apart from plain Umatch because its models also get duct
                // pressure values.
                case IDUSelectionType.Umatch_Duct:
                    ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, IDUDgnContext);
                    ltIndoorUnits = CalcAllDuctUnitPressure(ltIndoorUnits, IDUDgnContext);
                    break;
                case IDUSelectionType.Duct:
                    ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, IDUDgnContext);
                    ltIndoorUnits = CalcAllDuctUnitPressure(ltIndoorUnits, IDUDgnContext);
                    break;
                // Capacities are corrected first, then each model gets the X or D pressure
                // calculation chosen per model in CalcAllFreshAirUnitPressure.
                case IDUSelectionType.FreshAir:
                    ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, IDUDgnContext);
                    ltIndoorUnits = CalcAllFreshAirUnitPressure(ltIndoorUnits, IDUDgnContext);
                    break;
                default:
                    break;
            }
            return ltIndoorUnits;
        }

        /// <summary>
        /// Maps the series' indoor type onto the selection routines: Umatch_FC joins Umatch, both
        /// fresh-air kinds join FreshAir, and any type not listed falls back to Normal.
        /// </summary>
        private IDUSelectionType GetSelectionType(IDUSeries Series)
        {
            IDUSelectionType _Type = IDUSelectionType.Normal;
            switch (Series.m_IDUType)
            {
                case IDUType.NormalIDU:
                    _Type = IDUSelectionType.Normal;
                    break;
                case IDUType.Duct:
                    _Type = IDUSelectionType.Duct;
                    break;
                case IDUType.AHUKIT:
                    _Type = IDUSelectionType.AHUKIT;
                    break;
                case IDUType.FreshAir_X:
                case IDUType.FreshAir_D:
                    _Type = IDUSelectionType.FreshAir;
                    break;
                case IDUType.Umatch:
                case IDUType.Umatch_FC:
                    _Type = IDUSelectionType.Umatch;
                    break;
                case IDUType.Umatch_Duct:
                    _Type = IDUSelectionType.Umatch_Duct;
                    break;
                default:
                    break;
            }
            return _Type;
        }

        /// <summary>
        /// Gathers, across all series, the models whose selector type matches. With isUpdate true
        /// the series' own objects are returned, so later changes show up in the series. Otherwise
        /// each model is deep-copied through VRFHelper.DeepCopy and the series stays as it was. An
        /// empty series list gives an empty result.
        /// </summary>
        public List<BaseIDUInfo> GetAllIndoorUnits(List<IDUSeries> ltIDUSeries, SelectorType SelectorType, bool isUpdate = false)
        {
            List<BaseIDUInfo> ltIndoorUnits = new List<BaseIDUInfo>();

            if (isUpdate)
            {
                foreach (var item in ltIDUSeries)
                {
                    foreach (var idu in item.m_ltIDU)
                    {
                        if (idu.m_SelectorType == SelectorType)
                            ltIndoorUnits.Add(idu);
                    }
                }
            }
            else
            {
                foreach (var item in ltIDUSeries)
                {
                    foreach (var idu in item.m_ltIDU)
                    {
                        if (idu.m_SelectorType == SelectorType)
                            ltIndoorUnits.Add(VRFHelper.DeepCopy<BaseIDUInfo>(idu));
                    }
                }
            }
            return ltIndoorUnits;
        }

        /// <summary>
        /// Works like the copying path of GetAllIndoorUnits, but reads each model as UmatchIDU and
        /// leaves out those whose m_UmatchODUInfo is null.
        /// </summary>
        private List<BaseIDUInfo> GetAllUmatchIndoorUnits(List<IDUSeries> ltIDUSeries, SelectorType SelectorType)
        {
            List<BaseIDUInfo> ltIndoorUnits = new List<BaseIDUInfo>();

            foreach (var item in ltIDUSeries)
            {
                foreach (var idu in item.m_ltIDU)
                {
                    UmatchIDU _Umatch = idu as UmatchIDU;
                    // Models with no outdoor unit information are dropped before the selector type
                    // is compared.
                    if (_Umatch.m_UmatchODUInfo == null)
                        continue;

                    if (idu.m_SelectorType == SelectorType)
                        ltIndoorUnits.Add(VRFHelper.DeepCopy<BaseIDUInfo>(idu));
                }
            }
            return ltIndoorUnits;
        }

        /// <summary>
        /// Normal-unit selection copies and corrects all models, keeps those whose actual cooling,
        /// heating and sensible capacities each cover the matching load raised by its safety
        /// factor, and hands the survivors to FilterUnit_MinUnit.
        /// </summary>
        private BaseIDUInfo NormalUnitSelection(CalcSetting Setting, List<IDUSeries> ltIDUSeries, BaseIDUDgnContext IDUDgnContext, Mes _Mes, SelectorType SelectorType)
        {
            BaseIDUInfo _SelectedUnit = new BaseIDUInfo();

            // The series image is preset here; it stays on the result when the context is not a
            // NormalIDUDgnContext, because then no selection replaces this unit.
            _SelectedUnit.m_strImgName = ltIDUSeries[0].m_strImgName;

            NormalIDUDgnContext DgnContext = IDUDgnContext as NormalIDUDgnContext;
            if (DgnContext != null)
            {
                #region         选型-一般机系列
                List<BaseIDUInfo> ltIndoorUnits = GetAllIndoorUnits(ltIDUSeries, SelectorType,false);  //获取所有此系列室内机型号
                IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                IDUFilteHelper FilteHelper = IDUFilteHelper.GetInstance();

                //修正所有室内机
                ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, DgnContext);

                //1.筛选最低能力
                List<BaseIDUInfo> ltIndoorUnitsMinLoad = ltIndoorUnits.FindAll(item =>
                {
                    // Each capacity must reach load times (1 + factor). For example, a cooling
                    // load of 5.0 with m_IdrSafeFactor_C of 0.1 needs m_douActual_C of at least
                    // 5.5. A model that passes cooling and heating but misses sensible is still
                    // dropped.
                    return item.m_douActual_C.CalcValue >= DgnContext.m_douCoolingLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_C)
                          && item.m_douActual_H.CalcValue >= DgnContext.m_douHeatingLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_H)
                          && item.m_douActual_S.CalcValue >= DgnContext.m_douSensibleLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_SH);  //三个能力均满足条件
                });

                //2.选出型号及并更新图片
                _SelectedUnit = FilteHelper.FilterUnit_MinUnit(ltIndoorUnitsMinLoad);

                IDUCheckHelper CheckerHelper = IDUCheckHelper.GetInstance();
                // The check judges the count of load-passing models, with 0 as the second count
                // since normal units have no pressure filter; a false result keeps the unit but
                // sets its image to FailedUnit.
                if (CheckerHelper.CheckIDUSelection(IDUType.NormalIDU, ltIndoorUnitsMinLoad.Count, 0, _Mes) == false)
                {
                    _SelectedUnit.m_strImgName = "FailedUnit";
                }
                #endregion
            }
            else
                VRFHelper.Logger.Log(LogType.Error, "NormalUnitSelection() :  选型上下文BaseIDUDgnContext为Null");

            return _SelectedUnit;
        }

        /// <summary>
        /// Umatch selection follows the normal routine, but it reads models through
        /// GetAllUmatchIndoorUnits and compares the m_douCapa_ values instead of the m_douActual_
        /// ones. For Umatch_Duct it also applies the duct pressure filter.
        /// </summary>
        private BaseIDUInfo UmatchUnitSelection(CalcSetting Setting, List<IDUSeries> ltIDUSeries, BaseIDUDgnContext IDUDgnContext, Mes _Mes, SelectorType SelectorType)
        {
            int DuctUnitCount = 0;      //风管机数量
            BaseIDUInfo _SelectedUnit = new BaseIDUInfo();//选出机型

            _SelectedUnit.m_strImgName = ltIDUSeries[0].m_strImgName;
            // The series type is stored first so that the Umatch_Duct branch below can be taken
            // before any model is picked.
            _SelectedUnit.m_IDUType = ltIDUSeries[0].m_IDUType;

            NormalIDUDgnContext DgnContext = IDUDgnContext as NormalIDUDgnContext;
            if (DgnContext != null)
            {
                #region         选型-一般机系列
                List<BaseIDUInfo> ltIndoorUnits = GetAllUmatchIndoorUnits(ltIDUSeries, SelectorType);  //获取所有此系列室内机型号
                IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                IDUFilteHelper FilteHelper = IDUFilteHelper.GetInstance();

                //修正所有室内机
                ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, DgnContext);

                //1.筛选最低能力
                List<BaseIDUInfo> ltIndoorUnitsMinLoad = ltIndoorUnits.FindAll(item =>
                {
                    // For example, a heating load of 4.0 with m_IdrSafeFactor_H of 0.2 requires
                    // m_douCapa_H of at least 4.8.
                    return item.m_douCapa_C.CalcValue >= DgnContext.m_douCoolingLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_C)
                          && item.m_douCapa_H.CalcValue >= DgnContext.m_douHeatingLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_H)
                          && item.m_douCapa_C.CalcValue >= DgnContext.m_douSensibleLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_SH);  //三个能力均满足条件
                });

                if (_SelectedUnit.m_IDUType == IDUType.Umatch_Duct)
                {
                    List<BaseIDUInfo> ltDuctUnitsSatifyPressure = FilteHelper.FilterDuctUnit_SatifyPressure(ltIndoorUnitsMinLoad, DgnContext);
                    DuctUnitCount = ltDuctUnitsSatifyPressure.Count;
                    // When no model meets the pressure, the preset unit with the series type and
                    // image stays the result, and a DuctUnitCount of 0 goes to the check.
                    if (DuctUnitCount > 0)
                    {
                        //2.选出型号及并更新图片
                        _SelectedUnit = FilteHelper.FilterUnit_MinUnit(ltDuctUnitsSatifyPressure);
                    }
                }
                else
                {
                    //2.选出型号及并更新图片
                    _SelectedUnit = FilteHelper.FilterUnit_MinUnit(ltIndoorUnitsMinLoad);
                }

                IDUCheckHelper CheckerHelper = IDUCheckHelper.GetInstance();
                // The type sent to the check comes from the current result, so with no pressure
                // match it is still the series type set above.
                if (CheckerHelper.CheckIDUSelection(_SelectedUnit.m_IDUType, ltIndoorUnitsMinLoad.Count, DuctUnitCount, _Mes) == false)
                {
                    _SelectedUnit.m_strImgName = "FailedUnit";
                }
                #endregion
            }
            else
                VRFHelper.Logger.Log(LogType.Error, "NormalUnitSelection() :  选型上下文BaseIDUDgnContext为Null");

            return _SelectedUnit;
        }

        /// <summary>
        /// Duct selection applies the same three-load filter as normal units, then
        /// FilterDuctUnit_SatifyPressure keeps models that meet the context's pressure before
        /// FilterUnit_MinUnit picks one.
        /// </summary>
        private BaseIDUInfo DuctUnitSelection(CalcSetting Setting, List<IDUSeries> ltIDUSeries, BaseIDUDgnContext IDUDgnContext, Mes _Mes, SelectorType SelectorType)
        {
            NormalIDUDgnContext DgnContext = IDUDgnContext as NormalIDUDgnContext;

            BaseIDUInfo _SelectedUnit = new BaseIDUInfo();//选出机型
            if (DgnContext != null)
            {
                #region         选型-风管机系列
                List<BaseIDUInfo> ltIndoorUnits = GetAllIndoorUnits(ltIDUSeries, SelectorType, false);   //获取所有此系列室内机型号
                IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                IDUFilteHelper FilteHelper = IDUFilteHelper.GetInstance();
                IDUCheckHelper CheckerHelper = IDUCheckHelper.GetInstance();

                //1.修正所有室内机
                ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, IDUDgnContext);

                //2.筛选最低能力
                List<BaseIDUInfo> ltIndoorUnitsMinLoad = ltIndoorUnits.FindAll(item =>
                {
                    // These comparisons see the corrected values, because ModifyAllUnitCapacity
                    // has already run on the copied list.
                    return item.m_douActual_C.CalcValue >= DgnContext.m_douCoolingLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_C)
                          && item.m_douActual_H.CalcValue >= DgnContext.m_douHeatingLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_H)
                          && item.m_douActual_S.CalcValue >= DgnContext.m_douSensibleLoad.CalcValue * (1 + Setting.m_IdrSafeFactor_SH);  //三个能力均满足条件
                });

                //3.筛选余压满足，选出型号及并更新图片
                List<BaseIDUInfo> ltDuctUnitsSatifyPressure = FilteHelper.FilterDuctUnit_SatifyPressure(ltIndoorUnitsMinLoad, DgnContext);
                // The pick draws only on pressure-passing models, while the check is given both
                // the load-passing and the pressure-passing counts.
                _SelectedUnit = FilteHelper.FilterUnit_MinUnit(ltDuctUnitsSatifyPressure);

                if (CheckerHelper.CheckIDUSelection(IDUType.Duct, ltIndoorUnitsMinLoad.Count, ltDuctUnitsSatifyPressure.Count, _Mes) == false)
                {
                    _SelectedUnit.m_strImgName = "FailedUnit";
                }
                #endregion
            }
            else
                VRFHelper.Logger.Log(LogType.Error, "DuctUnitSelection() :  选型上下文BaseIDUDgnContext为Null");

            return _SelectedUnit;
        }

        /// <summary>
        /// Fresh-air selection filters by airflow, then by pressure. If
        /// FilterUnit_FreshAir_DFirstly reports that pressure is not met, it picks through
        /// FilterFreshAir_DUnit_BigCapaFirstly and checks as FreshAir_D; otherwise it uses
        /// FilterUnit_MinUnit and checks as FreshAir_X. Any exception is logged and the unit held
        /// at that point is returned.
        /// </summary>
        private BaseIDUInfo FreshAirUnitSelection(CalcSetting Setting, List<IDUSeries> ltIDUSeries, BaseIDUDgnContext IDUDgnContext, Mes _Mes, SelectorType SelectorType)
        {
            BaseIDUInfo _SelectedUnit = new BaseIDUInfo();//选出机型
            try
            {
                // The cast result is tested only after capacities are corrected, so a context that
                // is not a FreshAirDgnContex still runs the correction and then returns the empty
                // unit.
                FreshAirDgnContex DgnContext = IDUDgnContext as FreshAirDgnContex;

                #region         选型-新风未选出机型
                List<BaseIDUInfo> ltIndoorUnits = GetAllIndoorUnits(ltIDUSeries, SelectorType, false); //获取所有此系列室内机型号
                IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                IDUFilteHelper FilteHelper = IDUFilteHelper.GetInstance();
                IDUCheckHelper CheckerHelper = IDUCheckHelper.GetInstance();

                //修正所有室内机
                ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, IDUDgnContext);

                if (DgnContext != null) //新风机及其下面的子类
                {
                    //1.筛选风量满足的机型
                    List<BaseIDUInfo> ltIndoorUnitsMinWindVol = FilteHelper.FilterFreshAirUnit_SatifyWindVol(ltIndoorUnits, DgnContext);
                    //2.筛选余压满足的机型
                    List<BaseIDUInfo> ltIndoorUnitsMinPressure = FilteHelper.FilterFreshAirUnit_SatifyPressure(ltIndoorUnitsMinWindVol, DgnContext);

                    //3.新风机-风量满足，余压不满足情况，需要优先选取是否有D类机型可选
                    bool bNotSatifyPressure = false;  //是否存在余压不满足，
                    // The out flag, not the size of the returned list, decides the branch below,
                    // and that list feeds whichever filter is chosen.
                    List<BaseIDUInfo> ltIndoorUnitsDfirst = FilteHelper.FilterUnit_FreshAir_DFirstly(ltIndoorUnitsMinPressure, out bNotSatifyPressure);

                    // Both branches give the check the airflow-passing and pressure-passing
                    // counts; only the type passed differs.
                    if (bNotSatifyPressure)//存在余压不满足，优先D类
                    {
                        //D类大机型优先选型的处理
                        _SelectedUnit = FilteHelper.FilterFreshAir_DUnit_BigCapaFirstly(ltIndoorUnitsDfirst);

                        //选型检查
                        if (CheckerHelper.CheckIDUSelection(IDUType.FreshAir_D, ltIndoorUnitsMinWindVol.Count, ltIndoorUnitsMinPressure.Count, _Mes) == false)
                        {
                            _SelectedUnit.m_strImgName = "FailedUnit";
                        }
                    }
                    else//全部满足,选取X类机型
                    {
                        //4.筛选选出最佳型号
                        _SelectedUnit = FilteHelper.FilterUnit_MinUnit(ltIndoorUnitsDfirst);
                        //选型检查
                        if (CheckerHelper.CheckIDUSelection(IDUType.FreshAir_X, ltIndoorUnitsMinWindVol.Count, ltIndoorUnitsMinPressure.Count, _Mes) == false)
                        {
                            _SelectedUnit.m_strImgName = "FailedUnit";
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return _SelectedUnit;
        }

        /// <summary>
        /// AHU kit selection gives each model a min and max range for cooling, heating and sensible
        /// capacity. A model is a candidate for a load when the load falls in its range. The three
        /// picks, one per load, are then compared by m_douUnitCapa and the larger wins.
        /// </summary>
        private BaseIDUInfo AHUKITSelection(CalcSetting Setting, List<IDUSeries> ltIDUSeries, BaseIDUDgnContext IDUDgnContext, Mes _Mes, SelectorType SelectorType)
        {
            BaseIDUInfo _SelectedUnit = new BaseIDUInfo();//选出机型

            try
            {
                NormalIDUDgnContext DgnContext = IDUDgnContext as NormalIDUDgnContext;
                if (DgnContext != null)
                {


                    #region         选型-AHU的KIT系列
                    List<BaseIDUInfo> ltIndoorUnits = GetAllIndoorUnits(ltIDUSeries, SelectorType, false);  //获取所有此系列室内机型号
                    IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                    IDUFilteHelper FilteHelper = IDUFilteHelper.GetInstance();
                    IDUCheckHelper CheckerHelper = IDUCheckHelper.GetInstance();

                    //修正所有室内机
                    ltIndoorUnits = CalcHelper.ModifyAllUnitCapacity(Setting,ltIndoorUnits, DgnContext);

                    //1.修正能力，选出能力范围之内的KIT机型
                    List<BaseIDUInfo> ltIndoorUnitCooling = new List<BaseIDUInfo>();
                    List<BaseIDUInfo> ltIndoorUnitHeating = new List<BaseIDUInfo>();
                    List<BaseIDUInfo> ltIndoorUnitSensible = new List<BaseIDUInfo>();

                    // Cast raises an exception if any model is not an AHUKIT, and ltKIT[0] below
                    // does so on an empty list; both are caught at the end and logged, and the
                    // empty unit is returned.
                    List<AHUKIT> ltKIT = ltIndoorUnits.Cast<AHUKIT>().ToList();

                    //1.1 判断负荷超出机型能力处理
                    var CoolingLoadBeyond = ltKIT.All(p => DgnContext.m_douCoolingLoad.CalcValue > p.m_CoolActualCap_Max.CalcValue);
                    // Each Beyond flag is true only when the load exceeds m_..._Max of every kit;
                    // a single large enough kit keeps it false.
                    var HeatingLoadBeyond = ltKIT.All(p => DgnContext.m_douHeatingLoad.CalcValue > p.m_HeatActualCap_Max.CalcValue);
                    var SensableLoadBeyond = ltKIT.All(p => DgnContext.m_douSensibleLoad.CalcValue > p.m_SensibleActualCap_Max.CalcValue);

                    //1.2 按照KIT类型检索机型

                    if (ltKIT[0].m_CoolCap_Min.CalcValue <= DgnContext.m_douCoolingLoad.CalcValue && DgnContext.m_douCoolingLoad.CalcValue <= ltKIT[0].m_CoolCap_Max.CalcValue)//左闭右闭
                    {
                        ltIndoorUnitCooling.Add(ltKIT[0]);
                    }
                    // Later kits exclude their lower bound, while the first kit's test above
                    // includes it, so a load on a shared boundary lands in the lower kit only.
                    // With kits 2.0 to 4.0 and 4.0 to 7.0, a cooling load of 4.0 lists only the
                    // first kit, and a load of 2.0 also lists only the first.
                    for (int i = 1; i < ltKIT.Count; i++)
                    {
                        if (ltKIT[i].m_CoolCap_Min.CalcValue < DgnContext.m_douCoolingLoad.CalcValue && DgnContext.m_douCoolingLoad.CalcValue <= ltKIT[i].m_CoolCap_Max.CalcValue)//左开右闭
                        {
                            ltIndoorUnitCooling.Add(ltKIT[i]);
                        }
                    }

                    // Heating uses the same rule against m_HeatCap_Min and m_HeatCap_Max: closed
                    // range for the first kit, lower bound excluded for the rest.
                    if (ltKIT[0].m_HeatCap_Min.CalcValue <= DgnContext.m_douHeatingLoad.CalcValue && DgnContext.m_douHeatingLoad.CalcValue <= ltKIT[0].m_HeatCap_Max.CalcValue)//左闭右闭
                    {
                        ltIndoorUnitHeating.Add(ltKIT[0]);
                    }
                    for (int i = 1; i < ltKIT.Count; i++)
                    {
                        if (ltKIT[i].m_HeatCap_Min.CalcValue < DgnContext.m_douHeatingLoad.CalcValue && DgnContext.m_douHeatingLoad.CalcValue <= ltKIT[i].m_HeatCap_Max.CalcValue)//左开右闭
                        {
                            ltIndoorUnitHeating.Add(ltKIT[i]);
                        }
                    }

                    // Sensible uses the same rule against m_SensibleCap_Min and m_SensibleCap_Max.
                    if (ltKIT[0].m_SensibleCap_Min.CalcValue <= DgnContext.m_douSensibleLoad.CalcValue && DgnContext.m_douSensibleLoad.CalcValue <= ltKIT[0].m_SensibleCap_Max.CalcValue)//左闭右闭
                    {
                        ltIndoorUnitSensible.Add(ltKIT[0]);
                    }
                    for (int i = 1; i < ltKIT.Count; i++)
                    {
                        if (ltKIT[i].m_SensibleCap_Min.CalcValue < DgnContext.m_douSensibleLoad.CalcValue && DgnContext.m_douSensibleLoad.CalcValue <= ltKIT[i].m_SensibleCap_Max.CalcValue)//左开右闭
                        {
                            ltIndoorUnitSensible.Add(ltKIT[i]);
                        }
                    }
                    // All ends as the size of the candidate list whose pick won, and it is the
                    // only count the AHUKIT check receives.
                    int All = 0;
                    // A selection is attempted unless the cooling, heating or sensible load
                    // exceeds the maximum actual capacity of every kit. Then All stays 0 and the
                    // check below marks the unit as failed.
                    if (!(CoolingLoadBeyond || HeatingLoadBeyond || SensableLoadBeyond))
                    {
                        var A = FilteHelper.FilterUnit_MinUnit(ltIndoorUnitCooling);
                        var B = FilteHelper.FilterUnit_MinUnit(ltIndoorUnitHeating);
                        var C = FilteHelper.FilterUnit_MinUnit(ltIndoorUnitSensible);

                        // The larger m_douUnitCapa wins, and heating is kept on a tie. For
                        // example, a cooling pick of 5.6 and a heating pick of 7.1 select the
                        // heating pick and the heating list's count.
                        if (A.m_douUnitCapa.CalcValue > B.m_douUnitCapa.CalcValue)
                        {
                            _SelectedUnit = A;
                            All = ltIndoorUnitCooling.Count;
                        }
                        else
                        {
                            _SelectedUnit = B;
                            All = ltIndoorUnitHeating.Count;
                        }

                        // The sensible pick replaces the current winner only when strictly larger,
                        // so a tie keeps the cooling or heating pick.
                        if (C.m_douUnitCapa.CalcValue > _SelectedUnit.m_douUnitCapa.CalcValue)
                        {
                            _SelectedUnit = C;
                            All = ltIndoorUnitSensible.Count;
                        }
                    }
                    if (CheckerHelper.CheckIDUSelection(IDUType.AHUKIT, All, 0, _Mes) == false)
                    {
                        _SelectedUnit.m_strImgName = "FailedUnit";
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            // Runs after the try, so any AHUKIT result, even one marked FailedUnit, gets the
            // context's AHU attached.
            AHUKIT _AHUKitUnit = _SelectedUnit as AHUKIT;
            if (_AHUKitUnit != null)
            {
                _AHUKitUnit.m_AHU = IDUDgnContext.m_AHU;
                if (IDUDgnContext.m_AHU.IsImport)//含有AHU表参导入时固定使用(除额定制冷和额定制热等参数外)用户选择的机型
                {
                    // This changes the caller's context object, so the manual-selection flag stays
                    // set after this call returns.
                    IDUDgnContext.m_IsManualSelected = true;
                }
            }
            return _SelectedUnit;
        }

        /// <summary>
        /// Runs the duct pressure calculation on each model and returns the same list. A model
        /// whose calculation throws is logged and the loop moves on to the rest. A context that is
        /// not a NormalIDUDgnContext leaves every model unchanged.
        /// </summary>
        private List<BaseIDUInfo> CalcAllDuctUnitPressure(List<BaseIDUInfo> ltIDU, BaseIDUDgnContext IDUDgnContext)
        {
            NormalIDUDgnContext DgnContext = IDUDgnContext as NormalIDUDgnContext;
            if (DgnContext != null)
            {
                IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                foreach (var idu in ltIDU)
                {
                    try
                    {
                        CalcHelper.SatifyPressure_ForDuctUnit(idu, DgnContext);
                    }
                    catch (Exception ex)
                    {
                        VRFHelper.Logger.Log(LogType.Error,ex);
                    }
                }
            }
            return ltIDU;
        }

        /// <summary>
        /// Computes pressure for each fresh-air model, using the X routine for FreshAir_X models
        /// and the D routine for the others that cast to FreshAir_D, and returns the same list.
        /// </summary>
        private List<BaseIDUInfo> CalcAllFreshAirUnitPressure(List<BaseIDUInfo> ltIDU, BaseIDUDgnContext IDUDgnContext)
        {
            FreshAirDgnContex DgnContext = IDUDgnContext as FreshAirDgnContex;
            if (DgnContext != null)
            {
                IDUCalcHelper CalcHelper = IDUCalcHelper.GetInstance();
                // The try wraps the whole loop, so unlike the duct version an exception skips
                // every model after the one that failed.
                try
                {
                    for (int i = 0; i < ltIDU.Count; i++)
                    {
                        if (ltIDU[i].m_IDUType == IDUType.FreshAir_X)
                        {
                            FreshAir_X _FreshAirX = ltIDU[i] as FreshAir_X;
                            if (_FreshAirX != null)
                            {
                                CalcHelper.SatifyPressure_ForFreshAir_XUnit(_FreshAirX,DgnContext);
                            }
                        }
                        else
                        {
                            FreshAir_D _FreshAirD = ltIDU[i] as FreshAir_D;
                            if (_FreshAirD != null)
                            {
                                CalcHelper.SatifyPressure_ForFreshAir_DUnit(_FreshAirD, DgnContext);
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Error,ex);
                }
            }
            return ltIDU;
        }

        #endregion
    }
}
