/*
 * Selects storage water tanks and heat generators for hot-water and floor-heating systems on an
 * outdoor unit, and checks finished selections against that unit's limits. The methods read
 * per-model limits and catalogues through DBHotWaterHelper.GetInstance() and keep no per-call
 * state, so the single instance from GetInstance can be shared and its methods called in any
 * order. Tank selection sorts candidates by ascending volume. It then takes either the first
 * single tank that covers the requirement or the first combination of k tanks found by nested
 * scans, where k comes from the requirement and is capped by the model's count limit. Most check
 * methods report failures as error codes added to a Mes and return false, while generator
 * selection writes problems to VRFHelper.Logger instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;
using VRFCommon;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon.Units;
using VRFDataBase.Interface;
using VRFDataBase;
//热水机组地暖、热水系统选型核心类

namespace VRFSelectionLogic
{
    /// <summary>
    /// A singleton with no instance data. The constructor is private, so callers obtain the object
    /// only through GetInstance.
    /// </summary>
    [Serializable]
    public class HotWaterSelectHelper
    {
        /// <summary>
        /// Created lazily by GetInstance on the first call and reused for every call after that.
        /// </summary>
        private static HotWaterSelectHelper _Instance = null;
        private static DBHotWaterHelper waterHelper = null;
        /// <summary>
        /// Returns the shared instance and creates it if it does not exist yet. Because the class
        /// holds no per-call data, all callers can share this one object.
        /// </summary>
        public static HotWaterSelectHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new HotWaterSelectHelper();
            }
            return _Instance;
        }
        /// <summary>
        /// Kept private so that instances come only from GetInstance.
        /// </summary>
        private HotWaterSelectHelper()
        {


        }
        /// <summary>
        ///对储热水箱进行选型
        /// </summary>
        /// <param name="HWSys"></param>
        /// <param name="basicUnits"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public List<WaterTank> SelectWaterTank(HotWaterSystem HWSys, List<BasicUnit> basicUnits, Mes mes = null)
        {
            // The result list. It stays empty when the outdoor model is missing, a limit check
            // fails, no candidate tank exists, or neither a single tank nor a pair covers the
            // requirement.
            List<WaterTank> WaterTanks = new List<WaterTank>();
            // When the caller passes no Mes, errors go into a local one that the caller never
            // sees, and only the empty result signals the failure.
            if (mes == null)
            {
                mes = new Mes();
            }

            string odUnitModel = HWSys.m_strODUUnitModel;
            // Without an outdoor model no limits can be looked up, so the method returns an empty
            // list and adds no message.
            if (!string.IsNullOrEmpty(odUnitModel))
            {
                // This database helper supplies both the candidate tanks and the per-model limits
                // used below.
                IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                // The candidate set depends on the outdoor orientation, the solar connection,
                // heating use and the supplied basic units.
                List<WaterTank> allWaterTanks = dbHelper.GetWaterTank(HWSys.m_OutWindOrentation, HWSys.m_bSolarConnected, HWSys.m_bHeating, basicUnits);

                if (allWaterTanks.Count > 0)
                {
                    // The ascending volume order makes each later first-match search find the
                    // smallest suitable tank first. The inside-coil filter further down keeps this
                    // order because FindAll preserves it.
                    allWaterTanks = allWaterTanks.OrderBy(item => item.m_WaterTankVol.CalcValue).ToList();

                }
                //取出外机水箱限制
                double volumeLimit = dbHelper.GetWaterTanVolLimit(odUnitModel);
                // countLimit is the number of tanks the model allows. Only a limit of exactly 2
                // enables the pair search below; every other value falls through to single-tank
                // selection.
                int countLimit = dbHelper.GetWaterTankCountLimit(odUnitModel);

                // The unit's volume limit is compared with the total hot-water requirement, not
                // with any tank's volume. When the requirement is over the limit, Error018 is
                // added and the count check below is skipped.
                if (HWSys.m_douTotalHotWaterReq.CalcValue > volumeLimit)
                {
                    mes.Add(MesType.Error, "Error018");
                    return WaterTanks;
                }
                else if (HWSys.m_WaterTankCount > countLimit)
                {
                    // A requested tank count above the model's limit adds Error041 and stops
                    // selection before any tank is picked.
                    mes.Add(MesType.Error, "Error041");
                    return WaterTanks;
                }
                // Inside-coil tanks are preferred. If any exist, all other tanks are dropped; if
                // none exist, every candidate stays.
                if (allWaterTanks.FindAll(item => item.m_IsInSideCoil).Count > 0)
                {
                    allWaterTanks = allWaterTanks.FindAll(item => item.m_IsInSideCoil);
                }
                // This return also keeps Max from running on an empty sequence, which would throw
                // InvalidOperationException.
                if (allWaterTanks.Count == 0) return WaterTanks;
                // maxVolume tells whether any single tank can cover the requirement at all.
                double maxVolume = allWaterTanks.Max(item => item.m_WaterTankVol.CalcValue);

                if (countLimit == 2)
                {
                    // A positive difference means even the largest tank is too small, so two tanks
                    // are needed. If the requirement is more than twice the largest volume, no
                    // pair qualifies and the list stays empty with no message.
                    double difference = HWSys.m_douTotalHotWaterReq.CalcValue - maxVolume;
                    if (difference > 0)
                    {
                        // Scans ordered pairs in which the same tank may appear twice. The outer
                        // tank rises first, so the result is the first pair in that order, not
                        // necessarily the pair with the smallest total. Example: volumes 150, 200
                        // and 300 with a requirement of 400 try 150+150 = 300, then 150+200 = 350,
                        // then 150+300 = 450, so 150 and 300 are chosen.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                {
                                    WaterTanks.Add(aTank);
                                    WaterTanks.Add(aTankA);
                                    // This break leaves only the inner loop. The count test after
                                    // it ends the outer loop, so exactly two entries are stored.
                                    break;
                                }
                            }
                            // Once a pair is stored, the outer scan stops as well.
                            if (WaterTanks.Count > 0)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Because the list is ascending, this picks the smallest tank whose volume
                        // reaches the requirement. When the limit is 2 and one tank is enough,
                        // only one tank is returned.
                        WaterTank aTank = allWaterTanks.FirstOrDefault(item => item.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue);
                        if (aTank != null) WaterTanks.Add(aTank);
                    }
                }
                else
                {
                    // With any count limit other than 2, only one tank is picked. A requirement
                    // above every tank volume yields null here and an empty list with no message.
                    WaterTank aTank = allWaterTanks.FirstOrDefault(item => item.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue);
                    if (aTank != null) WaterTanks.Add(aTank);
                }
            }
            return WaterTanks;
        }
        /// <summary>
        ///对储热水箱进行选型
        /// </summary>
        /// <param name="HWSys"></param>
        /// <param name="Capa"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public List<WaterTank> HRSelectWaterTank(HRHotWaterSystem HWSys, Energy Capa, Mes mes = null)
        {
            // Heat-recovery variant. Its limits depend on the capacity Capa as well as the outdoor
            // model, and the number of tanks is derived from the requirement instead of being
            // checked against a requested count.
            List<WaterTank> WaterTanks = new List<WaterTank>();
            if (mes == null)
            {
                mes = new Mes();
            }

            string odUnitModel = HWSys.m_strODUUnitModel;
            if (!string.IsNullOrEmpty(odUnitModel))
            {
                IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                // Unlike SelectWaterTank, the catalogue lookup here takes no basic-unit list.
                List<WaterTank> allWaterTanks = dbHelper.HRGetWaterTank(HWSys.m_OutWindOrentation, HWSys.m_bSolarConnected, HWSys.m_bHeating);

                if (allWaterTanks.Count > 0)
                {
                    // Every search below depends on this ascending volume order, because each loop
                    // starts from the smallest tanks.
                    allWaterTanks = allWaterTanks.OrderBy(item => item.m_WaterTankVol.CalcValue).ToList();

                }
                //取出外机水箱限制
                double volumeLimit = dbHelper.GetHRWaterTanVolLimit(Capa, odUnitModel);
                // Only count limits of 6, 4 and 2 have a branch below. Any other value leaves the
                // result empty and adds no message.
                int countLimit = dbHelper.GetHRWaterTankCountLimit(Capa, odUnitModel);

                // A requirement above the volume limit adds Error018 and returns. This variant
                // does not check the system's requested tank count.
                if (HWSys.m_douTotalHotWaterReq.CalcValue > volumeLimit)
                {
                    mes.Add(MesType.Error, "Error018");
                    return WaterTanks;
                }
                // Unlike SelectWaterTank, this step always narrows to inside-coil tanks. If there
                // are none, no tank is selected.
                allWaterTanks = allWaterTanks.FindAll(item => item.m_IsInSideCoil);
                if (allWaterTanks.Count == 0) return WaterTanks;
                // The number of tanks needed is the requirement divided by this largest
                // inside-coil volume, rounded up.
                double maxVolume = allWaterTanks.Max(item => item.m_WaterTankVol.CalcValue);
                // With a limit of 6, a combination of k tanks is searched, where k can be any
                // value from 1 to 6.
                if (countLimit == 6)
                {
                    //取出最大热负荷的水箱，计算出几个

                    int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalHotWaterReq.CalcValue / maxVolume));
                    // Six nested loops scan ordered combinations with repetition, up to n^6 sums
                    // for n tanks. For example, five tanks give up to 15625 sums. The first
                    // combination in loop order whose total reaches the requirement is kept.
                    if (number == 6)
                    {
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                foreach (WaterTank aTankB in allWaterTanks)
                                {
                                    foreach (WaterTank aTankC in allWaterTanks)
                                    {
                                        foreach (WaterTank aTankD in allWaterTanks)
                                        {
                                            foreach (WaterTank aTankE in allWaterTanks)
                                            {
                                                if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue + aTankB.m_WaterTankVol.CalcValue + aTankC.m_WaterTankVol.CalcValue + aTankD.m_WaterTankVol.CalcValue + aTankE.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                                {
                                                    WaterTanks.Add(aTank);
                                                    WaterTanks.Add(aTankA);
                                                    WaterTanks.Add(aTankB);
                                                    WaterTanks.Add(aTankC);
                                                    WaterTanks.Add(aTankD);
                                                    WaterTanks.Add(aTankE);
                                                    // This break leaves only the innermost loop. Each
                                                    // enclosing level then sees a non-empty result and
                                                    // breaks in turn, so exactly one combination of six
                                                    // entries is stored.
                                                    break;

                                                }
                                            }
                                            if (WaterTanks.Count > 0)
                                            {
                                                break;
                                            }
                                        }
                                        if (WaterTanks.Count > 0) break;
                                    }
                                    if (WaterTanks.Count > 0) break;
                                }
                                if (WaterTanks.Count > 0) break;
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 5)
                    {
                        // The same scan with five tanks per combination. Example: a largest tank
                        // of 300 and a requirement of 1400 give 4.67, rounded up to 5.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                foreach (WaterTank aTankB in allWaterTanks)
                                {
                                    foreach (WaterTank aTankC in allWaterTanks)
                                    {
                                        foreach (WaterTank aTankD in allWaterTanks)
                                        {
                                            if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue + aTankB.m_WaterTankVol.CalcValue + aTankC.m_WaterTankVol.CalcValue + aTankD.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                            {
                                                WaterTanks.Add(aTank);
                                                WaterTanks.Add(aTankA);
                                                WaterTanks.Add(aTankB);
                                                WaterTanks.Add(aTankC);
                                                WaterTanks.Add(aTankD);
                                                break;

                                            }
                                            if (WaterTanks.Count > 0)
                                            {
                                                break;
                                            }
                                        }
                                        if (WaterTanks.Count > 0) break;
                                    }
                                    if (WaterTanks.Count > 0) break;
                                }
                                if (WaterTanks.Count > 0) break;
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 4)
                    {
                        // The same scan with four tanks. Example: a largest tank of 300 and a
                        // requirement of 1000 give 3.33, rounded up to 4. Four tanks of 300 reach
                        // 1200, so a combination is found.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                foreach (WaterTank aTankB in allWaterTanks)
                                {
                                    foreach (WaterTank aTankC in allWaterTanks)
                                    {
                                        if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue + aTankB.m_WaterTankVol.CalcValue + aTankC.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                        {
                                            WaterTanks.Add(aTank);
                                            WaterTanks.Add(aTankA);
                                            WaterTanks.Add(aTankB);
                                            WaterTanks.Add(aTankC);
                                            break;

                                        }
                                        if (WaterTanks.Count > 0)
                                        {
                                            break;
                                        }
                                    }
                                    if (WaterTanks.Count > 0) break;
                                }
                                if (WaterTanks.Count > 0) break;
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 3)
                    {
                        // The same scan with three tanks. The first combination tried is the
                        // smallest tank three times, and later combinations raise the last
                        // position first.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                foreach (WaterTank aTankB in allWaterTanks)
                                {
                                    if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue + aTankB.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                    {
                                        WaterTanks.Add(aTank);
                                        WaterTanks.Add(aTankA);
                                        WaterTanks.Add(aTankB);
                                        break;

                                    }
                                    if (WaterTanks.Count > 0)
                                    {
                                        break;
                                    }
                                }
                                if (WaterTanks.Count > 0) break;
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 2)
                    {
                        // The two-tank scan. Example: volumes 200 and 300 with a requirement of
                        // 450 try 200+200 = 400 and then 200+300 = 500, so 200 and 300 are chosen.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {

                                if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                {
                                    WaterTanks.Add(aTank);
                                    WaterTanks.Add(aTankA);
                                    break;

                                }
                                if (WaterTanks.Count > 0)
                                {
                                    break;
                                }
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 1)
                    {
                        // The single-tank case. In ascending order, the first tank that reaches
                        // the requirement is the smallest such tank.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            if (aTank.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                            {
                                WaterTanks.Add(aTank);
                                break;
                            }
                            if (WaterTanks.Count > 0)
                            {
                                break;
                            }

                        }


                    }


                }
                else if (countLimit == 4)
                {
                    // A limit of 4 handles k from 1 to 4. A requirement that would need 5 or more
                    // of the largest tank matches no branch and returns an empty list without a
                    // message.
                    int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalHotWaterReq.CalcValue / maxVolume));
                    if (number == 4)
                    {
                        // The four-tank scan, identical to the one in the limit-6 case. The Count
                        // checks unwind every loop level once a combination is stored.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                foreach (WaterTank aTankB in allWaterTanks)
                                {
                                    foreach (WaterTank aTankC in allWaterTanks)
                                    {
                                        if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue + aTankB.m_WaterTankVol.CalcValue + aTankC.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                        {
                                            WaterTanks.Add(aTank);
                                            WaterTanks.Add(aTankA);
                                            WaterTanks.Add(aTankB);
                                            WaterTanks.Add(aTankC);
                                            break;
                                        }
                                        if (WaterTanks.Count > 0)
                                        {
                                            break;
                                        }
                                    }
                                    if (WaterTanks.Count > 0) break;
                                }
                                if (WaterTanks.Count > 0) break;
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 3)
                    {
                        // The three-tank scan under the limit of 4.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                foreach (WaterTank aTankB in allWaterTanks)
                                {
                                    if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue + aTankB.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                    {
                                        WaterTanks.Add(aTank);
                                        WaterTanks.Add(aTankA);
                                        WaterTanks.Add(aTankB);
                                        break;
                                    }
                                    if (WaterTanks.Count > 0)
                                    {
                                        break;
                                    }
                                }
                                if (WaterTanks.Count > 0) break;
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 2)
                    {
                        // The two-tank scan under the limit of 4.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                {
                                    WaterTanks.Add(aTank);
                                    WaterTanks.Add(aTankA);
                                    break;

                                }
                                if (WaterTanks.Count > 0)
                                {
                                    break;
                                }
                            }
                            if (WaterTanks.Count > 0) break;
                        }
                    }
                    else if (number == 1)
                    {
                        // The single-tank case under the limit of 4: the smallest tank that covers
                        // the requirement.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            if (aTank.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                            {
                                WaterTanks.Add(aTank);
                                break;
                            }
                            if (WaterTanks.Count > 0)
                            {
                                break;
                            }
                        }
                    }
                }
                else if (countLimit == 2)
                {
                    // With a limit of 2, a k above 2 matches no branch and the list stays empty.
                    int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalHotWaterReq.CalcValue / maxVolume));
                    if (number == 2)
                    {
                        // Here the inner loop has no Count check of its own. The test after it
                        // ends the outer loop once a pair is stored.
                        foreach (WaterTank aTank in allWaterTanks)
                        {
                            foreach (WaterTank aTankA in allWaterTanks)
                            {
                                if (aTank.m_WaterTankVol.CalcValue + aTankA.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue)
                                {
                                    WaterTanks.Add(aTank);
                                    WaterTanks.Add(aTankA);
                                    break;

                                }
                            }
                            if (WaterTanks.Count > 0)
                            {
                                break;
                            }
                        }
                    }
                    else if (number == 1)
                    {
                        // The smallest single tank that covers the requirement. It is null, and
                        // the result empty, when none does.
                        WaterTank aTank = allWaterTanks.FirstOrDefault(item => item.m_WaterTankVol.CalcValue >= HWSys.m_douTotalHotWaterReq.CalcValue);
                        if (aTank != null) WaterTanks.Add(aTank);
                    }
                }
            }
            return WaterTanks;
        }
        /// <summary>
        /// Checks a heat-recovery system's total floor-heating requirement against the outdoor
        /// model's maximum heating load. When the requirement is over that load, it adds Error018
        /// and returns an empty list; otherwise it runs count-limited nested scans over generator
        /// capacities in the same way as tank selection.
        /// </summary>
        public List<HeatingRoom> HRSelectHeatingRoom(HRHotWaterSystem HWSys, Mes mes = null)
        {
            List<HeatingRoom> HeatingRooms = new List<HeatingRoom>();
            if (mes == null)
            {
                mes = new Mes();
            }

            string odUnitModel = HWSys.m_strODUUnitModel;
            if (!string.IsNullOrEmpty(odUnitModel))
            {
                IDBHotWaterHelper dboper = DBHotWaterHelper.GetInstance();
                DBHotWaterHelper dboper1 = DBHotWaterHelper.GetInstance();
                List<Generator> gs = dboper1.HRGetGenerator();
                // Only catalogue entries whose m_GID is 5 or 7 are considered.
                gs = gs.FindAll(item => item.m_GID == 5 || item.m_GID == 7);
                if (gs.Count > 0)
                {
                    // With capacities in ascending order, each scan tries the smallest generators
                    // first.
                    gs = gs.OrderBy(item => item.m_capacity.CalcValue).ToList();

                }
                //取出外机限制
                double maxLoad = dboper.HeatingMaxLoad(odUnitModel);
                // The model's tank count limit is also used as the cap on how many generators a
                // branch may combine.
                int countLimit = dboper.GetWaterTankCountLimit(odUnitModel);

                // The unit's maximum load is compared with the total heating requirement, not with
                // generator capacity.
                if (HWSys.m_douTotalHeatingReq.CalcValue > maxLoad)
                {
                    mes.Add(MesType.Error, "Error018");
                    return HeatingRooms;
                }
                // The number of generators needed is the heating requirement divided by this
                // largest capacity, rounded up.
                double maxVolume = gs.Max(item => item.m_capacity.CalcValue);
                if (countLimit == 6)
                {
                    // Example: a requirement of 20 with a largest capacity of 8 gives 2.5, rounded
                    // up to 3, so the three-generator branch runs.
                    int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalHeatingReq.CalcValue / maxVolume));
                    if (number == 6)
                    {
                        // The same ordered scan with repetition as in tank selection, but it sums
                        // generator capacities against the heating requirement.
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                foreach (Generator aTankB in gs)
                                {
                                    foreach (Generator aTankC in gs)
                                    {
                                        foreach (Generator aTankD in gs)
                                        {
                                            foreach (Generator aTankE in gs)
                                            {
                                                if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue + aTankD.m_capacity.CalcValue + aTankE.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                                {
                                                    gs.Add(aTank);
                                                    gs.Add(aTankA);
                                                    gs.Add(aTankB);
                                                    gs.Add(aTankC);
                                                    gs.Add(aTankD);
                                                    gs.Add(aTankE);
                                                    break;

                                                }
                                            }
                                            if (gs.Count > 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (number == 5)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                foreach (Generator aTankB in gs)
                                {
                                    foreach (Generator aTankC in gs)
                                    {
                                        foreach (Generator aTankD in gs)
                                        {
                                            if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue + aTankD.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                            {
                                                gs.Add(aTank);
                                                gs.Add(aTankA);
                                                gs.Add(aTankB);
                                                gs.Add(aTankC);
                                                gs.Add(aTankD);
                                                break;

                                            }
                                            if (gs.Count > 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (number == 4)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                foreach (Generator aTankB in gs)
                                {
                                    foreach (Generator aTankC in gs)
                                    {
                                        if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                        {
                                            gs.Add(aTank);
                                            gs.Add(aTankA);
                                            gs.Add(aTankB);
                                            gs.Add(aTankC);
                                            break;

                                        }
                                        if (gs.Count > 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (number == 3)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                foreach (Generator aTankB in gs)
                                {
                                    if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                    {
                                        gs.Add(aTank);
                                        gs.Add(aTankA);
                                        gs.Add(aTankB);
                                        break;

                                    }
                                    if (gs.Count > 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (number == 2)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {

                                if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                {
                                    gs.Add(aTank);
                                    gs.Add(aTankA);
                                    break;

                                }
                                if (gs.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (number == 1)
                    {
                        foreach (Generator aTank in gs)
                        {
                            if (aTank.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                            {
                                gs.Add(aTank);
                                break;
                            }
                            if (gs.Count > 0)
                            {
                                break;
                            }

                        }


                    }


                }
                else if (countLimit == 4)
                {
                    int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalHeatingReq.CalcValue / maxLoad));
                    if (number == 4)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                foreach (Generator aTankB in gs)
                                {
                                    foreach (Generator aTankC in gs)
                                    {
                                        if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                        {
                                            gs.Add(aTank);
                                            gs.Add(aTankA);
                                            gs.Add(aTankB);
                                            gs.Add(aTankC);
                                            break;
                                        }
                                        if (gs.Count > 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (number == 3)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                foreach (Generator aTankB in gs)
                                {
                                    if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                    {
                                        gs.Add(aTank);
                                        gs.Add(aTankA);
                                        gs.Add(aTankB);
                                        break;
                                    }
                                    if (gs.Count > 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (number == 2)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                {
                                    gs.Add(aTank);
                                    gs.Add(aTankA);
                                    break;

                                }
                                if (gs.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (number == 1)
                    {
                        foreach (Generator aTank in gs)
                        {
                            if (aTank.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                            {
                                gs.Add(aTank);
                                break;
                            }
                            if (gs.Count > 0)
                            {
                                break;
                            }

                        }
                    }
                }
                else if (countLimit == 2)
                {
                    int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalHeatingReq.CalcValue / maxLoad));
                    if (number == 2)
                    {
                        foreach (Generator aTank in gs)
                        {
                            foreach (Generator aTankA in gs)
                            {
                                if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                {
                                    gs.Add(aTank);
                                    gs.Add(aTankA);
                                    break;

                                }
                            }
                            if (gs.Count > 0)
                            {
                                break;
                            }
                        }
                    }
                    else if (number == 1)
                    {
                        Generator aTank = gs.FirstOrDefault(item => item.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue);
                        if (aTank != null) gs.Add(aTank);
                    }
                }
            }
            return HeatingRooms;
        }
        /// <summary>
        /// 发生器选型
        /// </summary>
        /// <param name="HWSys"></param>
        /// <param name="ltGenerator"></param>
        /// <returns></returns>
        public List<Generator> SelectGenerator(HotWaterSystem HWSys, List<Generator> ltGenerator, int SeriesID)
        {
            // The generators picked for a non-heat-recovery system. The list stays empty when
            // tanks mix inside and outside coils, when no matching catalogue entry exists, or when
            // an exception occurs before anything is added.
            List<Generator> selectGenerator = new List<Generator>();
            try
            {
                // The tank count is read from the tanks already on the system, so tanks must be
                // chosen before this method runs.
                int watersCount = HWSys.m_obWaterTanks.Count;
                int heatingCount = 0;
                // The heating load decides how many generators floor heating needs: one for a load
                // up to 19 and two for a load above 19 up to 28. A load above 28 is logged and
                // leaves heatingCount at 0, so only the tanks decide. A load of 0 still counts as
                // one.
                if (HWSys.m_douTotalHeatingReq.CalcValue <= 19)
                {
                    heatingCount = 1;
                }
                else if (19 < HWSys.m_douTotalHeatingReq.CalcValue && HWSys.m_douTotalHeatingReq.CalcValue <= 28)
                {
                    heatingCount = 2;
                }
                else
                {
                    VRFHelper.Logger.Log(LogType.Error, "地暖负荷超出28kW，选型异常");
                }
                // The generator count is the larger of the two needs. Example: 2 tanks and a load
                // of 22 give max(2, 2) = 2; 1 tank and a load of 10 give 1; 3 tanks and a load of
                // 25 give 3.
                int count = watersCount > heatingCount ? watersCount : heatingCount;
                int inSideCoil = 0;
                int outSideCoil = 0;


                // The tanks are tallied by coil type because inside-coil and outside-coil tanks
                // need different generator types.
                foreach (WaterTank item in HWSys.m_obWaterTanks)
                {
                    if (item.m_IsInSideCoil)
                    {
                        inSideCoil++;
                    }
                    else
                    {
                        outSideCoil++;
                    }
                }

                //如果无热水设置
                if (watersCount == 0)
                {
                    // With no tanks, count equals heatingCount, so the first Generator-type entry
                    // is repeated once per heating need. A load above 28 gives a count of 0 and an
                    // empty list. If no Generator-type entry exists, the list is empty and nothing
                    // is logged.
                    Generator aGenerator = ltGenerator.FirstOrDefault(item => item.m_GeneratorType == GeneratorType.Generator);
                    if (aGenerator != null)
                    {
                        for (int gg = 0; gg < count; gg++)
                        {
                            selectGenerator.Add(aGenerator);
                        }
                    }
                    return selectGenerator;
                }
                // With only outside-coil tanks, Translator entries available for SeriesID are
                // added in catalogue order, each at most once, until count is reached. If the
                // catalogue runs out first, fewer than count entries are returned.
                if (outSideCoil > 0 && inSideCoil == 0)
                {
                    int selected = 0;
                    foreach (Generator aGenerator in ltGenerator)
                    {
                        if (aGenerator.m_GeneratorType == GeneratorType.Translator && aGenerator.IsAvailable(SeriesID))
                        {
                            selectGenerator.Add(aGenerator);
                            selected++;
                        }
                        // The test comes after the add, so the entry that reaches count is
                        // included before the loop stops.
                        if (selected >= count)
                        {
                            break;
                        }
                    }
                    // Only a complete miss is logged; a partial shortfall produces no log entry.
                    if (selected == 0)
                    {
                        VRFHelper.Logger.Log(LogType.Error, "找不到热转接器，对象为Null");
                    }


                }
                else if (outSideCoil == 0 && inSideCoil > 0)
                {
                    // With only inside-coil tanks, the first Generator-type entry is repeated
                    // count times. This branch does not check availability for SeriesID.
                    Generator aGenerator = ltGenerator.FirstOrDefault(item => item.m_GeneratorType == GeneratorType.Generator);
                    if (aGenerator != null)
                    {
                        for (int gg = 0; gg < count; gg++)
                        {
                            selectGenerator.Add(aGenerator);
                        }
                    }
                    else
                    {
                        VRFHelper.Logger.Log(LogType.Error, "找不到热水发生器，对象为Null");
                    }
                }
                else
                {
                    // Tanks with mixed coil types are logged, and no generator is returned.
                    VRFHelper.Logger.Log(LogType.Error, "出现既有外盘水箱又有内盘水箱的情况");
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, and the caller receives whatever was
                // added before the failure.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return selectGenerator;


        }
        public List<Generator> HRSelectGenerator(HRHotWaterSystem HWSys, List<Generator> ltGenerator, int waterTanksCount)
        {
            // Heat-recovery variant. It picks generators from the catalogue by heating requirement
            // and then, when the system has no tanks, appends Generator-type entries from
            // ltGenerator.
            List<Generator> selectGenerator = new List<Generator>();
            try
            {

                int watersCount = HWSys.m_obWaterTanks.Count;
                int count = 0;
                IDBHotWaterHelper dboper = DBHotWaterHelper.GetInstance();
                DBHotWaterHelper dboper1 = DBHotWaterHelper.GetInstance();
                // heatLimit and tankLimit both come from the outdoor model. tankLimit caps how
                // many generators one combination may contain.
                double heatLimit = dboper.HeatingMaxLoad(HWSys.m_strODUUnitModel);
                int tankLimit = dboper.GetWaterTankCountLimit(HWSys.m_strODUUnitModel);
                //超出外机最大地暖负荷
                if (heatLimit < HWSys.m_douTotalHeatingReq.CalcValue)
                {
                    // When the requirement is above the unit's maximum load, only a log entry is
                    // written and the capacity search is skipped. The no-tank step further down
                    // still runs.
                    VRFHelper.Logger.Log(LogType.Error, "地暖负荷超出外机最大负荷，选型异常");
                }
                else
                {
                    List<Generator> gs = dboper1.HRGetGenerator();
                    // Only entries whose m_GID is 5 or 7 are searched.
                    gs = gs.FindAll(item => item.m_GID == 5 || item.m_GID == 7);
                    if (gs.Count > 0)
                    {
                        // The order here is by m_GID, not by capacity, so every first match below
                        // follows m_GID order.
                        gs = gs.OrderBy(item => item.m_GID).ToList();

                    }
                    // The largest capacity among the filtered entries is the divisor for the
                    // number of generators needed.
                    double maxVolume = gs.Max(item => item.m_capacity.CalcValue);

                    //取出机型地暖个数要求
                    if (tankLimit == 6)
                    {
                        // The number of generators needed if every one were the largest. Example:
                        // a requirement of 20 with a largest capacity of 8 gives 2.5, rounded up
                        // to 3.
                        int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalHeatingReq.CalcValue / maxVolume));
                        if (number == 6)
                        {
                            // Scans ordered six-generator combinations with repetition and keeps
                            // the first whose capacities reach the requirement. The Count checks
                            // after each loop unwind every level once a combination is stored.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    foreach (Generator aTankB in gs)
                                    {
                                        foreach (Generator aTankC in gs)
                                        {
                                            foreach (Generator aTankD in gs)
                                            {
                                                foreach (Generator aTankE in gs)
                                                {
                                                    if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue + aTankD.m_capacity.CalcValue + aTankE.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                                    {
                                                        selectGenerator.Add(aTank);
                                                        selectGenerator.Add(aTankA);
                                                        selectGenerator.Add(aTankB);
                                                        selectGenerator.Add(aTankC);
                                                        selectGenerator.Add(aTankD);
                                                        selectGenerator.Add(aTankE);
                                                        break;

                                                    }
                                                }
                                                if (selectGenerator.Count > 0)
                                                {
                                                    break;
                                                }
                                            }
                                            if (selectGenerator.Count > 0) break;
                                        }
                                        if (selectGenerator.Count > 0) break;
                                    }
                                    if (selectGenerator.Count > 0) break;
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 5)
                        {
                            // The same scan with five generators per combination.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    foreach (Generator aTankB in gs)
                                    {
                                        foreach (Generator aTankC in gs)
                                        {
                                            foreach (Generator aTankD in gs)
                                            {
                                                if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue + aTankD.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                                {
                                                    selectGenerator.Add(aTank);
                                                    selectGenerator.Add(aTankA);
                                                    selectGenerator.Add(aTankB);
                                                    selectGenerator.Add(aTankC);
                                                    selectGenerator.Add(aTankD);
                                                    break;

                                                }
                                                if (selectGenerator.Count > 0)
                                                {
                                                    break;
                                                }
                                            }
                                            if (selectGenerator.Count > 0) break;
                                        }
                                        if (selectGenerator.Count > 0) break;
                                    }
                                    if (selectGenerator.Count > 0) break;
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 4)
                        {
                            // The same scan with four generators per combination.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    foreach (Generator aTankB in gs)
                                    {
                                        foreach (Generator aTankC in gs)
                                        {
                                            if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                            {
                                                selectGenerator.Add(aTank);
                                                selectGenerator.Add(aTankA);
                                                selectGenerator.Add(aTankB);
                                                selectGenerator.Add(aTankC);
                                                break;

                                            }
                                            if (selectGenerator.Count > 0)
                                            {
                                                break;
                                            }
                                        }
                                        if (selectGenerator.Count > 0) break;
                                    }
                                    if (selectGenerator.Count > 0) break;
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 3)
                        {
                            // The same scan with three generators per combination.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    foreach (Generator aTankB in gs)
                                    {
                                        if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                        {
                                            selectGenerator.Add(aTank);
                                            selectGenerator.Add(aTankA);
                                            selectGenerator.Add(aTankB);
                                            break;

                                        }
                                        if (selectGenerator.Count > 0)
                                        {
                                            break;
                                        }
                                    }
                                    if (selectGenerator.Count > 0) break;
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 2)
                        {
                            // The two-generator scan. The first entry in m_GID order is paired
                            // with each entry in turn before the outer entry advances.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {

                                    if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                    {
                                        selectGenerator.Add(aTank);
                                        selectGenerator.Add(aTankA);
                                        break;

                                    }
                                    if (selectGenerator.Count > 0)
                                    {
                                        break;
                                    }
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 1)
                        {
                            // The single-generator case: the first entry in m_GID order whose
                            // capacity covers the requirement.
                            foreach (Generator aTank in gs)
                            {
                                if (aTank.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                {
                                    selectGenerator.Add(aTank);
                                    break;
                                }
                                if (selectGenerator.Count > 0)
                                {
                                    break;
                                }

                            }


                        }


                    }
                    else if (tankLimit == 4)
                    {
                        // With a limit of 4, number is the system's total tank volume divided by
                        // the largest capacity, rounded up, plus one. Example: a volume of 300 and
                        // a largest capacity of 200 give 2 + 1 = 3, so the three-generator scan
                        // runs. A result above 4 matches no branch.
                        int number = Convert.ToInt32(System.Math.Ceiling(HWSys.m_douTotalWaterTankVol.CalcValue / maxVolume)) + 1;
                        if (number == 4)
                        {
                            // The four-generator scan. Its sums compare capacities with the
                            // heating requirement.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    foreach (Generator aTankB in gs)
                                    {
                                        foreach (Generator aTankC in gs)
                                        {
                                            if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue + aTankC.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                            {
                                                selectGenerator.Add(aTank);
                                                selectGenerator.Add(aTankA);
                                                selectGenerator.Add(aTankB);
                                                selectGenerator.Add(aTankC);
                                                break;
                                            }
                                            if (selectGenerator.Count > 0)
                                            {
                                                break;
                                            }
                                        }
                                        if (selectGenerator.Count > 0) break;
                                    }
                                    if (selectGenerator.Count > 0) break;
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 3)
                        {
                            // The three-generator scan under the limit of 4.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    foreach (Generator aTankB in gs)
                                    {
                                        if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue + aTankB.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                        {
                                            selectGenerator.Add(aTank);
                                            selectGenerator.Add(aTankA);
                                            selectGenerator.Add(aTankB);
                                            break;
                                        }
                                        if (selectGenerator.Count > 0)
                                        {
                                            break;
                                        }
                                    }
                                    if (selectGenerator.Count > 0) break;
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 2)
                        {
                            // The two-generator scan under the limit of 4.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                    {
                                        selectGenerator.Add(aTank);
                                        selectGenerator.Add(aTankA);
                                        break;

                                    }
                                    if (selectGenerator.Count > 0)
                                    {
                                        break;
                                    }
                                }
                                if (selectGenerator.Count > 0) break;
                            }
                        }
                        else if (number == 1)
                        {
                            // The single-generator case under the limit of 4.
                            foreach (Generator aTank in gs)
                            {
                                if (aTank.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                {
                                    selectGenerator.Add(aTank);
                                    break;
                                }
                                if (selectGenerator.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (tankLimit == 2)
                    {
                        // With a limit of 2, a positive difference means one generator of the
                        // largest capacity cannot cover the requirement, so a pair is searched;
                        // otherwise a single generator is picked.
                        double differrence = HWSys.m_douTotalHeatingReq.CalcValue - maxVolume;
                        if (differrence > 0)
                        {
                            // Example: capacities 8 and 12 in m_GID order with a requirement of 18
                            // try 8+8 = 16 and then 8+12 = 20, so 8 and 12 are chosen.
                            foreach (Generator aTank in gs)
                            {
                                foreach (Generator aTankA in gs)
                                {
                                    if (aTank.m_capacity.CalcValue + aTankA.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue)
                                    {
                                        selectGenerator.Add(aTank);
                                        selectGenerator.Add(aTankA);
                                        break;
                                    }
                                }
                                if (selectGenerator.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The first entry in m_GID order that covers the requirement. Because
                            // of this order, it is not necessarily the smallest such entry.
                            Generator aTank = gs.FirstOrDefault(item => item.m_capacity.CalcValue >= HWSys.m_douTotalHeatingReq.CalcValue);
                            if (aTank != null) selectGenerator.Add(aTank);
                        }
                    }
                }
                // count is the larger of the system's own tank count and the waterTanksCount
                // argument.
                count = watersCount > waterTanksCount ? watersCount : waterTanksCount;
                //如果无热水设置
                if (watersCount == 0)
                {
                    // With no tanks on the system, the first Generator-type entry of ltGenerator
                    // is appended count times, after any capacity-based picks, and the method then
                    // returns. Example: a waterTanksCount of 2 appends it twice; a value of 0
                    // appends nothing.
                    Generator aGenerator = ltGenerator.FirstOrDefault(item => item.m_GeneratorType == GeneratorType.Generator);
                    if (aGenerator != null)
                    {
                        for (int gg = 0; gg < count; gg++)
                        {
                            selectGenerator.Add(aGenerator);
                        }
                    }
                    return selectGenerator;
                }

            }
            catch (Exception ex)
            {
                // Exceptions, including any raised by the database calls, are logged, and the
                // partly filled list is returned.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return selectGenerator;


        }
        /// <summary>
        /// check水箱选型，验证水箱数量不超过限制及热水负荷不超过水箱总容量。
        /// </summary>
        /// <returns></returns>
        public bool CheckWaterTankSelection(HotWaterSystem HWSys)
        {
            // Starts true and is only ever set to false. Every rule is evaluated, and no message
            // is reported, so the caller learns only pass or fail.
            bool isSelectionOK = true;
            if (HWSys.m_bHotWater)//有热水系统才进行选型判断
            {
                // With heating or a solar connection, any tank that is not inside-coil fails the
                // selection; the count below tallies those tanks.
                if (HWSys.m_bHeating || HWSys.m_bSolarConnected)
                {
                    int InWaterTanksCount = HWSys.m_obWaterTanks.Count(item => !item.m_IsInSideCoil);
                    if (InWaterTanksCount > 0)
                    {
                        isSelectionOK = false;
                    }

                }


                string odUnitModel = HWSys.m_strODUUnitModel;
                // Without an outdoor model, only the coil rule above applies.
                if (!string.IsNullOrEmpty(odUnitModel))
                {
                    IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                    //取出外机限制
                    double volumeLimit = dbHelper.GetWaterTanVolLimit(odUnitModel);
                    int countLimit = dbHelper.GetWaterTankCountLimit(odUnitModel);
                    // A requested tank count above the model's limit fails.
                    if (HWSys.m_WaterTankCount > countLimit)
                    {
                        isSelectionOK = false;
                    }

                    // The hot-water requirement must fit within the total volume of the selected
                    // tanks. Example: a requirement of 400 with tanks totalling 350 fails.
                    if (HWSys.m_douTotalHotWaterReq.CalcValue > HWSys.m_douTotalWaterTankVol.CalcValue)
                    {
                        isSelectionOK = false;
                    }
                }
            }
            return isSelectionOK;

        }
        /// <summary>
        /// check地暖选型，验证地暖负荷不超过外机限制。
        /// </summary>
        /// <returns></returns>
        public bool CheckHeatingSelection(HotWaterSystem HWSys)
        {
            // True unless heating is on, a model is given and the total heating requirement is
            // above the model's maximum load. No message is added.
            bool isSelectionOK = true;
            if (HWSys.m_bHeating)
            {
                string odUnitModel = HWSys.m_strODUUnitModel;
                if (!string.IsNullOrEmpty(odUnitModel))
                {
                    IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                    //取出外机限制
                    double maxLoad = dbHelper.HeatingMaxLoad(odUnitModel);
                    if (HWSys.m_douTotalHeatingReq.CalcValue > maxLoad)
                    {
                        isSelectionOK = false;
                    }
                }
            }
            return isSelectionOK;

        }
        /// <summary>
        /// Overload that takes the model and the load directly and reports Error020 through mes. It
        /// needs a non-null mes when the error fires.
        /// </summary>
        public bool CheckHeatingSelection(string ODUModel, double TotalFloorHeat, Mes mes)
        {
            bool selectionOk = true;
            if (!string.IsNullOrEmpty(ODUModel))
            {
                IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                //取出外机限制
                double maxLoad = dbHelper.HeatingMaxLoad(ODUModel);
                if (TotalFloorHeat > maxLoad)
                {
                    // A maxLoad of -1 never triggers the error, so with that value any load
                    // passes.
                    if (maxLoad != (-1))
                    {
                        mes.Add(MesType.Error, "Error020");
                        selectionOk = false;
                    }

                }
            }
            return selectionOk;
        }
        /// <summary>
        /// Passes when the room's heat-load index lies within its lower and upper bounds, both
        /// inclusive. Example: bounds of 50 and 100 with an index of 120 fail and add Error021 with
        /// the bounds' UI values and the heat-load unit symbol; an index of exactly 100 passes.
        /// </summary>
        public bool CheckHeatLoad(HeatingRoom HtRoom, Mes mes)
        {
            bool selectionOk = true;
            if (HtRoom.m_HeatLoadIndexLow.CalcValue > HtRoom.m_HeatLoadIndex.CalcValue || HtRoom.m_HeatLoadIndex.CalcValue > HtRoom.m_HeatLoadIndexUp.CalcValue)
            {
                mes.Add(MesType.Error, "Error021", HtRoom.m_HeatLoadIndexLow.UIValue, HtRoom.m_HeatLoadIndexUp.UIValue, UnitsSymbol.HeatLoadSymbol);
                selectionOk = false;
            }
            return selectionOk;
        }
        /// <summary>
        /// Reports at most one error, in this order: total tank volume above the model's limit
        /// (Error018), tank count above its limit (Error041), then consumption above the total tank
        /// volume (Error019). Example: a volume within the limit with 3 tanks against a limit of 2
        /// adds only Error041, even if consumption is also too high.
        /// </summary>
        public bool CheckHotWaterSelection(string ODUModel, double TotalWaterTankVolune, double TotalWaterConsum, int WaterTankNum, Mes mes)
        {
            bool selectionOk = true;
            if (!string.IsNullOrEmpty(ODUModel))
            {
                IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                //取出外机限制
                double volumeLimit = dbHelper.GetWaterTanVolLimit(ODUModel);
                int countLimit = dbHelper.GetWaterTankCountLimit(ODUModel);
                // In this check the model's volume limit is compared with the total tank volume,
                // not with consumption.
                if (TotalWaterTankVolune > volumeLimit)
                {
                    mes.Add(MesType.Error, "Error018");
                    selectionOk = false;
                }
                else if (WaterTankNum > countLimit)
                {
                    mes.Add(MesType.Error, "Error041");
                    selectionOk = false;
                }
                else if (TotalWaterConsum > TotalWaterTankVolune)
                {
                    mes.Add(MesType.Error, "Error019");
                    selectionOk = false;
                }

            }
            return selectionOk;
        }
        /// <summary>
        /// Heat-recovery check with limits looked up by Capa as well as model. Consumption above
        /// the volume limit adds Error018; otherwise, consumption above the total tank volume adds
        /// Error019. Only the first failing rule is reported.
        /// </summary>
        public bool CheckHRHotWaterSelection(string ODUModel, Energy Capa, double TotalWaterTankVolune, double TotalWaterConsum, Mes mes)
        {
            bool selectionOk = true;
            if (!string.IsNullOrEmpty(ODUModel))
            {
                IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                //取出外机限制
                double volumeLimit = dbHelper.GetHRWaterTanVolLimit(Capa, ODUModel);
                int countLimit = dbHelper.GetHRWaterTankCountLimit(Capa, ODUModel);
                // Unlike CheckHotWaterSelection, consumption rather than tank volume is compared
                // with the volume limit.
                if (TotalWaterConsum > volumeLimit)
                {
                    mes.Add(MesType.Error, "Error018");
                    selectionOk = false;
                }
                else if (TotalWaterConsum > TotalWaterTankVolune)
                {
                    mes.Add(MesType.Error, "Error019");
                    selectionOk = false;
                }

            }
            return selectionOk;
        }
        /// <summary>
        /// Applies only the volume-limit rule of CheckHRHotWaterSelection: consumption above the
        /// limit looked up by Capa and model adds Error018.
        /// </summary>
        public bool CheckHotWaterSelectionOnly(string ODUModel, Energy Capa, double TotalWaterTankVolune, double TotalWaterConsum, Mes mes)
        {
            bool selectionOk = true;
            if (!string.IsNullOrEmpty(ODUModel))
            {
                IDBHotWaterHelper dbHelper = DBHotWaterHelper.GetInstance();
                //取出外机限制
                double volumeLimit = dbHelper.GetHRWaterTanVolLimit(Capa, ODUModel);
                int countLimit = dbHelper.GetHRWaterTankCountLimit(Capa, ODUModel);
                if (TotalWaterConsum > volumeLimit)
                {
                    mes.Add(MesType.Error, "Error018");
                    selectionOk = false;
                }

            }
            return selectionOk;
        }
        /// <summary>
        /// Pairs the i-th smallest non-empty tank with the i-th generator in ascending m_MaxWater
        /// order and checks that each tank fits its generator.
        /// </summary>
        public bool CheckGeneratorSelection(List<Generator> generatorList, List<WaterTank> waterTankList, Mes mes)
        {
            bool bCheck = true;
            // OrderBy followed by ToList builds new lists, so the caller's lists keep their own
            // order.
            List<Generator> generatorLt = generatorList.OrderBy(item => item.m_MaxWater.CalcValue).ToList();
            List<WaterTank> waterTankLt = waterTankList.OrderBy(item => item.m_WaterTankVol.CalcValue).ToList();
            // Tanks with zero or negative volume are dropped before counting, so they need no
            // generator.
            waterTankLt = waterTankLt.FindAll(item => item.m_WaterTankVol.CalcValue > 0);
            //获取数量
            if (generatorLt.Count() < waterTankLt.Count())
            {
                // More tanks than generators adds Error030 and skips the per-tank comparison.
                mes.Add(MesType.Error, "Error030");
                bCheck = false;
            }
            else
            {
                // Example: tanks of 150 and 300 with generators rated 200 and 250 compare 150 with
                // 200, which passes, then 300 with 250, which fails, adding Error031 and stopping.
                // Generators beyond the tank count are never compared.
                int number = 0;
                foreach (WaterTank aTank in waterTankLt)
                {
                    // UI values are compared here, not calculation values. The index stays in
                    // range because the count check above ensures there are at least as many
                    // generators as tanks.
                    if (aTank.m_WaterTankVol.UIValue > generatorLt[number].m_MaxWater.UIValue)
                    {
                        mes.Add(MesType.Error, "Error031");
                        bCheck = false;
                        break;
                    }
                    number++;
                }
            }
            return bCheck;
        }

        /// <summary>
        /// Sums the generators' power as UIValue_Capa and compares the total with the model's
        /// maximum generator power; a total above it adds Error032. An empty list sums to 0.
        /// </summary>
        public bool CheckGeneratorSelectionByOutdoor(List<Generator> list, string outDoorName, Mes mes)
        {
            bool result = true;
            IDBHotWaterHelper dboper = DBHotWaterHelper.GetInstance();
            double AddCapa = list.Sum(item => item.m_power.UIValue_Capa);

            double MaxCapa = dboper.GeneratorMaxPower(outDoorName);

            if (AddCapa > MaxCapa)
            {
                mes.Add(MesType.Error, "Error032");
                result = false;
            }
            return result;
        }
        /// <summary>
        /// The same check on calculation values. When the model's maximum is -1, the limit becomes
        /// the summed capacity of m_BasicUnits instead. Example: units of 10 and 12 give a limit of
        /// 22, so generators totalling 25 add Error032.
        /// </summary>
        public bool CheckGeneratorSelectionByOutdoor(List<Generator> list, List<BasicUnit> m_BasicUnits, string outDoorName, Mes mes)
        {
            bool result = true;
            IDBHotWaterHelper dboper = DBHotWaterHelper.GetInstance();
            double AddCapa = list.Sum(item => item.m_power.CalcValue);

            double MaxCapa = dboper.GeneratorMaxPower(outDoorName);
            if (MaxCapa == -1)
            {
                MaxCapa = 0;
                // Sums m_douUnitCapa over every basic unit. An empty list gives a limit of 0, so
                // any positive generator power fails.
                foreach(var item in m_BasicUnits)
                {
                    MaxCapa += item.m_douUnitCapa.CalcValue;
                }
            }
            if (AddCapa > MaxCapa)
            {
                mes.Add(MesType.Error, "Error032");
                result = false;
            }
            return result;
        }
    }
}
