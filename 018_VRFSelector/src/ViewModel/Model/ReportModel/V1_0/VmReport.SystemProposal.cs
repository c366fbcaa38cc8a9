/*
 * Builds a per-system bill of materials for the report by walking the device collections of a
 * ProjectSystem and folding them into the category lists of a SysProposal: units, branches,
 * variable pipes, water pipe, block valves, EXVs, controllers, safety alarms, mode converters and
 * accessories. Each list is deduplicated by the customer-facing model. The first device of a model
 * adds a ProposalBasicInfo whose unit price dbDevicePriceHelper finds from the internal model, and
 * each later device of that model only raises m_CountInt. Which collections are read depends on
 * the selector type, the ODU type and the concrete piping and wiring subclasses. SortUnits
 * reorders the unit list before the proposal is returned.
 */
using System;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Wring;
using VRFProject.Wring.WringDevice;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{ 
    public partial class VmReport : BaseViewModel
    {
        /// <summary>
        /// Returns a new SysProposal for one system; reportSys supplies only the pipe list, and
        /// every other figure comes from system. Counting is per customer model, so two devices
        /// with the same m_strModelCustomer but different m_strModel share one entry, priced from
        /// whichever was met first. Example: ODUs with customer models X, X, Y give two entries. X
        /// is added once and then incremented once, and Y is added once.
        /// </summary>
        private SysProposal GetSysProposalInfo(ProjectSystem system, ReportSys reportSys)
        {
            // The lists of this new proposal are filled by the sections below. Entries are only
            // appended or incremented, never removed, until SortUnits replaces the unit list at
            // the end.
            SysProposal sysProposal = new SysProposal();
            // Outdoor basic units go first into m_DictODAC, the list shared with indoor units, XRZ
            // units, generators and water tanks. The lookup key is only the customer model, so a
            // match from any of these groups increments the same entry, whatever category created
            // it.
            foreach (BasicUnit odubasic in system.m_ODUInfo.m_obBasicUnits)
            {
                // Exists and Find use the same predicate, so Find below runs only after a match is
                // known and always returns an entry to increment. The two calls each scan the list
                // from the start.
                if (sysProposal.m_DictODAC.Exists((ProposalBasicInfo item) => { return item.m_Model == odubasic.m_strModelCustomer; }))
                {
                    sysProposal.m_DictODAC.Find((ProposalBasicInfo item) => { return item.m_Model == odubasic.m_strModelCustomer; }).m_CountInt++;
                }
                else
                {
                    // The price is looked up with the internal model m_strModel, while the entry
                    // is keyed and shown by m_strModelCustomer. The lookup runs only for the first
                    // unit of each customer model; later units reuse that price through the count.
                    double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.ODU, odubasic.m_strModel);
                    // This overload records localized series name, series id, the literal group
                    // "ODU", capacity as the UI value of m_douCapa_C converted to double, selector
                    // type, ProposalType.ODU and price type ODU.
                    sysProposal.m_DictODAC.Add(new ProposalBasicInfo(odubasic.m_strModelCustomer, LanguageHelper.GetControlLanguage(odubasic.m_strSeriesName),
                        odubasic.m_iSeriesID, "ODU", Convert.ToDouble(odubasic.m_douCapa_C.UIValue_Capa),
                        system.m_SelectorType, ProposalType.ODU, price, DevicePriceType.ODU));
                }
            }

            // Indoor units of the system follow the same count-or-add rule into the same
            // m_DictODAC list, after all outdoor units have been placed.
            foreach (SystemIDU idubasic in system.m_SysIDU)
            {
                if (sysProposal.m_DictODAC.Exists((ProposalBasicInfo item) => { return item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer; }))
                {
                    sysProposal.m_DictODAC.Find((ProposalBasicInfo item) => { return item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer; }).m_CountInt++;
                }
                else
                {
                    // The price starts at zero and accumulates, so a model with no '+' reduces to
                    // a single lookup of the whole string.
                    double price = 0;
                    // An indoor model string may list several component models joined by '+'. Each
                    // part is priced on its own and the prices are summed. Example: "A+B" splits
                    // into "A" and "B", giving price = price(A) + price(B). The customer model,
                    // not these parts, stays the dedup key.
                    string[] Models = idubasic.m_IDUInfo.m_strModel.Split('+');
                    foreach (string iduModel in Models)
                    {
                        price += dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.IDU, iduModel);
                    }
                    // Unlike the fixed ProposalType.ODU above, the proposal type is chosen per
                    // indoor unit by GetIDUProposalType. Entries still use DevicePriceType.IDU for
                    // pricing.
                    sysProposal.m_DictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName),
                                                            idubasic.m_IDUInfo.m_iSeriesID,
                                                            "IDU",
                                                            Convert.ToDouble(idubasic.m_IDUInfo.m_douCapa_C.UIValue_Capa),
                                                            system.m_SelectorType,
                                                            this.GetIDUProposalType(idubasic),
                                                            price, DevicePriceType.IDU));
                }
            }

            // XRZ units are included only when is_Access_XRZ is set; otherwise m_SysXRZ is not
            // read at all. When it is set, they merge into m_DictODAC by customer model like
            // indoor units.
            if (system.is_Access_XRZ)
            {
                foreach (SystemIDU idubasic in system.m_SysXRZ)
                {
                    if (sysProposal.m_DictODAC.Exists((ProposalBasicInfo item) => { return item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer; }))
                    {
                        sysProposal.m_DictODAC.Find((ProposalBasicInfo item) => { return item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        // The XRZ model string is priced as one lookup, without the '+' split used
                        // for indoor units above, and still under DevicePriceType.IDU.
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.IDU, idubasic.m_IDUInfo.m_strModel);
                        sysProposal.m_DictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName),
                                                                idubasic.m_IDUInfo.m_iSeriesID,
                                                                "IDU",
                                                                Convert.ToDouble(idubasic.m_IDUInfo.m_douCapa_C.UIValue_Capa),
                                                                system.m_SelectorType,
                                                                this.GetIDUProposalType(idubasic),
                                                                price, DevicePriceType.IDU));
                    }
                }
            }

            // The tip text is copied from the system unchanged, so the report can show it next to
            // the unit list. It does not affect any count or price.
            sysProposal.m_ODU_Fresh_ERV_XRZ_Tip = system.ODU_Fresh_ERV_XRZ_Tip;


            //采购商查询-热水器主机
            if (system.m_ODUInfo.m_ODUType.m_IsHotWater)
            {
                // Hot-water ODU types read generators and tanks from m_HRHotWaterSystem. The
                // heat-pump branch below reads m_HotWaterSystem instead, and because of the
                // else-if a hot-water type never reaches it, even if its FuncType is Heatpump.
                foreach (Generator generatorbasis in system.m_HRHotWaterSystem.m_obGenerator)
                {
                    if (sysProposal.m_DictODAC.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == generatorbasis.m_UnitModelCustomer; }))
                    {
                        sysProposal.m_DictODAC.Find((ProposalBasicInfo item)
                        => { return item.m_Model == generatorbasis.m_UnitModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        // Generators are priced as HBG from the internal unit model and get the
                        // literal description "Generator" with ProposalType.HB. This overload
                        // takes no series or capacity, unlike the ODU and IDU entries.
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBG, generatorbasis.m_UnitModel);
                        sysProposal.m_DictODAC.Add(new ProposalBasicInfo(generatorbasis.m_UnitModelCustomer, "Generator", ProposalType.HB, price,
                            DevicePriceType.HBG));
                    }
                }
                // Water tanks join the same m_DictODAC list after all generators, keyed by their
                // customer model and priced as HBWT.
                foreach (WaterTank waterTankbasis in system.m_HRHotWaterSystem.m_obWaterTanks)
                {
                    // Tanks whose volume CalcValue is zero or negative are skipped entirely,
                    // neither counted nor priced. Example: three tanks of volume 200, 0 and 300
                    // give two counted tanks.
                    if (waterTankbasis.m_WaterTankVol.CalcValue > 0)
                    {
                        if (sysProposal.m_DictODAC.Exists((ProposalBasicInfo item)
                            => { return item.m_Model == waterTankbasis.m_UnitModelCustomer; }))
                        {
                            sysProposal.m_DictODAC.Find((ProposalBasicInfo item)
                            => { return item.m_Model == waterTankbasis.m_UnitModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBWT, waterTankbasis.m_UnitModel);
                            sysProposal.m_DictODAC.Add(new ProposalBasicInfo(waterTankbasis.m_UnitModelCustomer, "Water Tank", ProposalType.HB, price,
                                DevicePriceType.HBWT));
                        }
                    }
                }
            }//热水器制热/单冷
            else if (system.m_ODUInfo.m_ODUType.m_FuncType == FuncType.Heatpump)
            {
                // Same generator and tank counting, but from m_HotWaterSystem. This branch is
                // reached only for heat-pump ODUs that are not hot-water types; other function
                // types add no generators or tanks.
                foreach (Generator generatorbasis in system.m_HotWaterSystem.m_obGenerator)
                {
                    if (sysProposal.m_DictODAC.Exists((ProposalBasicInfo item)
                                                 => { return item.m_Model == generatorbasis.m_UnitModelCustomer; }))
                    {
                        sysProposal.m_DictODAC.Find((ProposalBasicInfo item)
                        => { return item.m_Model == generatorbasis.m_UnitModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        
                        // The generator type only picks the description: GeneratorType.Generator
                        // gives "Generator", and any other type gives "Adapter". Both are priced
                        // with DevicePriceType.HBG and tagged ProposalType.HB. The first device of
                        // a customer model fixes the label for all later ones counted into it.
                        if (generatorbasis.m_GeneratorType==GeneratorType.Generator)
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBG, generatorbasis.m_UnitModel);
                            sysProposal.m_DictODAC.Add(new ProposalBasicInfo(generatorbasis.m_UnitModelCustomer, "Generator", ProposalType.HB, price,
                            DevicePriceType.HBG));
                        }
                        else
                        {
                            double price=dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBG, generatorbasis.m_UnitModel);
                            sysProposal.m_DictODAC.Add(new ProposalBasicInfo(generatorbasis.m_UnitModelCustomer, "Adapter", ProposalType.HB, price,
                            DevicePriceType.HBG));
                        }
                    }
                }
                // Tanks of the heat-pump hot-water system use the same rule as above: only a
                // positive volume CalcValue is counted, and pricing is HBWT by internal model.
                foreach (WaterTank waterTankbasis in system.m_HotWaterSystem.m_obWaterTanks)
                {
                    if (waterTankbasis.m_WaterTankVol.CalcValue > 0)
                    {
                        if (sysProposal.m_DictODAC.Exists((ProposalBasicInfo item)
                            => { return item.m_Model == waterTankbasis.m_UnitModelCustomer; }))
                        {
                            sysProposal.m_DictODAC.Find((ProposalBasicInfo item)
                            => { return item.m_Model == waterTankbasis.m_UnitModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBWT, waterTankbasis.m_UnitModel);
                            sysProposal.m_DictODAC.Add(new ProposalBasicInfo(waterTankbasis.m_UnitModelCustomer, "Water Tank", ProposalType.HB, price,
                                DevicePriceType.HBWT));
                        }
                    }
                }
            }

            // Every selector type except RoofTop gets the report's pipe collection as m_DictPipe.
            // For RoofTop the field keeps whatever the new SysProposal holds.
            if (system.m_SelectorType != SelectorType.RoofTop)
            {
                sysProposal.m_DictPipe = reportSys.m_Pipings.m_Pipes;
            }

            //管系统
            if (system.m_SelectorType == SelectorType.VRF)
            {
                // Branches, variable pipes and water pipe are read only for VRF systems, and only
                // when m_PipingSys is one of the five subclasses tested below. Any other piping
                // type adds none of them. Valves are handled later in a second pass over the same
                // type tests.
                BasePipingSys basePipingSys = system.m_PipingSys;
                if (basePipingSys is HeatPumpPipingSys)
                {
                    // The as cast cannot give null here because the is test on the same object has
                    // just passed.
                    HeatPumpPipingSys pipingSys = system.m_PipingSys as HeatPumpPipingSys;

                    #region 分歧管
                    // Outdoor Y branches and indoor branches share m_DictBranch, keyed by customer
                    // model. The same branch model on both sides therefore becomes a single entry
                    // with the combined count.
                    foreach (BranchY branch in pipingSys.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            // Branches are priced under DevicePriceType.Pipe by internal model.
                            // The description is the branch's own m_Describe key, localized.
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    // Indoor branches are typed as BaseBranch, so any branch subclass in
                    // m_obBranch is counted. Each uses its own m_Describe for the description.
                    foreach (BaseBranch branch in pipingSys.m_IndoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    #endregion
                    #region 制冷回油弯
                    // Variable pipes go to m_Dict_RE_Pipe, a list separate from the branches. They
                    // are priced as REPipe and tagged ProposalType.RE_Pipe, keyed again by
                    // customer model.
                    foreach (VariablePipe vPipe in pipingSys.VarPipeList)
                    {
                        if (sysProposal.m_Dict_RE_Pipe.Exists((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }))
                        {
                            sysProposal.m_Dict_RE_Pipe.Find((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                            sysProposal.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe),
                                                        ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HeatRecoveryPipingSys)
                {
                    // Heat-recovery piping repeats the heat-pump steps: outdoor and indoor
                    // branches into m_DictBranch, then variable pipes into m_Dict_RE_Pipe. It adds
                    // no water pipe.
                    HeatRecoveryPipingSys pipingSys = system.m_PipingSys as HeatRecoveryPipingSys;

                    #region 分歧管
                    // Outdoor Y branches of the heat-recovery system are counted exactly as in the
                    // heat-pump case.
                    foreach (BranchY branch in pipingSys.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    // Indoor branches follow, merging with outdoor entries of the same customer
                    // model.
                    foreach (BaseBranch branch in pipingSys.m_IndoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    #endregion
                    #region 制冷回油弯
                    // Variable pipes of this piping system are counted into m_Dict_RE_Pipe under
                    // the same REPipe pricing.
                    foreach (VariablePipe vPipe in pipingSys.VarPipeList)
                    {
                        if (sysProposal.m_Dict_RE_Pipe.Exists((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }))
                        {
                            sysProposal.m_Dict_RE_Pipe.Find((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                            sysProposal.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe),
                                                        ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HWHeatRecoveryPipingSys)
                {
                    // The HW heat-recovery case adds a water-pipe total, taken from indoor-side
                    // generators and SanTong items, between the branches and the variable pipes.
                    HWHeatRecoveryPipingSys pipingSys = system.m_PipingSys as HWHeatRecoveryPipingSys;

                    #region 分歧管
                    // Branch counting here matches the previous cases, outdoor first and then
                    // indoor.
                    foreach (BranchY branch in pipingSys.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    foreach (BaseBranch branch in pipingSys.m_IndoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    #endregion
                    #region 热水母机对接箱
                    // Each indoor-side P_HRGenerator adds its water pipe length twice to the
                    // single m_DictPipeWater total. The price and device type are reassigned on
                    // every pass from the same fixed "DN25" HBWP lookup, so the last assignment
                    // equals the first. Example: pipes of 3.5 and 4.0 add 3.5*2 + 4.0*2 = 15.0.
                    foreach (P_HRGenerator generator in pipingSys.m_IndoorPipingSys.m_obGenerator)
                    {
                        sysProposal.m_DictPipeWater.m_Price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBWP, "DN25");
                        sysProposal.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                        // GetValue returns the length in the user's length unit rounded to 2
                        // decimals. Rounding happens per pipe before doubling and summing, so the
                        // total is in UnitsSetting.LengthUnit.
                        sysProposal.m_DictPipeWater.m_Length = sysProposal.m_DictPipeWater.m_Length + generator.m_WaterPipe.m_douLength.GetValue(UnitsSetting.LengthUnit, 2) * 2;
                    }
                    // Each SanTong adds both of its pipes, summed and then doubled. Example: pipes
                    // of 2.0 and 1.5 add (2.0 + 1.5) * 2 = 7.0. With no generators and no SanTong
                    // items, m_DictPipeWater keeps its price, type and length as constructed.
                    foreach (SanTong generator in pipingSys.m_IndoorPipingSys.m_SanTong)
                    {
                        sysProposal.m_DictPipeWater.m_Price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBWP, "DN25");
                        sysProposal.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                        sysProposal.m_DictPipeWater.m_Length = sysProposal.m_DictPipeWater.m_Length + (generator.m_WaterPipe1.m_douLength.GetValue(UnitsSetting.LengthUnit, 2)
                            + generator.m_WaterPipe2.m_douLength.GetValue(UnitsSetting.LengthUnit, 2)) * 2;
                    }
                    #endregion
                    #region 制冷回油弯
                    // Variable pipes of the HW heat-recovery system end this case, using the same
                    // REPipe counting.
                    foreach (VariablePipe vPipe in pipingSys.VarPipeList)
                    {
                        if (sysProposal.m_Dict_RE_Pipe.Exists((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }))
                        {
                            sysProposal.m_Dict_RE_Pipe.Find((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                            sysProposal.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe),
                                                        ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HeatWater_GeneratorPipingSys)
                {
                    // The HeatWater_Generator case reads branches and then a single generator
                    // branch. It takes its water pipe from the outdoor side, m_OutdoorPipingSys,
                    // rather than the indoor side.
                    HeatWater_GeneratorPipingSys pipingSys = system.m_PipingSys as HeatWater_GeneratorPipingSys;

                    #region 分歧管
                    // Outdoor Y branches are counted into m_DictBranch as in the other piping
                    // types.
                    foreach (BranchY branch in pipingSys.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    // Indoor branches are merged into the same list.
                    foreach (BaseBranch branch in pipingSys.m_IndoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    // The outdoor generator branch is one object read directly, not a collection.
                    // It is added only when its customer model is neither null nor empty.
                    BranchGenerator branchGenerator = pipingSys.m_OutdoorPipingSys.m_GeneratorBranch;
                    if (!string.IsNullOrEmpty(branchGenerator.m_strModelCustomer))
                    {
                        // It is priced as Pipe by internal model, but described by a fixed
                        // language key instead of its own m_Describe.
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branchGenerator.m_strModel);
                        // This sets the water pipe's device type to HBWP whenever a generator
                        // branch is present, even if the generator and SanTong loops below add no
                        // length.
                        sysProposal.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                        // The entry is added without the Exists check used elsewhere. If
                        // m_DictBranch already holds the same customer model, the list then
                        // carries two entries for it.
                        sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branchGenerator.m_strModelCustomer, LanguageHelper.GetControlLanguage("30004"),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                    }
                    
                    #endregion
                    #region 热水母机对接箱
                    // Outdoor generators and SanTong items feed m_DictPipeWater by the same
                    // double-length rule and "DN25" price as the HW heat-recovery case.
                    foreach (P_Generator generator in pipingSys.m_OutdoorPipingSys.m_obGenerator)
                    {
                        sysProposal.m_DictPipeWater.m_Price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBWP, "DN25");
                        sysProposal.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                        sysProposal.m_DictPipeWater.m_Length = sysProposal.m_DictPipeWater.m_Length + generator.m_WaterPipe.m_douLength.GetValue(UnitsSetting.LengthUnit, 2) * 2;
                    }
                    // Both pipes of each outdoor SanTong are summed and doubled into the running
                    // total.
                    foreach (SanTong generator in pipingSys.m_OutdoorPipingSys.m_SanTong)
                    {
                        sysProposal.m_DictPipeWater.m_Price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.HBWP, "DN25");
                        sysProposal.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                        sysProposal.m_DictPipeWater.m_Length = sysProposal.m_DictPipeWater.m_Length + (generator.m_WaterPipe1.m_douLength.GetValue(UnitsSetting.LengthUnit, 2)
                            + generator.m_WaterPipe2.m_douLength.GetValue(UnitsSetting.LengthUnit, 2)) * 2;
                    }
                    #endregion
                    #region 制冷回油弯
                    // Variable pipes of this system are counted last in this case.
                    foreach (VariablePipe vPipe in pipingSys.VarPipeList)
                    {
                        if (sysProposal.m_Dict_RE_Pipe.Exists((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }))
                        {
                            sysProposal.m_Dict_RE_Pipe.Find((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                            sysProposal.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe),
                                                        ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HeatWater_TranslatorPipingSys)
                {
                    // The translator case has branches and variable pipes only; it adds no water
                    // pipe and no generator branch.
                    HeatWater_TranslatorPipingSys pipingSys = system.m_PipingSys as HeatWater_TranslatorPipingSys;

                    #region 分歧管
                    // Outdoor Y branches are counted by customer model.
                    foreach (BranchY branch in pipingSys.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    // Indoor branches merge with the outdoor ones of the same customer model.
                    foreach (BaseBranch branch in pipingSys.m_IndoorPipingSys.m_obBranch)
                    {
                        if (sysProposal.m_DictBranch.Exists((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }))
                        {
                            sysProposal.m_DictBranch.Find((ProposalBasicInfo item) => { return item.m_Model == branch.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Pipe, branch.m_strModel);
                            sysProposal.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe),
                                                        ProposalType.Branch, price, DevicePriceType.Pipe));
                        }
                    }
                    #endregion
                    #region 制冷回油弯
                    // Variable pipes follow the same REPipe counting.
                    foreach (VariablePipe vPipe in pipingSys.VarPipeList)
                    {
                        if (sysProposal.m_Dict_RE_Pipe.Exists((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }))
                        {
                            sysProposal.m_Dict_RE_Pipe.Find((ProposalBasicInfo item) => { return item.m_Model == vPipe.m_strModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                            sysProposal.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe),
                                                        ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                        }
                    }
                    #endregion
                }
            }

            //阀组件
            if (system.m_SelectorType == SelectorType.VRF)
            {
                // Valves are gathered in a second VRF-only pass that repeats the piping type
                // tests. All branch, pipe and water entries are therefore complete before any
                // valve is counted, and any other piping type adds no valves.
                BasePipingSys basePipingSys = system.m_PipingSys;
                if (basePipingSys is HeatPumpPipingSys)
                {
                    HeatPumpPipingSys pipingSys = system.m_PipingSys as HeatPumpPipingSys;

                    #region SSV
                    // The main pipe's BlockValve1 may be absent. A null skips only this main
                    // valve; the indoor valves below are still counted.
                    BlockValve1 mainPipeSSV = pipingSys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
                    if (mainPipeSSV != null)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item)
                            => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            // Main and indoor valves share m_BlockValve, keyed by the inner
                            // valve's customer model. They are described by the fixed key "UD010"
                            // and priced as SSV from the internal valve model.
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, mainPipeSSV.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }

                    // Indoor block valves are typed as BaseBlockValve, and each one's m_BlockValve
                    // supplies the model pair. A main valve and an indoor valve of the same model
                    // merge into one count.
                    foreach (BaseBlockValve blockValve in pipingSys.m_IndoorPipingSys.m_obBlockValve)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else 
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HeatRecoveryPipingSys)
                {
                    // Heat-recovery valves use the same rules: an optional main valve, then every
                    // indoor block valve.
                    HeatRecoveryPipingSys pipingSys = system.m_PipingSys as HeatRecoveryPipingSys;

                    #region SSV
                    // The main valve is again read from the outdoor main pipe and may be null.
                    BlockValve1 mainPipeSSV = pipingSys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
                    if (mainPipeSSV != null)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item)
                            => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, mainPipeSSV.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }

                    // Indoor valves of the heat-recovery system are counted into the shared
                    // m_BlockValve list.
                    foreach (BaseBlockValve blockValve in pipingSys.m_IndoorPipingSys.m_obBlockValve)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HWHeatRecoveryPipingSys)
                {
                    // HW heat-recovery valves follow the same two steps.
                    HWHeatRecoveryPipingSys pipingSys = system.m_PipingSys as HWHeatRecoveryPipingSys;

                    #region SSV
                    // An absent main valve skips only this step.
                    BlockValve1 mainPipeSSV = pipingSys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
                    if (mainPipeSSV != null)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item)
                            => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, mainPipeSSV.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }

                    // Indoor valves are counted by customer model.
                    foreach (BaseBlockValve blockValve in pipingSys.m_IndoorPipingSys.m_obBlockValve)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HeatWater_GeneratorPipingSys)
                {
                    // HeatWater_Generator valves follow the same two steps; no generator-specific
                    // valve is added here.
                    HeatWater_GeneratorPipingSys pipingSys = system.m_PipingSys as HeatWater_GeneratorPipingSys;

                    #region SSV
                    // The optional main valve of the outdoor piping system.
                    BlockValve1 mainPipeSSV = pipingSys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
                    if (mainPipeSSV != null)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item)
                            => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, mainPipeSSV.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }

                    // Indoor valves are counted into m_BlockValve.
                    foreach (BaseBlockValve blockValve in pipingSys.m_IndoorPipingSys.m_obBlockValve)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }
                    #endregion
                }
                else if (basePipingSys is HeatWater_TranslatorPipingSys)
                {
                    // Translator valves are the last type case; any other piping type adds no
                    // valves.
                    HeatWater_TranslatorPipingSys pipingSys = system.m_PipingSys as HeatWater_TranslatorPipingSys;

                    #region SSV
                    // The optional main valve, null-checked as before.
                    BlockValve1 mainPipeSSV = pipingSys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
                    if (mainPipeSSV != null)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item)
                            => { return item.m_Model == mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, mainPipeSSV.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(mainPipeSSV.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }

                    // Indoor valves are counted by customer model and priced as SSV.
                    foreach (BaseBlockValve blockValve in pipingSys.m_IndoorPipingSys.m_obBlockValve)
                    {
                        if (sysProposal.m_BlockValve.Exists((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }))
                        {
                            sysProposal.m_BlockValve.Find((ProposalBasicInfo item) => { return item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer; }).m_CountInt++;
                        }
                        else
                        {
                            double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                            sysProposal.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer,
                                                         LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                        }
                    }
                    #endregion
                }
            }

            //EXV
            foreach (SystemIDU idu in system.m_SysIDU)
            {
                // Only indoor units with m_IsSelectEXV set contribute EXVs; each such unit adds
                // one to the EXV of its customer model. XRZ units are not read in this section.
                if (idu.m_IDUInfo.m_IsSelectEXV)
                {
                    if (sysProposal.m_EXV.Exists((ProposalBasicInfo item)
                    => { return item.m_Model == idu.m_IDUInfo.m_EXV.m_strModelCustomer; }))
                    {
                        sysProposal.m_EXV.Find((ProposalBasicInfo item)
                        => { return item.m_Model == idu.m_IDUInfo.m_EXV.m_strModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        // The internal EXV model is used only for the price; the entry is keyed by
                        // the customer model.
                        string exvModel = idu.m_IDUInfo.m_EXV.m_strModel;
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.EXV, exvModel);
                        // EXV entries carry Guid.Empty rather than a device guid. The description
                        // comes from a fixed language key, not from the EXV.
                        sysProposal.m_EXV.Add(new ProposalBasicInfo(Guid.Empty, idu.m_IDUInfo.m_EXV.m_strModelCustomer,
                                                                    LanguageHelper.GetControlLanguage("RTP0017"),
                                                                    ProposalType.EXV, price, DevicePriceType.EXV));
                    }
                }
            }

            //控制器类型
            foreach (SystemIDU idu in system.m_SysIDU)
            {
                // Controllers and safety alarms are gathered in one pass over the indoor units, so
                // each unit's controllers are handled before its alarms and before the next unit.
                foreach (Controller control in idu.m_obController)
                {
                    // For multi-control controllers the guid check runs before the model lookup.
                    // Once an entry holding this Guid_New exists, later units carrying the same
                    // controller guid are skipped entirely.
                    if (control.m_IsMultiControl)
                    {
                        //如果 m_Controller中已经存在此guid的控制器 则跳过不执行
                        //这里排除了其他IDU相同的Master或者Group控制器 这种情况下数据可能不是真正意义上的主控对应的Controller
                        ProposalBasicInfo hasFind = sysProposal.m_Controller.Find((ProposalBasicInfo item) => item.m_Guid == control.Guid_New);
                        if (hasFind != null)
                        {
                            continue;
                        }
                    }
                    // When the model is already listed, an ordinary controller always increments
                    // it. A multi-control one increments only if m_IsFirstIDUControl is set.
                    // Example: group controller G1 of model M is added by unit 1 and skipped on
                    // unit 2 by guid. A second controller G2 of model M increments M only when
                    // flagged first; otherwise it is neither counted nor added.
                    if (sysProposal.m_Controller.Exists((ProposalBasicInfo item)
                    => { return item.m_Model == control.m_ModelCustomer; }))
                    {
                        if (!control.m_IsMultiControl)
                            sysProposal.m_Controller.Find((ProposalBasicInfo item)
                            => { return item.m_Model == control.m_ModelCustomer; }).m_CountInt++;
                        else
                            if (control.m_IsMultiControl && control.m_IsFirstIDUControl)
                            sysProposal.m_Controller.Find((ProposalBasicInfo item)
                            => { return item.m_Model == control.m_ModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        // Controller types outside the six cases below keep string.Empty as the
                        // description.
                        string controlType = string.Empty;
                        switch (control.m_ControllerType)
                        {
                            case ControllerType.XK:
                                controlType = LanguageHelper.GetControlLanguage("UD002");
                                break;
                            case ControllerType.GC:
                                controlType = LanguageHelper.GetControlLanguage("UD007");
                                break;
                            case ControllerType.YK:
                                controlType = LanguageHelper.GetControlLanguage("UD008");
                                break;
                            case ControllerType.DB:
                                controlType = LanguageHelper.GetControlLanguage("UD012");
                                break;
                            case ControllerType.VA:
                                controlType = LanguageHelper.GetControlLanguage("UD011");
                                break;
                            case ControllerType.LC:
                                controlType = LanguageHelper.GetControlLanguage("UD013");
                                break;
                        }
                        // Controllers are priced under DevicePriceType.Controller by internal
                        // m_Model. The entry stores Guid_New, which the multi-control guid check
                        // above searches for on later units.
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Controller, control.m_Model);
                        sysProposal.m_Controller.Add(new ProposalBasicInfo(control.Guid_New,
                                                            control.m_ModelCustomer, controlType,
                                                            ProposalType.Controller, price, DevicePriceType.Controller));
                    }
                }

                // Safety alarms are keyed by customer model and described by the fixed key
                // "UD009". A new entry stores the alarm's own m_GuidSelf, and later alarms of that
                // model only add to its count.
                foreach (SafetyAlarms safetyAlarms in idu.m_obSafetyAlarms)
                {
                    if (sysProposal.m_SafetyAlarms.Exists((ProposalBasicInfo item)
                    => { return item.m_Model == safetyAlarms.m_ModelCustomer; }))
                    {
                        sysProposal.m_SafetyAlarms.Find((ProposalBasicInfo item)
                        => { return item.m_Model == safetyAlarms.m_ModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        string alarm = LanguageHelper.GetControlLanguage("UD009");
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.SA, safetyAlarms.m_Model);
                        sysProposal.m_SafetyAlarms.Add(new ProposalBasicInfo(safetyAlarms.m_GuidSelf, safetyAlarms.m_ModelCustomer, alarm,
                                                                ProposalType.SA, price, DevicePriceType.SA));
                    }
                }
            }

            // Each hot-water generator also needs a controller. The standard controller is
            // resolved from the generator's unit model and counted in m_Controller, so it merges
            // with an indoor controller entry of the same customer model. Hot-water and heat-pump
            // types stay exclusive, as in the unit section.
            if (system.m_ODUInfo.m_ODUType.m_IsHotWater)
            {
                foreach (Generator generator in system.m_HRHotWaterSystem.m_obGenerator)
                {
                    DBControllerHelper controlHelper = DBControllerHelper.GetInstance();
                    
                    // The controller is looked up by generator type Generator for every generator,
                    // regardless of the generator's own m_GeneratorType.
                    Controller generatoController = controlHelper.GetStandardController(1, GeneratorType.Generator, generator.m_UnitModel);
                    if (sysProposal.m_Controller.Exists((ProposalBasicInfo item)
                    => { return item.m_Model == generatoController.m_ModelCustomer; }))
                    {
                        sysProposal.m_Controller.Find((ProposalBasicInfo item)
                        => { return item.m_Model == generatoController.m_ModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        // The looked-up controller's internal model sets the price. The
                        // description is the literal "Wired Controller", not a localized text.
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Controller, generatoController.m_Model);
                        sysProposal.m_Controller.Add(new ProposalBasicInfo(generatoController.Guid_New,
                                                        generatoController.m_ModelCustomer, "Wired Controller",
                                                        ProposalType.Controller, price, DevicePriceType.Controller));
                    }
                }
            }
            else if(system.m_ODUInfo.m_ODUType.m_FuncType==FuncType.Heatpump)
            {
                // Heat-pump ODUs that are not hot-water types take generator controllers from
                // m_HotWaterSystem instead, by the same rules.
                foreach (Generator generator in system.m_HotWaterSystem.m_obGenerator)
                {
                    DBControllerHelper controlHelper = DBControllerHelper.GetInstance();

                    // The same standard lookup is used here, also with GeneratorType.Generator.
                    Controller generatoController = controlHelper.GetStandardController(1, GeneratorType.Generator, generator.m_UnitModel);
                    if (sysProposal.m_Controller.Exists((ProposalBasicInfo item)
                    => { return item.m_Model == generatoController.m_ModelCustomer; }))
                    {
                        sysProposal.m_Controller.Find((ProposalBasicInfo item)
                        => { return item.m_Model == generatoController.m_ModelCustomer; }).m_CountInt++;
                    }
                    else
                    {
                        // The entry carries the looked-up controller's Guid_New and the literal
                        // description.
                        double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Controller, generatoController.m_Model);
                        sysProposal.m_Controller.Add(new ProposalBasicInfo(generatoController.Guid_New,
                                                        generatoController.m_ModelCustomer, "Wired Controller",
                                                        ProposalType.Controller, price, DevicePriceType.Controller));
                    }
                }
            }
            //中央控制器或接口
            if (system.m_WringSys.m_LocalCentralController != null)
            {
                // A central controller is counted only when present. A match needs the model plus
                // both Describe and Remark equal to the localized text, so an existing controller
                // entry of the same model counts only if both texts also match.
                string describe = LanguageHelper.GetControlLanguage(system.m_WringSys.m_LocalCentralController.m_LangKey);
                if (sysProposal.m_Controller.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == system.m_WringSys.m_LocalCentralController.m_strModelCustomer 
                            && item.m_Describe == describe && item.m_Remark == describe; }))
                {
                    sysProposal.m_Controller.Find((ProposalBasicInfo item)
                    => { return item.m_Model == system.m_WringSys.m_LocalCentralController.m_strModelCustomer 
                        && item.m_Describe == describe && item.m_Remark == describe; }).m_CountInt++;
                }
                else
                {
                    // It is priced under CentralController using the internal model, and the new
                    // entry repeats the localized text as both description and remark.
                    double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.CentralController, 
                        system.m_WringSys.m_LocalCentralController.m_strModel);
                    sysProposal.m_Controller.Add(new ProposalBasicInfo(system.m_WringSys.m_LocalCentralController.m_strModelCustomer, describe, describe,
                                                                        ProposalType.Controller, price, DevicePriceType.CentralController));
                }
            }
            if (system.m_WringSys.m_LocalGateway != null)
            {
                // A gateway follows the same three-field match and CentralController pricing as
                // the central controller. Both are added to m_Controller, so a gateway with the
                // same model and texts as the central controller would raise its count.
                string describe = LanguageHelper.GetControlLanguage(system.m_WringSys.m_LocalGateway.m_LangKey);
                if (sysProposal.m_Controller.Exists((ProposalBasicInfo item)
                        => { return item.m_Model == system.m_WringSys.m_LocalGateway.m_strModelCustomer 
                            && item.m_Describe == describe && item.m_Remark == describe; }))
                {
                    sysProposal.m_Controller.Find((ProposalBasicInfo item)
                    => { return item.m_Model == system.m_WringSys.m_LocalGateway.m_strModelCustomer 
                        && item.m_Describe == describe && item.m_Remark == describe; }).m_CountInt++;
                }
                else
                {
                    double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.CentralController, 
                        system.m_WringSys.m_LocalGateway.m_strModel);
                    sysProposal.m_Controller.Add(new ProposalBasicInfo(system.m_WringSys.m_LocalGateway.m_strModelCustomer, describe, describe,
                                                                        ProposalType.Controller, price, DevicePriceType.CentralController));
                }
            }

            //模式转换器
            if (system.m_SelectorType == SelectorType.VRF)
            {
                // Mode converters are counted only for VRF systems whose wiring type is
                // HeatRecovery. The wiring object is first cast to HeatRecoveryWringSys, and when
                // that gives null it is treated as HWHeatRecoveryWringSys. Both loops add into
                // m_Mode, priced as MEU.
                if (system.m_WringSys.m_WringSysType == WringSysType.HeatRecovery)
                {
                    HeatRecoveryWringSys wringSys = system.m_WringSys as HeatRecoveryWringSys;
                    if (wringSys == null)
                    {
                        HWHeatRecoveryWringSys hwWringSys = system.m_WringSys as HWHeatRecoveryWringSys;
                        foreach (W_ModeCvert conver in hwWringSys.m_ModeCvert)
                        {
                            // Converters are keyed by the nested converter's customer model; each
                            // converter of a known model adds one to its entry.
                            if (sysProposal.m_Mode.Exists((ProposalBasicInfo item)
                            => { return item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer; }))
                            {
                                sysProposal.m_Mode.Find((ProposalBasicInfo item)
                                => { return item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer; }).m_CountInt++;
                            }
                            else 
                            {
                                // The price uses the internal converter model, and the description
                                // is the converter's own m_Describe key, localized.
                                double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.MEU, conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
                                sysProposal.m_Mode.Add(new ProposalBasicInfo(conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer,
                                                       LanguageHelper.GetControlLanguage(conver.m_ModeCvert.m_ModeConverter.m_Describe),
                                                       ProposalType.MEU, price, DevicePriceType.MEU));
                            }
                        }
                    }
                    else
                    {
                        // The plain heat-recovery wiring converters follow the same count-or-add
                        // rule into m_Mode.
                        foreach (W_ModeCvert conver in wringSys.m_ModeCvert)
                        {
                            if (sysProposal.m_Mode.Exists((ProposalBasicInfo item)
                            => { return item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer; }))
                            {
                                sysProposal.m_Mode.Find((ProposalBasicInfo item)
                                => { return item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer; }).m_CountInt++;
                            }
                            else
                            {
                                double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.MEU, conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
                                sysProposal.m_Mode.Add(new ProposalBasicInfo(conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer,
                                                       LanguageHelper.GetControlLanguage(conver.m_ModeCvert.m_ModeConverter.m_Describe),
                                                       ProposalType.MEU, price, DevicePriceType.MEU));
                            }
                        }
                    }
                }
            }
            

            //附件
            if (system.m_WringSys.m_WringLength != 0)
            {
                double CWLength = 0;
                if (system.m_WringSys.m_IsCheckCustom)
                {
                    // The custom length is read as its UI value, so it comes out in display units.
                    CWLength = system.m_WringSys.m_CustomWringLength.UIValue;
                }
                else
                {
                    // The raw length is a calculation value. Wrapping it in a Length and reading
                    // UIValue converts it the same way as the custom length. Example: a raw
                    // m_WringLength of 50 becomes whatever 50 calculation units show as in the
                    // current setting.
                    CWLength = new Length() { CalcValue = system.m_WringSys.m_WringLength }.UIValue;
                }
                // The wire is priced per unit of length from the fixed model string
                // "CommunicationWire". This accessory is appended to the list, not deduplicated.
                double price = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.CommunicationWire, "CommunicationWire");
                // The accessory records its localized name, the length unit string, a localized
                // spec text, the length as quantity and the unit price.
                sysProposal.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("W12125"),
                                                              unit.LengthUnitStr,
                                                              LanguageHelper.GetControlLanguage("UD003"),
                                                              CWLength, price, DevicePriceType.CommunicationWire));
            }
            // The refrigerant name comes from the ODU series record found by series flag and id.
            // It is used both as the price lookup model and as the accessory's spec text.
            string RefriFill = dbODUSeriesHelper.GetODUSeries(system.m_ODUInfo.m_strSeriesFlag,
                                    system.m_ODUInfo.m_iSeriesID).m_Refrigerant;
            // The refrigerant is priced by that name under DevicePriceType.Refrigerant.
            double extraFill = dbDevicePriceHelper.GetPriceOfDevice(system.m_SelectorType, DevicePriceType.Refrigerant, RefriFill);
            // The refrigerant accessory is added for every system, with the piping system's
            // ExtraRefrigerant in UI weight units as quantity, including when that amount is zero.
            sysProposal.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("R0013"),
                                                          unit.WeightUnitStr, RefriFill,
                                                          system.m_PipingSys.ExtraRefrigerant.UIValue, extraFill, DevicePriceType.Refrigerant));
            // SortUnits replaces m_DictODAC with its result only after every count is final, so
            // ordering never affects the dedup lookups above. The other lists keep insertion
            // order.
            sysProposal.m_DictODAC = SortUnits(sysProposal.m_DictODAC);
            return sysProposal;
        }
    }
}
