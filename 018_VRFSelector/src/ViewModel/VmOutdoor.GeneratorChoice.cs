/*
 * Chooses a generator model for each of six circuit slots of the current outdoor design's HR water
 * system, and recomputes the total heating load of two floor-heating models. UpdateGenerator
 * branches on the floor-heating and hot-water selection flags. In the single-service cases each
 * slot's demand is matched by one rating against the list from waterHelper.HRGetGenerator. In the
 * combined case the number of usable slots comes from a tank-count limit looked up from total
 * outdoor-unit capacity, and each slot is matched on both ratings against generatorCollection. The
 * two load methods write TotalLoadOfHeating, one from a room list and one as the sum of the six HR
 * floor-heating values, and all results are stored on CurrentOutdoorDesign rather than returned.
 */
using System.Linq;
using System.Windows;
using VRFDataBase;
using VRFDataBase.Interface;
using VRFModel;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;
using VRFSelectionLogic;
using VRFCommon.Units;

namespace VRFSelector.ViewModel
{
    public partial class VmOutdoor : BaseViewModel
    {
        /// <summary>
        /// Reassigns GeneratorModel1 to GeneratorModel6 of the HR hot-water model from the current
        /// demand values and selection flags. The four branches test the two flags in every
        /// combination, so exactly one runs per call. Within a branch a slot gets the first
        /// candidate that meets its demand, in the order the candidates are listed. A slot gets
        /// null when its demand is not positive, or when FirstOrDefault finds no candidate that
        /// qualifies. Nothing here reacts to changes by itself, so callers must invoke it again
        /// after demands, flags or outdoor units change.
        /// </summary>
        public void UpdateGenerator()
        {
            // Floor heating only: slots are matched on heating capacity alone, using oFL1Value to
            // oFL6Value, and the hot-water values are ignored even if they are set.
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedFloorHeating
               && !CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                // The candidate list is fetched once and reused for all six slots. Its contents
                // and order come from waterHelper, and that order decides which of several
                // qualifying generators is picked.
                var m_CalcResult1 = waterHelper.HRGetGenerator();
                // A demand of zero or less marks the circuit as unused, so its slot is cleared
                // instead of searched.
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value > 0)
                {
                    // Example: with oFL1Value 9 and candidates listed at capacities 6, 10 and 14,
                    // the first with capacity of at least 9 is the 10 entry. If 14 were listed
                    // before 10, the 14 entry would be taken instead.
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = m_CalcResult1.FirstOrDefault(item => item.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = null;
                // Circuits 2 to 6 repeat the circuit 1 rule with their own oFL value. Each slot is
                // decided on its own, so if circuit 2 is empty and circuit 3 is filled,
                // GeneratorModel2 is null while GeneratorModel3 is set.
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = m_CalcResult1.FirstOrDefault(item => item.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = m_CalcResult1.FirstOrDefault(item => item.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = m_CalcResult1.FirstOrDefault(item => item.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = m_CalcResult1.FirstOrDefault(item => item.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = m_CalcResult1.FirstOrDefault(item => item.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = null;
            }
            else if (!CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedFloorHeating
               && CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                // Hot water only: slots are matched on m_MaxWater against oWT1Value to oWT6Value.
                // The floor-heating values are ignored here even when nonzero.
                var m_CalcResult1 = waterHelper.HRGetGenerator();
                // As in the floor-heating branch, a non-positive water demand clears the slot
                // rather than searching the list.
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value > 0)
                {
                    // Example: with oWT1Value 180 and candidates listed at maximum water 150, 200
                    // and 300, the 200 entry is chosen. If none reaches 180, the slot becomes
                    // null.
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = m_CalcResult1.FirstOrDefault(item => item.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = null;
                // Circuits 2 to 6 follow the same rule, each with its own oWT value and each
                // independent of the others.
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = m_CalcResult1.FirstOrDefault(item => item.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = m_CalcResult1.FirstOrDefault(item => item.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = m_CalcResult1.FirstOrDefault(item => item.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = m_CalcResult1.FirstOrDefault(item => item.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = null;
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value > 0)
                {
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = m_CalcResult1.FirstOrDefault(item => item.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value);
                }
                else
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = null;
            }
            else if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedFloorHeating
               && CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                // The system built from the HR design is used here only to supply
                // m_strODUUnitModel for the tank-limit lookup below.
                HRHotWaterSystem hrHotWaterSystem = HRSetWaterSystem(CurrentOutdoorDesign.HRWaterSystemDesignModel);
                // The database helper is obtained through GetInstance instead of being created, so
                // every call in this method shares that one helper.
                IDBHotWaterHelper dBHotWaterHelper = DBHotWaterHelper.GetInstance();
                // Total capacity of the outdoor units, built up in CalcValue form as the limit
                // lookup expects.
                Energy totalOdu = new Energy();
                // Every basic unit contributes its capacity. With an empty m_BasicUnits list,
                // totalOdu keeps whatever value a new Energy starts with.
                foreach (var item in CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)
                {
                    // Example: two units with CalcValue 28 and 33 give a total CalcValue of 61.
                    totalOdu.CalcValue += item.m_douUnitCapa.CalcValue;
                }
                // The limit depends on both the summed capacity and the outdoor model string. Only
                // the returns 2, 4 and 6 are handled below. Any other value skips every branch, so
                // all six slots keep whatever they held before this call.
                int hrTankCount = dBHotWaterHelper.GetHRWaterTankCountLimit(totalOdu, hrHotWaterSystem.m_strODUUnitModel);
                // With a limit of 2, only circuits 1 and 2 are reselected. Slots 3 to 6 are
                // cleared.
                if (hrTankCount == 2)
                {
                    // In the combined mode a slot is searched when either its floor-heating or its
                    // hot-water demand is positive, and the chosen entry must meet both demands at
                    // once. Example: with oFL1Value 5 and oWT1Value 200, an entry with capacity 10
                    // but maximum water 150 is skipped. The search reads generatorCollection
                    // rather than HRGetGenerator, so that collection must already be filled.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = null;
                    // Circuit 2 uses the same two-sided rule with its own oFL and oWT values.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = null;
                    // Clearing slots 3 to 6 drops any generator chosen earlier, even when those
                    // circuits still hold demand values. The demand values themselves remain in
                    // the model.
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = null;
                }
                else if (hrTankCount == 4)
                {
                    // With a limit of 4, circuits 1 to 4 are reselected. Slots 5 and 6 are
                    // cleared.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = null;
                    // Circuits 2 to 4 apply the same two-sided rule; each is searched only when
                    // one of its own demands is positive.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = null;
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = null;
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = null;
                    // Slots 5 and 6 lie beyond this limit, so any earlier generator in them is
                    // discarded regardless of their demand values.
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = null;
                    CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = null;
                }
                else if (hrTankCount == 6)
                {
                    // With a limit of 6, every slot is reselected by the two-sided rule and none
                    // is forced to null.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = null;
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = null;
                    // Circuits 3 to 6 follow the same rule. A slot whose floor-heating and
                    // hot-water demands are both zero or less still ends up null.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = null;
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = null;
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = null;
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value > 0 || CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value > 0)
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.generatorCollection.FirstOrDefault(p => p.m_MaxWater.UIValue >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value && p.m_capacity.UIValue_Capa >= CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value);
                    else
                        CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = null;
                }
            }
            else if (!CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedFloorHeating
                && !CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                // Neither service selected: all six slots are cleared. The oFL and oWT demand
                // values are not touched, so reselecting a service and calling again restores
                // matches from them.
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 = null;
                CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 = null;
            }
        }

        /// <summary>
        /// Sets the total heating load of the non-HR WaterSystemDesignModel from its heating room
        /// list. It does not read the six HR circuit values at all.
        /// </summary>
        public void UpdateTotalLoadOfHeating()
        {
            // CalcTotalHeatingReq reduces HeatingRoomList to a single Energy. How individual rooms
            // are combined is decided by that method.
            Energy roomLoad = HotWaterSystem.CalcTotalHeatingReq(CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel.HeatingRoomList);
            // The result is stored in its UIValue_Capa form, the same capacity property that
            // UpdateGenerator compares demand values against.
            CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel.TotalLoadOfHeating = roomLoad.UIValue_Capa;
        }

        /// <summary>
        /// Sets the HR floor-heating total to the plain sum of the six oFL values. Example: values
        /// 4, 6, 0, 0, 0 and 0 give 10. The tank limit is not consulted, so demands in slots
        /// cleared by UpdateGenerator still count toward the total. Negative entries lower the sum.
        /// </summary>
        public void UpdateHRTotalLoadOfHeating()
        {
            CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.TotalLoadOfHeating = CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value + CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value
                + CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value + CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value
                + CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value + CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value;
        }
    }
}
