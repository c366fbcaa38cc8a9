/*
 * Works out the hot-water tank and floor-heating settings for heat-recovery outdoor unit designs
 * and keeps the tank-volume totals up to date, writing every result into CurrentOutdoorDesign. The
 * two selection methods follow the same path. They read totals from the design model, add up the
 * capacity of every basic unit, and ask hotWaterSelectHelper whether the selection is valid. If it
 * is not, they clear all six slots and show a warning through PageCommon.ShowEditOutdoorMsg. If it
 * is, they fill between one and six tank or floor-heating slots and blank the slots after those.
 * The two volume methods only add up values that are already selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using VRFModel.Common;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;

using VRFDataBase;
using VRFDataBase.Interface;
using VRFModel.HotWater;
using VRFCommon.Units;
using VRFModel.OutdoorUnit;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFModel;
using System.Windows;
using VRFModel.Piping;
using VRFSelectionLogic;
using VRFSelector.Projects;

namespace VRFSelector.ViewModel
{
    public partial class VmOutdoor : BaseViewModel
    {
      
        //------------普通热回收机组--------ResideKit热回收机组-------------------------
        /// <summary>
        /// 计算并更新热回收机组的总水箱容积
        /// </summary>
        public void UpdateTotalHRWaterConsum()
        {
            // Built before the validation check even though only the success path uses it, in
            // HRSelectWaterTank; it is derived from the current heat-recovery design model.
            HRHotWaterSystem hotWaterSystem = HRSetWaterSystem(CurrentOutdoorDesign.HRWaterSystemDesignModel);
            Mes mes = new Mes();
            // The outdoor unit name is the key the validation helper uses to decide whether this
            // unit allows the requested hot-water load and tank volume.
            string JalsatoUnitName = CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName;

            HRHotWater currentHRHotWaterModel = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel;

            // Both totals are read from the model as they stand; callers that change the slots are
            // expected to refresh TotalWaterTankVolune (see UpdateTotalHRWaterTankVolune) before
            // this runs.
            double oTotalWater = currentHRHotWaterModel.TotalWaterConsum;//外机总热回收热水用量           
            double oTotalTankVolume = currentHRHotWaterModel.TotalWaterTankVolune;//计算接口需要传递值（用户选择的水箱容积）       
            // Starts from a freshly constructed Energy and accumulates CalcValue from every basic
            // unit, so the sum is in calculation units and an empty unit list leaves the value as
            // constructed.
            Energy totalCapa = new Energy();
            foreach (VRFModel.OutdoorUnit.BasicUnit item in CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)//外机总冷量
            {
                totalCapa.CalcValue += item.m_douUnitCapa.CalcValue;
            }
            // The check writes its own reasons into mes, so any later warning appears after them
            // in the same message list.
            bool check = hotWaterSelectHelper.CheckHotWaterSelectionOnly(JalsatoUnitName, totalCapa, oTotalTankVolume, oTotalWater, mes);
            // Validation failed: Error018 is added, every slot is set to null so no stale tank
            // stays bound to the design, and the method returns without running the actual tank
            // selection.
            if (check == false)//选型不对的话置为空
            {
                mes.Add(MesType.Warn, "Error018");
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model = null;

                // Shown before returning, because the success path below, which also shows
                // messages, is skipped.
                PageCommon.ShowEditOutdoorMsg(mes);
                return;
            }
            // Returns the tank list chosen by the selection logic for this system and capacity;
            // any notes it produces go into the same mes.
            List<WaterTank> actualTankList = hotWaterSelectHelper.HRSelectWaterTank(hotWaterSystem, totalCapa, mes);
            // Messages are shown before the slots are filled, so the slots still hold their old
            // values while the message is displayed.
            PageCommon.ShowEditOutdoorMsg(mes);

           // Slot n takes actualTankList[n-1] and every slot after the count is nulled, so a
           // shorter selection never keeps tanks from an earlier, longer one. For example, a count
           // of 2 fills WaterTank1Model and WaterTank2Model and clears slots 3 to 6.
           switch (actualTankList.Count)
            {
                case 1:
                    // Each slot gets the WaterTankCollection entry whose m_UnitModel matches the
                    // selected tank, not the returned object itself; a model with no match in the
                    // collection leaves that slot null.
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[0].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model = null;
                    break;
                case 2:
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[0].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[1].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model = null;
                    break;
                case 3:
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[0].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[1].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[2].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model = null;
                    break;
                case 4:
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[0].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[1].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[2].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[3].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model = null;
                    break;
                case 5:
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[0].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[1].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[2].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[3].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[4].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model = null;
                    break;
                case 6:
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[0].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[1].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[2].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[3].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[4].m_UnitModel);
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTankCollection.FirstOrDefault(p => p.m_UnitModel == actualTankList[5].m_UnitModel);
                    break;
                // A count of 0, or of more than 6, matches no case, so all six slots keep whatever
                // they held before this call.
                default:
                   
                    break;
            }

           
        }

        /// <summary>
        /// 更新水系统的总水箱容积
        /// 热水系统水箱容积一定是先确定下来为止的，因此总水箱容积需要每次进行更新
        /// </summary>
        public void UpdateTotalWaterTankVolune()
        {
            // The total is worked out from the tanks currently in SelectedWaterTankCollection and
            // stored as UIValue, so TotalWaterTankVolune holds the display-unit figure, not the
            // calculation value.
            Volume totalVol = HotWaterSystem.CalcTotalWaterTankVol(this.CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.SelectedWaterTankCollection);
            this.CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.TotalWaterTankVolune = totalVol.UIValue;

        }
        /// <summary>
        /// 更新热回收机组的总水箱容积
        /// </summary>
        public void UpdateTotalHRWaterTankVolune()
        {
            // All six slot values are always added, so an unused slot adds whatever value it
            // currently holds; the result overwrites TotalWaterTankVolune, which
            // UpdateTotalHRWaterConsum later passes to the validation check.
            this.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalWaterTankVolune = this.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value
                                                                                                    + this.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value
                                                                                                    + this.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value
                                                                                                    + this.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value
                                                                                                    + this.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value
                                                                                                    + this.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value;


        }

        /// <summary>
        /// 每次任何参数发生变化，如果是选了热回收机组，则要重新计算地暖值
        /// </summary>
        public void UpdateToTalHeatingDesign()
        {
            // Debug.WriteLine is conditional on the DEBUG symbol, so this trace shows only in
            // debug builds and has no effect on the result.
            System.Diagnostics.Debug.WriteLine("----：" + CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalFloorHeatingConsum);
            // This total is divided by the generators' UIValue_Capa below, so it has to be in the
            // same capacity units.
            double TotalFloor = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.TotalFloorHeatingConsum;
           
            Mes msg = new Mes();
            // Validates the total floor-heating load against the outdoor unit; reasons for a
            // failure are collected in msg.
            bool check = hotWaterSelectHelper.CheckHeatingSelection(CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName, TotalFloor, msg);
            // Failure zeroes all six floor-heating slots, adds Error020 and shows the messages; no
            // generator lookup or split is attempted.
            if (check == false)//选型不对的话置为空
            {
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = 0;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = 0;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = 0;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                msg.Add(MesType.Warn, "Error020");
                PageCommon.ShowEditOutdoorMsg(msg);
                return;
            }
            else
            {
                // Built here only so that its outdoor unit model can be passed to the tank-count
                // limit lookup below.
                HRHotWaterSystem hotWaterSystem = HRSetWaterSystem(CurrentOutdoorDesign.HRWaterSystemDesignModel);

              
                // The database helper is taken from its shared instance; it supplies the per-unit
                // slot limit.
                IDBHotWaterHelper helper = VRFDataBase.DBHotWaterHelper.GetInstance();

                // The generator list decides the largest single capacity that one floor-heating
                // slot may carry.
                List<Generator> all = waterHelper.HRGetGenerator();

                List<Generator> list = all.OrderBy(item => item.m_power.UIValue_Capa).ToList();
                // Enumerable.Max throws InvalidOperationException on an empty sequence, so at
                // least one generator must be returned here.
                double maxPower = list.Max(item => item.m_power.UIValue_Capa);
                // Number of slots needed, rounded up. For example, TotalFloor 25 with maxPower 10
                // gives Ceiling(2.5) = 3. A TotalFloor of 0 gives 0, which matches no case below
                // and leaves the slot values unchanged.
                int num = Convert.ToInt32(Math.Ceiling(TotalFloor / maxPower));

               
                // Same capacity sum as in UpdateTotalHRWaterConsum: CalcValue from every basic
                // unit, added to a new Energy.
                Energy totalCapa = new Energy();
                foreach (VRFModel.OutdoorUnit.BasicUnit item in CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)//外机总冷量
                {
                    totalCapa.CalcValue += item.m_douUnitCapa.CalcValue;
                }


                // The slot limit depends on both total capacity and unit model; only limits of 6,
                // 4 and 2 are handled, and any other value leaves the floor-heating slots as they
                // were.
                int limit = helper.GetHRWaterTankCountLimit(totalCapa, hotWaterSystem.m_strODUUnitModel);
                if (limit == 6)
                {
                    // In each case the first num-1 slots carry maxPower, slot num carries the
                    // remainder, and the rest are zero. Because num is the ceiling, the remainder
                    // lies above 0 and at most maxPower. For example, 25 with maxPower 10 gives
                    // num 3, which sets slots 1 and 2 to 10, slot 3 to 25 - 20 = 5, and slots 4 to
                    // 6 to 0.
                    switch (num)
                    {
                        case 6:
                            // Six slots are needed. For example, 53 with maxPower 10 gives
                            // Ceiling(5.3) = 6, so five slots of 10 and a sixth of 53 - 50 = 3.
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = TotalFloor - 5 * maxPower;
                            break;
                        case 5:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = TotalFloor - 4 * maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 4:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = TotalFloor - 3 * maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 3:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = TotalFloor - 2 * maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 2:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = TotalFloor - maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 1:
                            // One slot is enough when TotalFloor does not exceed maxPower, so the
                            // whole load goes into slot 1.
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = TotalFloor;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        // num above 6 cannot be spread over the six slots, so none of them are
                        // written.
                        default:
                            break;

                    }
                }
                else if (limit == 4)
                {
                    // With a limit of 4, only splits of 1 to 4 slots are written; num of 5 or more
                    // falls to default and slots 1 to 6 keep their previous values.
                    switch (num)
                    {
                        case 4:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = TotalFloor - 3 * maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 3:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = TotalFloor - 2 * maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 2:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = TotalFloor - maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 1:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = TotalFloor;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        default:
                            break;

                    }
                }
                else if (limit == 2)
                {
                    // With a limit of 2, only one or two slots are written. For example, 18 with
                    // maxPower 10 gives num 2, so slot 1 is 10 and slot 2 is 8; num of 3 or more
                    // leaves every slot unchanged.
                    switch (num)
                    {
                        case 2:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = TotalFloor - maxPower;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        case 1:
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value = TotalFloor;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value = 0;
                            CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value = 0;
                            break;
                        default:
                            break;

                    }

                }


              
            }
        }
    }
   
}
