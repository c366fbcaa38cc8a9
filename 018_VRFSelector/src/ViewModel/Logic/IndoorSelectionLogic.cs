/*
 * Turns selected indoor units and indoor-unit series data into view objects for the screens.
 * GetBaseIndoor copies a SystemIDU's identity, AHU link, remark and image into a new BaseIndoor,
 * then fills it through five helpers in a fixed order: panel code, design conditions, catalogue
 * data, a nested Indoor model, and error flags. The error step reads IsObsoleted, which the Indoor
 * step sets, so that order matters. The series half looks up lists in the shared dicIDUSeries
 * dictionary, picks a builder from the first list entry's IDU type, and reduces all member units
 * to "min ~ max" strings plus one grid row per unit. The dictionary comes from the constructor and
 * is replaced with the helper's full area list whenever a unit's series id cannot be found in it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Common;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelector.Model;
using VRFSelectionLogic.Common;
using VRFModel.Enum;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFDataBase;

namespace VRFSelector.ViewModel.Logic
{
     [Serializable]
    public class IndoorSelectionLogic
    {
        /// <summary>
        /// Every list here is reached by a series-flag key. The id lookup takes
        /// list[0].m_strSeriesFlag and then indexes this dictionary with it, so each key must equal
        /// the flag of its own entries. GetIndoorInfo can replace the whole dictionary with the
        /// helper's list for the current area.
        /// </summary>
        private Dictionary<string, List<IDUSeries>> dicIDUSeries;
         /// <summary>
         /// Obtained once in the constructor for the project's area and frequency at that moment,
         /// so this instance keeps using that pair even if the project changes later.
         /// </summary>
         private DBIDUSeriesHelper  iduSeriesHelper;
        /// <summary>
        /// The caller's dictionary is stored by reference, so both sides see the same lists until
        /// GetIndoorInfo assigns a reloaded dictionary.
        /// </summary>
        public IndoorSelectionLogic(Dictionary<string, List<IDUSeries>> _dicIDUSeries)
        {
            dicIDUSeries = _dicIDUSeries;
            iduSeriesHelper = DBIDUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(), PageConst.ProjectHelper.GetCurrFreq());
        }


        #region 室内机选型到界面对象转换
        /// <summary>
        /// Entry point for one selected unit. systemIdu.m_IDUInfo is dereferenced right away
        /// without a null check, so callers must pass a unit whose info is set, even though
        /// GetDatabaseInfo itself returns early on null.
        /// </summary>
        public BaseIndoor GetBaseIndoor(VRFProject.IndoorUnit.SystemIDU systemIdu)
        {
            VRFModel.IndoorUnit.BaseIDUInfo iduInfo = systemIdu.m_IDUInfo;
            VRFSelectionLogic.IndoorDesignContext.BaseIDUDgnContext dgnContext = systemIdu.m_IDUDgnContext;
            BaseIndoor indoor = new BaseIndoor();
            indoor.Id = systemIdu.m_GuidSelf;
            indoor.SysId = systemIdu.m_Guid_Sys;
            indoor.Name = systemIdu.m_IDUName;
            // AHU name, model, guid and double-chiller flag are copied only when an AHU is
            // attached; otherwise those BaseIndoor fields keep their defaults.
            if (systemIdu.m_IDUInfo.m_AHU != null)
            {
                indoor.AHUName = systemIdu.m_IDUInfo.m_AHU.UnitName;
                indoor.AHUMolde = systemIdu.m_IDUInfo.m_AHU.UnitModel;
                indoor.AhuGuid = systemIdu.m_IDUInfo.m_AHU.AHUGuid;
                indoor.IsDoubleChiller = systemIdu.m_IDUInfo.m_AHU.IsDoubleChiller;
            }
            indoor.Comments = systemIdu.m_Remark;
            indoor.Image = systemIdu.m_IDUInfo.m_strImgName;
            GetIduDetail(iduInfo, indoor); 
            GetDesginInfo(dgnContext, indoor);
            // Besides copying catalogue values, this step calls IDUCalcHelper.UpdataPressure on
            // the unit info and its design context, so it also has a side effect on the selection
            // data.
            GetDatabaseInfo(iduInfo, indoor,systemIdu.m_IDUDgnContext);
            GetIndoorInfo(systemIdu, indoor);
            // Must stay after GetIndoorInfo: that call sets indoor.IsObsoleted, and this one turns
            // it into the error and unconnected flags.
            GetIndoorErrorMsg(systemIdu, indoor);
            return indoor;
        }
        /// <summary>
        /// 室内机设计条件
        /// </summary>
        /// <param name="context"></param>
        /// <param name="indoor"></param>
        private void GetDesginInfo(BaseIDUDgnContext context, BaseIndoor indoor)
        {
            // Cooling dry and wet bulb come from the cooling condition, heating dry bulb from the
            // heating one. Humidity is stored as a fraction and shown as a percentage with two
            // decimals, for example 0.55 becomes "55.00".
            indoor.ColdDryTemp = context.m_dgnCondition_C.Indoor_DB.UIValue;
            indoor.ColdWebTemp = context.m_dgnCondition_C.Indoor_WB.UIValue;
            indoor.Dampness = (string.Format("{0:N2}", context.m_dgnCondition_C.Indoor_Humidity * 100));
            indoor.HotDryTemp = context.m_dgnCondition_H.Indoor_DB.UIValue;
            // Fresh-air contexts supply air volume and static pressure. Other contexts supply
            // loads only when their series flag is set and is not "XRZModel(Hidden)"; they are
            // then cast with "as" to NormalIDUDgnContext and used without a null check, so such
            // contexts must be of that type.
            if (context is FreshAirDgnContex)
            {
                FreshAirDgnContex dgnContext = context as FreshAirDgnContex;
                indoor.DesignFreshAir = dgnContext.m_douWindLoad.UIValue;
                indoor.DesignStaticPressure = dgnContext.m_douDgnPressure.UIValue;
            }
            else
            {
                if (context.m_strSeriesFlag != null && context.m_strSeriesFlag != "XRZModel(Hidden)")
                {
                    NormalIDUDgnContext dgnContext = context as NormalIDUDgnContext;
                    // MakeColdDesignLoad is a string property, so only the cooling load is
                    // converted with ToString here.
                    indoor.MakeColdDesignLoad = dgnContext.m_douCoolingLoad.UIValue_Capa.ToString();
                    indoor.MakeHotDesignLoad = dgnContext.m_douHeatingLoad.UIValue_Capa;
                    indoor.HotDesignLoad = dgnContext.m_douSensibleLoad.UIValue_Capa;
                    indoor.DesignStaticPressure = dgnContext.m_douDgnPressure.UIValue;
                }
            }
        }
        /// <summary>
        /// 室内机查询出来的属性
        /// </summary>
        /// <param name="baseIdu"></param>
        /// <param name="indoor"></param>
        private void GetDatabaseInfo(BaseIDUInfo baseIdu, BaseIndoor indoor, BaseIDUDgnContext IDUDgnContext)
        {
            // With no unit info, every catalogue field on indoor keeps its default and no pressure
            // update is run.
            if (baseIdu == null)
            {
                return;
            }
            indoor.Model = baseIdu.m_strModelCustomer;
            indoor.SpecifiedColdCapacity = baseIdu.m_douCapa_C.UIValue_Capa;
            indoor.SpecifiedHotCapacity = baseIdu.m_douCapa_H.UIValue_Capa;
            indoor.Length = baseIdu.m_Size.Length ;
            indoor.Height = baseIdu.m_Size.Height ;
            indoor.Width = baseIdu.m_Size.Width ;
            indoor.Weight = baseIdu.m_NetWeight.UIValue;
            // A missing net weight arrives as NaN and is shown as "/" instead of the text "NaN".
            if (double.IsNaN(indoor.Weight))
            {
                indoor.WeightStr = "/";
            }
            else
            {
                indoor.WeightStr = indoor.Weight.ToString();
            }
            indoor.HotActualCapacity = baseIdu.m_douActual_S.UIValue_Capa;
            indoor.MakeHotActualLoad = baseIdu.m_douActual_H.UIValue_Capa;
            indoor.ActualIndoorCapacity = baseIdu.m_douActual_C.UIValue_Capa;
            indoor.Noise = baseIdu.GetUnitNosie();
            indoor.WindRange = baseIdu.GetUnitAirFlow();
            indoor.IndoorModel.m_IsSelectEXV = baseIdu.m_IsSelectEXV;
            indoor.IndoorModel.m_RefrigerantSelected = baseIdu.m_RefrigerantSelected;
            // UpdataPressure receives the unit info and the design context together; the view
            // fields above are read before this call.
            IDUCalcHelper helper = IDUCalcHelper.GetInstance();
            helper.UpdataPressure(baseIdu, IDUDgnContext);
            // Only AHUKIT gets capacity, airflow and volume ranges. Duct, both fresh-air types and
            // RoofTop get their allowed pressure range. A UmatchIDU gets one only when its type is
            // Umatch_Duct, and any other Umatch type leaves PressureRange unchanged. Units that
            // match none of these classes show "/".
            if (baseIdu is AHUKIT)
            {
                AHUKIT idu = baseIdu as AHUKIT;
                indoor.Capa = baseIdu.m_douUnitCapa.UIValue_Capa;
                indoor.MinCool = idu.m_CoolCap_Min.UIValue_Capa;
                indoor.MaxCool = idu.m_CoolCap_Max.UIValue_Capa;
                indoor.MinHeat = idu.m_HeatCap_Min.UIValue_Capa;
                indoor.MaxHeat = idu.m_HeatCap_Max.UIValue_Capa;
                indoor.MinWind = idu.m_WindVol_Min.UIValue;
                indoor.MaxWind = idu.m_WindVol_Max.UIValue;
                indoor.MinCubage = idu.m_Cubage_Min;
                indoor.MaxCubage = idu.m_Cubage_Max;
            }
            else if (baseIdu is Duct)
            {
                Duct idu = baseIdu as Duct;
                indoor.PressureRange = idu.m_strAllowPressureRange;
            }
            else if (baseIdu is FreshAir_D)
            {
                FreshAir_D idu = baseIdu as FreshAir_D;
                indoor.PressureRange = idu.m_strAllowPressureRange;
            }
            else if (baseIdu is FreshAir_X)
            {
                FreshAir_X idu = baseIdu as FreshAir_X;
                indoor.PressureRange = idu.m_strAllowPressureRange;
            }
            else if (baseIdu is UmatchIDU)
            {
                if (baseIdu.m_IDUType == IDUType.Umatch_Duct)
                {
                    UmatchIDU idu = baseIdu as UmatchIDU;
                    indoor.PressureRange = idu.m_strAllowPressureRange;
                }
            }
            else if (baseIdu is RoofTop)
            {
                RoofTop idu = baseIdu as RoofTop;
                indoor.PressureRange = idu.m_strAllowPressureRange;
            }
            else
            {
                indoor.PressureRange = "/";
            }
        }
        /// <summary>
        /// 选型出来的新属性
        /// </summary>
        /// <param name="systemIdu"></param>
        /// <param name="indoor"></param>
        private void GetIndoorInfo(VRFProject.IndoorUnit.SystemIDU systemIdu, BaseIndoor indoor)
        {
            // Builds the Indoor model kept in indoor.IndoorModel. dgnContext, m_IDUInfo and
            // dgnContext.m_AHU are all dereferenced without checks further down.
            VRFSelectionLogic.IndoorDesignContext.BaseIDUDgnContext dgnContext = systemIdu.m_IDUDgnContext;
            Indoor idu = new Indoor();
            idu.Name = systemIdu.m_IDUName;
            if (systemIdu.m_IDUInfo != null)
            {
                // The model name is only copied when unit info exists, but later lines read
                // m_IDUInfo unconditionally.
                idu.ModelName = systemIdu.m_IDUInfo.m_strModelCustomer;
            }
            idu.Remark = systemIdu.m_Remark;
            idu.IsManualSelection = dgnContext.m_IsManualSelected;
            idu.m_IsIncludeGateWay = dgnContext.m_IsincludeGateWay ;
            idu.DryBulb = dgnContext.m_dgnCondition_C.Indoor_DB.UIValue;
            idu.WetBulb = dgnContext.m_dgnCondition_C.Indoor_WB.UIValue;
            idu.Humidity = (string.Format("{0:N2}", dgnContext.m_dgnCondition_C.Indoor_Humidity * 100));

            idu.HeatDryBulb = dgnContext.m_dgnCondition_H.Indoor_DB.UIValue;

            // EHP已经过时的型号
            if (dicIDUSeries.FirstOrDefault(p=>p.Value.FirstOrDefault(q=>q.m_iSeriesID == systemIdu.m_IDUInfo.m_iSeriesID)!=null).Value == null)
            {
                iduSeriesHelper.GetIndoorSeriesInfo(systemIdu.m_IDUInfo.m_iSeriesID, systemIdu.m_IDUInfo.m_SelectorType);
                dicIDUSeries = iduSeriesHelper.GetAllIDUSeriesForCurrArea();
            }
            // Repeats the same search and reads Value[0], the first entry of the matching list
            // rather than the entry with the matching id. The code relies on the reload above
            // having added the series; its m_isAddByObsoleted flag marks the unit obsolete.
            if (dicIDUSeries.FirstOrDefault(p=>p.Value.FirstOrDefault(q=>q.m_iSeriesID == systemIdu.m_IDUInfo.m_iSeriesID)!=null).Value[0].m_isAddByObsoleted)
            {
                indoor.IsObsoleted = true;
            }
            // This lookup also requires the selector type to match and uses
            // systemIdu.m_SelectorType, whereas the reloads use m_IDUInfo.m_SelectorType.
            idu.IduSeries = GetIndoorSeriesByKey(systemIdu.m_IDUInfo.m_iSeriesID, systemIdu.m_SelectorType);
            
            // The reload below only refreshes the dictionary for later calls. IduSeries stays null
            // for this unit because the lookup is not repeated.
            if (idu.IduSeries == null)
            {
                iduSeriesHelper.GetIndoorSeriesInfo(systemIdu.m_IDUInfo.m_iSeriesID, systemIdu.m_IDUInfo.m_SelectorType);
                dicIDUSeries = iduSeriesHelper.GetAllIDUSeriesForCurrArea();
            }

            // Only VALVAFEN5M and Multi carry outdoor and indoor types, power, and full design
            // conditions. Other selectors get empty objects, so bindings never see null.
            if (systemIdu.m_SelectorType == SelectorType.RoofTop || systemIdu.m_SelectorType == SelectorType.Umatch)
            {
                idu.OutdoorType = new OduType();
                idu.OutdoorType.Name = systemIdu.OutdoorType;
                idu.OutdoorType.NameLang = LanguageHelper.GetControlLanguage(systemIdu.OutdoorType);
                idu.Power = systemIdu.Power;
                idu.IndoorType = new IduType();
                idu.IndoorType.Name = systemIdu.IndoorType;
                idu.IndoorType.NameLang = LanguageHelper.GetControlLanguage(systemIdu.IndoorType);
                // Cooling humidity comes from IndoorHumidity_Umatch and heating humidity from
                // OutdoorHumidity_Umatch, not from the Indoor_Humidity fraction used for the
                // Humidity string above.
                idu.CoolingDesignCondition = new OutdoorCoolingDesignCondition { IndoorDryBulb = dgnContext.m_dgnCondition_C.Indoor_DB.UIValue, IndoorHumidity = dgnContext.m_dgnCondition_C.IndoorHumidity_Umatch, IndoorWebBulb = dgnContext.m_dgnCondition_C.Indoor_WB.UIValue, OutdoorDryBulb = dgnContext.m_dgnCondition_C.Outdoor_DB.UIValue };
                idu.HeatingDesignCondition = new OutdoorHeatingDesignCondition { IndoorDryBulb = dgnContext.m_dgnCondition_H.Indoor_DB.UIValue, OutdoorDryBulb = dgnContext.m_dgnCondition_H.Outdoor_DB.UIValue, OutdoorHumidity = dgnContext.m_dgnCondition_H.OutdoorHumidity_Umatch, OutdoorWebBulb = dgnContext.m_dgnCondition_H.Outdoor_WB.UIValue };
            }
            else
            {
                idu.OutdoorType = new OduType();
                idu.IndoorType = new IduType();
                idu.CoolingDesignCondition = new OutdoorCoolingDesignCondition();
                idu.HeatingDesignCondition = new OutdoorHeatingDesignCondition();
            }
            // true显示  false不显示
            idu.SensibleIsVisible = dgnContext.m_SensibleVisible ;
            idu.IsAboveOdu = dgnContext.m_IsAboveOdu;
            // The height difference is signed by position. A stored fall of 5 gives -5 when the
            // indoor unit is above the outdoor unit and +5 otherwise.
            if (idu.IsAboveOdu == DropFromIdu.IduAbove)
            {
                idu.DropFromOdu = -dgnContext.m_douFailToODU.UIValue;
            }
            else
            {
                idu.DropFromOdu = dgnContext.m_douFailToODU.UIValue;
            }
            // Same branching as GetDesginInfo, but the values are written to the Indoor model as
            // numbers, so the cooling load here is not turned into a string.
            if (dgnContext is FreshAirDgnContex)
            {
                FreshAirDgnContex tmpDgnContext = dgnContext as FreshAirDgnContex;
                idu.FreshAir = tmpDgnContext.m_douWindLoad.UIValue;
                idu.StaticPressure = tmpDgnContext.m_douDgnPressure.UIValue;
            }
            else
            {
                if (dgnContext.m_strSeriesFlag != null && dgnContext.m_strSeriesFlag != "XRZModel(Hidden)")
                {
                    NormalIDUDgnContext tmpDgnContext = dgnContext as NormalIDUDgnContext;
                        idu.Cooling = tmpDgnContext.m_douCoolingLoad.UIValue_Capa;
                        idu.Heating = tmpDgnContext.m_douHeatingLoad.UIValue_Capa;
                        idu.Sensible = tmpDgnContext.m_douSensibleLoad.UIValue_Capa;
                        idu.StaticPressure = tmpDgnContext.m_douDgnPressure.UIValue;
                }
            }
            // The IndoorInfo holds the series flag and id only for manually selected units;
            // automatic selections get an empty IndoorInfo, so the property is never null.
            IndoorInfo idu_Visibility = new IndoorInfo();
            if (idu.IsManualSelection)
            {
                idu_Visibility.SeriesFlag = systemIdu.m_IDUInfo.m_strSeriesFlag;
                idu_Visibility.Id = systemIdu.m_IDUInfo.m_GuidSelf;
            }
            idu.IndoorModel = idu_Visibility;
            idu.WindLevelind = systemIdu.m_IDUInfo.m_UmatchWindLevel;
            idu.AhuType = systemIdu.m_IDUDgnContext.m_AhuType;
            // m_AHU on the design context is read without a check, so every design context
            // reaching this method must carry one.
            idu.IsImport = systemIdu.m_IDUDgnContext.m_AHU.IsImport;
            idu.RoomContext = systemIdu.m_RoomContext;
            idu.m_IsSelectEXV = systemIdu.m_IDUInfo.m_IsSelectEXV;
            idu.m_RefrigerantSelected = systemIdu.m_IDUInfo.m_RefrigerantSelected;
            indoor.IndoorModel = idu;
        }
        /// <summary>
        /// 获取面板个数及内机维修面板
        /// </summary>
        /// <param name="baseIdu"></param>
        /// <param name="indoor"></param>
        private void GetIduDetail(BaseIDUInfo baseIdu, BaseIndoor indoor)
        {
            // Sets a panel code on indoor. Fresh-air units give 4 for one-by-one and 2 otherwise.
            // AHUKIT gives 3 only when it is one-by-one and not one-by-more, else 1. A plain AHU
            // type returns without touching ShowPanel, and every other unit gets 1. The check
            // order matters because the first matching "is" test wins.
            if (baseIdu is FreshAir_D)
            {
                FreshAir_D freshAirD = baseIdu as FreshAir_D;
                if (freshAirD.m_bOnlyOneByOne)
                {
                    indoor.ShowPanel = 4;
                }
                else
                {
                    indoor.ShowPanel = 2;
                }
            }
            else if (baseIdu is VRFModel.IndoorUnit.FreshAir_X)
            {
                FreshAir_X freshAirX = baseIdu as FreshAir_X;
                if (freshAirX.m_bOnlyOneByOne)
                {
                    indoor.ShowPanel = 4;
                }
                else
                {
                    indoor.ShowPanel = 2;
                }
            }
            else if (baseIdu is VRFModel.IndoorUnit.AHUKIT)
            {
                AHUKIT ahuKit = baseIdu as AHUKIT;
                if (ahuKit.m_bOneByOne && !ahuKit.m_bOneByMore)
                {
                    indoor.ShowPanel = 3;
                }
                else
                {
                    indoor.ShowPanel = 1;
                }
            }
            else
                if (baseIdu.m_IDUType == VRFModel.Enum.IDUType.AHU)
                {
                    return;
                }
                else
                 {
                     indoor.ShowPanel = 1;
                 }
        }
        /// <summary>
        /// 获取选型的错误信息
        /// </summary>
        /// <param name="systemIdu"></param>
        /// <param name="indoor"></param>
        private void GetIndoorErrorMsg(VRFProject.IndoorUnit.SystemIDU systemIdu, BaseIndoor indoor)
        {
            // m_Mes and its m_Tips list must be non-null. Any tip marks the unit as both
            // unconnected and in error. The flags are only ever set to true here and never
            // cleared.
            indoor.Message = systemIdu.m_Mes;
            if (indoor.Message.m_Tips.Count > 0)
            {
                indoor.IsUnConnected = true;
                indoor.IsError = true;
            }

            // EHP 已经过时的型号
            if (indoor.IsObsoleted)
            {
                indoor.IsUnConnected = true;
                indoor.IsError = true;
            }
        }
        #endregion

        #region 室内机系列对象转换

        /// <summary>
        /// Only the first entry under the key decides the result. R32 and R410A series need the
        /// same refrigerant and the same selector type. An R401AorR32 series accepts a requested
        /// R32 or R410A when the selector type matches. For example, an R401AorR32 series with a
        /// matching selector and refType R410A returns true.
        /// </summary>
        public bool MatchSelectorType(string key, VRFModel.Enum.RefrigerantType refType, VRFCommon.SelectorType selectType)
        {
            bool isMatch = false;
            if (dicIDUSeries.ContainsKey(key))
            {
                VRFModel.Enum.RefrigerantType t = dicIDUSeries[key][0].m_IDUSeriesType.m_RefrigerantType;
                switch (t)
                {
                    case RefrigerantType.R32:
                    case RefrigerantType.R410A:
                        if (dicIDUSeries[key][0].m_IDUSeriesType.m_RefrigerantType == refType && dicIDUSeries[key][0].m_SelectorType == selectType)
                            return true;
                        break;
                    case RefrigerantType.R401AorR32:
                        {
                            if (dicIDUSeries[key][0].m_SelectorType == selectType)
                                if (refType == RefrigerantType.R32 || refType == RefrigerantType.R410A)
                                    return true;
                        } break;
                }
            }

            // isMatch is never changed, so a missing key, another refrigerant or a failed test all
            // end up returning false.
            return isMatch;
        }
        /// <summary>
        /// 通过室内机系列松散查找
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public BaseIDUSeries GetIndoorSeriesByKey(string key, RefrigerantType refType, SelectorType selectType)
        {
            // Scans every list, entry by entry. A list is chosen when any entry has the requested
            // selector type and series flag and a compatible refrigerant, using the same rules as
            // MatchSelectorType, and the scan stops after the first such list. If no list
            // qualifies, the method returns null.
            BaseIDUSeries idu = null;
            List<VRFModel.IndoorUnit.IDUSeries> list = null;
            foreach (var tmpSeries in dicIDUSeries)
            {
                List<VRFModel.IndoorUnit.IDUSeries> tmpList = tmpSeries.Value;
                foreach (var tmp in tmpList)
                {
                    if (tmp.m_SelectorType == selectType && tmp.m_strSeriesFlag == key)
                    { 
                    VRFModel.Enum.RefrigerantType t = tmp.m_IDUSeriesType.m_RefrigerantType;
                    switch (t)
                    {
                        case RefrigerantType.R32:
                        case RefrigerantType.R410A:
                            
                                if (tmp.m_IDUSeriesType.m_RefrigerantType == refType)
                                    list = tmpList;
                                break;
                        case RefrigerantType.R401AorR32:
                                if (refType == RefrigerantType.R32 || refType == RefrigerantType.R410A)
                                    list = tmpList;
                                break;
                    }
                    }
                }

                if (list != null)
                    break;
            }
            if (list != null)
            {
                // The builder is chosen from the first entry's IDU type but is called with the key
                // argument, so the key must also be a dictionary key. Types not listed here, such
                // as NewFreshAir, XRZ or RoofTop, return null. AHU and the Umatch types go to
                // GetUmatchSeriesByKey.
                switch (list[0].m_IDUType)
                {
                    case VRFModel.Enum.IDUType.AHUKIT:
                        idu = this.GetAHUKITSeriesByKey(key);
                        break;
                    case VRFModel.Enum.IDUType.FreshAir_D:
                    case VRFModel.Enum.IDUType.FreshAir_X:
                    case VRFModel.Enum.IDUType.Duct:
                        idu = this.GetDuctSeriesByKey(key);
                        break;
                    case VRFModel.Enum.IDUType.NormalIDU:
                        idu = this.GetNormalSeriesByKey(key);
                        break;
                    case VRFModel.Enum.IDUType.Umatch_Duct:
                    case VRFModel.Enum.IDUType.Umatch:
                    case VRFModel.Enum.IDUType.Umatch_FC:
                    case VRFModel.Enum.IDUType.AHU:
                        idu = this.GetUmatchSeriesByKey(key);
                        break;
                }
            }
            return idu;
        }

        /// <summary>
        /// Finds the first list that has an entry with both this series id and selector type. The
        /// dictionary key used afterwards is taken from that list's first entry.
        /// </summary>
        public BaseIDUSeries GetIndoorSeriesByKey(int id, SelectorType type)
        {
            BaseIDUSeries idu = null;
            List<VRFModel.IndoorUnit.IDUSeries> list = dicIDUSeries.FirstOrDefault(p => p.Value.FirstOrDefault(q => q.m_SelectorType == type && q.m_iSeriesID == id) != null).Value;
            if (list != null)
            {
                string key = list[0].m_strSeriesFlag;
                // Unlike the string overload, every type other than AHUKIT and duct or fresh-air
                // falls to the normal builder through default, so a found list always yields a
                // series object.
                switch (list[0].m_IDUType)
                {
                    case VRFModel.Enum.IDUType.AHUKIT:
                        idu = this.GetAHUKITSeriesByKey(key);
                        break;
                    case VRFModel.Enum.IDUType.FreshAir_D:
                    case VRFModel.Enum.IDUType.FreshAir_X:
                    case VRFModel.Enum.IDUType.Duct:
                        idu = this.GetDuctSeriesByKey(key);
                        break;
                    case VRFModel.Enum.IDUType.NewFreshAir:
                    case VRFModel.Enum.IDUType.NormalIDU:
                    case VRFModel.Enum.IDUType.XRZ:
                    case VRFModel.Enum.IDUType.AHU:
                    case VRFModel.Enum.IDUType.Umatch_Duct:
                    case VRFModel.Enum.IDUType.Umatch:
                    case VRFModel.Enum.IDUType.Umatch_FC:
                    default:
                        idu = this.GetNormalSeriesByKey(key);
                        break;

                }

            }
            return idu;
        }

        /// <summary>
        /// AHUKIT series only get the shared fields from SetBaseIDUSeries; no airflow, sound or
        /// pressure summaries are computed.
        /// </summary>
        private BaseIDUSeries GetAHUKITSeriesByKey(string key)
        {
            AHUKITSeries idu = new AHUKITSeries();
            List<BaseIDUInfo> indoorList = new List<BaseIDUInfo>();
            this.SetBaseIDUSeries(idu, key, indoorList);
            return idu;
        }

        /// <summary>
        /// SetBaseIDUSeries must run first: it fills indoorList with every unit of the series and
        /// sets m_SelectorType, and the three summaries below read both.
        /// </summary>
        private BaseIDUSeries GetDuctSeriesByKey(string key)
        {
            DuctIDUSeries idu = new DuctIDUSeries();
            List<BaseIDUInfo> indoorList = new List<BaseIDUInfo>();
            SetBaseIDUSeries(idu, key, indoorList);
            idu.AirFlowRate = GetIndoorSeriesFasnAireFlowRate(indoorList,idu.m_SelectorType);
            idu.SoundPressureLevel = GetIndoorSeriesSoundPressureLevel(indoorList);
            idu.ESP = GetIndoorSeriesESP(indoorList, idu.m_SelectorType);
            return idu;
        }

        private BaseIDUSeries GetNormalSeriesByKey(string key)
        {
            NormalIDUSeries idu = new NormalIDUSeries();
            List<BaseIDUInfo> indoorList = new List<BaseIDUInfo>();
            SetBaseIDUSeries(idu, key, indoorList);
            idu.AirFlowRate = GetIndoorSeriesFasnAireFlowRate(indoorList,idu.m_SelectorType);
            idu.SoundPressureLevel = GetIndoorSeriesSoundPressureLevel(indoorList);
            return idu;
        }


        /// <summary>
        /// Produces the same NormalIDUSeries shape as GetNormalSeriesByKey; the Umatch-specific
        /// unit ordering happens inside SetBaseIDUSeries.
        /// </summary>
        private BaseIDUSeries GetUmatchSeriesByKey(string key)
        {
            NormalIDUSeries idu = new NormalIDUSeries();
            List<BaseIDUInfo> indoorList = new List<BaseIDUInfo>();
            SetBaseIDUSeries(idu, key, indoorList);
            idu.AirFlowRate = GetIndoorSeriesFasnAireFlowRate(indoorList,idu.m_SelectorType);
            idu.SoundPressureLevel = GetIndoorSeriesSoundPressureLevel(indoorList);
            return idu;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a key that is not present. The
        /// m_ltIDU lists of all entries are appended into the caller's indoorList, so the caller
        /// can compute its own ranges afterwards. All series-level fields come from the first entry
        /// only.
        /// </summary>
        private void SetBaseIDUSeries(BaseIDUSeries seriesItem, string key, List<BaseIDUInfo> indoorList)
        {
            List<VRFModel.IndoorUnit.IDUSeries> list = dicIDUSeries[key];
            list.ForEach(p => indoorList.AddRange(p.m_ltIDU));
            seriesItem.SeriesFlag = key;
            seriesItem.m_IsSupportEXV = list[0].m_IsSupportEXV;
            seriesItem.ODUSeriesFlag = list[0].m_ODUSeriesFlag;
            seriesItem.SeriesID = list[0].m_iSeriesID;
            seriesItem.DisplayOrder = list[0].m_iDisplayOrder;
            seriesItem.IndoorName = LanguageHelper.GetControlLanguage(list[0].m_strSeriesName);
            seriesItem.IduLogicType = key;
            seriesItem.ImageName = list[0].m_strImgName;
            seriesItem.m_RefrigerantType = list[0].m_IDUSeriesType.m_RefrigerantType;
            seriesItem.m_SelectorType = list[0].m_SelectorType;
            seriesItem.IndoorSeriesType = GetSeriesType(list[0].m_IDUType);
            seriesItem.IduType = list[0].m_IDUType;
            seriesItem.OduType = list[0].m_FuncType;
            // Power sources are appended to the existing PowerList and are not cleared first.
            foreach (ElectricSource es in list[0].m_ODUPowerList)
            {
                seriesItem.PowerList.Add(es);
            }


            // 当机型在各系列是通用时、后台管理输入也会重复，根据容调公式，由小到大排序
            if (seriesItem.m_SelectorType == SelectorType.Umatch)
            {
                // Every unit in the list is cast to UmatchIDU, so an Umatch series must contain
                // only that class or the cast throws.
                GroupbyCapSwitch(indoorList);
            }
            // Grid rows are built after the optional ordering. GetAllIndoor may sort the same list
            // again in place. The capacity and power ranges below use min and max only, so list
            // order does not change them.
            seriesItem.IndoorCollection = GetAllIndoor(indoorList);
            seriesItem.Capacity = GetIndoorSeriesCapacity(indoorList);
            seriesItem.InputPower = GetIndoorSeriesInputPower(indoorList);
        }
        /// <summary>
        /// Orders units by m_CapSwitch from small to large, refilling the same indoorList. For caps
        /// [3,1,2]: 3 is taken, 1 is smaller, so 3 goes to the end and 1 becomes the candidate,
        /// giving [2,3]; no smaller value remains, so 1 is output. Then 2 and finally 3 follow,
        /// giving [1,2,3].
        /// </summary>
        public void GroupbyCapSwitch(List<BaseIDUInfo> indoorList)
        {
            List<UmatchIDU> uniIduList = new List<UmatchIDU>();
            foreach (var indoor in indoorList)
            {
                uniIduList.Add((UmatchIDU)indoor);
            }
            indoorList.Clear();
            // i never changes, so each round takes the current head as the first candidate and
            // ends only when the working list is empty.
            for (int i = 0; ; )
            {
                if (uniIduList.Count == 0)
                    break;
                UmatchIDU tmpIdu = uniIduList[i];
                uniIduList.Remove(uniIduList[i]);
                for (int j = 0; j < uniIduList.Count; j++)
                {
                    // The comparison is strict, so units with equal m_CapSwitch never replace the
                    // candidate. When a smaller unit is found, j-- re-checks the index that
                    // shifted down after the removal.
                    if (uniIduList[j].m_CapSwitch < tmpIdu.m_CapSwitch)
                    {
                        uniIduList.Add(tmpIdu);
                        tmpIdu = uniIduList[j];
                        uniIduList.Remove(uniIduList[j]);
                        j--;
                    }
                }
                indoorList.Add(tmpIdu);
            }
        }

        /// <summary>
        /// Maps an IDU type to the category shown for the series. Types not listed here, including
        /// AHU, count as normal indoor units.
        /// </summary>
        private IndoorSeriesTypeEnum GetSeriesType(VRFModel.Enum.IDUType iduType)
        {
            switch (iduType)
            {
                case VRFModel.Enum.IDUType.NormalIDU:
                case VRFModel.Enum.IDUType.Duct:
                case VRFModel.Enum.IDUType.Umatch_Duct:
                case VRFModel.Enum.IDUType.Umatch:
                case VRFModel.Enum.IDUType.Umatch_FC:
                    return IndoorSeriesTypeEnum.NormalIndoorUnit;
                case VRFModel.Enum.IDUType.FreshAir_D:
                case VRFModel.Enum.IDUType.FreshAir_X:
                    return IndoorSeriesTypeEnum.FreshAir;
                case VRFModel.Enum.IDUType.AHUKIT:
                    return IndoorSeriesTypeEnum.AhuKit;
                default:
                    return IndoorSeriesTypeEnum.NormalIndoorUnit;
            }
        }

        /// <summary>
        /// 集合中最大最小的数据联合
        /// </summary>
        /// <param name="_indoorList">室内机集合</param>
        /// <returns></returns>
        private string GetIndoorSeriesCapacity(List<BaseIDUInfo> _indoorList)
        {
            // Returns the smallest and largest unit capacity as text, for example units of 2.2,
            // 3.6 and 7.1 give "2.2 ~ 7.1". An empty list gives "N/A".
            if (_indoorList.Count() > 0)
            {
                double min = _indoorList.Min(p => p.m_douUnitCapa.UIValue_Capa);
                double max = _indoorList.Max(p => p.m_douUnitCapa.UIValue_Capa);
                return min.ToString() + " ~ " + max.ToString();
            }
            return "N/A";
        }

        /// <summary>
        /// 根据SelectorType获取系列风量范围
        /// </summary>
        /// <param name="_indoorList"></param>
        /// <returns></returns>
        private string GetIndoorSeriesFasnAireFlowRate(List<BaseIDUInfo> _indoorList, SelectorType type)
        {
            if (_indoorList.Count() > 0)
            {
                // VALVAFEN5 and VALVAFEN5M use the high-speed airflow, and Multi uses m_WindVol_SS. Any
                // other selector gives "N/A" even when the list has models.
                if (type == SelectorType.VRF || type == SelectorType.RoofTop)
                {
                    // The high-speed airflow of each unit sets the range; for Umatch the
                    // m_WindVol_SS value is used instead.
                    double min = _indoorList.Min(p => p.m_WindVol_H.UIValue);
                    double max = _indoorList.Max(p => p.m_WindVol_H.UIValue);
                    return min.ToString() + " ~ " + max.ToString();
                }
                else if (type == SelectorType.Umatch)
                {
                    double min = _indoorList.Min(p => p.m_WindVol_SS.UIValue);
                    double max = _indoorList.Max(p => p.m_WindVol_SS.UIValue);
                    return min.ToString() + " ~ " + max.ToString();
                }
            }
            return "N/A";
        }
        /// <summary>
        /// 根据SelectorType的不同设置静压
        /// </summary>
        /// <param name="_indoorList"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetIndoorSeriesESP(List<BaseIDUInfo> _indoorList, SelectorType type)
        {
            // Both bounds start as NaN, are set by the first contributing value, and are then only
            // widened by the loop. If no unit contributes, the result is "N/A".
            double minSP = double.NaN;
            double maxSP = double.NaN;
            if (_indoorList.Count() > 0)
            {
                foreach (var indoorSeries in _indoorList)
                {
                    // The metric flag of each unit's series type decides whether its stored
                    // pressure text is read as Pa or as inWG before converting to CalcValue.
                    bool isMetric = indoorSeries.m_IDUSeriesType.m_IsMetric;
                    switch (indoorSeries.m_IDUType)
                    {
                        case IDUType.FreshAir_X:
                            {
                                FreshAir_X idu = indoorSeries as FreshAir_X;
                                // Optional pressures are stored as values separated by '|'. A
                                // single value with no '|' contributes nothing. Each value offers
                                // value minus 50 in CalcValue, floored at 0, as a lower candidate,
                                // and the value itself as an upper candidate. For CalcValues 100
                                // and 150 this gives a minimum of 50 and a maximum of 150.
                                if (idu.m_strOptionalPressure == null || !idu.m_strOptionalPressure.Contains('|'))
                                    break;
                                string[] pressures = idu.m_strOptionalPressure.Split('|');
                                foreach (var pressure in pressures)
                                {
                                    // value is preset to 0 before the parse writes the result into
                                    // it.
                                    double value = 0;

                                    pressure.ToDoubleForDB(out value);
                                    Pressure tmpSP = new Pressure();
                                    Pressure tmpSP2 = new Pressure();
                                    if (isMetric)
                                    {
                                        tmpSP.SetValue(value, PressureUnit.Pa);
                                        tmpSP2.SetValue(value, PressureUnit.Pa);
                                    }
                                    else
                                    {
                                        tmpSP.SetValue(value, PressureUnit.inWG);
                                        tmpSP2.SetValue(value, PressureUnit.inWG);
                                    }
                                    // Only CalcValue is set on the new Pressure, which replaces
                                    // tmpSP; tmpSP2 keeps the unshifted value for the maximum.
                                    tmpSP = new Pressure
                                    {
                                        CalcValue = tmpSP.CalcValue - 50 > 0 ? tmpSP.CalcValue - 50 : 0
                                    };
                                    if (double.IsNaN(minSP) || minSP > tmpSP.CalcValue)
                                    {
                                        minSP = tmpSP.CalcValue;
                                    }
                                    if (double.IsNaN(maxSP) || maxSP < tmpSP2.CalcValue)
                                    {
                                        maxSP = tmpSP2.CalcValue;
                                    }
                                }
                                break;
                            }
                        case IDUType.FreshAir_D:
                            {
                                FreshAir_D idu = indoorSeries as FreshAir_D;
                                // Fresh-air D units widen the range with all four stored
                                // pressures, high and low at both wind levels, taken as CalcValue
                                // with no offset.
                                minSP = double.IsNaN(minSP) || minSP > idu.m_douPressureHigh_WH.CalcValue ? minSP = idu.m_douPressureHigh_WH.CalcValue : minSP;
                                minSP = double.IsNaN(minSP) || minSP > idu.m_douPressureHigh_WL.CalcValue ? minSP = idu.m_douPressureHigh_WL.CalcValue : minSP;
                                minSP = double.IsNaN(minSP) || minSP > idu.m_douPressureLow_WH.CalcValue ? minSP = idu.m_douPressureLow_WH.CalcValue : minSP;
                                minSP = double.IsNaN(minSP) || minSP > idu.m_douPressureLow_WL.CalcValue ? minSP = idu.m_douPressureLow_WL.CalcValue : minSP;
                                maxSP = double.IsNaN(maxSP) || maxSP < idu.m_douPressureHigh_WH.CalcValue ? maxSP = idu.m_douPressureHigh_WH.CalcValue : maxSP;
                                maxSP = double.IsNaN(maxSP) || maxSP < idu.m_douPressureHigh_WL.CalcValue ? maxSP = idu.m_douPressureHigh_WL.CalcValue : maxSP;
                                maxSP = double.IsNaN(maxSP) || maxSP < idu.m_douPressureLow_WH.CalcValue ? maxSP = idu.m_douPressureLow_WH.CalcValue : maxSP;
                                maxSP = double.IsNaN(maxSP) || maxSP < idu.m_douPressureLow_WL.CalcValue ? maxSP = idu.m_douPressureLow_WL.CalcValue : maxSP;
                                break;
                            }
                        case IDUType.Duct:
                        case IDUType.Umatch_Duct:
                            {
                                // For VALVAFEN5M the unit is read as RoofTop, and for any other
                                // selector as Duct. The "as" cast yields null for a different
                                // type, so the member access would throw NullReferenceException.
                                string optionalPressure = type == SelectorType.RoofTop ? (indoorSeries as RoofTop).m_strOptionalPressure : (indoorSeries as Duct).m_strOptionalPressure;
                                // The optional range is stored as "low~high". A string without '~'
                                // contributes nothing; otherwise the split gives at least two
                                // parts. The low end is lowered by 20 in CalcValue and floored at
                                // 0, so CalcValues 50~150 give 30 and 150, and 10~80 give 0 and
                                // 80.
                                if (optionalPressure == null || !optionalPressure.Contains('~'))
                                    break;
                                string[] pressures = optionalPressure.Split('~');
                                double lowValue = 0;
                                double highValue = 0;
                                pressures[0].ToDoubleForDB(out lowValue);
                                pressures[1].ToDoubleForDB(out highValue);
                                Pressure tmpSP = new Pressure();
                                Pressure tmpSP2 = new Pressure();
                                if (isMetric)
                                {
                                    tmpSP.SetValue(lowValue, PressureUnit.Pa);
                                    tmpSP2.SetValue(highValue, PressureUnit.Pa);
                                }
                                else
                                {
                                    tmpSP.SetValue(lowValue, PressureUnit.inWG);
                                    tmpSP2.SetValue(highValue, PressureUnit.inWG);
                                }
                                tmpSP = new Pressure
                                {
                                    CalcValue = (tmpSP.CalcValue - 20 > 0 ? tmpSP.CalcValue - 20 : 0)
                                };
                                if (double.IsNaN(minSP) || minSP > tmpSP.CalcValue)
                                {
                                    minSP = tmpSP.CalcValue;
                                }
                                if (double.IsNaN(maxSP) || maxSP < tmpSP2.CalcValue)
                                {
                                    maxSP = tmpSP2.CalcValue;
                                }
                                break;
                            }
                    }
                }

                // Only the case with both bounds known converts back through Pressure.UIValue for
                // display. The one-sided branches print the raw CalcValue next to "N/A".
                if (double.IsNaN(minSP) && double.IsNaN(maxSP))
                {
                    return "N/A";
                }
                else if (double.IsNaN(minSP))
                {
                    return "N/A" + " ~ " + maxSP.ToString();
                }
                else if (double.IsNaN(maxSP))
                {
                    return minSP.ToString() + " ~ " + "N/A";
                }
                else
                {
                    Pressure _minSP = new Pressure { CalcValue = minSP };
                    Pressure _maxSP = new Pressure { CalcValue = maxSP };
                    return _minSP.UIValue + " ~ " + _maxSP.UIValue;
                }
            }
            // An empty unit list gives "N/A" without scanning.
            return "N/A";
        }
        /// <summary>
        /// 最小噪音、最大噪音，AHUKIT：高速噪音
        /// </summary>
        /// <param name="_indoorList"></param>
        /// <returns></returns>
        private string GetIndoorSeriesSoundPressureLevel(List<BaseIDUInfo> _indoorList)
        {
            if (_indoorList.Count() > 0)
            {
                // Every unit type uses its high-speed noise m_Noise_H. A NaN in the data can make
                // min NaN while max is a number, and the one-sided branches below handle that
                // case.
                double min = _indoorList.Min(p => p.m_Noise_H);
                double max = _indoorList.Max(p => p.m_Noise_H);

                if (double.IsNaN(min) && double.IsNaN(max))
                {
                    return "N/A";
                }
                else if (double.IsNaN(min))
                {
                    return "N/A" + " ~ " + max.ToString();
                }
                else if (double.IsNaN(max))
                {
                    return min.ToString() + " ~ " + "N/A";
                }
                else
                    return min.ToString() + " ~ " + max.ToString();

            }
            else
            {
                return "N/A";
            }
        }
        /// <summary>
        /// 输入功率
        /// </summary>
        /// <param name="_indoorList"></param>
        /// <returns></returns>
        private string GetIndoorSeriesInputPower(List<BaseIDUInfo> _indoorList)
        {
            if (_indoorList.Count() > 0)
            {
                // Each side of the input-power range falls back to "N/A" on its own, so a result
                // such as "N/A ~ 1.2" is possible. An empty list gives plain "N/A".
                double min = _indoorList.Min(p => p.m_douPI.UIValue_Capa);
                double max = _indoorList.Max(p => p.m_douPI.UIValue_Capa);
                string minStr = double.IsNaN(min) ? "N/A" : min.ToString();
                string maxStr = double.IsNaN(max) ? "N/A" : max.ToString();
                return string.Format("{0} ~ {1}", minStr, maxStr);
            }
            else
            {
                return "N/A";
            }
        }
        /// <summary>
        /// 系列的右侧grid
        /// </summary>
        /// <param name="_indoorSeriesList"></param>
        /// <returns></returns>
        public ObservableCollection<IndoorInfo> GetAllIndoor(List<BaseIDUInfo> _indoorSeriesList)
        {
            // Builds one grid row per unit in list order. An empty list gives an empty collection,
            // never null.
            ObservableCollection<IndoorInfo> _indoors = new ObservableCollection<IndoorInfo>();
            IndoorInfo _indoor;
            if (_indoorSeriesList.Count != 0)
            {
                // When the first unit's m_strSeriesName equals "10002", the caller's list is
                // sorted in place by cooling-capacity CalcValue, ascending, so the caller sees the
                // new order too.
                if (_indoorSeriesList[0].m_strSeriesName == "10002")
                {
                    _indoorSeriesList.Sort(delegate(BaseIDUInfo b1, BaseIDUInfo b2)
                    {
                        return b1.m_douCapa_C.CalcValue.CompareTo(b2.m_douCapa_C.CalcValue);
                    });
                }
                foreach (var _indoorSeries in _indoorSeriesList)
                {
                    _indoor = new IndoorInfo();
                    _indoor.SeriesFlag = _indoorSeries.m_strSeriesFlag;
                    _indoor.Id = _indoorSeries.m_GuidSelf;
                    _indoor.ModelName = _indoorSeries.m_strModelCustomer;
                    // Airflow and sound start from the unit's own getters. A FreshAir_D unit then
                    // overwrites Airflow with m_strCorrAirFlow.
                    _indoor.Airflow = _indoorSeries.GetUnitAirFlow();
                    _indoor.Sound = _indoorSeries.GetUnitNosie();
                    _indoor.HxWxD = _indoorSeries.m_Size.ToString();

                    if (_indoorSeries is FreshAir_D)
                    {
                        var tmpIndoorSeries = _indoorSeries as FreshAir_D;
                        _indoor.PressureRange = tmpIndoorSeries.m_strAllowPressureRange;
                        _indoor.Airflow = tmpIndoorSeries.m_strCorrAirFlow;
                    }
                    else if (_indoorSeries is FreshAir_X)
                    {
                        var tmpIndoorSeries = _indoorSeries as FreshAir_X;
                        _indoor.PressureRange = tmpIndoorSeries.m_strAllowPressureRange;
                    }
                    else if (_indoorSeries is Duct)
                    {
                        var tmpIndoorSeries = _indoorSeries as Duct;
                        _indoor.PressureRange = tmpIndoorSeries.m_strAllowPressureRange;
                    }
                    else if (_indoorSeries is AHUKIT)
                    {
                        var tmpIndoorSeries = _indoorSeries as AHUKIT;
                        // AHUKIT rows show airflow and actual cooling, heating and sensible
                        // capacity as "min ~ max" text instead of a pressure range.
                        _indoor.WindRange = tmpIndoorSeries.m_WindVol_Min.UIValue + " ~ " + tmpIndoorSeries.m_WindVol_Max.UIValue;
                        //制冷量
                        _indoor.CoolRange = tmpIndoorSeries.m_CoolActualCap_Min.UIValue_Capa + " ~ " + tmpIndoorSeries.m_CoolActualCap_Max.UIValue_Capa;
                        //制热量
                        _indoor.HeatRange = tmpIndoorSeries.m_HeatActualCap_Min.UIValue_Capa + " ~ " + tmpIndoorSeries.m_HeatActualCap_Max.UIValue_Capa;
                        //显热量
                        _indoor.SensibleRange = tmpIndoorSeries.m_SensibleActualCap_Min.UIValue_Capa + " ~ " + tmpIndoorSeries.m_SensibleActualCap_Max.UIValue_Capa;
                    }
                    else if (_indoorSeries is UmatchIDU)
                    {
                        var tmpIndoorSeries = _indoorSeries as UmatchIDU;
                        // Each matched outdoor unit adds its electric source, with no duplicate
                        // check. Only the Umatch_Duct type also gets a pressure range.
                        foreach (var odu in tmpIndoorSeries.m_UmatchODUList)
                        {
                            _indoor.ODUPowerList.Add(odu.m_ElectricSource.ToString());
                        }
                        if (tmpIndoorSeries.m_IDUType == IDUType.Umatch_Duct)
                        {
                            _indoor.PressureRange = tmpIndoorSeries.m_strAllowPressureRange;
                        }
                    }
                    else if (_indoorSeries is RoofTop)
                    {
                        var tmpIndoorSeries = _indoorSeries as RoofTop;
                        // A RoofTop row adds its single electric source only if that text is not
                        // already in RoofToPowerList.
                        if (!_indoor.RoofToPowerList.Contains(tmpIndoorSeries.m_ElectricSource.ToString()))
                        {
                            _indoor.RoofToPowerList.Add(tmpIndoorSeries.m_ElectricSource.ToString());
                        }
                        _indoor.PressureRange = tmpIndoorSeries.m_strAllowPressureRange;
                    }
                    _indoor.Sc = _indoorSeries.m_NetWeight.UIValue.ToString();
                    _indoor.Hc = _indoorSeries.m_douCapa_H.UIValue_Capa.ToString();
                    _indoor.Tc = _indoorSeries.m_douCapa_C.UIValue_Capa.ToString();

                    _indoors.Add(_indoor);
                }


            }

            return _indoors;
        }
        #endregion
    }
}
