/*
 * Narrows lists of outdoor-unit candidates during selection and picks single units from them. The
 * list filters test a unit against several things: the system indoor requirements scaled by
 * simultaneous-use factors, an indoor unit's match data, a fresh-air unit's capacity limits or
 * model patterns, series priority, and the design capacity ratio. Two pickers return one unit,
 * either the first one or the one with the smallest capacity. The class keeps no state beyond its
 * lazily created shared instance, so callers can chain the filters in any order, passing each
 * result list on to the next filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VRFDataBase;
using VRFModel;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;

using VRFSelectionLogic.OutdoorDesignContext;

namespace VRFSelectionLogic.Common
{
    [Serializable]
    public class ODUFilteHelper
    {

        #region  Singleton

        /// <summary>
        /// Created on the first GetInstance call and reused afterwards; it is the only instance,
        /// since the constructor is private.
        /// </summary>
        private static ODUFilteHelper _Instance = null;
        private ODUFilteHelper()
        { }

        public static ODUFilteHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ODUFilteHelper();
            }
            return _Instance;
        }

        #endregion

        #region Constraint

        #region 室外机选型
        public List<BaseODUInfo> FilterUnit_SatifyCapaReqForNoramlUnit(CalcSetting Setting,List<BaseODUInfo> ltODU, BaseODUDgnContext ODUDgnContext)
        {
            // Sensible demand is scaled by the cooling factor, not a separate one. For example, a
            // cooling requirement of 100 with a factor of 0.8 gives RqCool 80.
            double RqCool = ODUDgnContext.m_SysIDUReq_C.CalcValue * Setting.m_MaxIDUUseAtTheSameTimeFactor_C;
            double RqHeat = ODUDgnContext.m_SysIDUReq_H.CalcValue * Setting.m_MaxIDUUseAtTheSameTimeFactor_H;
            double RqSensible = ODUDgnContext.m_SysIDUReq_S.CalcValue * Setting.m_MaxIDUUseAtTheSameTimeFactor_C;

            List<BaseODUInfo> ltOutPut = ltODU.FindAll(delegate(BaseODUInfo item) 
            {
                // All three actual values must reach their requirement, and equality passes. With
                // RqCool 80, a unit with an actual value of 80 is kept and one with 79.9 is
                // dropped.
                if (item.m_douActual_C.CalcValue >= RqCool && item.m_douActual_H.CalcValue >= RqHeat && item.m_douActual_S.CalcValue >= RqSensible)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });

            return ltOutPut;
        }

        public List<BaseODUInfo> FilterUnit_IdumatchOdu(CalcSetting Setting,List<BaseODUInfo> ltODU, BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU, Mes _Mes)
        {
            List<BaseODUInfo> ltOutPut = new List<BaseODUInfo>();
            // Matching applies only to a single indoor unit. With zero or several indoor units,
            // the method records Error009 and returns an empty list.
            if (ltIDU.Count == 1)
            {
                ltOutPut = ltODU.FindAll(delegate(BaseODUInfo item)
                {
                    return ltIDU[0].m__UmatchOduMatch.Contains(item.m_strModel);
                });
            }
            else
            {
                _Mes.Add(MesType.Error, "Error009", 1);
            }

            return ltOutPut;
        }

        public BaseODUInfo FilterUnit_UmatchSelect(List<BaseODUInfo> ltODU)
        {
            // On an empty list the caller gets a freshly constructed BaseODUInfo instead of null.
            // Otherwise the input order alone decides which unit is returned.
            BaseODUInfo m_CondensOut = new BaseODUInfo();
            if (ltODU.Count > 0)
            {
                m_CondensOut = ltODU[0];
            }

            return m_CondensOut;
        }
        #endregion

        #region 新风机选型
        public List<BaseODUInfo> FilterUnit_FreshAirForOneSetFreshAir(BaseIDUInfo FreshAirUnit, List<BaseODUInfo> ltODU, BaseODUDgnContext ODUDgnContext)
        {
            DBFreshAirUnitOneByOneHelper Helper = DBFreshAirUnitOneByOneHelper.GetInstance();
            // The capacity window comes from the fresh-air unit's model, looked up in a per-model
            // table.
            FreshAirUnitOneByOne Limit = Helper.GetFreshAirUnitOneByOne(FreshAirUnit.m_strModel);

            List<BaseODUInfo> m_ODUList = new List<BaseODUInfo>();

            m_ODUList = ltODU.FindAll(delegate(BaseODUInfo item) 
            {
                // Both bounds are inclusive. With limits of 20 and 30, capacities of 20 and 30
                // pass and 30.1 fails.
                return item.m_douUnitCapa.CalcValue >= Limit.m_CapaMin && item.m_douUnitCapa.CalcValue <= Limit.m_CapaMax;
            });

            return m_ODUList;
        }

        public List<BaseODUInfo> FilterUnit_MatchFreshAirForOneSetFreshAir(BaseIDUInfo FreshAirUnit, List<BaseODUInfo> ltODU, BaseODUDgnContext ODUDgnContext)
        {
            List<BaseODUInfo> m_ODUList = new List<BaseODUInfo>();
            // Stays empty when the fresh-air unit does not cast to the expected subtype, and in
            // that case the method returns an empty list.
            string[] MatchODUUnits = new string[0];
            if (FreshAirUnit.m_IDUType == IDUType.FreshAir_D)
            {
                FreshAir_D temp = FreshAirUnit as FreshAir_D;
                if (temp != null)
                {                     
                    MatchODUUnits = temp.m_strMatchODU.Split(';');
                }
            }
            else
            {
                FreshAir_X temp = FreshAirUnit as FreshAir_X;
                if (temp != null)
                {
                    MatchODUUnits = temp.m_strMatchODU.Split(';');
                }
            }

            #region 为了能有相关的机型存在，对机型作清洗，将机型末尾的**和末尾***替换了
            List<string> MatchODUUnitstempf = new List<string>();
            List<string> MatchODUUnitstempa = new List<string>();
            for (int i=0;i<MatchODUUnits.Length;i++)
            { 
                // For ERV series each entry is split at the wildcard into a prefix and a suffix;
                // an entry without a wildcard gets an empty suffix.
                if(FreshAirUnit.m_strSeriesFlag!=null&&FreshAirUnit.m_strSeriesFlag.Contains("ERV")){
                    // The pattern "ABC**XY" becomes "ABC*XY" and splits into the prefix "ABC" and
                    // the suffix "XY".
                    string[] temp= MatchODUUnits[i].Replace("**","*").Split('*');
                    MatchODUUnitstempf.Add(temp[0]);
                    MatchODUUnitstempa.Add(temp.Length > 1 ? temp[1] : "");
                }
                // For other series, "**" is removed, so an entry such as "ABC**" is used as the
                // plain prefix "ABC".
                MatchODUUnits[i] = MatchODUUnits[i].Replace("**", "");
            }
            #endregion
            // Split always yields at least one element, so this is false only when no match string
            // was read.
            if (MatchODUUnits.Length > 0)
            {


                if (FreshAirUnit.m_strSeriesFlag != null && FreshAirUnit.m_strSeriesFlag.Contains("ERV"))
                {
                    // Each prefix is paired only with the suffix of its own entry, and a unit
                    // appears once if any entry matches.
                    m_ODUList = ltODU.Where(_ODU => Enumerable.Range(0, MatchODUUnitstempf.Count)
                                 .Any(j => _ODU.m_strModel.StartsWith(MatchODUUnitstempf[j]) && _ODU.m_strModel.EndsWith(MatchODUUnitstempa[j])))
                                 .ToList();
                }
                else {
                    // Builds every unit and pattern pair and keeps a unit whose model starts with
                    // the pattern. A unit that matches several patterns is added once for each
                    // matching pattern.
                    m_ODUList = ltODU.SelectMany(_ODU => MatchODUUnits, (_ODU, _MatchUnit) => new { _ODU, _MatchUnit })
                         .Where(p => p._ODU.m_strModel.StartsWith(p._MatchUnit))
                         .Select(p => p._ODU).ToList();
                }

            }

            return m_ODUList;
        }

        public BaseODUInfo FilterUnit_MinUnit(List<BaseODUInfo> ltODU)
        {
            BaseODUInfo m_CondensOut = new BaseODUInfo();
            if (ltODU.Count > 0)
            {
                // Find returns the first unit whose capacity exactly equals the minimum. Exact
                // comparison works here because MinCap was taken from these same values.
                double MinCap = ltODU.Min(item => item.m_douUnitCapa.CalcValue);
                m_CondensOut = ltODU.Find(item => item.m_douUnitCapa.CalcValue == MinCap);
            }

            return m_CondensOut;
        }
        #endregion
        #endregion

        #region 基础选型规则
        public List<BaseODUInfo> FilterUnit_PriorityUnit(List<ODUSeries> ltSeries, List<BaseODUInfo> ltODU)
        {
            List<BaseODUInfo> ltOutPut = new List<BaseODUInfo>();
            // With zero or one series, the same list instance is returned unfiltered.
            if (ltSeries.Count <= 1)
            {
                ltOutPut = ltODU;
            }
            else
            {
                // A lower m_Priority value wins. When several series share it, the first of them
                // in ltSeries is used; for priorities 2, 1, 1 that is the second series.
                int Priority = ltSeries.Min(p => p.m_Priority);
                ODUSeries m_Series = ltSeries.FirstOrDefault(item => item.m_Priority == Priority);

                foreach (BaseODUInfo item in ltODU)
                {
                    if (item.m_iSeriesID == m_Series.m_iSeriesID)
                    {
                        ltOutPut.Add(item);
                    }
                }
            }

            return ltOutPut;
        }

        /// <summary>
        /// 机组过滤条件3，机组配置率不大于设计配置率
        /// </summary>
        public List<BaseODUInfo> FilterUnit_SatifyDgnCapaRatio(List<BaseODUInfo> ltODU, BaseODUDgnContext ODUDgnContext)
        {
            //配置匹配最大值
            ltODU = ltODU.FindAll(delegate(BaseODUInfo item)
            {
                // Units at exactly the design ratio are kept. FindAll builds a new list, so the
                // caller's list is unchanged.
                return item.m_douActualCapaRatio <= ODUDgnContext.m_douDgnCapaRatio;
            });

            return ltODU;
        }

        #endregion
    }
}
