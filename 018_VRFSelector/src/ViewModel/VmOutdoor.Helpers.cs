/*
 * Validates hot-water floor-heating and water-tank values against generator limits, and keeps a
 * module's checked state in step with each manual-selection row. It matches a set of basic units
 * to a combined catalogue outdoor unit and adjusts a ratio for one outdoor series. It also keeps
 * the per-system XRZ indoor lists, builds the date and large-system prompt texts, and looks up
 * project systems and indoor units. The validators add one warning to the passed Mes, show it
 * through PageCommon.ShowEditOutdoorMsg and return false at the first failure. The prompt methods
 * compare their text or count with values stored on the cached `system` field, which
 * ShowSplitSystemPrompts may fill.
 */
namespace VRFSelector.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using VRFModel;
    using VRFModel.Common;
    using VRFModel.Enum;
    using VRFModel.HotWater;
    using VRFModel.IndoorUnit;
    using VRFModel.OutdoorUnit;
    using VRFProject.IndoorUnit;
    using VRFProject.OutdoorUnit;
    using VRFSelector.Common;
    using VRFSelector.Model;
    using VRFSelector.ViewModel.Logic;
    using VRFSelector.ViewModel.Model.OutdoorModel;

    public partial class VmOutdoor : BaseViewModel
    {
        /// <summary>
        /// Checks the six floor-heating circuit values of the current design and returns true when
        /// floor heating is not selected or every value passes. Upper bounds are checked first,
        /// circuit 1 to 6, with codes counting down from Error092 to Error087. The negative-value
        /// check (Error034) runs only if no circuit exceeds the limit. Example: with a largest
        /// generator capacity of 12 and oFL3Value 14, Error090 is added and shown, false is
        /// returned, and circuits 4 to 6 are never examined.
        /// </summary>
        public bool checkOneFloorHeating(Mes mes)
        {
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedFloorHeating)
            {
                var generators = this.waterHelper.HRGetGenerator();
                // The list is sorted, but only its maximum is used below, so the ordering does not
                // change the limit that every circuit is checked against.
                List<Generator> LsGenerators = generators.OrderBy(item => item.m_power.UIValue_Capa).ToList();
                var maxPower = LsGenerators.Max(item => item.m_power.UIValue_Capa);
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value > maxPower)
                {
                    mes.Add(MesType.Warn, "Error092");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value > maxPower)
                {
                    mes.Add(MesType.Warn, "Error091");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value > maxPower) {
                    mes.Add(MesType.Warn, "Error090");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value > maxPower) {
                    mes.Add(MesType.Warn, "Error089");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value > maxPower) {
                    mes.Add(MesType.Warn, "Error088");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
                if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value > maxPower) {
                    mes.Add(MesType.Warn, "Error087");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
                // A single combined test covers all six circuits, so any negative value gives the
                // same Error034 message no matter which circuit holds it.
                if ((CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL1Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL2Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL3Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL4Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL5Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oFL6Value < 0)
                )
                {
                    mes.Add(MesType.Warn, "Error034");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Checks the six water-tank values when hot water is selected, and uses the same
        /// descending codes as the floor-heating check (Error086 for tank 1 down to Error081 for
        /// tank 6). Which limit applies depends on the outdoor series type.
        /// </summary>
        public bool checkOneWaterTank(Mes mes = null)
        {
            // The Mes argument is optional, so callers that only need the boolean can omit it and
            // still get the message shown.
            if (mes == null) { mes = new Mes(); }
            if (CurrentOutdoorDesign.HRWaterSystemDesignModel.IsSelectedHotWater)
            {
                var generators = this.waterHelper.HRGetGenerator();
                List<Generator> LsGenerators = generators.OrderBy(item => item.m_MaxWater.UIValue).ToList();
                var maxPower = LsGenerators.Max(item => item.m_MaxWater.UIValue);
                // For hot-water series types, each tank is checked against its own assigned
                // generator's m_MaxWater. Otherwise every tank is checked against the largest
                // m_MaxWater over all generators.
                if (CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
                {
                    // A tank slot whose GeneratorModel is null gets no upper-bound check at all in
                    // this branch. It can still fail the negative check further down.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1 != null)
                    {
                        if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value > CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel1.m_MaxWater.UIValue)
                        {
                            mes.Add(MesType.Warn, "Error086");
                            PageCommon.ShowEditOutdoorMsg(mes);
                            return false;
                        }
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2 != null)
                    {
                        if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value > CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel2.m_MaxWater.UIValue)
                        {
                            mes.Add(MesType.Warn, "Error085");
                            PageCommon.ShowEditOutdoorMsg(mes);
                            return false;
                        }
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3 != null)
                    {
                        if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value > CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel3.m_MaxWater.UIValue)
                        {
                            mes.Add(MesType.Warn, "Error084");
                            PageCommon.ShowEditOutdoorMsg(mes);
                            return false;
                        }
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4 != null)
                    {
                        if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value > CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel4.m_MaxWater.UIValue)
                        {
                            mes.Add(MesType.Warn, "Error083");
                            PageCommon.ShowEditOutdoorMsg(mes);
                            return false;
                        }
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5 != null)
                    {
                        if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value > CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel5.m_MaxWater.UIValue)
                        {
                            mes.Add(MesType.Warn, "Error082");
                            PageCommon.ShowEditOutdoorMsg(mes);
                            return false;
                        }
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6 != null)
                    {
                        if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value > CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.GeneratorModel6.m_MaxWater.UIValue)
                        {
                            mes.Add(MesType.Warn, "Error081");
                            PageCommon.ShowEditOutdoorMsg(mes);
                            return false;
                        }
                    }
                }
                else {
                    // The error codes here mirror the per-generator branch, so the user sees the
                    // same message for a given tank whichever limit was applied.
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value > maxPower)
                    {
                        mes.Add(MesType.Warn, "Error086");
                        PageCommon.ShowEditOutdoorMsg(mes);
                        return false;
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value > maxPower)
                    {
                        mes.Add(MesType.Warn, "Error085");
                        PageCommon.ShowEditOutdoorMsg(mes);
                        return false;
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value > maxPower)
                    {
                        mes.Add(MesType.Warn, "Error084");
                        PageCommon.ShowEditOutdoorMsg(mes);
                        return false;
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value > maxPower)
                    {
                        mes.Add(MesType.Warn, "Error083");
                        PageCommon.ShowEditOutdoorMsg(mes);
                        return false;
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value > maxPower)
                    {
                        mes.Add(MesType.Warn, "Error082");
                        PageCommon.ShowEditOutdoorMsg(mes);
                        return false;
                    }
                    if (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value > maxPower)
                    {
                        mes.Add(MesType.Warn, "Error081");
                        PageCommon.ShowEditOutdoorMsg(mes);
                        return false;
                    }
                }

                // Negative values are caught only after the upper-bound checks of whichever branch
                // ran, and they share the single code Error035.
                if ((CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value < 0)
                    || (CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value < 0)
                )
                {
                    mes.Add(MesType.Warn, "Error035");
                    PageCommon.ShowEditOutdoorMsg(mes);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Mirrors a module's checked state into every manual-selection row. Unchecking removes the
        /// matching unit from that row's allowed list. Checking copies it from the row's full
        /// BasicUnitCollection, matching on m_GuidSelf equal to the module Id.
        /// </summary>
        private void UpdateBaseUnitModuledCollection(Model.OutdoorModules modu)
        {
            ObservableCollection<OutdoorBasicUnit> list = CurrentOutdoorDesign.ManualSelectionBasicUnit.ManualSelectionBasicUnitCollection;
            for (var i = 0; i < list.Count; i++)
            {
                if (!modu.IsChecked)
                {
                    // Only the first allowed entry with that id is removed. Rows that do not hold
                    // it are left unchanged.
                    if (list[i].AllowBasicUnitCollection.FirstOrDefault(p => p.m_GuidSelf == modu.Id) != null)
                    {
                        list[i].AllowBasicUnitCollection.Remove(list[i].AllowBasicUnitCollection.FirstOrDefault(p => p.m_GuidSelf == modu.Id));
                    }
                }
                else
                {
                    // A unit is added only if the row's full collection contains it, so rows that
                    // never offered this module stay unaffected.
                    if (list[i].BasicUnitCollection.FirstOrDefault(p => p.m_GuidSelf == modu.Id) != null)
                    {
                        list[i].AllowBasicUnitCollection.Add(list[i].BasicUnitCollection.FirstOrDefault(p => p.m_GuidSelf == modu.Id));
                    }
                }
            }
        }
        /// <summary>
        /// These menu caption properties call LanguageHelper on every get and cache nothing, so
        /// each binding read returns the text for the language that is current at that moment.
        /// </summary>
        public string MIDelete_Lang {
            get {
                return LanguageHelper.GetControlLanguage("mIDelete_Lang");
            }
        }
        public string MIEdit_Lang
        {
            get
            {
                return LanguageHelper.GetControlLanguage("mIEdit_Lang");
            }
        }
        public string MICopy_Lang
        {
            get
            {
                return LanguageHelper.GetControlLanguage("mICopy_Lang");
            }
        }
        public string MINew_Lang
        {
            get
            {
                return LanguageHelper.GetControlLanguage("mINew_Lang");
            }
        }

        /// <summary>
        /// Searches baseODUInfoListAll for a combined outdoor unit whose '+'-separated component
        /// models are exactly the models in basicUnit.BasicUnitList, counting repeats, with order
        /// ignored. On a match the catalogue entry itself is stamped with basicUnit.Id in
        /// m_GuidSelf and returned; if no entry matches, null is returned.
        /// </summary>
        private BaseODUInfo IfBaseOduInfoContainsUnit(OutdoorBasicUnit basicUnit)
        {
            try
            {
                BaseODUInfo result = null;
                List<Dictionary<string, bool>> o_Unit = new List<Dictionary<string, bool>>();

                //在总表中搜索有组件的ODU
                foreach (BaseODUInfo item in baseODUInfoListAll)
                {
                    // Entries without a '+' are single units and are never considered, so a
                    // one-unit BasicUnitList can never match.
                    if (item.m_strComponents.Contains('+'))
                    {
                        string[] s_Components = item.m_strComponents.Split('+');

                        //如果两者的数量相同
                        if (s_Components.Count() == basicUnit.BasicUnitList.Count)
                        {
                            //将ODU的组件比较字符转化进List<Dictionary<string, bool>>
                            foreach (string item_com in s_Components)
                            {
                                // Each component gets its own one-key dictionary rather than
                                // sharing one dictionary. This keeps repeated models such as "A+A"
                                // as two separate slots that must each be filled.
                                Dictionary<string, bool> temp = new Dictionary<string, bool>();
                                temp.Add(item_com.Trim(), false);
                                o_Unit.Add(temp);
                            }

                            // Each basic unit claims the first still-unclaimed slot with its
                            // trimmed model name. Example: components "A + B + A" and units [A, A,
                            // B] fill slots 1, 3 and 2, giving a count of 3 and a match. Units [A,
                            // B, B] leave the second B with no free slot, giving a count of 2 and
                            // no match.
                            foreach (BasicUnit item_fbu in basicUnit.BasicUnitList)
                            {
                                foreach (Dictionary<string, bool> item1 in o_Unit)
                                {
                                    //判断item1有没有key为item_fbu.m_strModel, 且值为false
                                    if ((item1.Keys.Contains(item_fbu.m_strModel.Trim())) && (item1[item_fbu.m_strModel.Trim()] == false))
                                    {
                                        // The break stops one unit from claiming several identical
                                        // slots.
                                        item1[item_fbu.m_strModel.Trim()] = true;
                                        break;
                                    }
                                }
                            }

                            // The count of claimed slots can reach the component count only if
                            // every slot was filled. Because the two lists have the same length,
                            // this also means every unit was used.
                            int count = 0;
                            foreach (Dictionary<string, bool> item2 in o_Unit)
                            {
                                foreach (var item3 in item2)
                                    if (item3.Value)
                                        count++;
                            }
                            if (count == s_Components.Count())
                            {
                                // The stamp changes the shared catalogue entry, so a later match
                                // of the same entry overwrites the id left by an earlier one.
                                item.m_GuidSelf = basicUnit.Id;
                                return item;
                            }
                            else
                            {
                                // Clearing the slot list before the next candidate keeps one
                                // candidate's slots from being counted against another.
                                o_Unit.Clear();
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// For series 51 only, replaces the given ratio with 200 for a single-basic-unit outdoor
        /// unit or 150 for a two-unit one. This applies when no basic unit has a capacity CalcValue
        /// of exactly 50.4 or 61.5 and every connected indoor model matches one of the listed model
        /// patterns. Any other case returns the incoming ratio unchanged. Example: series 51, two
        /// basic units of other capacities, all indoors ending in "T/C-T", gives 150.
        /// </summary>
        public double Check_EUGMV6_Ratio(BaseODUInfo odu, double ratio)
        {
            if (CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 51)
            {
                if (odu.m_obBasicUnits.Count(item => item.m_douUnitCapa.CalcValue == 50.4 || item.m_douUnitCapa.CalcValue == 61.5) == 0)
                {
                    ObservableCollection<BaseIndoor> iduDesignCollection = CurrentOutdoorDesign.ConnectionIndoorCollection;
                    // All() is true for an empty collection, so a design with no connected indoor
                    // units also qualifies for the raised ratio.
                    if (iduDesignCollection.All(p => p.Model.EndsWith("PLS/C-T") ||
                       p.Model.EndsWith("PHS/B-T") || p.Model.EndsWith("T/C-T") || (p.Model.Contains("G/") && p.Model.Contains("B-T"))))
                    {
                        // Outdoor units with three or more basic units fall through the switch and
                        // keep the passed ratio.
                        switch (odu.m_obBasicUnits.Count)
                        {
                            case 1:
                                ratio = 200.0;
                                break;
                            case 2:
                                ratio = 150.0;
                                break;
                        }
                    }
                }
            }
            return ratio;
        }
        /// <summary>
        /// Applies the same rule as the BaseODUInfo overload to the view-model outdoor info,
        /// reading m_BasicUnits instead of m_obBasicUnits. A change to the capacities, model
        /// patterns or ratios must be made in both overloads.
        /// </summary>
        public double Check_EUGMV6_Ratio(VRFSelector.ViewModel.Model.OutdoorBaseInfo odu, double ratio)
        {
            if (CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 51)
            {
                if (odu.m_BasicUnits.Count(item => item.m_douUnitCapa.CalcValue == 50.4 || item.m_douUnitCapa.CalcValue == 61.5) == 0)
                {
                    ObservableCollection<BaseIndoor> iduDesignCollection = CurrentOutdoorDesign.ConnectionIndoorCollection;
                    if (iduDesignCollection.All(p => p.Model.EndsWith("PLS/C-T") ||
                       p.Model.EndsWith("PHS/B-T") || p.Model.EndsWith("T/C-T") || (p.Model.Contains("G/") && p.Model.Contains("B-T"))))
                    {
                        switch (odu.m_BasicUnits.Count)
                        {
                            case 1:
                                ratio = 200.0;
                                break;
                            case 2:
                                ratio = 150.0;
                                break;
                        }
                    }
                }
            }
            return ratio;
        }

        public IndoorSelectionLogic GetIndoorSL() {
            return indoorLogic;
        }
        /// <summary>
        /// A key equal to the empty-Guid string sends the unit to listXRZtemp instead of the keyed
        /// lists, and any other key adds it to that system's list.
        /// </summary>
        public void listSystemXRZ_Add(string key, SystemIDU idu) {
            if (key != System.Guid.Empty.ToString())
            {
                listSystemXRZ[key].Add(idu);
            }
            else {
                listXRZtemp.Add(idu);
            } 
        }
        /// <summary>
        /// Uses the same key routing as listSystemXRZ_Add and removes only the first unit with the
        /// given id. For the temp list, an id that is not present makes FindIndex return -1, so
        /// RemoveAt throws.
        /// </summary>
        public void listSystemXRZ_Del(string key, Guid id) {
            if (key != System.Guid.Empty.ToString())
            {
                listSystemXRZ[key].RemoveAt(listSystemXRZ[key].FindIndex(item => item.m_GuidSelf == id));
            }
            else
            {
                listXRZtemp.RemoveAt(listXRZtemp.FindIndex(item => item.m_GuidSelf == id));
            }
        }
        public int listSystemXRZ_NameCount(string key) {
            return listSystemXRZ[key].Count;
        }
        /// <summary>
        /// Replaces the whole keyed map with the result of project.GetTotalProjectXRZ(), so any
        /// additions made through listSystemXRZ_Add to the previous map are no longer reachable
        /// through this field.
        /// </summary>
        public void UpdateListXZR() {
            listSystemXRZ = project.GetTotalProjectXRZ();
        }
        /// <summary>
        /// Starts a new empty temp list, dropping any units added under the empty-Guid key.
        /// </summary>
        public void InitListXRZtemp() {
            listXRZtemp = new List<SystemIDU>();
        }
        /// <summary>
        /// Builds a prompt with the W14070 header followed by one W14075 line per applicable date.
        /// Fresh-air units without an "ERV" series flag use ODU_FreshDate, ERV units use
        /// ODU_ERVDate, and any connected XRZ units use ODU_XRZDate. A date of "-" or "-/-" adds no
        /// line. Returns false with an empty Tips when no line was added.
        /// </summary>
        public bool ShowODU_Fresh_ERV_XRZ_Date(OutdoorDesign OutDesign,out string Tips) {
            bool flag = false;
            Tips = LanguageHelper.GetControlLanguage("W14070");

            Model.OduSeries m_OutdoorSeries = OutDesign.OutdoorBaseInfoModel.OutdoorSeries;

            //验证新风
            if (OutDesign.FreshAirIndoorUnitCollection.Count > 0) {
                List<BaseIndoor> m_FreshAirIndoorUnitCollection = OutDesign.FreshAirIndoorUnitCollection.ToList();
                // The fresh-air units are split by whether SeriesFlag contains "ERV", so a design
                // holding both kinds can add both a fresh-air line and an ERV line.
                if (m_FreshAirIndoorUnitCollection.Count(item => !item.IndoorModel.IduSeries.SeriesFlag.Contains("ERV")) > 0) {
                    if (m_OutdoorSeries.ODU_FreshDate != "-" && m_OutdoorSeries.ODU_FreshDate != "-/-") {
                        flag = true;
                        Tips = Tips + "\n" + string.Format(LanguageHelper.GetControlLanguage("W14075"), m_OutdoorSeries.ODU_FreshDate, m_OutdoorSeries.m_SeriesUnitModelCustomer, LanguageHelper.GetControlLanguage("W70003"));
                    }
                }

                if (m_FreshAirIndoorUnitCollection.Count(item => item.IndoorModel.IduSeries.SeriesFlag.Contains("ERV")) > 0) {
                    if (m_OutdoorSeries.ODU_ERVDate != "-" && m_OutdoorSeries.ODU_ERVDate != "-/-") {
                        flag = true;
                        Tips = Tips + "\n" + string.Format(LanguageHelper.GetControlLanguage("W14075"), m_OutdoorSeries.ODU_ERVDate, m_OutdoorSeries.m_SeriesUnitModelCustomer, "ERV");
                    }
                }
            }
            //验证小冷媒
            if (OutDesign.ConnectionXRZCollection.Count > 0)
            {
                if (m_OutdoorSeries.ODU_XRZDate != "-" && m_OutdoorSeries.ODU_XRZDate != "-/-")
                {
                    flag = true;
                    Tips = Tips + "\n" + string.Format(LanguageHelper.GetControlLanguage("W14075"), m_OutdoorSeries.ODU_XRZDate, m_OutdoorSeries.m_SeriesUnitModelCustomer, LanguageHelper.GetControlLanguage("W14047"));
                }
            }
            if (!flag) {
                Tips = "";
            }else {
                // The trailing newline is added before the comparison, so a tip stored on the
                // system must include it to suppress the prompt.
                Tips = Tips + "\n" ;
                // When the text equals the tip already stored on the system, the method returns
                // false but leaves the full text in Tips.
                if (!IsShowDate(Tips))
                {
                    flag = false;
                }
            }
            return flag;
        }
        /// <summary>
        /// Returns false only when a system is cached and its stored tip equals the given text
        /// exactly. With no cached system the prompt is always shown.
        /// </summary>
        public bool IsShowDate(string Tips) {
            if (this.system != null && Tips == this.system.ODU_Fresh_ERV_XRZ_Tip)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prompts only when more than 30 indoor units are connected. Example: 30 never prompts,
        /// and 31 prompts unless the system's stored Over_30_Indoor_Num_Tip is also 31, so the
        /// prompt shows again when the count changes to 32.
        /// </summary>
        public bool ShowSplitSystemPrompts(int IndoorCount,out string Tips) {
            bool flag = false;
            Tips = LanguageHelper.GetControlLanguage("W14070");
            if (IndoorCount > 30)
            {
                // The lookup is stored in the `system` field, so it also changes what IsShowDate
                // compares against later.
                if (this.system == null)
                {
                    this.system = listSystem.FirstOrDefault(p => p.m_GuidSelf == this.CurrentSelectOutdoorId);
                }
                if (this.system == null || IndoorCount != this.system.Over_30_Indoor_Num_Tip)
                {
                    flag = true;
                    Tips = Tips + "\n" + LanguageHelper.GetControlLanguage("W14071");
                }
            }
            if (!flag) {
                Tips = "";
            }
            return flag;
        }

        /// <summary>
        /// Finds the project system with the given id and rebuilds its OutdoorDesign through
        /// GetSystem. Returns null when the system is unknown and also when no design with that id
        /// is in OutdoorDesignCollection.
        /// </summary>
        public ProjectSystem LoadSystem(Guid GuidSelf)
        {
            ProjectSystem system = null;
            var list = GetProjectSystemList();
            // The loop does not stop at the first hit, so if ids repeat, the last matching system
            // is used.
            foreach (var item in list)
            {
                if (item.m_GuidSelf == GuidSelf)
                {
                    system = item;
                }
            }
            if (system != null)
            {
                var tempSys = OutdoorDesignCollection.FirstOrDefault(item => item.Id == system.m_GuidSelf);
                if (tempSys == null)
                {
                    return null;
                }
                // The old design is removed and the rebuilt one is appended, so the reloaded
                // system moves to the end of the collection and becomes CurrentOutdoorShow.
                OutdoorDesignCollection.Remove(tempSys);
                OutdoorDesign outdoordesign = this.GetSystem(system);
                OutdoorDesignCollection.Add(outdoordesign);
                CurrentOutdoorShow = outdoordesign;
            }

            return system;
        }

        /// <summary>
        /// Uses the same search as LoadSystem, with the last match winning, but changes no
        /// collections and returns null when no system has the id.
        /// </summary>
        public ProjectSystem GetProjectSystem(Guid GuidSelf)
        {
            ProjectSystem system = null;
            var list = GetProjectSystemList();
            foreach (var item in list)
            {
                if (item.m_GuidSelf == GuidSelf)
                {
                    system = item;
                }
            }
            return system;
        }

        /// <summary>
        /// Looks for the indoor unit in the given system's m_SysIDU first and falls back to the
        /// project's unconnected units. When the system is missing or has no units, only the
        /// unconnected units are searched.
        /// </summary>
        public SystemIDU GetSystemIDU(Guid sys ,Guid idu)
        {
            // The new SystemIDU is overwritten on every path, so the method returns null when the
            // unit is found in neither place.
            SystemIDU idu1 = new SystemIDU();
            ProjectSystem ps = GetProjectSystem(sys);
            if (ps != null && ps.m_SysIDU.Count !=0)
            {
                idu1 = ps.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == idu);
                if (idu1 == null)
                {
                    idu1 = project.m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == idu);
                }
            }
            else
            {
                idu1 = project.m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == idu);
            }
            return idu1;
        }
        public SystemIDU GetSystemIDUFromUnConnected(Guid GuidSelf)
        {
            SystemIDU idu = project.m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == GuidSelf);

            return idu;
        }
        /// <summary>
        /// Unlike GetSystemIDUFromUnConnected, this also takes the unit out of the unconnected
        /// list. A second call with the same id finds nothing unless a duplicate entry exists.
        /// </summary>
        public SystemIDU GetUnConnectedSystemIDU(Guid GuidSelf)
        {
            SystemIDU idu = project.m_ProjectIDUUnConnected.FirstOrDefault(item => item.m_GuidSelf == GuidSelf);
            project.m_ProjectIDUUnConnected.Remove(idu);
            return idu;
        }
    }
}
