/*
 * Narrows a list of candidate indoor units during selection through one lazily created instance.
 * Each filter takes a list and returns a smaller list or a single unit. The filters select by
 * smallest capacity, by duct or Umatch-duct pressure, by preference for FreshAir_D units, by a
 * fresh-air airflow window, and by fresh-air pressure, with the pressure tests handed to
 * IDUCalcHelper. Filters that build a new list leave the input untouched, while two of them may
 * return the input list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFModel.IndoorUnit;
using VRFModel.Enum;
using VRFModel.Common;
using VRFCommon;
using VRFSelectionLogic.Enum;
using VRFSelectionLogic.IndoorDesignContext;

namespace VRFSelectionLogic.Common
{
    [Serializable]
    public class IDUFilteHelper
    {
        #region SingleTon
        private static IDUFilteHelper _Instance;

        private IDUFilteHelper()
        {

        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterward.
        /// </summary>
        public static IDUFilteHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new IDUFilteHelper();
            }
            return _Instance;
        }
        #endregion

        #region 筛选最小能力型号机组

        /// <summary>
        /// [功能说明]：筛选出最小能力型号的机组
        /// </summary>
        /// <param name="ltIDU"></param>
        /// <returns></returns>
        public BaseIDUInfo FilterUnit_MinUnit(List<BaseIDUInfo> ltIDU)
        {
            // With an empty input this new default BaseIDUInfo is returned instead of null.
            BaseIDUInfo IDU_MinUnit = new BaseIDUInfo();
            if (ltIDU.Count > 0)
            {
                double MinCap = ltIDU.Min(item => item.m_douUnitCapa.CalcValue);
                // Find returns the first unit in list order whose capacity equals the minimum, so
                // with capacities 5.6, 3.6, 3.6 the second unit is chosen.
                IDU_MinUnit = ltIDU.Find(item => item.m_douUnitCapa.CalcValue == MinCap);
            }
            return IDU_MinUnit;
        }

        #endregion

        #region FilterDuctUnit_SatifyPressure：筛选出满足风管机水压的机组

        /// <summary>
        /// FilterDuctUnit_SatifyPressure：筛选出满足风管机水压的机组
        /// </summary>
        /// <param name="ltIDU"></param>
        public List<BaseIDUInfo> FilterDuctUnit_SatifyPressure(List<BaseIDUInfo> ltIDU, NormalIDUDgnContext IDUDgnContext)
        {
            if (ltIDU.Count > 0)
            {
                IDUCalcHelper Helper_Calc = IDUCalcHelper.GetInstance();
                // The first unit's type picks the test applied to every unit: Duct uses the duct
                // pressure check, and any other type uses the Umatch duct check. An empty list is
                // returned as given.
                if (ltIDU[0].m_IDUType == IDUType.Duct)
                {
                    ltIDU = ltIDU.FindAll(item => Helper_Calc.SatifyPressure_ForDuctUnit(item, IDUDgnContext) == true);
                }
                else
                {
                    ltIDU = ltIDU.FindAll(item => Helper_Calc.SatifyPressure_ForUmatchDuctUnit(item, IDUDgnContext) == true);
                }
            }
            return ltIDU;
        }
        #endregion 

        #region FilterUnit_FreshAir_DFirstly：筛选新风D机组（列表中存在新风D机组，新风D机组优先匹配机型）

        /// <summary>
        /// FilterUnit_FreshAir_DFirstly：筛选新风D机组（列表中存在新风D机组，新风D机组优先匹配机型）
        /// </summary>
        /// <param name="ltIDU">机型列表</param>
        /// <param name="bAllFresh_D">筛选后到列表是否为全新风D机组</param>
        /// <returns></returns>
        public List<BaseIDUInfo> FilterUnit_FreshAir_DFirstly(List<BaseIDUInfo> ltIDU, out bool bAllFresh_D)
        {
            // Collects FreshAir_D units in their original order.
            List<BaseIDUInfo> ltIDU_FreshAir_D = new List<BaseIDUInfo>();
            foreach (BaseIDUInfo item in ltIDU)
            {
                if (item.m_IDUType == IDUType.FreshAir_D)
                {
                    ltIDU_FreshAir_D.Add(item);
                }
            }
            // When at least one FreshAir_D exists, only those are returned and the out flag is
            // true. Otherwise the out flag is false and the same input list object is returned.
            if (ltIDU_FreshAir_D.Count > 0)
            {
                //筛选后到列表是否为全新风D机组
                bAllFresh_D = true;
                return ltIDU_FreshAir_D;
            }
            bAllFresh_D = false;
            return ltIDU;
        }

        #endregion

        #region FilterFreshAir_DUnit_BigCapaFirstly：在满足新风D机组风量的条件下，优先挑选出能力最大的机组

        /// <summary>
        /// FilterFreshAir_DUnit_BigCapaFirstly：在满足新风D机组风量的条件下，优先挑选出能力最大的机组
        /// </summary>
        /// <param name="ltIDU"></param>
        public BaseIDUInfo FilterFreshAir_DUnit_BigCapaFirstly(List<BaseIDUInfo> ltIDU)
        {
            BaseIDUInfo IDU_BigCapa = new BaseIDUInfo();
            List<FreshAir_D> ltIDU_FreshAir_D = new List<FreshAir_D>();
            // Non-FreshAir_D items are dropped. If none remain, Min on the empty sequence throws
            // InvalidOperationException, so callers must pass at least one FreshAir_D.
            foreach (BaseIDUInfo item in ltIDU)
            {
                FreshAir_D FreshAir_D = item as FreshAir_D;
                if (FreshAir_D != null)
                {
                    ltIDU_FreshAir_D.Add(FreshAir_D);
                }
            }
            // Picks the units sharing the lowest minimum airflow, then the largest capacity among
            // them, taking the first in order on ties. Example: low airflows 800, 800, 1000 with
            // capacities 7.1, 9.0, 11.2 give the 9.0 unit.
            double MinWindVol = ltIDU_FreshAir_D.Min(item => item.m_douWindLow.CalcValue);
            List<FreshAir_D> ltIDU_MinWindVol = ltIDU_FreshAir_D.FindAll(item => item.m_douWindLow.CalcValue == MinWindVol);

            double BigCapa = ltIDU_MinWindVol.Max(item => item.m_douUnitCapa.CalcValue);
            IDU_BigCapa = ltIDU_MinWindVol.FirstOrDefault(item => item.m_douUnitCapa.CalcValue == BigCapa);
            return IDU_BigCapa;
        }

        #endregion

        #region FilterFreshAirUnit_SatifyWindVol：筛选出满足风量的新风机以及新风X机型(风量必须满足 95% ~ 115%)

        /// <summary>
        /// FilterFreshAirUnit_SatifyWindVol：筛选出满足风量的新风机以及新风X机型(风量必须满足 95% ~ 115%)
        /// </summary>
        /// <param name="ltIDU"></param>
        /// <param name="IDUDgnContext"></param>
        public List<BaseIDUInfo> FilterFreshAirUnit_SatifyWindVol(List<BaseIDUInfo> ltIDU, FreshAirDgnContex IDUDgnContext)
        {
            // Builds a new list; items that are neither FreshAir_X nor FreshAir_D are skipped.
            List<BaseIDUInfo> ltIDU_SatifyWindVol = new List<BaseIDUInfo>();
            for (int i = 0; i < ltIDU.Count; i++)
            {
                if (ltIDU[i].m_IDUType == IDUType.FreshAir_X)
                {
                    FreshAir_X FreshAir_X = ltIDU[i] as FreshAir_X;
                    if (FreshAir_X != null)
                    {
                        // FreshAir_X passes when its heating airflow lies within 95% to 115% of
                        // the design load, both ends inclusive, compared on CalcValue. A load of
                        // 2000 accepts 1900 through 2300.
                        if (IDUDgnContext.m_douWindLoad.CalcValue*0.95 <= FreshAir_X.m_WindVol_H.CalcValue && FreshAir_X.m_WindVol_H.CalcValue <= IDUDgnContext.m_douWindLoad.CalcValue * 1.15)
                        {
                            ltIDU_SatifyWindVol.Add(FreshAir_X);
                        }
                    }
                }
                else
                {
                    // FreshAir_D is compared on UIValue instead. The load must lie between the
                    // unit's low and high airflow, with the low bound strict for the
                    // variable-airflow series and inclusive for all others. So a load equal to the
                    // low airflow passes only outside that series.
                    FreshAir_D FreshAir_D = ltIDU[i] as FreshAir_D;
                    if (FreshAir_D != null)
                    {
                        //最低风量小于实际计算风量或且最高风量大于或等于计算风量，则筛选成功
                        if ((FreshAir_D.m_iSeriesID == (int)SeriesName_INT.New_AirFlowVariableType) && ((FreshAir_D.m_douWindLow.UIValue < IDUDgnContext.m_douWindLoad.UIValue) && (IDUDgnContext.m_douWindLoad.UIValue <= FreshAir_D.m_douWindHigh.UIValue))
                        || (FreshAir_D.m_iSeriesID != (int)SeriesName_INT.New_AirFlowVariableType) && ((FreshAir_D.m_douWindLow.UIValue <= IDUDgnContext.m_douWindLoad.UIValue) && (IDUDgnContext.m_douWindLoad.UIValue <= FreshAir_D.m_douWindHigh.UIValue)))
                        {
                            ltIDU_SatifyWindVol.Add(FreshAir_D);
                        }
                    }
                }
            }
            return ltIDU_SatifyWindVol;
        }

        #endregion

        #region FilterFreshAirUnit_SatifyPressure：筛选出满足压力模块的新风机以及新风X机型

        /// <summary>
        /// FilterFreshAirUnit_SatifyPressure：筛选出满足压力模块的新风机以及新风X机型
        /// </summary>
        /// <param name="ltIDU"></param>
        /// <param name="IDUDgnContext"></param>
        public List<BaseIDUInfo> FilterFreshAirUnit_SatifyPressure(List<BaseIDUInfo> ltIDU, FreshAirDgnContex IDUDgnContext)
        {
            // Builds a new list holding the units that pass the pressure check for their type.
            List<BaseIDUInfo> ltIDU_SatifyPressure = new List<BaseIDUInfo>();
            IDUCalcHelper Helper_Calc = IDUCalcHelper.GetInstance();
            for (int i = 0; i < ltIDU.Count; i++)
            {
                // An exception for one unit is logged and only that unit is left out; the loop
                // continues with the next.
                try
                {
                    if (ltIDU[i].m_IDUType == IDUType.FreshAir_X)
                    {
                        FreshAir_X FreshAir_X = ltIDU[i] as FreshAir_X;
                        if (FreshAir_X != null)
                        {
                            if (Helper_Calc.SatifyPressure_ForFreshAir_XUnit(FreshAir_X, IDUDgnContext))
                            {
                                ltIDU_SatifyPressure.Add(FreshAir_X);
                            }
                        }
                    }
                    else
                    {
                        FreshAir_D FreshAir_D = ltIDU[i] as FreshAir_D;
                        if (FreshAir_D != null)
                        {
                            if (Helper_Calc.SatifyPressure_ForFreshAir_DUnit(FreshAir_D, IDUDgnContext))
                            {
                                ltIDU_SatifyPressure.Add(FreshAir_D);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
                }
            }
            return ltIDU_SatifyPressure;
        }


        #endregion
    }
}
