/*
 * Chooses an outdoor unit for a list of indoor units, either automatically as one result or
 * manually as a list of candidates. SelectUnit classifies the indoor list with GetSelectionType
 * and runs CheckBeforeSelect. It then writes the ratio range from GetCapaRange into the design
 * context, calls the routine for that type and ends with CheckAfterSelect; a blank model becomes a
 * placeholder marked FailedUnit. Each routine starts from deep copies of catalog units made by
 * GetAllOutdoorUnits, adjusts their capacity through ODUCalcHelper, and narrows and ranks them
 * through ODUFilteHelper. ODUCheckHelper adds warnings to the shared Mes. The design context is
 * read and written along the way, so its ratio fields must be set before the filters run.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using Units = VRFCommon.Units;
using VRFDataBase;
using VRFModel.Enum;
using VRFModel.Common;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFSelectionLogic.Common;
using VRFSelectionLogic.OutdoorDesignContext;
using VRFSelectionLogic.Enum;
#endregion

namespace VRFSelectionLogic
{
    /// <summary>
    /// 室外机选型规则类
    /// </summary>
    [Serializable]
    public class ODUSelectHelper
    {
        #region [全局变量]
        /// <summary>
        /// Instance实例
        /// </summary>
        private static ODUSelectHelper Instance;
        /// <summary>
        /// DBHelper数据接口对象
        /// </summary>
        static DBIDUSeriesHelper _DBIDUSeriesHelper;
        #endregion

        #region [构造函数]
        /// <summary>
        /// 私有构造函数，确保外部不可以创建实例对象。
        /// </summary>
        private ODUSelectHelper() { }
        #endregion

        #region [获取Instance实例]
        /// <summary>
        /// 获取Instance实例 单例模式
        /// </summary>
        /// <returns></returns>
        public static ODUSelectHelper GetInstance()
        {
            // Lazy singleton: the first call creates the instance and every later call returns
            // that same object; the class holds no per-call state of its own.
            if (Instance == null)
            {
                Instance = new ODUSelectHelper();
            }
            return Instance;
        }
        #endregion

        #region [室外机选型]
        /// <summary>
        /// 室外机选型
        /// </summary>
        /// <param name="Setting">计算设置</param>
        /// <param name="ltSeries">系列室外机列表</param>
        /// <param name="ltIDU">室内机列表</param>
        /// <param name="ODUDgnContext">室外机设计条件上下文</param>
        /// <param name="_Mes">消息提示</param>
        /// <returns></returns>
        public BaseODUInfo SelectUnit(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, Mes _Mes, bool IsSysEmpty = false)
        {
            //初始化室外机
            BaseODUInfo ODU = new BaseODUInfo();
            //判断选型规则
            ODUSelectionType SelectionType = GetSelectionType(ltIDU);
            //选型计算前判断
            if (CheckBeforeSelect(ODUDgnContext, ltSeries, ltIDU, SelectionType, _Mes, IsSysEmpty))
            {
                //由于一次侧负荷主要是由末端的制冷负荷确定的，因此在进行一次侧负荷放大为1.35倍时首先利用选择出的室内机制冷能力和设定的上下限值，进行一次侧负荷的上下限界的计算。
                ODUDgnContext.m_SysCapaRatioRange = GetCapaRange(ltSeries[0], ltIDU);

                // Normal systems and mixed systems that contain AHUKIT or fresh-air units share
                // the normal routine. A one-to-one AHUKIT is handled like an all-AHUKIT system.
                // UMatch uses the coefficient-matching routine, which does not receive IsSysEmpty.
                switch (SelectionType)
                {
                    case ODUSelectionType.Normal:
                    case ODUSelectionType.HaveAHUKIT:
                    case ODUSelectionType.HaveFreshAir:
                    case ODUSelectionType.HaveFreshAHUKIT:
                        ODU = NormalUnitSelection(Setting, ltSeries, ltIDU, ODUDgnContext, _Mes, IsSysEmpty);
                        break;
                    case ODUSelectionType.OneSetFreshAir:
                        ODU = OneSetFreshAirSelection(Setting, ltSeries, ltIDU, ODUDgnContext);
                        break;
                    case ODUSelectionType.OneSetAHUKIT:
                    case ODUSelectionType.OnlyAHUKIT:
                        ODU = OnlyAHUKITSelection(Setting, ltSeries, ltIDU, ODUDgnContext, _Mes, IsSysEmpty);
                        break;
                    case ODUSelectionType.OnlyFreshAir:
                        ODU = OnlyFreshAirSelection(Setting, ltSeries, ltIDU, ODUDgnContext, _Mes, IsSysEmpty);
                        break;
                    case ODUSelectionType.UMatch:
                        ODU = UmatchUnitSelect(Setting, ltSeries, ltIDU, ODUDgnContext, _Mes);
                        break;
                    default:
                        // An unhandled type is only logged; ODU stays the blank instance made at
                        // the top, so the failure branch below fills it in.
                        VRFHelper.Logger.Log(LogType.Error, "SelectUnit(): 缺少相应的选型规则处理" + SelectionType.ToString());
                        break;
                }
                //选型计算后判断
                CheckAfterSelect(ltSeries, ODU, ODUDgnContext, ltIDU, SelectionType, _Mes, IsSysEmpty);
            }

            //如果没有得到系统信息，则返回室内机型号为空的室外机信息
            if (string.IsNullOrEmpty(ODU.m_strModel))
            {
                //选型失败返回信息
                ODU.m_strImgName = "FailedUnit";
                // The placeholder basic unit carries the FailedUnit image and top-view names, so a
                // failed result still has one basic unit to show. The series flag is copied from
                // the design context. This branch also runs when CheckBeforeSelect rejected the
                // input, because ODU then still has no model.
                BasicUnit basicUnit = new BasicUnit();
                basicUnit.m_strImgName = "FailedUnit";
                basicUnit.m_TopViewType = "FailedUnit";
                ODU.m_obBasicUnits.Add(basicUnit);
                ODU.m_strSeriesFlag = ODUDgnContext.m_strSeriesFlag;
            }

            // The two possible outcomes differ only in whether m_strModel is empty.
            // CheckAfterSelect's return value is not used; its warnings reach the caller through
            // _Mes.
            return ODU;
        }
        #endregion

        #region [调整室外机容量]
        /// <summary>
        /// 室外机容量调整
        /// </summary>
        /// <returns></returns>
        public BaseODUInfo ModifyOutdoorUnitCapacity(CalcSetting Setting, BaseODUInfo ODU, BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU)
        {
            // Pure delegation to the ODUCalcHelper singleton; this class adds no logic to the
            // capacity adjustment.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            return oduHelper.ModifyOutdoorUnitCapacity(Setting, ODU, ODUDgnContext, ltIDU);
        }
        #endregion

        #region [容量配比放大比例调整]
        /// <summary>
        /// 容量配比放大比例调整
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="Series"></param>
        /// <param name="ltIDU"></param>
        /// <param name="CapaRatioUpBound"></param>
        /// <returns></returns>
        public CapaRange GetCapaRange(ODUSeries Series, List<BaseIDUInfo> ltIDU, double CapaRatioUpBound = 0)
        {
            // The bounds are set in priority order. UMatch pins both bounds to 1. A heat-pump
            // series gets 0.8 to 1.1 whatever the selection type. Any other series takes its
            // bounds from the selection type.
            CapaRange range = new CapaRange();
            //判断选型规则
            ODUSelectionType SelectionType = GetSelectionType(ltIDU);

            // The selection type is worked out again from ltIDU here, so this method gives the
            // same answer whether or not the caller already holds the type. Only the passed
            // series' function type is read; callers pass ltSeries[0].
            if (SelectionType == ODUSelectionType.UMatch)
            {
                range.high = 1;
                range.low = 1;
            }
            else if (Series.m_ODUType.m_FuncType == FuncType.Heatpump)
            {
                // This heat-pump range also covers fresh-air and AHUKIT systems, so for heat pumps
                // the per-type table below is never consulted.
                range.high = 1.1;
                range.low = 0.8;
            }
            else
            {
                // The UMatch case inside this switch is never reached, because the first branch
                // already handles UMatch. For it and the default case, range keeps whatever bounds
                // a new CapaRange has.
                switch (SelectionType)
                {
                    case ODUSelectionType.Normal:
                        // Normal systems get the widest upper bound. For example, a ratio of 1.3
                        // passes here, but it fails for any fresh-air type, whose upper bound is
                        // 1.0.
                        range.high = 1.35;
                        range.low = 0.5;
                        break;
                    case ODUSelectionType.OneSetFreshAir:
                        range.high = 1.0;
                        range.low = 0.5;
                        break;
                    case ODUSelectionType.OnlyFreshAir:
                    case ODUSelectionType.HaveFreshAir:
                    case ODUSelectionType.HaveFreshAHUKIT:
                        range.high = 1.0;
                        range.low = 0.5;
                        break;
                    case ODUSelectionType.OnlyAHUKIT:
                    case ODUSelectionType.HaveAHUKIT:
                        // AHUKIT systems, whether the only indoor unit, all units or mixed with
                        // others, share the 0.5 to 1.1 band.
                        range.high = 1.1;
                        range.low = 0.5;
                        break;
                    case ODUSelectionType.OneSetAHUKIT:
                        range.high = 1.1;
                        range.low = 0.5;
                        break;
                    case ODUSelectionType.UMatch:
                        break;
                    default:
                        break;
                }
            }
            //系统配比调整
            if (CapaRatioUpBound != 0)
            {
                // A nonzero CapaRatioUpBound replaces only the upper bound. For example, passing
                // 1.2 on a Normal cooling series gives 0.5 to 1.2. The default 0 keeps the table
                // value; SelectUnit and the manual path both call with the default.
                range.high = CapaRatioUpBound;
            }
            return range;
        }
        #endregion

        #region [手动选室外机]
        /// <summary>
        /// 手动选中室外机
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <returns></returns>
        public List<BaseODUInfo> GetOutdoorUnitForManualSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, CapaRange Range, List<BasicUnit> ltBasicUnit)
        {
            //初始化返回室外机选型结果
            List<BaseODUInfo> ltReturnODU = new List<BaseODUInfo>();
            //由于一次侧负荷主要是由末端的制冷负荷确定的，因此在进行一次侧负荷放大为1.35倍时首先利用选择出的室内机制冷能力和设定的上下限值，进行一次侧负荷的上下限界的计算。
            ODUDgnContext.m_SysCapaRatioRange = GetCapaRange(ltSeries[0], ltIDU);
            //判断选型规则
            ODUSelectionType SelectionType = GetSelectionType(ltIDU);

            // Manual selection runs no CheckBeforeSelect and no CheckAfterSelect. The caller's
            // Range and ltBasicUnit decide the final filter, while the context's range is still
            // refreshed above for the capacity adjustment.
            switch (SelectionType)
            {
                case ODUSelectionType.Normal:
                case ODUSelectionType.HaveAHUKIT:
                case ODUSelectionType.HaveFreshAir:
                case ODUSelectionType.HaveFreshAHUKIT:
                    ltReturnODU = NormalUnitManualSelection(Setting, ltSeries, ltIDU, ODUDgnContext, Range, ltBasicUnit);
                    break;
                case ODUSelectionType.OneSetFreshAir:
                    ltReturnODU = OneSetFreshAirManualSelection(Setting, ltSeries, ltIDU, Range, ODUDgnContext, ltBasicUnit);
                    break;
                case ODUSelectionType.OneSetAHUKIT:
                case ODUSelectionType.OnlyAHUKIT:
                    ltReturnODU = OnlyAHUKITManualSelection(Setting, ltSeries, ltIDU, ODUDgnContext, Range, ltBasicUnit);
                    break;
                case ODUSelectionType.OnlyFreshAir:
                    ltReturnODU = OnlyFreshAirManualSelection(Setting, ltSeries, ltIDU, ODUDgnContext, Range, ltBasicUnit);
                    break;
                case ODUSelectionType.UMatch:
                    break;
                default:
                    break;
            }

            // The list is empty for UMatch, for unknown types, or when no catalog unit passes the
            // filters; it can also hold several candidates.
            return ltReturnODU;
        }
        #endregion

        #region [室外机组选型辅助函数]
        /// <summary>
        /// 获取室外机组选择规则
        /// </summary>
        /// <returns></returns>
        public ODUSelectionType GetSelectionType(List<BaseIDUInfo> ltIDU)
        {
            // The tests below are ordered and return at the first match, so a single indoor unit
            // whose flag holds both "AHUKIT" and "FreshAir" counts as OneSetFreshAir. An empty
            // list fails every test and ends as Normal.
            int n_ltIDUCount = ltIDU.Count;
            // Units with a null series flag are counted in neither total. The matches are plain
            // case-sensitive substring tests on the flag.
            int n_ltIDUCountAHUKIT = ltIDU.Count(item => item.m_strSeriesFlag != null && item.m_strSeriesFlag.Contains("AHUKIT"));
            // A unit counts as fresh air if its flag contains any one of the three substrings
            // "FreshAir", "ERV" or "Fresh Air".
            int n_ltIDUCountFreshAir = ltIDU.Count(item => item.m_strSeriesFlag != null && (item.m_strSeriesFlag.Contains("FreshAir") || item.m_strSeriesFlag.Contains("ERV") || item.m_strSeriesFlag.Contains("Fresh Air")));

            //如果选择的室内机的数量为1，并且室内机的数量等于和新风机数量相等，则选型类型为一拖一新风机（HE120WK(Vrf)(G), DE160WK(Vrf)）
            if (n_ltIDUCount == 1 && n_ltIDUCount == n_ltIDUCountFreshAir)
            {
                // This is the one-to-one case: exactly one indoor unit, and it is a fresh-air
                // unit.
                return ODUSelectionType.OneSetFreshAir;
            }
            //如果选择的室内机的数量为1，并且室内机的数量等于和AHUKIT数量相等，则选型类型为一拖一AHUKIT（ASGZ0.2EB, ASGZ0.35EB, ASGZ0.5EB, ASGZ0.8EB, ASGZ1.0EB, ASGZ1.5EB, ASGZ2.0EBD, ASGZ3.0EBD, ASGZ4.0EBD, ASGZ6.0EBD, ASGZ8.0EBD, ASGZ10EBD, ASGZ12EBD, ASGZ14EBD, ASGZH2.0EBD, ASGZH3.0EBD, ASGZH4.0EBD, ASGZH6.0EBD, ASGZH8.0EBD, ASGZH10EBD）
            if (n_ltIDUCount == 1 && n_ltIDUCount == n_ltIDUCountAHUKIT)
            {
                return ODUSelectionType.OneSetAHUKIT;
            }
            //如果选择的室内机的数量大于0并且室内机的数量等于新风机数量，则选型类型为只有新风机（HE120WK(Vrf)(G), DE160WK(Vrf)）
            if (n_ltIDUCount == n_ltIDUCountFreshAir && n_ltIDUCount > 0)
            {
                // Only reached with two or more units, because the single-unit cases returned
                // above.
                return ODUSelectionType.OnlyFreshAir;
            }
            //如果选择的室内机的数量大于0并且室内机的数量等于AHUKIT数量，则选型类型为只有AHUKIT（ASGZ0.2EB, ASGZ0.35EB, ASGZ0.5EB, ASGZ0.8EB, ASGZ1.0EB, ASGZ1.5EB, ASGZ2.0EBD, ASGZ3.0EBD, ASGZ4.0EBD, ASGZ6.0EBD, ASGZ8.0EBD, ASGZ10EBD, ASGZ12EBD, ASGZ14EBD, ASGZH2.0EBD, ASGZH3.0EBD, ASGZH4.0EBD, ASGZH6.0EBD, ASGZH8.0EBD, ASGZH10EBD）
            if (n_ltIDUCount == n_ltIDUCountAHUKIT && n_ltIDUCount > 0)
            {
                return ODUSelectionType.OnlyAHUKIT;
            }
            //如果室内机的数量不等于新风机数量，并且室内机中有新风机，则选型类型为含有新风机（同时含有AHUKIT时为含有新风机和AHUKIT）
            if (n_ltIDUCount != n_ltIDUCountFreshAir && n_ltIDUCountFreshAir > 0)
            {
                // Worked example: three indoor units, one flagged fresh air and one flagged
                // AHUKIT. They are not all fresh air and the fresh count is 1, so the AHUKIT count
                // of 1 gives HaveFreshAHUKIT.
                if (n_ltIDUCountAHUKIT > 0)
                {
                    return ODUSelectionType.HaveFreshAHUKIT;
                }
                return ODUSelectionType.HaveFreshAir;
            }
            //如果室内机的数量不等于AHUKIT数量，并且室内机中有AHUKIT，则选型类型为含有AHUKIT（ASGZ0.2EB, ASGZ0.35EB, ASGZ0.5EB, ASGZ0.8EB, ASGZ1.0EB, ASGZ1.5EB, ASGZ2.0EBD, ASGZ3.0EBD, ASGZ4.0EBD, ASGZ6.0EBD, ASGZ8.0EBD, ASGZ10EBD, ASGZ12EBD, ASGZ14EBD, ASGZH2.0EBD, ASGZH3.0EBD, ASGZH4.0EBD, ASGZH6.0EBD, ASGZH8.0EBD, ASGZH10EBD）
            if (n_ltIDUCount != n_ltIDUCountAHUKIT && n_ltIDUCountAHUKIT > 0)
            {
                // Reached only when no fresh-air unit exists, since any fresh-air unit returned
                // above.
                return ODUSelectionType.HaveAHUKIT;
            }
            //如果选择的室内机的数量不等于0，并且室内机系列标识含有"-u"
            if (n_ltIDUCount > 0 && ltIDU[0].m_strSeriesFlag != null && ltIDU[0].m_strSeriesFlag.Contains("-u"))
            {
                // Only the first indoor unit's flag is tested for "-u". This runs after every
                // fresh-air and AHUKIT test, so a "-u" system that contains such units is never
                // classed as UMatch.
                return ODUSelectionType.UMatch;
            }
            //不是新风机的室内机，则选型类型为正常机组选型（HE080WK, DE120W, DE160W）
            return ODUSelectionType.Normal;
        }
        #endregion

        #region [获得所有室外机对象]
        /// <summary>
        /// 筛选当前系列所在系列对应的电源和定频类型对应的室外机台数
        /// </summary>
        /// <param name="ltODUSeries"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        List<BaseODUInfo> GetAllOutdoorUnits(List<ODUSeries> ltODUSeries, BaseODUDgnContext ODUDgnContext)
        {
            // A series is kept when its function type equals the context's and either of its two
            // electric sources matches the context's source. The sources are compared as strings
            // through ToString.
            List<BaseODUInfo> ltReturn = new List<BaseODUInfo>();
            List<ODUSeries> ltSeries = ltODUSeries.FindAll(
                item => item.m_ODUType.m_FuncType == ODUDgnContext.m_FuncType
                    && (item.m_ElectricSource1.ToString() == ODUDgnContext.m_ElectricSource.ToString()
                        || item.m_ElectricSource2.ToString() == ODUDgnContext.m_ElectricSource.ToString())
            );

            // Units come out in series order and then in catalog order within each series; the
            // filters later receive this order.
            foreach (ODUSeries serie in ltSeries)
            {
                foreach (BaseODUInfo ODU in serie.m_ltODU)
                {
                    // Each unit is deep-copied, so later capacity adjustment and ratio writes land
                    // on the copies and leave the series' m_ltODU untouched.
                    ltReturn.Add(VRFHelper.DeepCopy<BaseODUInfo>(ODU));
                }
            }
            // Returns an empty list when no series matches power and function type, and every
            // later filter then works on nothing.
            return ltReturn;
        }
        #endregion

        #region [正常选择]
        /// <summary>
        /// 正常选型
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        BaseODUInfo NormalUnitSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, Mes _Mes, bool IsSysEmpty = false)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // The pipeline narrows step by step: adjust capacity, keep units inside the context's
            // ratio range, keep units meeting the cooling requirement, rank by series priority,
            // then pick the minimum unit.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();

            //2.调整所有室外机容量 (计算方式为 总室内机容量<=>判定范围 * 室外机乘法系数 * (室外机频率 / 室外机理论频率 * (室外机现场实际长度 - 制冷时容量衰减基础长度, 为0 或为负数, 则为1) * (实际室内外高度差 / 制热时容量衰减基础高差, 为0 或为负数, 则为1))
            ltAllODU = oduHelper.ModifyAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);

            //3.筛选出容量up和down的在1.35 - 0.5倍之间的室外机的列表。容量配比计算
            List<BaseODUInfo> ltUpAndDownRatioUnit = FilterHepler.FilterUnit_SatifyDgnCapaRatio(ltAllODU, ODUDgnContext);

            //4.筛选出上述室外机列表中，大于制冷需求0.99倍的所有室外机列表（根据机型计算制冷需求）
            List<BaseODUInfo> ltSatifyCapaReqODU = FilterHepler.FilterUnit_SatifyCapaReqForNoramlUnit(Setting, ltUpAndDownRatioUnit, ODUDgnContext);

            //5.对依据之前的条件选出来的所有室外机机型进行优先级排序
            List<BaseODUInfo> ltUnitForPriority = FilterHepler.FilterUnit_PriorityUnit(ltSeries, ltSatifyCapaReqODU);

            //6.从4的室外机列表中选出额定制冷量最小的机型
            BaseODUInfo tempODU = FilterHepler.FilterUnit_MinUnit(ltUnitForPriority);

            // The check receives the sizes of the ratio-filtered and requirement-filtered lists
            // along with the warning sink and IsSysEmpty. When it returns false, the picked unit's
            // type is set to the first series' type.
            if (!CheckHelper.CheckODUSelection(ltUpAndDownRatioUnit.Count, ltSatifyCapaReqODU.Count, _Mes, IsSysEmpty))
                tempODU.m_ODUType = ltSeries[0].m_ODUType;

            //7.深拷贝，确保返回的对象被修改不会影响原始数据 返回找到符合条件的所有室外机对象列表
            BaseODUInfo ODU = VRFHelper.DeepCopy<BaseODUInfo>(tempODU);
            // The extra deep copy means that later changes by the caller cannot reach the list
            // entries built during this call.
            return ODU;
        }
        #endregion

        #region [手动选择]
        /// <summary>
        /// Umatch选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        BaseODUInfo UmatchUnitSelect(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, Mes _Mes)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // Capacity here is adjusted by the UMatch variant, which works from a
            // minimum-coefficient combination instead of the plain indoor total.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();

            //2.根据室内室外机最小系数比匹配最大值，再来调整所有室外机容量 (总室内机容量【总室内机容量等于各室内机名义冷量之和/查表得到“最小系数组合计算”系数】<=>判定范围 * 室外机乘法系数 * (修正系数（室外机频率 / 室外机理论频率 * (室外机现场实际长度 - 制冷时容量衰减基础长度, 为0 或为负数, 则为1) * (实际室内外高度差 / 制热时容量衰减基础高差, 为0 或为负数, 则为1))
            ltAllODU = oduHelper.ModifyUmatchAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);
            //3.筛选出容量up和down的在1 - 1倍之间的室外机的列表。容量配比计算
            ODUDgnContext.m_douDgnCapaRatio = 1;
            // Setting m_douDgnCapaRatio to 1 changes the shared design context before the ratio
            // filter reads it, and the value remains in the context after this method returns.
            List<BaseODUInfo> ltUpAndDownRatioUnit = FilterHepler.FilterUnit_SatifyDgnCapaRatio(ltAllODU, ODUDgnContext);
            //4.对依据之前的条件选出来符合匹配系数的所有室外机机型进行优先级排序
            List<BaseODUInfo> ltUmatchIDUSysUnit = FilterHepler.FilterUnit_IdumatchOdu(Setting, ltUpAndDownRatioUnit, ODUDgnContext, ltIDU, _Mes);

            // The IDU-match filter gets the whole warning sink and the indoor list, so its results
            // already reflect how well the indoor units match the outdoor unit.
            List<BaseODUInfo> ltUnitForPriority = FilterHepler.FilterUnit_PriorityUnit(ltSeries, ltUmatchIDUSysUnit);

            // Only the warnings from this count check are kept; its return value does not change
            // the result.
            CheckHelper.CheckODUUmatchSelection(ltUpAndDownRatioUnit.Count, ltUmatchIDUSysUnit.Count, _Mes);

            //5.深拷贝，确保返回的对象被修改不会影响原始数据 返回找到符合条件的所有室外机对象列表
            BaseODUInfo ODU = new BaseODUInfo();
            // The first matched unit is deep-copied; with no match, the blank BaseODUInfo goes
            // back and SelectUnit's failure branch takes over.
            if (ltUmatchIDUSysUnit != null && ltUmatchIDUSysUnit.Count > 0)
            {
                ODU = VRFHelper.DeepCopy<BaseODUInfo>(ltUmatchIDUSysUnit[0]);
                return ODU;
            }
            return ODU;
        }
        /// <summary>
        /// 一拖一新风机选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        BaseODUInfo OneSetFreshAirSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // Unlike the other routines, nothing is adjusted before filtering here. The catalog
            // copies are ranked first and matched against the single fresh-air indoor unit.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
            //对依据之前的条件选出来符合匹配系数的所有室外机机型进行优先级排序
            List<BaseODUInfo> ltUnitForPriority = FilterHepler.FilterUnit_PriorityUnit(ltSeries, ltAllODU);

            //2.室外机室内机桥接的匹配系数筛选
            if (ltIDU[0].m_IDUType == IDUType.FreshAir_D || ltIDU[0].m_iSeriesID == 10)
            {
                // Indoor type FreshAir_D or series id 10 uses the dedicated one-set filter, and
                // every other fresh-air unit uses the matching filter. The same condition decides
                // the extra check in CheckAfterSelect.
                ltAllODU = FilterHepler.FilterUnit_FreshAirForOneSetFreshAir(ltIDU[0], ltUnitForPriority, ODUDgnContext);
            }
            else
            {
                ltAllODU = FilterHepler.FilterUnit_MatchFreshAirForOneSetFreshAir(ltIDU[0], ltUnitForPriority, ODUDgnContext);
            }

            BaseODUInfo ODU = new BaseODUInfo();
            //筛选数量不为0时，调整室外机容量
            if (ltAllODU.Count > 0)
            {
                // Only ltAllODU[0], the first unit the filter returns, has its capacity adjusted
                // and is returned.
                ODU = oduHelper.ModifyOutdoorUnitCapacity(Setting, ltAllODU[0], ODUDgnContext, ltIDU);
            }
            //筛选数量为0时，室外机类型取第一个系列的类型
            else
            {
                // No model is set on this branch, so SelectUnit treats the result as a failure
                // while the type still shows the first series.
                ODU.m_ODUType = ltSeries[0].m_ODUType;
            }
            return ODU;
        }
        /// <summary>
        /// 只有新风机选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        BaseODUInfo OnlyFreshAirSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, Mes _Mes, bool IsSysEmpty = false)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // Unlike the normal routine, this path has no cooling-requirement filter; it goes
            // straight from the ratio filter to ranking and the minimum pick.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();

            //2.调整所有室外机容量 (计算方式为 总室内机容量<=>判定范围 * 室外机乘法系数 * (实际室内外高度差 / 制热时容量衰减基础高差, 为0 或为负数, 则为1)
            List<BaseODUInfo> ltModify = oduHelper.ModifyAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);
            //3.筛选出容量up和down的在1.35 - 0.5倍之间的室外机的列表。容量配比计算
            List<BaseODUInfo> ltUpAndDownRatioUnit = FilterHepler.FilterUnit_SatifyDgnCapaRatio(ltAllODU, ODUDgnContext);
            //4.对依据之前的条件选出来的所有室外机机型进行优先级排序
            List<BaseODUInfo> ltUnitForPriority = FilterHepler.FilterUnit_PriorityUnit(ltSeries, ltUpAndDownRatioUnit);

            //5.从4的室外机列表中选出额定制冷量最小的机型
            BaseODUInfo tempODU = FilterHepler.FilterUnit_MinUnit(ltUnitForPriority);

            // Here the check gets the size of the list returned by the capacity adjustment and the
            // size of the ratio-filtered list. A false result sets the picked unit's type from the
            // first series.
            if (!CheckHelper.CheckODUSelection(ltModify.Count, ltUpAndDownRatioUnit.Count, _Mes, IsSysEmpty))
                tempODU.m_ODUType = ltSeries[0].m_ODUType;
            // Returned without the final DeepCopy used in NormalUnitSelection; the units already
            // come from the copies made by GetAllOutdoorUnits.
            return tempODU;
        }
        /// <summary>
        /// 只有AHUKIT选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        BaseODUInfo OnlyAHUKITSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, Mes _Mes, bool IsSysEmpty = false)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // Runs the same five steps as NormalUnitSelection, including the 0.99
            // cooling-requirement filter, for both OnlyAHUKIT and OneSetAHUKIT.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();

            //2.调整所有室外机容量 (计算方式为 总室内机容量<=>判定范围 * 室外机乘法系数 * (室外机频率 / 室外机理论频率 * (室外机现场实际长度 - 制冷时容量衰减基础长度, 为0 或为负数, 则为1) * (实际室内外高度差 / 制热时容量衰减基础高差, 为0 或为负数, 则为1))
            ltAllODU = oduHelper.ModifyAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);

            //3.筛选出容量up和down的在1.35 - 0.5倍之间的室外机的列表。容量配比计算
            List<BaseODUInfo> ltUpAndDownRatioUnit = FilterHepler.FilterUnit_SatifyDgnCapaRatio(ltAllODU, ODUDgnContext);
            //4.筛选出上述室外机列表中，大于制冷需求0.99倍的所有室外机列表（根据机型计算制冷需求）
            List<BaseODUInfo> ltSatifyCapaReqODU = FilterHepler.FilterUnit_SatifyCapaReqForNoramlUnit(Setting, ltUpAndDownRatioUnit, ODUDgnContext);
            //5.对依据之前的条件选出来的所有室外机机型进行优先级排序
            List<BaseODUInfo> ltUnitForPriority = FilterHepler.FilterUnit_PriorityUnit(ltSeries, ltSatifyCapaReqODU);

            //6.从4的室外机列表中选出额定制冷量最小的机型
            BaseODUInfo tempODU = FilterHepler.FilterUnit_MinUnit(ltUnitForPriority);

            // Same count check and type fallback as in the normal routine, fed with the
            // ratio-filtered and requirement-filtered counts.
            if (!CheckHelper.CheckODUSelection(ltUpAndDownRatioUnit.Count, ltSatifyCapaReqODU.Count, _Mes, IsSysEmpty))
                tempODU.m_ODUType = ltSeries[0].m_ODUType;
            // Returned without an extra deep copy, as in the fresh-air-only routine.
            return tempODU;
        }
        #endregion
        #region [按照手选调整后的室外机容量和容量配比范围以及要求机型，进行选型]

        /// <summary>
        /// 过滤室外机，过滤范围为 室外机最终能力满足容量配比上下限，且机型为基础机型
        /// </summary>
        /// <param name="ltODU">待过滤的室外机集合</param>
        /// <param name="Range">选择的范围</param>
        /// <param name="ltBasicUnit">要求的基础机型</param>
        /// <returns></returns>
        List<BaseODUInfo> FilterOutdoorUnitSatifyCapaRangeAndTargetBaiscUnit(List<BaseODUInfo> ltODU, CapaRange Range, List<BasicUnit> ltBasicUnit)
        {
            // A unit passes when its own model, or the model of any of its basic units, matches a
            // requested basic model, and its m_douActualCapaRatio lies within Range with both ends
            // included. For example, with 0.5 to 1.35, a ratio of 1.35 passes and 1.36 fails. An
            // empty ltBasicUnit rejects every unit.
            List<BaseODUInfo> ltFilter = ltODU.FindAll(item =>
             ((ltBasicUnit.Any(s => s.m_strModel == item.m_strModel)
             || item.m_obBasicUnits.Any(p => ltBasicUnit.Any(s => s.m_strModel == p.m_strModel)))
               && Range.low <= item.m_douActualCapaRatio) && item.m_douActualCapaRatio <= Range.high);
            // FindAll keeps the input order, so any ranking done before this call survives.
            return ltFilter;
        }
        /// <summary>
        /// 正常选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        List<BaseODUInfo> NormalUnitManualSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, CapaRange Range, List<BasicUnit> ltBasicUnit)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // The manual path skips the context ratio filter, the requirement filter and ranking;
            // the caller's Range and basic models take their place.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();

            //2.调整所有室外机容量 (计算方式为 总室内机容量<=>判定范围 * 室外机乘法系数 * (室外机频率 / 室外机理论频率 * (室外机现场实际长度 - 制冷时容量衰减基础长度, 为0 或为负数, 则为1) * (实际室内外高度差 / 制热时容量衰减基础高差, 为0 或为负数, 则为1))
            ltAllODU = oduHelper.ModifyAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);
            //3.筛选出室外机字符串含有手选室外机型号，并且最终减那里满足手选室外机的容量配比汇总
            ltAllODU = FilterOutdoorUnitSatifyCapaRangeAndTargetBaiscUnit(ltAllODU, Range, ltBasicUnit);

            // Every adjusted unit that passes is returned, so the caller receives a candidate
            // list, not one pick.
            return ltAllODU;
        }
        /// <summary>
        /// 一拖一新风机选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        List<BaseODUInfo> OneSetFreshAirManualSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, CapaRange Range, BaseODUDgnContext ODUDgnContext, List<BasicUnit> ltBasicUnit)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // Ranking and fresh-air matching happen before the capacity adjustment, the reverse of
            // the normal manual path, so capacity is adjusted only for matched units.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
            //对依据之前的条件选出来符合匹配系数的所有室外机机型进行优先级排序
            List<BaseODUInfo> ltUnitForPriority = FilterHepler.FilterUnit_PriorityUnit(ltSeries, ltAllODU);

            //2.室外机室内机桥接的匹配系数筛选
            if (ltIDU[0].m_IDUType == IDUType.FreshAir_D || ltIDU[0].m_iSeriesID == 10)
            {
                // The same FreshAir_D or series-10 split as in OneSetFreshAirSelection, so manual
                // and automatic choices draw on the same pool.
                ltAllODU = FilterHepler.FilterUnit_FreshAirForOneSetFreshAir(ltIDU[0], ltUnitForPriority, ODUDgnContext);
            }
            else
            {
                ltAllODU = FilterHepler.FilterUnit_MatchFreshAirForOneSetFreshAir(ltIDU[0], ltUnitForPriority, ODUDgnContext);
            }

            //调整所有室外机容量
            ltAllODU = oduHelper.ModifyAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);
            //3.筛选出室外机字符串含有手选室外机型号，并且最终减那里满足手选室外机的容量配比汇总
            ltAllODU = FilterOutdoorUnitSatifyCapaRangeAndTargetBaiscUnit(ltAllODU, Range, ltBasicUnit);
            // Unlike the automatic one-set routine, this keeps every matched unit that fits Range,
            // not just the first.
            return ltAllODU;
        }
        /// <summary>
        /// 只有新风机选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        List<BaseODUInfo> OnlyFreshAirManualSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, CapaRange Range, List<BasicUnit> ltBasicUnit)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // No fresh-air matching or ranking is applied here; only capacity adjustment and the
            // caller's range and model filter.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            //调整所有室外机容量
            ltAllODU = oduHelper.ModifyAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);
            //2.筛选出室外机字符串含有手选室外机型号，并且最终减那里满足手选室外机的容量配比汇总
            ltAllODU = FilterOutdoorUnitSatifyCapaRangeAndTargetBaiscUnit(ltAllODU, Range, ltBasicUnit);
            // The list keeps catalog order from GetAllOutdoorUnits, since no ranking step runs on
            // this path.
            return ltAllODU;
        }
        /// <summary>
        /// 只有AHUKIT选择
        /// </summary>
        /// <param name="Setting"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <returns></returns>
        List<BaseODUInfo> OnlyAHUKITManualSelection(CalcSetting Setting,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU, BaseODUDgnContext ODUDgnContext, CapaRange Range, List<BasicUnit> ltBasicUnit)
        {
            //1.找到对应的电源，和对应驱动方式的室外机信息
            List<BaseODUInfo> ltAllODU = GetAllOutdoorUnits(ltSeries, ODUDgnContext);

            // Identical in steps to the normal manual path; the AHUKIT-specific checks only run on
            // the automatic path.
            ODUCalcHelper oduHelper = ODUCalcHelper.GetInstance();
            ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
            //2.调整所有室外机容量 (计算方式为 总室内机容量<=>判定范围 * 室外机乘法系数 * (室外机频率 / 室外机理论频率 * (室外机现场实际长度 - 制冷时容量衰减基础长度, 为0 或为负数, 则为1) * (实际室内外高度差 / 制热时容量衰减基础高差, 为0 或为负数, 则为1))
            ltAllODU = oduHelper.ModifyAllUnitCapacity(Setting, ltAllODU, ODUDgnContext, ltIDU);
            //3.筛选出室外机字符串含有手选室外机型号，并且最终减那里满足手选室外机的容量配比汇总
            ltAllODU = FilterOutdoorUnitSatifyCapaRangeAndTargetBaiscUnit(ltAllODU, Range, ltBasicUnit);
            // The returned units are the adjusted copies, so their actual ratios already reflect
            // this system's indoor units.
            return ltAllODU;
        }
        #endregion

        #region [室外机选型 检查选型前检查]

        /// <summary>
        /// 机组选择前的检查
        /// </summary>
        /// <param name="ODUDgnContext"></param>
        /// <param name="ltSeries"></param>
        /// <param name="ltIDU"></param>
        /// <param name="SelectionType"></param>
        /// <param name="_Mes"></param>
        /// <param name="IsSysEmpty" >系统是否为空 为空</param>
        public bool CheckBeforeSelect(BaseODUDgnContext ODUDgnContext,
            List<ODUSeries> ltSeries, List<BaseIDUInfo> ltIDU,
            ODUSelectionType SelectionType, Mes _Mes, bool IsSysEmpty = false)
        {
            // IsSysEmpty skips every check and reports success without a message, so SelectUnit
            // goes on to selection and reads ltSeries[0] even with no indoor units.
            if (IsSysEmpty)
                return true;
            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();
            // Checks run in a fixed order and stop at the first failure, so each call adds at most
            // one warning. The empty-list case is tested before any helper looks at ltIDU.
            if (ltIDU.Count == 0)
            {
                _Mes.Add(MesType.Warn, "Info002");
                return false;
            }
            //(1)如果选择的室内机的型式和室外机系列型式匹配:
            //处理模块"SelectRawUnitByCooling_xiuzheng"中“手动处理匹配标志.txt”文件要求
            //例如:室内机系列为“热泵型”（DF071WV/A (Nor), DF090WV/A (Nor), DF120WV/A (Nor), DF140WV/A (Nor), DF160WV/A (Nor)）的所有室内机机型 “YH”；
            //例如:室内机系列为“制冷型”（DF071W/ASL(Nor), DF091W/ASL(Nor), DF112W/BSL1(Nor), DF140W/BSL1(Nor), DF160W/BSL1(Nor), DF180W/BSL1(Nor), DF200W/BSL1(Nor), DF225W/BSL1(Nor), DF250W/BSL1(Nor)）的所有室内机机型 “E”；
            if (!CheckHelper.CheckTransRefrigerant_IduOduMatchConfirm(ltSeries, ltIDU, SelectionType))
            {
                // Each failed rule adds one warning key to _Mes and returns false at once; later
                // rules are not evaluated.
                _Mes.Add(MesType.Warn, "Error048");
                return false;
            }
            //(2)室内机系列中新风机不能和AHUKIT同时存在
            if (!CheckHelper.CheckSysCanContainFreshAirUnit(ltSeries, ltIDU))
            {
                _Mes.Add(MesType.Warn, "Error025");
                return false;
            }
            //(3)室内机系列中不能存在ERV新风机和新风机两种同时存在
            if (!CheckHelper.CheckSysCanContainERVFreshAirUnit(ltSeries, ltIDU))
            {
                _Mes.Add(MesType.Warn, "Error037");
                return false;
            }
            //(4)如果室内机系列中存在NX450P新风机
            //那么正常的室内机和AHUKIT是不允许存在的或者反过来AHUKIT存在的时候，正常的室内机也是不允许存在的
            if (!CheckHelper.CheckIDU_Exist_FreshAir_NX450P_AndNormal(ltIDU))
            {
                // The message gets an air-volume value of 2500.0, given in calculation units and
                // converted to the user's display unit, together with the unit symbol.
                Units.WindVol dW = new Units.WindVol() { CalcValue = 2500.0 };
                _Mes.Add(MesType.Warn, "Error036", dW.UIValue, Units.UnitsSymbol.WindVolSymbol);
                return false;
            }
            //（5）如果室内机系列中存在AHUKIT选项，而室外机系列中不存在AHUKIT机型，则按照“单台室内机系列中某室内机型的AHUKIT选项.txt”的内容添加。
            if (!CheckHelper.CheckIDU_ExistAHUKITForHotWaterSys(ODUDgnContext, SelectionType))
            {
                // This rule reads only the design context and the selection type, not the indoor
                // list.
                _Mes.Add(MesType.Warn, "Error017");
                return false;
            }
            //（6）如果所有机组连接内机只有一台机组，而且是一拖一AHUKIT机型，那么选型方式设为1;
            if (!CheckHelper.CheckIDU_OnlyOneByOneAHUKIT(ltIDU, SelectionType))
            {
                // Several AHUKIT rules receive the selection type from GetSelectionType, so they
                // depend on that classification having run first.
                _Mes.Add(MesType.Warn, "Error002");
                return false;
            }
            //（7）如果所有机组连接室内侧机组只有一台而且是一拖多AHUKIT机型，那么选型方式设为2;
            if (!CheckHelper.CheckIDU_OnlyOneByMoreAHUKIT(ltIDU, SelectionType))
            {
                _Mes.Add(MesType.Warn, "Error003");
                return false;
            }
            //（8）如果所有连接内机中含有一台一拖多AHUKIT机型，那么选型方式设为3;
            if (!CheckHelper.CheckIDU_OneByMoreAHUKIT(ltIDU, SelectionType))
            {
                _Mes.Add(MesType.Warn, "Error028");
                return false;
            }
            //（9）如果所有连接内机中含有一台一拖多机型，那么选型方式设为4;
            if (!CheckHelper.CheckIDU_HaveAHUKIT(ltIDU, SelectionType))
            {
                _Mes.Add(MesType.Warn, "Error029");
                return false;
            }
            //（10）如果所有内机连接内新风机且为一对一的机型，由于原一对一新风机注册water AHU kit的选项，现再次设计出来，为此添加判断条件
            if (!CheckHelper.CheckIDU_FreshAirOnlyOneByOne(ltIDU, SelectionType))
            {
                Units.WindVol dW = new Units.WindVol() { CalcValue = 2500.0 };
                // Same 2500.0 air-volume argument as the earlier fresh-air rule, shown in the
                // display unit.
                _Mes.Add(MesType.Warn, "Error004", dW.UIValue, Units.UnitsSymbol.WindVolSymbol);
                return false;
            }
            //（11）热回收系列最大只支持28kW面板机，现对选型室内机进行容量判断 《机组选型逻辑判断》
            if (!CheckHelper.CheckHRSysIDUCapaOver28(ODUDgnContext, ltIDU))
            {
                // The capacity value 28.14, given in calculation units, is converted to the
                // display unit and passed with the capacity symbol.
                Units.Energy ES = new Units.Energy() { CalcValue = 28.14 };
                _Mes.Add(MesType.Warn, "Error026", ES.UIValue_Capa, Units.UnitsSymbol.CapacitySymbol);
                return false;
            }
            //（12）判断当前室内机系列是否允许和XRZ通讯模块相连
            if (!CheckHelper.CheckSystemIsAllowConnectToXRZ(ODUDgnContext, ltIDU))
            {
                // Last rule in the chain; reaching it means every earlier rule passed.
                _Mes.Add(MesType.Warn, "Error100");
                return false;
            }
            // Only a true result lets SelectUnit set the ratio range and run a selection routine.
            return true;
        }
        #endregion

        #region [室外机选型 检查选型后检查]
        /// <summary>
        /// 机组选择后的检查
        /// </summary>
        /// <param name="ltSeries"></param>
        /// <param name="ODU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <param name="ltIDU"></param>
        /// <param name="SelectionType"></param>
        /// <param name="_Mes"></param>
        /// <param name="IsSysEmpty" >系统是否为空 为空</param>
        public bool CheckAfterSelect(List<ODUSeries> ltSeries, BaseODUInfo ODU, BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType, Mes _Mes, bool IsSysEmpty = false)
        {
            // A blank model means selection failed. The Error022 warning is suppressed for an
            // empty system, but false is still returned.
            if (string.IsNullOrEmpty(ODU.m_strModel))
            {
                if(!IsSysEmpty)
                    _Mes.Add(MesType.Warn, "Error022");
                return false;
            }

            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();
            // The series is looked up by the picked unit's series id; the checks below run against
            // that series, not ltSeries[0].
            ODUSeries TargetSeries = ltSeries.FirstOrDefault(item => item.m_iSeriesID == ODU.m_iSeriesID);
            // One-set fresh-air results get an extra check: for FreshAir_D or series-10 indoor
            // units, the dedicated filter is run again on the target series' own catalog list.
            if (SelectionType == ODUSelectionType.OneSetFreshAir)
            {
                if (ltIDU[0].m_IDUType == IDUType.FreshAir_D || ltIDU[0].m_iSeriesID == 10)
                {
                    ODUFilteHelper FilterHepler = ODUFilteHelper.GetInstance();
                    List<BaseODUInfo> ltUnitForPriority = FilterHepler.FilterUnit_FreshAirForOneSetFreshAir(ltIDU[0], TargetSeries.m_ltODU, ODUDgnContext);
                    // Matching is by model string, so the picked copy is compared against the
                    // catalog entries and not by reference.
                    if (!ltUnitForPriority.Exists(item => item.m_strModel == ODU.m_strModel))
                    {
                        _Mes.Add(MesType.Warn, "ErrorMessage012");
                        return false;
                    }
                }

            }
            // Each helper takes _Mes by ref and adds its own warning. The chain stops at the first
            // false, so only one post-selection warning is added per call.
            if (!CheckHelper.CheckSeries_SatifyOperatedTemperature(TargetSeries, ODU, ODUDgnContext, ref _Mes))
                return false;
            if (!CheckHelper.CheckIDUCount(ODU, ltIDU, ref _Mes))
                return false;
            if (!CheckHelper.CheckIsIDUCountSatifyMini(ODU, ltIDU, ref _Mes))
                return false;
            if (!CheckHelper.CheckIsAllFreshAirCapacityOverLimit(ODU, ltIDU, SelectionType, ref _Mes))
                return false;
            //室内机组合数量超出最大限值判断
            if (!CheckHelper.CheckIsCombineAbleCheckLimit(TargetSeries, ODU, ltIDU, SelectionType, ref _Mes))
                return false;
            // A true result means every post-selection rule passed; SelectUnit does not use this
            // value.
            return true;
        }
        /// <summary>
        /// Umatch选择后检查
        /// </summary>
        /// <param name="ltSeries"></param>
        /// <param name="ODU"></param>
        /// <param name="ODUDgnContext"></param>
        /// <param name="ltIDU"></param>
        /// <param name="SelectionType"></param>
        /// <param name="_Mes"></param>
        /// <returns></returns>
        public bool CheckUmatchSelect(List<ODUSeries> ltSeries, BaseODUInfo ODU, BaseODUDgnContext ODUDgnContext, List<BaseIDUInfo> ltIDU, ODUSelectionType SelectionType,
               Mes _Mes)
        {
            // Unlike CheckAfterSelect, the warning is always added here; there is no empty-system
            // case.
            if (string.IsNullOrEmpty(ODU.m_strModel))
            {
                _Mes.Add(MesType.Warn, "Error022");
                return false;
            }

            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();
            // The target series is found by the unit's series id, as in CheckAfterSelect.
            ODUSeries TargetSeries = ltSeries.FirstOrDefault(item => item.m_iSeriesID == ODU.m_iSeriesID);

            // Only the operating-temperature rule is applied. SelectUnit runs CheckAfterSelect
            // even for UMatch results, not this method.
            if (!CheckHelper.CheckSeries_SatifyOperatedTemperature(TargetSeries, ODU, ODUDgnContext, ref _Mes))
                return false;
            return true;
        }
        /// <summary>
        /// 屋顶机选择后检查
        /// </summary>
        /// <param name="ltSeries"></param>
        /// <param name="roofTop"></param>
        /// <param name="ODUDgnContext"></param>
        /// <param name="_Mes"></param>
        /// <returns></returns>
        public bool CheckRoofTopSelect(List<IDUSeries> ltSeries, RoofTop roofTop, BaseODUDgnContext ODUDgnContext, Mes _Mes)
        {
            // Same blank-model rule as the outdoor checks, applied to a rooftop unit.
            if (string.IsNullOrEmpty(roofTop.m_strModel))
            {
                _Mes.Add(MesType.Warn, "Error022");
                return false;
            }

            ODUCheckHelper CheckHelper = ODUCheckHelper.GetInstance();
            // For rooftop units the series is looked up in an indoor-series list, by the rooftop's
            // series id.
            IDUSeries TargetSeries = ltSeries.FirstOrDefault(item => item.m_iSeriesID == roofTop.m_iSeriesID);

            // The same temperature helper is called with an indoor series and a RoofTop; this is
            // the only rule checked for rooftop units.
            if (!CheckHelper.CheckSeries_SatifyOperatedTemperature(TargetSeries, roofTop, ODUDgnContext, ref _Mes))
                return false;
            return true;
        }
        #endregion
    }
}
