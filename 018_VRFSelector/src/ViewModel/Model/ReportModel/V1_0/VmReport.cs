/*
 * Builds the priced list of equipment and materials for a report from the selected project
 * systems. GetProjectProposalInfo walks project.m_ProjectSystem, skips systems whose m_GuidSelf is
 * not in the given list, and branches on the selector type (Umatch, VRF or RoofTop). Each branch
 * folds its units, branches, valves, controllers, wire and refrigerant into one shared
 * ProjectProposal. A repeated customer model raises a count instead of adding a row, and each new
 * row is priced once through dbDevicePriceHelper. Copper pipes from all systems go into one list
 * that is summarized after the loop; then controllers of the selected control groups are added,
 * the unit list is passed through SortUnits, and any exception is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFProject.BMS;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Wring;
using VRFProject.Wring.WringDevice;
using VRFSelector.Common;
using Project = VRFProject.Project;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
  /// <summary>
  /// 报告类
  /// </summary>
  public partial class VmReport : BaseViewModel
  {
    /// <summary>
    /// Returns one ProjectProposal aggregated across every selected system, so a model used in two
    /// systems ends up as a single row with a combined count. Systems with a selector type other
    /// than Umatch, VRF or RoofTop pass the filter but add nothing. A null sysid makes the first
    /// Contains call throw; the catch at the end logs that exception and rethrows it.
    /// </summary>
    private ProjectProposal GetProjectProposalInfo(List<Guid> sysid)
    {
      try
      {
        // Fresh result for this call. With an empty sysid no system passes the filter, so the
        // result holds only what GetPipesInfo returns for an empty pipe list and the controllers
        // of the selected control groups.
        ProjectProposal projectInfo = new ProjectProposal();

        // Pipes are collected across all systems and turned into report rows only once, after the
        // loop, by GetPipesInfo; the piping steps below only append to this list.
        List<CuPipe> pipeList = new List<CuPipe>();
        foreach (ProjectSystem proSys in project.m_ProjectSystem)
        {
          // Systems not chosen for the report are skipped; the check is a linear search of sysid
          // for each project system.
          if (sysid.Contains(proSys.m_GuidSelf) == false)
          {
            continue;
          }
          // A Umatch system has one outdoor unit, read straight from m_ODUInfo, whereas the VRF
          // branch iterates the basic units of its outdoor set.
          if (proSys.m_SelectorType == SelectorType.Umatch)
          {
            //报告中的主机信息
            if (projectInfo.m_DictODAC.Find(p => p.m_Model == proSys.m_ODUInfo.m_strModelCustomer) != null)
            {
              // Counting rule used throughout: rows are keyed by customer model, so a second unit
              // of the same model raises m_CountInt instead of adding a row. The test and the
              // update each scan the list, so an item costs up to two linear passes.
              projectInfo.m_DictODAC.Find(pm => pm.m_Model == proSys.m_ODUInfo.m_strModelCustomer).m_CountInt++;
            }
            else
            {
              // The price is looked up by the internal model m_strModel, while the row is keyed
              // and shown by the customer model. The lookup runs only when the row is created, so
              // a later system with the same customer model reuses the first price even under
              // another selector type.
              double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.ODU, proSys.m_ODUInfo.m_strModel);
              projectInfo.m_DictODAC.Add(new ProposalBasicInfo(proSys.m_ODUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(proSys.m_ODUInfo.m_strSeriesName), proSys.m_ODUInfo.m_iSeriesID, "ODU", Convert.ToDouble(proSys.m_ODUInfo.m_douCapa_C.UIValue_Capa), proSys.m_SelectorType, ProposalType.ODU, price, DevicePriceType.ODU));
            }

            //报告中的内机信息
            foreach (SystemIDU idubasic in proSys.m_SysIDU)
            {
              // Indoor units share m_DictODAC with outdoor units, so an indoor and an outdoor unit
              // with the same customer model are counted in one row.
              if (projectInfo.m_DictODAC.Find(p => p.m_Model == idubasic.m_IDUInfo.m_strModelCustomer) != null)
              {
                projectInfo.m_DictODAC.Find(pm => pm.m_Model == idubasic.m_IDUInfo.m_strModelCustomer).m_CountInt++;
              }
              else
              {
                // Priced under the IDU price type by the indoor unit's internal model, once per
                // new customer model.
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.IDU, idubasic.m_IDUInfo.m_strModel);
                // The row's proposal type comes from GetIDUProposalType for this unit, so indoor
                // rows can differ in type even though they share the list with outdoor units.
                projectInfo.m_DictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName), idubasic.m_IDUInfo.m_iSeriesID, "IDU", Convert.ToDouble(idubasic.m_IDUInfo.m_douCapa_C.UIValue_Capa), proSys.m_SelectorType, GetIDUProposalType(idubasic), price, DevicePriceType.ODU));

              }
            }


            //报告中的管路信息
            if (proSys.m_PipingSys is HeatPumpPipingSys)
            {
              HeatPumpPipingSys sys = proSys.m_PipingSys as HeatPumpPipingSys;
              // Both indoor and outdoor pipes go into pipeList unfiltered; merging and summing
              // happen later in GetPipesInfo.
              pipeList.AddRange(sys.m_IndoorPipingSys.GetAllPipes());
              pipeList.AddRange(sys.m_OutdoorPipingSys.GetAllPipes());
              // Outdoor branches are enumerated as BranchY, and foreach casts each element, so an
              // element of another type would throw InvalidCastException.
              foreach (BranchY branch in sys.m_OutdoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  // Branch rows carry only the localized m_Describe text, the price and the price
                  // type; no capacity or series is stored for them.
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
              // Indoor branches share m_DictBranch with outdoor branches, so the same customer
              // model from either side adds to one row.
              foreach (BaseBranch branch in sys.m_IndoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
            }

            //报告中的附件信息
            foreach (SystemIDU idubasicSys in proSys.m_SysIDU)
            {
              foreach (Controller control in idubasicSys.m_obController)
              {
                if (control.m_IsMultiControl)
                {

                  // A multi controller whose Guid_New matches a row's m_Guid is a repeat of one
                  // already listed (for example the second and third sighting of a controller
                  // shared by three units), so it is skipped before any counting.
                  ProposalBasicInfo pbi = projectInfo.m_Controller.Find(item => item.m_Guid == control.Guid_New);
                  if (pbi != null)
                  {
                    continue;
                  }
                }
                // When the model already has a row, a single controller always adds one. A multi
                // controller adds one only when m_IsFirstIDUControl is set, so a shared controller
                // whose guid is new but whose model exists is counted at most once, through that
                // flag.
                if (projectInfo.m_Controller.Exists(p => p.m_Model == control.m_ModelCustomer))
                {
                  if (!control.m_IsMultiControl)
                  {
                    projectInfo.m_Controller.Find(pm => pm.m_Model == control.m_ModelCustomer).m_CountInt++;
                  }
                  else if (control.m_IsMultiControl && control.m_IsFirstIDUControl)
                  {
                    projectInfo.m_Controller.Find(pm => pm.m_Model == control.m_ModelCustomer).m_CountInt++;
                  }
                  // Skips row creation in both cases, so an existing model never gets a second
                  // row, even when the branch above counted nothing.
                  continue;
                }
                //报告中的控制配件
                string describe = string.Empty;
                // The description text is chosen by controller type through LanguageHelper keys; a
                // type not listed leaves it as string.Empty.
                switch (control.m_ControllerType)
                {
                  case ControllerType.XK:
                    describe = LanguageHelper.GetControlLanguage("UD002");
                    break;
                  case ControllerType.VA:
                    describe = LanguageHelper.GetControlLanguage("UD007");
                    break;
                  case ControllerType.YK:
                    describe = LanguageHelper.GetControlLanguage("UD008");
                    break;
                  case ControllerType.DB:
                    describe = LanguageHelper.GetControlLanguage("UD012");
                    break;
                  case ControllerType.GC:
                    describe = LanguageHelper.GetControlLanguage("UD011");
                    break;
                  case ControllerType.LC:
                    describe = LanguageHelper.GetControlLanguage("UD013");
                    break;
                }
                // Controller rows are priced by the internal m_Model under the Controller price
                // type.
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Controller, control.m_Model);
                // The row stores Guid_New, which is what the guid check for multi controllers
                // above matches against when the same controller turns up under another unit.
                projectInfo.m_Controller.Add(new ProposalBasicInfo(control.Guid_New, control.m_ModelCustomer, describe, ProposalType.Controller, price, DevicePriceType.Controller));
              }
            }
            // A local central controller is matched on model, description and a remark equal to
            // the description. This keeps it apart from global controllers of the same model added
            // after the loop, whose description and remark differ unless the two texts coincide.
            if (proSys.m_WringSys.m_LocalCentralController != null)
            {
              //报告中的控制配件
              string describe = LanguageHelper.GetControlLanguage(proSys.m_WringSys.m_LocalCentralController.m_LangKey);
              if (projectInfo.m_Controller.Exists(p => p.m_Model == proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer && p.m_Describe == describe && p.m_Remark == describe))
              {
                projectInfo.m_Controller.Find(pm => pm.m_Model == proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer && pm.m_Describe == describe && pm.m_Remark == describe).m_CountInt++;
              }
              else
              {
                // Priced under CentralController rather than Controller, even though the row's
                // proposal type is Controller.
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CentralController, proSys.m_WringSys.m_LocalCentralController.m_strModel);
                projectInfo.m_Controller.Add(new ProposalBasicInfo(proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer, describe, describe, ProposalType.Controller, price, DevicePriceType.CentralController));
              }
            }

            // The local gateway follows the same model/description/remark matching and shares the
            // CentralController price type.
            if (proSys.m_WringSys.m_LocalGateway != null)
            {
              //报告中的控制配件
              string describe = LanguageHelper.GetControlLanguage(proSys.m_WringSys.m_LocalGateway.m_LangKey);
              if (projectInfo.m_Controller.Exists(p => p.m_Model == proSys.m_WringSys.m_LocalGateway.m_strModelCustomer && p.m_Describe == describe && p.m_Remark == describe))
              {
                projectInfo.m_Controller.Find(pm => pm.m_Model == proSys.m_WringSys.m_LocalGateway.m_strModelCustomer && pm.m_Describe == describe && pm.m_Remark == describe).m_CountInt++;
              }
              else
              {
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CentralController, proSys.m_WringSys.m_LocalGateway.m_strModel);
                projectInfo.m_Controller.Add(new ProposalBasicInfo(proSys.m_WringSys.m_LocalGateway.m_strModelCustomer, describe, describe, ProposalType.Controller, price, DevicePriceType.CentralController));
              }
            }

            // Wire is added only when a computed wiring length exists. If m_IsCheckCustom is set,
            // the user-entered length replaces it, but a computed length of zero skips both.
            if (proSys.m_WringSys.m_WringLength != 0)
            {
              double wringLen = 0;
              if (proSys.m_WringSys.m_IsCheckCustom)
              {
                // The custom length is already a Length value, so only its UI value is taken.
                wringLen = proSys.m_WringSys.m_CustomWringLength.UIValue;
              }
              else
              {
                // The computed length is a calculation-unit number; wrapping it in a Length
                // converts it to the UI unit, matching unit.LengthUnitStr on the row.
                wringLen = new Length() { CalcValue = proSys.m_WringSys.m_WringLength }.UIValue;
              }

              // All systems' wire goes into one accessory row, found by its localized item text.
              // For example, 40 and 25 UI units from two systems give a quantity of 65. The price
              // is the one looked up for the system that created the row.
              if (projectInfo.m_Accessories.Exists(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125")))
              {
                Accessories access = projectInfo.m_Accessories.Find(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125"));
                access.m_QuantityDouble = access.m_QuantityDouble + wringLen;
              }
              else
              {
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CommunicationWire, "CommunicationWire");

                // The row is built with the localized item text, the UI length unit, a localized
                // description, the quantity, the price and the price type.
                projectInfo.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("W12125"), unit.LengthUnitStr, LanguageHelper.GetControlLanguage("UD003"), wringLen, price, DevicePriceType.CommunicationWire));
              }
            }

            // The refrigerant name comes from the outdoor series record. It serves both as the
            // row's description and as the price key.
            string Refrigerant = dbODUSeriesHelper.GetODUSeries(proSys.m_ODUInfo.m_strSeriesFlag, proSys.m_ODUInfo.m_iSeriesID).m_Refrigerant;
            // Extra refrigerant charge held by the piping system, in UI weight units to match
            // unit.WeightUnitStr.
            double refrigerantWeight = proSys.m_PipingSys.ExtraRefrigerant.UIValue;
            // Refrigerant rows are split by refrigerant name: two systems using the same
            // refrigerant with 1.2 and 0.8 add up to one row of 2.0, while a different refrigerant
            // gets its own row.
            if (projectInfo.m_Accessories.Exists(item => item.m_Item == LanguageHelper.GetControlLanguage("R0013") && Refrigerant == item.m_Describe))
            {
              Accessories access = projectInfo.m_Accessories.Find(item => item.m_Item == LanguageHelper.GetControlLanguage("R0013") && Refrigerant == item.m_Describe);
              access.m_QuantityDouble = access.m_QuantityDouble + refrigerantWeight;
            }
            else
            {
              double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Refrigerant, Refrigerant);
              projectInfo.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("R0013"), unit.WeightUnitStr, Refrigerant, refrigerantWeight, price, DevicePriceType.Refrigerant));
            }
          }
          else if (proSys.m_SelectorType == SelectorType.VRF)
          {
            //报告中的主机信息
            foreach (VRFModel.OutdoorUnit.BasicUnit odubasic in proSys.m_ODUInfo.m_obBasicUnits)
            {
              // VRF outdoor sets are listed per basic unit, so a combination of three modules adds
              // three counts spread over their customer models.
              if (projectInfo.m_DictODAC.Exists(item => item.m_Model == odubasic.m_strModelCustomer))
              {
                projectInfo.m_DictODAC.Find(item => item.m_Model == odubasic.m_strModelCustomer).m_CountInt++;
              }
              else
              {
                // Each module is priced by its own internal model under the ODU price type.
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.ODU, odubasic.m_strModel);
                projectInfo.m_DictODAC.Add(new ProposalBasicInfo(odubasic.m_strModelCustomer, LanguageHelper.GetControlLanguage(odubasic.m_strSeriesName), odubasic.m_iSeriesID, "ODU", Convert.ToDouble(odubasic.m_douCapa_C.UIValue_Capa), proSys.m_SelectorType, ProposalType.ODU, price, DevicePriceType.ODU));

              }
            }
            foreach (SystemIDU idubasic in proSys.m_SysIDU)
            {
              // VRF indoor units use the same customer-model counting as the Umatch branch.
              if (projectInfo.m_DictODAC.Exists(item => item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer))
              {
                projectInfo.m_DictODAC.Find(item => item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer).m_CountInt++;
              }
              else
              {
                double price = 0;
                // One customer model can stand for several internal models joined by '+'. Each
                // part is priced and the prices are summed, e.g. "X+Y" gives price(X) + price(Y);
                // a model without '+' splits into itself alone.
                string[] tempModels = idubasic.m_IDUInfo.m_strModel.Split('+');
                foreach (string temp in tempModels)
                {
                  price += this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.IDU, temp);
                }

                // The summed price goes on the single row, so a combined unit appears as one line
                // with one count.
                projectInfo.m_DictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName), idubasic.m_IDUInfo.m_iSeriesID, "IDU", Convert.ToDouble(idubasic.m_IDUInfo.m_douCapa_C.UIValue_Capa), proSys.m_SelectorType, GetIDUProposalType(idubasic), price, DevicePriceType.IDU));

              }
            }
            // Units in m_SysXRZ are added only when is_Access_XRZ is true, into the same
            // m_DictODAC list. Their price uses the whole m_strModel without the '+' split.
            if (proSys.is_Access_XRZ == true)
            {
              foreach (SystemIDU idubasic in proSys.m_SysXRZ)
              {
                if (projectInfo.m_DictODAC.Exists(item => item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer))
                {
                  projectInfo.m_DictODAC.Find(item => item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.IDU, idubasic.m_IDUInfo.m_strModel);

                  projectInfo.m_DictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName), idubasic.m_IDUInfo.m_iSeriesID, "IDU", Convert.ToDouble(idubasic.m_IDUInfo.m_douCapa_C.UIValue_Capa), proSys.m_SelectorType, GetIDUProposalType(idubasic), price, DevicePriceType.IDU));

                }
              }
            }
            foreach (SystemIDU idubasic in proSys.m_SysIDU)
            {
              // Expansion-valve rows come only from indoor units with m_IsSelectEXV set.
              if (idubasic.m_IDUInfo.m_IsSelectEXV)
              {
                if (projectInfo.m_EXV.Exists(item => item.m_Model == idubasic.m_IDUInfo.m_EXV.m_strModelCustomer))
                {
                  // Counted in m_EXV by the valve's customer model, so units sharing a valve model
                  // raise one count.
                  projectInfo.m_EXV.Find(item => item.m_Model == idubasic.m_IDUInfo.m_EXV.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  string modelKey = idubasic.m_IDUInfo.m_EXV.m_strModel;
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.EXV, modelKey);

                  // EXV rows carry Guid.Empty and are matched only by customer model, never by
                  // guid.
                  projectInfo.m_EXV.Add(new ProposalBasicInfo(Guid.Empty, idubasic.m_IDUInfo.m_EXV.m_strModelCustomer, LanguageHelper.GetControlLanguage("W30064"), ProposalType.EXV, price, DevicePriceType.EXV));


                }
              }
            }


            // Hot-water equipment comes from m_HRHotWaterSystem when the outdoor type has
            // m_IsHotWater set; otherwise it comes from m_HotWaterSystem only when FuncType is
            // HeatWater. A system with neither adds none.
            if (proSys.m_ODUInfo.m_ODUType.m_IsHotWater)
            {
              foreach (VRFModel.HotWater.Generator generatorbasis in proSys.m_HRHotWaterSystem.m_obGenerator)
              {
                if (projectInfo.m_DictODAC.Exists(item => item.m_Model == generatorbasis.m_UnitModelCustomer))
                {
                  projectInfo.m_DictODAC.Find(item => item.m_Model == generatorbasis.m_UnitModelCustomer).m_CountInt++;
                }
                else
                {
                  // Generators are priced under HBG by internal unit model and always described as
                  // "Generator" in this path.
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBG, generatorbasis.m_UnitModel);
                  projectInfo.m_DictODAC.Add(new ProposalBasicInfo(generatorbasis.m_UnitModelCustomer, "Generator", ProposalType.HB, price, DevicePriceType.HBG));
                }
              }
              foreach (VRFModel.HotWater.WaterTank waterTankbasis in proSys.m_HRHotWaterSystem.m_obWaterTanks)
              {
                // Tanks with zero or negative volume are left out; a listed tank is counted by
                // customer model.
                if (waterTankbasis.m_WaterTankVol.CalcValue > 0)
                {

                  if (projectInfo.m_DictODAC.Exists(item => item.m_Model == waterTankbasis.m_UnitModelCustomer))
                  {
                    projectInfo.m_DictODAC.Find(item => item.m_Model == waterTankbasis.m_UnitModelCustomer).m_CountInt++;
                  }
                  else
                  {
                    // Water tanks are priced under HBWT by their internal unit model.
                    double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBWT, waterTankbasis.m_UnitModel);
                    projectInfo.m_DictODAC.Add(new ProposalBasicInfo(waterTankbasis.m_UnitModelCustomer, "Water Tank", ProposalType.HB, price, DevicePriceType.HBWT));
                  }
                }
              }
            }
            else
            {
              // Without the hot-water flag, only a HeatWater function type brings hot-water
              // equipment, read here from m_HotWaterSystem.
              if (proSys.m_ODUInfo.m_ODUType.m_FuncType == FuncType.HeatWater)
              {
                foreach (VRFModel.HotWater.Generator generatorbasis in proSys.m_HotWaterSystem.m_obGenerator)
                {
                  if (projectInfo.m_DictODAC.Exists(item => item.m_Model == generatorbasis.m_UnitModelCustomer))
                  {
                    projectInfo.m_DictODAC.Find(item => item.m_Model == generatorbasis.m_UnitModelCustomer).m_CountInt++;
                  }
                  else
                  {
                    // The generator type decides only the description text, "Generator" or
                    // "Adapter"; both are priced under HBG.
                    if (generatorbasis.m_GeneratorType == GeneratorType.Generator)
                    {
                      double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBG, generatorbasis.m_UnitModel);
                      projectInfo.m_DictODAC.Add(new ProposalBasicInfo(generatorbasis.m_UnitModelCustomer, "Generator", ProposalType.HB, price, DevicePriceType.HBG));
                    }
                    else
                    {
                      double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBG, generatorbasis.m_UnitModel);
                      projectInfo.m_DictODAC.Add(new ProposalBasicInfo(generatorbasis.m_UnitModelCustomer, "Adapter", ProposalType.HB, price, DevicePriceType.HBG));
                    }

                  }
                }
                // Tank handling matches the hot-water path above, including the skip of
                // empty-volume tanks.
                foreach (VRFModel.HotWater.WaterTank waterTankbasis in proSys.m_HotWaterSystem.m_obWaterTanks)
                {
                  if (waterTankbasis.m_WaterTankVol.CalcValue > 0)
                  {

                    if (projectInfo.m_DictODAC.Exists(item => item.m_Model == waterTankbasis.m_UnitModelCustomer))
                    {
                      projectInfo.m_DictODAC.Find(item => item.m_Model == waterTankbasis.m_UnitModelCustomer).m_CountInt++;
                    }
                    else
                    {
                      double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBWT, waterTankbasis.m_UnitModel);
                      projectInfo.m_DictODAC.Add(new ProposalBasicInfo(waterTankbasis.m_UnitModelCustomer, "Water Tank", ProposalType.HB, price, DevicePriceType.HBWT));
                    }
                  }
                }
              }
            }

            // m_DictODAC is reordered by description after each VRF system. Clear and re-Add keep
            // the same list object. OrderBy is stable, so rows with equal descriptions keep their
            // insertion order. The final order is set again by SortUnits after the loop.
            List<ProposalBasicInfo> tempList = projectInfo.m_DictODAC.OrderBy(p => p.m_Describe).ToList();
            projectInfo.m_DictODAC.Clear();
            foreach (ProposalBasicInfo info in tempList)
            {
              projectInfo.m_DictODAC.Add(info);
            }

            // Mode converter units are read only when the wiring system type is HeatRecovery.
            if (proSys.m_WringSys.m_WringSysType == WringSysType.HeatRecovery)
            {
              // The hot-water heat-recovery wiring system is tested first, so it is read through
              // its own type.
              if (proSys.m_WringSys is HWHeatRecoveryWringSys)
              {
                HWHeatRecoveryWringSys sys = proSys.m_WringSys as HWHeatRecoveryWringSys;
                foreach (W_ModeCvert conver in sys.m_ModeCvert)
                {
                  // Counted in m_Mode by the converter's customer model.
                  if (projectInfo.m_Mode.Exists(item => item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer))
                  {
                    projectInfo.m_Mode.Find(item => item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer).m_CountInt++;
                  }
                  else
                  {
                    // Priced under MEU by the converter's internal model.
                    double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.MEU, conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
                    projectInfo.m_Mode.Add(new ProposalBasicInfo(conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer, LanguageHelper.GetControlLanguage(conver.m_ModeCvert.m_ModeConverter.m_Describe), ProposalType.MEU, price, DevicePriceType.MEU));
                  }
                }
              }
              else
              {
                // This branch expects m_WringSys to be a HeatRecoveryWringSys whenever it is not
                // an HWHeatRecoveryWringSys; for any other type the as cast gives null and the
                // foreach throws.
                HeatRecoveryWringSys sys = proSys.m_WringSys as HeatRecoveryWringSys;
                foreach (W_ModeCvert conver in sys.m_ModeCvert)
                {
                  if (projectInfo.m_Mode.Exists(item => item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer))
                  {
                    projectInfo.m_Mode.Find(item => item.m_Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer).m_CountInt++;
                  }
                  else
                  {
                    double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.MEU, conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModel);
                    projectInfo.m_Mode.Add(new ProposalBasicInfo(conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer, LanguageHelper.GetControlLanguage(conver.m_ModeCvert.m_ModeConverter.m_Describe), ProposalType.MEU, price, DevicePriceType.MEU));
                  }
                }
              }
            }

            //报告中的管路信息
            if (proSys.m_PipingSys is HeatPumpPipingSys)
            {
              // VRF handles five piping layouts in an if/else-if chain; the first matching type
              // wins, and a layout outside the chain adds nothing. Each layout feeds pipes into
              // pipeList and branches into m_DictBranch the same way.
              HeatPumpPipingSys sys = proSys.m_PipingSys as HeatPumpPipingSys;
              pipeList.AddRange(sys.m_IndoorPipingSys.GetAllPipes());
              pipeList.AddRange(sys.m_OutdoorPipingSys.GetAllPipes());
              foreach (BranchY branch in sys.m_OutdoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
              foreach (BaseBranch branch in sys.m_IndoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
            }
            else if (proSys.m_PipingSys is HeatRecoveryPipingSys)
            {
              // Heat-recovery layout: same pipe collection and branch counting as the heat-pump
              // case.
              HeatRecoveryPipingSys sys = proSys.m_PipingSys as HeatRecoveryPipingSys;
              pipeList.AddRange(sys.m_IndoorPipingSys.GetAllPipes());
              pipeList.AddRange(sys.m_OutdoorPipingSys.GetAllPipes());
              foreach (BranchY branch in sys.m_OutdoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
              foreach (BaseBranch branch in sys.m_IndoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }

            }
            else if (proSys.m_PipingSys is HeatWater_GeneratorPipingSys)
            {
              // Generator layout: besides pipes and branches, it contributes a generator branch
              // and water piping.
              HeatWater_GeneratorPipingSys sys = proSys.m_PipingSys as HeatWater_GeneratorPipingSys;
              pipeList.AddRange(sys.m_IndoorPipingSys.GetAllPipes());
              pipeList.AddRange(sys.m_OutdoorPipingSys.GetAllPipes());
              foreach (BranchY branch in sys.m_OutdoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }

              foreach (BaseBranch branch in sys.m_IndoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
              // The outdoor side holds one generator branch.
              BranchGenerator generatorBranch = sys.m_OutdoorPipingSys.m_GeneratorBranch;
              // The generator branch is listed only when its customer model text is non-empty. Its
              // description comes from the language key given here, not from the branch itself.
              if (!string.IsNullOrEmpty(generatorBranch.m_strModelCustomer))
              {
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, generatorBranch.m_strModel);
                projectInfo.m_DictBranch.Add(new ProposalBasicInfo(generatorBranch.m_strModelCustomer, LanguageHelper.GetControlLanguage("30004"), ProposalType.Branch, price, DevicePriceType.Branch));
              }

              // Water piping is one WaterPipes object shared across the whole proposal. Each
              // generator adds twice its water pipe length in the current length unit, e.g. a pipe
              // of 3.5 adds 7.0. The DN25 price is re-read and reassigned on every pass, so the
              // price that stays is the last one written.
              foreach (P_Generator generatordevice in sys.m_OutdoorPipingSys.m_obGenerator)
              {
                projectInfo.m_DictPipeWater.m_Price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBWP, "DN25");
                projectInfo.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                WaterPipes pipeWater = projectInfo.m_DictPipeWater;
                pipeWater.m_Length += generatordevice.m_WaterPipe.m_douLength.GetValue(UnitsSetting.LengthUnit, 2) * 2;
              }
              // Each SanTong has two water pipes; both lengths are summed and doubled, e.g. 2 and
              // 1.5 add 7.0 to the shared length.
              foreach (SanTong generatordevice in sys.m_OutdoorPipingSys.m_SanTong)
              {
                projectInfo.m_DictPipeWater.m_Price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBWP, "DN25");
                projectInfo.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                WaterPipes pipeWater = projectInfo.m_DictPipeWater;
                pipeWater.m_Length += (generatordevice.m_WaterPipe1.m_douLength.GetValue(UnitsSetting.LengthUnit, 2) + generatordevice.m_WaterPipe2.m_douLength.GetValue(UnitsSetting.LengthUnit, 2)) * 2;
              }
            }
            else if (proSys.m_PipingSys is HeatWater_TranslatorPipingSys)
            {
              // Translator layout: pipes and branches only, with no water piping.
              HeatWater_TranslatorPipingSys sys = proSys.m_PipingSys as HeatWater_TranslatorPipingSys;
              pipeList.AddRange(sys.m_IndoorPipingSys.GetAllPipes());
              pipeList.AddRange(sys.m_OutdoorPipingSys.GetAllPipes());
              foreach (BranchY branch in sys.m_OutdoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
              foreach (BaseBranch branch in sys.m_IndoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));

                }
              }
            }
            else if (proSys.m_PipingSys is HWHeatRecoveryPipingSys)
            {
              // Hot-water heat-recovery layout: pipes and branches as above, plus water piping.
              HWHeatRecoveryPipingSys sys = proSys.m_PipingSys as HWHeatRecoveryPipingSys;
              pipeList.AddRange(sys.m_IndoorPipingSys.GetAllPipes());
              pipeList.AddRange(sys.m_OutdoorPipingSys.GetAllPipes());
              foreach (BranchY branch in sys.m_OutdoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }
              foreach (BaseBranch branch in sys.m_IndoorPipingSys.m_obBranch)
              {
                if (projectInfo.m_DictBranch.Exists(item => item.m_Model == branch.m_strModelCustomer))
                {
                  projectInfo.m_DictBranch.Find(item => item.m_Model == branch.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Branch, branch.m_strModel);
                  projectInfo.m_DictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe), ProposalType.Branch, price, DevicePriceType.Branch));
                }
              }


              // In this layout generators and SanTong pieces are read from the indoor piping side,
              // with the same doubling rule and the same shared WaterPipes object.
              foreach (P_HRGenerator generatordevice in sys.m_IndoorPipingSys.m_obGenerator)
              {
                projectInfo.m_DictPipeWater.m_Price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBWP, "DN25");
                projectInfo.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                WaterPipes pipeWater = projectInfo.m_DictPipeWater;
                pipeWater.m_Length += generatordevice.m_WaterPipe.m_douLength.GetValue(UnitsSetting.LengthUnit, 2) * 2;
              }
              foreach (SanTong generatordevice in sys.m_IndoorPipingSys.m_SanTong)
              {
                projectInfo.m_DictPipeWater.m_Price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.HBWP, "DN25");
                projectInfo.m_DictPipeWater.m_deviceType = DevicePriceType.HBWP;
                WaterPipes pipeWater = projectInfo.m_DictPipeWater;
                pipeWater.m_Length += (generatordevice.m_WaterPipe1.m_douLength.GetValue(UnitsSetting.LengthUnit, 2) + generatordevice.m_WaterPipe2.m_douLength.GetValue(UnitsSetting.LengthUnit, 2)) * 2;
              }
            }

            if (proSys.m_PipingSys is HeatPumpPipingSys)
            {
              HeatPumpPipingSys sys = proSys.m_PipingSys as HeatPumpPipingSys;
              // Variable pipes are counted in m_Dict_RE_Pipe by customer model, using the same
              // piping types in the same order as above.
              foreach (VariablePipe vPipe in sys.VarPipeList)
              {
                if (projectInfo.m_Dict_RE_Pipe.Exists(item => item.m_Model == vPipe.m_strModelCustomer))
                {
                  projectInfo.m_Dict_RE_Pipe.Find(item => item.m_Model == vPipe.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  // Priced under REPipe by the internal model when the row is created.
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                  projectInfo.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe), ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                }
              }
            }
            else if (proSys.m_PipingSys is HeatRecoveryPipingSys)
            {
              HeatRecoveryPipingSys sys = proSys.m_PipingSys as HeatRecoveryPipingSys;
              foreach (VariablePipe vPipe in sys.VarPipeList)
              {
                if (projectInfo.m_Dict_RE_Pipe.Exists(item => item.m_Model == vPipe.m_strModelCustomer))
                {
                  projectInfo.m_Dict_RE_Pipe.Find(item => item.m_Model == vPipe.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                  projectInfo.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe), ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                }
              }
            }
            else if (proSys.m_PipingSys is HeatWater_GeneratorPipingSys)
            {
              HeatWater_GeneratorPipingSys sys = proSys.m_PipingSys as HeatWater_GeneratorPipingSys;
              foreach (VariablePipe vPipe in sys.VarPipeList)
              {
                if (projectInfo.m_Dict_RE_Pipe.Exists(item => item.m_Model == vPipe.m_strModelCustomer))
                {
                  projectInfo.m_Dict_RE_Pipe.Find(item => item.m_Model == vPipe.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                  projectInfo.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe), ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                }
              }
            }
            else if (proSys.m_PipingSys is HeatWater_TranslatorPipingSys)
            {
              HeatWater_TranslatorPipingSys sys = proSys.m_PipingSys as HeatWater_TranslatorPipingSys;
              foreach (VariablePipe vPipe in sys.VarPipeList)
              {
                if (projectInfo.m_Dict_RE_Pipe.Exists(item => item.m_Model == vPipe.m_strModelCustomer))
                {
                  projectInfo.m_Dict_RE_Pipe.Find(item => item.m_Model == vPipe.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                  projectInfo.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe), ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                }
              }
            }
            else if (proSys.m_PipingSys is HWHeatRecoveryPipingSys)
            {
              HWHeatRecoveryPipingSys sys = proSys.m_PipingSys as HWHeatRecoveryPipingSys;
              foreach (VariablePipe vPipe in sys.VarPipeList)
              {
                if (projectInfo.m_Dict_RE_Pipe.Exists(item => item.m_Model == vPipe.m_strModelCustomer))
                {
                  projectInfo.m_Dict_RE_Pipe.Find(item => item.m_Model == vPipe.m_strModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.REPipe, vPipe.m_strModel);
                  projectInfo.m_Dict_RE_Pipe.Add(new ProposalBasicInfo(vPipe.m_strModelCustomer, LanguageHelper.GetControlLanguage(vPipe.m_Describe), ProposalType.RE_Pipe, price, DevicePriceType.REPipe));
                }
              }
            }

            if (proSys.m_PipingSys is HeatPumpPipingSys)
            {
              HeatPumpPipingSys sys = proSys.m_PipingSys as HeatPumpPipingSys;
              // Block valves: the main pipe's single m_BlockValve1 is optional and skipped when
              // null.
              BlockValve1 ssv = sys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
              if (ssv != null)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, ssv.m_BlockValve.m_BlockValveModel);
                  // Every block valve row uses the UD010 description key and the SSV price type,
                  // whichever layout it comes from.
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(ssv.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
              // Every block valve on the indoor side is counted by the valve's customer model.
              foreach (BaseBlockValve blockValve in sys.m_IndoorPipingSys.m_obBlockValve)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
            }
            else if (proSys.m_PipingSys is HeatRecoveryPipingSys)
            {
              HeatRecoveryPipingSys sys = proSys.m_PipingSys as HeatRecoveryPipingSys;
              // The same block valve rules apply to each of the other piping layouts below.
              BlockValve1 ssv = sys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
              if (ssv != null)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, ssv.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(ssv.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
              foreach (BaseBlockValve blockValve in sys.m_IndoorPipingSys.m_obBlockValve)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
            }
            else if (proSys.m_PipingSys is HeatWater_GeneratorPipingSys)
            {
              HeatWater_GeneratorPipingSys sys = proSys.m_PipingSys as HeatWater_GeneratorPipingSys;
              BlockValve1 ssv = sys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
              if (ssv != null)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, ssv.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(ssv.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
              foreach (BaseBlockValve blockValve in sys.m_IndoorPipingSys.m_obBlockValve)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
            }
            else if (proSys.m_PipingSys is HeatWater_TranslatorPipingSys)
            {
              HeatWater_TranslatorPipingSys sys = proSys.m_PipingSys as HeatWater_TranslatorPipingSys;
              BlockValve1 ssv = sys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
              if (ssv != null)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, ssv.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(ssv.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
              foreach (BaseBlockValve blockValve in sys.m_IndoorPipingSys.m_obBlockValve)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
            }
            else if (proSys.m_PipingSys is HWHeatRecoveryPipingSys)
            {
              HWHeatRecoveryPipingSys sys = proSys.m_PipingSys as HWHeatRecoveryPipingSys;
              BlockValve1 ssv = sys.m_OutdoorPipingSys.m_MainPipe.m_BlockValve1;
              if (ssv != null)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == ssv.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, ssv.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(ssv.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
              foreach (BaseBlockValve blockValve in sys.m_IndoorPipingSys.m_obBlockValve)
              {
                if (projectInfo.m_BlockValve.Exists(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer))
                {
                  projectInfo.m_BlockValve.Find(item => item.m_Model == blockValve.m_BlockValve.m_BlockValveModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SSV, blockValve.m_BlockValve.m_BlockValveModel);
                  projectInfo.m_BlockValve.Add(new ProposalBasicInfo(blockValve.m_BlockValve.m_BlockValveModelCustomer, LanguageHelper.GetControlLanguage("UD010"), ProposalType.SSV, price, DevicePriceType.SSV));
                }
              }
            }

            //报告中的附件信息
            foreach (SystemIDU idubasicSys in proSys.m_SysIDU)
            {
              // VRF controllers follow the same guid and first-unit rules as in the Umatch branch.
              foreach (Controller control in idubasicSys.m_obController)
              {
                if (control.m_IsMultiControl)
                {

                  // A multi controller already stored by guid is skipped before any model lookup.
                  ProposalBasicInfo pbi = projectInfo.m_Controller.Find(item => item.m_Guid == control.Guid_New);
                  if (pbi != null)
                  {
                    continue;
                  }
                }
                // The multi-controller count rule here is the same as in the Umatch branch.
                if (projectInfo.m_Controller.Exists(p => p.m_Model == control.m_ModelCustomer))
                {
                  if (!control.m_IsMultiControl)
                  {
                    projectInfo.m_Controller.Find(pm => pm.m_Model == control.m_ModelCustomer).m_CountInt++;
                  }
                  else if (control.m_IsMultiControl && control.m_IsFirstIDUControl)
                  {
                    projectInfo.m_Controller.Find(pm => pm.m_Model == control.m_ModelCustomer).m_CountInt++;
                  }
                  continue;
                }
                //报告中的控制配件
                string describe = string.Empty;
                switch (control.m_ControllerType)
                {
                  case ControllerType.XK:
                    describe = LanguageHelper.GetControlLanguage("UD002");
                    break;
                  case ControllerType.VA:
                    describe = LanguageHelper.GetControlLanguage("UD007");
                    break;
                  case ControllerType.YK:
                    describe = LanguageHelper.GetControlLanguage("UD008");
                    break;
                  case ControllerType.DB:
                    describe = LanguageHelper.GetControlLanguage("UD012");
                    break;
                  case ControllerType.GC:
                    describe = LanguageHelper.GetControlLanguage("UD011");
                    break;
                  case ControllerType.LC:
                    describe = LanguageHelper.GetControlLanguage("UD013");
                    break;
                }
                // New controller rows are priced by internal model and keep Guid_New for later
                // guid matches.
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Controller, control.m_Model);
                projectInfo.m_Controller.Add(new ProposalBasicInfo(control.Guid_New, control.m_ModelCustomer, describe, ProposalType.Controller, price, DevicePriceType.Controller));
              }
            }

            foreach (SystemIDU idubasicSys in proSys.m_SysIDU)
            {
              // Safety alarms are read per indoor unit and counted in m_SafetyAlarms.
              foreach (SafetyAlarms safatyAlarms in idubasicSys.m_obSafetyAlarms)
              {
                if (projectInfo.m_SafetyAlarms.Exists(p => p.m_Model == safatyAlarms.m_ModelCustomer))
                {
                  // Alarms are keyed by customer model, so alarms of one model from different
                  // units raise one count.
                  projectInfo.m_SafetyAlarms.Find(pm => pm.m_Model == safatyAlarms.m_ModelCustomer).m_CountInt++;
                }
                else
                {
                  //报告中的安防配件
                  string describe = LanguageHelper.GetControlLanguage("UD009");
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.SA, safatyAlarms.m_Model);
                  // The row keeps the first alarm's m_GuidSelf; later alarms of the same model
                  // only raise the count.
                  projectInfo.m_SafetyAlarms.Add(new ProposalBasicInfo(safatyAlarms.m_GuidSelf, safatyAlarms.m_ModelCustomer, describe, ProposalType.SA, price, DevicePriceType.SA));
                }
              }
            }
            if (proSys.m_ODUInfo.m_ODUType.m_IsHotWater)
            {
              // Each hot-water generator brings a standard controller from DBControllerHelper.
              foreach (VRFModel.HotWater.Generator generatorbasis in proSys.m_HRHotWaterSystem.m_obGenerator)
              {
                DBControllerHelper cth = DBControllerHelper.GetInstance();
                // For m_IsHotWater systems the controller is always looked up as
                // GeneratorType.Generator, whatever the generator's own type.
                VRFModel.BMS.Controller generatoController = cth.GetStandardController(1, GeneratorType.Generator, generatorbasis.m_UnitModel);
                // Generator controllers are matched by model only, so they add to any existing
                // controller row of that model, including rows from indoor units.
                if (projectInfo.m_Controller.Exists(item => item.m_Model == generatoController.m_ModelCustomer))
                {
                  projectInfo.m_Controller.Find(item => item.m_Model == generatoController.m_ModelCustomer).m_CountInt++;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Controller, generatoController.m_Model);
                  // These rows get the literal description "Wired Controller" rather than
                  // localized text.
                  projectInfo.m_Controller.Add(new ProposalBasicInfo(generatoController.Guid_New, generatoController.m_ModelCustomer, "Wired Controller", ProposalType.Controller, price, DevicePriceType.Controller));
                }
              }
            }
            else
            {
              if (proSys.m_ODUInfo.m_ODUType.m_FuncType == FuncType.HeatWater)
              {
                foreach (VRFModel.HotWater.Generator generatorbasis in proSys.m_HotWaterSystem.m_obGenerator)
                {
                  DBControllerHelper cth = DBControllerHelper.GetInstance();
                  // In the HeatWater path the lookup uses the generator's own type, so generators
                  // and adapters can map to different controllers.
                  VRFModel.BMS.Controller generatoController = cth.GetStandardController(1, generatorbasis.m_GeneratorType, generatorbasis.m_UnitModel);
                  if (projectInfo.m_Controller.Exists(item => item.m_Model == generatoController.m_ModelCustomer))
                  {
                    projectInfo.m_Controller.Find(item => item.m_Model == generatoController.m_ModelCustomer).m_CountInt++;
                  }
                  else
                  {
                    double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Controller, generatoController.m_Model);
                    projectInfo.m_Controller.Add(new ProposalBasicInfo(generatoController.Guid_New, generatoController.m_ModelCustomer, "Wired Controller", ProposalType.Controller, price, DevicePriceType.Controller));
                  }
                }
              }
            }



            // Local central controller matching here is the same as in the Umatch branch.
            if (proSys.m_WringSys.m_LocalCentralController != null)
            {
              //报告中的控制配件
              string describe = LanguageHelper.GetControlLanguage(proSys.m_WringSys.m_LocalCentralController.m_LangKey);
              if (projectInfo.m_Controller.Exists(p => p.m_Model == proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer && p.m_Describe == describe && p.m_Remark == describe))
              {
                projectInfo.m_Controller.Find(pm => pm.m_Model == proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer && pm.m_Describe == describe && pm.m_Remark == describe).m_CountInt++;
              }
              else
              {
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CentralController, proSys.m_WringSys.m_LocalCentralController.m_strModel);
                projectInfo.m_Controller.Add(new ProposalBasicInfo(proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer, describe, describe, ProposalType.Controller, price, DevicePriceType.CentralController));
              }
            }

            // Same wire rule as in the Umatch branch: nothing is added when the computed length is
            // zero, even if a custom length is set.
            if (proSys.m_WringSys.m_WringLength != 0)
            {


              if (proSys.m_WringSys.m_IsCheckCustom)
              {
                // The custom length is used as entered, in UI units.
                double wringLen = proSys.m_WringSys.m_CustomWringLength.UIValue;
                if (projectInfo.m_Accessories.Exists(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125")))
                {
                  Accessories access = projectInfo.m_Accessories.Find(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125"));
                  access.m_QuantityDouble = access.m_QuantityDouble + wringLen;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CommunicationWire, "CommunicationWire");

                  projectInfo.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("W12125"), unit.LengthUnitStr, LanguageHelper.GetControlLanguage("UD003"), wringLen, price, DevicePriceType.CommunicationWire));
                }
              }
              else
              {
                // The computed length is converted from calculation units to UI units before it is
                // added.
                double wringLen = new Length() { CalcValue = proSys.m_WringSys.m_WringLength }.UIValue;
                if (projectInfo.m_Accessories.Exists(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125")))
                {
                  Accessories access = projectInfo.m_Accessories.Find(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125"));
                  // Wire from all systems and all selector types adds to this one row.
                  access.m_QuantityDouble = access.m_QuantityDouble + wringLen;
                }
                else
                {
                  double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CommunicationWire, "CommunicationWire");

                  projectInfo.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("W12125"), unit.LengthUnitStr, LanguageHelper.GetControlLanguage("UD003"), wringLen, price, DevicePriceType.CommunicationWire));
                }

              }
            }
            // VRF takes the refrigerant name from the outdoor series, the same as Umatch.
            string Refrigerant = dbODUSeriesHelper.GetODUSeries(proSys.m_ODUInfo.m_strSeriesFlag, proSys.m_ODUInfo.m_iSeriesID).m_Refrigerant;
            double refrigerantWeight = proSys.m_PipingSys.ExtraRefrigerant.UIValue;
            if (projectInfo.m_Accessories.Exists(item => item.m_Item == LanguageHelper.GetControlLanguage("R0013") && Refrigerant == item.m_Describe))
            {
              Accessories access = projectInfo.m_Accessories.Find(item => item.m_Item == LanguageHelper.GetControlLanguage("R0013") && Refrigerant == item.m_Describe);
              // Adds this system's extra charge to the row for the same refrigerant.
              access.m_QuantityDouble = access.m_QuantityDouble + refrigerantWeight;
            }
            else
            {
              double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Refrigerant, Refrigerant);
              projectInfo.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("R0013"), unit.WeightUnitStr, Refrigerant, refrigerantWeight, price, DevicePriceType.Refrigerant));
            }
          }
          else if (proSys.m_SelectorType == SelectorType.RoofTop)
          {
            //报告中的主机信息
            foreach (SystemIDU idubasic in proSys.m_SysIDU)
            {
              // Rows for this selector are matched by customer model, which their text also
              // shows.
              ProposalBasicInfo pdata = projectInfo.m_DictODAC.FirstOrDefault(item => item.m_Model == idubasic.m_IDUInfo.m_strModelCustomer);
              // FirstOrDefault returns the row itself, so one scan serves both the test and the
              // increment.
              if (pdata != null)
              {
                pdata.m_CountInt++;
              }
              else
              {
                // RoofTop units are listed and priced as indoor units under the IDU price type.
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.IDU, idubasic.m_IDUInfo.m_strModel);
                projectInfo.m_DictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName), idubasic.m_IDUInfo.m_iSeriesID, "IDU", Convert.ToDouble(idubasic.m_IDUInfo.m_douCapa_C.UIValue_Capa), proSys.m_SelectorType, GetIDUProposalType(idubasic), price, DevicePriceType.IDU));
              }
            }

            foreach (SystemIDU idubasicSys in proSys.m_SysIDU)
            {
              // RoofTop controllers follow the same guid and first-unit rules.
              foreach (Controller control in idubasicSys.m_obController)
              {
                if (control.m_IsMultiControl)
                {

                  ProposalBasicInfo pbi = projectInfo.m_Controller.Find(item => item.m_Guid == control.Guid_New);
                  if (pbi != null)
                  {
                    continue;
                  }
                }
                if (projectInfo.m_Controller.Exists(p => p.m_Model == control.m_ModelCustomer))
                {
                  if (!control.m_IsMultiControl)
                  {
                    projectInfo.m_Controller.Find(pm => pm.m_Model == control.m_ModelCustomer).m_CountInt++;
                  }
                  else if (control.m_IsMultiControl && control.m_IsFirstIDUControl)
                  {
                    projectInfo.m_Controller.Find(pm => pm.m_Model == control.m_ModelCustomer).m_CountInt++;
                  }
                  continue;
                }
                //报告中的控制配件
                string describe = string.Empty;
                switch (control.m_ControllerType)
                {
                  case ControllerType.XK:
                    describe = LanguageHelper.GetControlLanguage("UD002");
                    break;
                  case ControllerType.VA:
                    describe = LanguageHelper.GetControlLanguage("UD007");
                    break;
                  case ControllerType.YK:
                    describe = LanguageHelper.GetControlLanguage("UD008");
                    break;
                  case ControllerType.DB:
                    describe = LanguageHelper.GetControlLanguage("UD012");
                    break;
                  case ControllerType.GC:
                    describe = LanguageHelper.GetControlLanguage("UD011");
                    break;
                  case ControllerType.LC:
                    describe = LanguageHelper.GetControlLanguage("UD013");
                    break;
                }
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Controller, control.m_Model);
                projectInfo.m_Controller.Add(new ProposalBasicInfo(control.Guid_New, control.m_ModelCustomer, describe, ProposalType.Controller, price, DevicePriceType.Controller));
              }
            }


            // Local central controller and gateway rows are matched as in the Umatch branch.
            if (proSys.m_WringSys.m_LocalCentralController != null)
            {
              //报告中的控制配件
              string describe = LanguageHelper.GetControlLanguage(proSys.m_WringSys.m_LocalCentralController.m_LangKey);
              if (projectInfo.m_Controller.Exists(p => p.m_Model == proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer && p.m_Describe == describe && p.m_Remark == describe))
              {
                projectInfo.m_Controller.Find(pm => pm.m_Model == proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer && pm.m_Describe == describe && pm.m_Remark == describe).m_CountInt++;
              }
              else
              {
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CentralController, proSys.m_WringSys.m_LocalCentralController.m_strModel);
                projectInfo.m_Controller.Add(new ProposalBasicInfo(proSys.m_WringSys.m_LocalCentralController.m_strModelCustomer, describe, describe, ProposalType.Controller, price, DevicePriceType.CentralController));
              }
            }

            if (proSys.m_WringSys.m_LocalGateway != null)
            {
              //报告中的控制配件
              string describe = LanguageHelper.GetControlLanguage(proSys.m_WringSys.m_LocalGateway.m_LangKey);
              if (projectInfo.m_Controller.Exists(p => p.m_Model == proSys.m_WringSys.m_LocalGateway.m_strModelCustomer && p.m_Describe == describe && p.m_Remark == describe))
              {
                projectInfo.m_Controller.Find(pm => pm.m_Model == proSys.m_WringSys.m_LocalGateway.m_strModelCustomer && pm.m_Describe == describe && pm.m_Remark == describe).m_CountInt++;
              }
              else
              {
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CentralController, proSys.m_WringSys.m_LocalGateway.m_strModel);
                projectInfo.m_Controller.Add(new ProposalBasicInfo(proSys.m_WringSys.m_LocalGateway.m_strModelCustomer, describe, describe, ProposalType.Controller, price, DevicePriceType.CentralController));
              }
            }

            // For RoofTop, wire is added only when a custom length is set; the computed
            // m_WringLength is not read here.
            if (proSys.m_WringSys.m_IsCheckCustom)
            {
              double wringLen = proSys.m_WringSys.m_CustomWringLength.UIValue;
              // Adds to the shared wire row, or creates it with this system's price.
              if (projectInfo.m_Accessories.Exists(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125")))
              {
                Accessories access = projectInfo.m_Accessories.Find(item => item.m_Item == LanguageHelper.GetControlLanguage("W12125"));
                access.m_QuantityDouble = access.m_QuantityDouble + wringLen;
              }
              else
              {
                double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.CommunicationWire, "CommunicationWire");

                projectInfo.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("W12125"), unit.LengthUnitStr, LanguageHelper.GetControlLanguage("UD003"), wringLen, price, DevicePriceType.CommunicationWire));
              }
            }

            // The refrigerant is read from the first indoor unit's series, so m_SysIDU must be
            // non-empty; indexing an empty collection throws, and the catch logs and rethrows.
            string Refrigerant = dbIDUSeriesHelper.GetIDUSeries(proSys.m_SysIDU[0].m_IDUInfo.m_strSeriesFlag, proSys.m_SysIDU[0].m_IDUInfo.m_iSeriesID).m_Refrigerant;
            // The extra charge comes from the piping system, just as in the other branches.
            double refrigerantWeight = proSys.m_PipingSys.ExtraRefrigerant.UIValue;
            // Adds to the row for the same refrigerant name, whichever selector type created that
            // row.
            if (projectInfo.m_Accessories.Exists(item => item.m_Item == LanguageHelper.GetControlLanguage("R0013") && Refrigerant == item.m_Describe))
            {
              Accessories access = projectInfo.m_Accessories.Find(item => item.m_Item == LanguageHelper.GetControlLanguage("R0013") && Refrigerant == item.m_Describe);
              access.m_QuantityDouble = access.m_QuantityDouble + refrigerantWeight;
            }
            else
            {
              double price = this.dbDevicePriceHelper.GetPriceOfDevice(proSys.m_SelectorType, DevicePriceType.Refrigerant, Refrigerant);
              projectInfo.m_Accessories.Add(new Accessories(LanguageHelper.GetControlLanguage("R0013"), unit.WeightUnitStr, Refrigerant, refrigerantWeight, price, DevicePriceType.Refrigerant));
            }
          }
        }
        // Runs once after all systems, so the pipes of every selected system are summarized
        // together.
        projectInfo.m_DictPipe = GetPipesInfo(pipeList);
        // Global controllers of the control groups chosen in the report view are added whether or
        // not any system passed the filter.
        foreach (Guid groupGuid in PageConst.ReportViewInfoInfo.SelectControlGroups)
        {
          // The current project is fetched for each group from PageConst.ProjectHelper, not taken
          // from the project field used for systems.
          Project.Project projectObj = PageConst.ProjectHelper.GetCurrProject();
          ControlGroup group = projectObj.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == groupGuid);
          // Group ids that no longer match a control group are skipped.
          if (group == null)
          {
            continue;
          }
          // Groups without a global controller add nothing.
          if (group.m_GlobalController == null)
          {
            continue;
          }
          string describe = LanguageHelper.GetControlLanguage(group.m_GlobalController.m_LangKey);
          // Global controller rows use the UD004 text as description and the controller's own text
          // as remark, so they are counted apart from local central controllers of the same model,
          // whose remark equals their description.
          if (projectInfo.m_Controller.Exists(p => p.m_Model == group.m_GlobalController.m_strModelCustomer && p.m_Describe == LanguageHelper.GetControlLanguage("UD004") && describe == p.m_Remark))
          {
            projectInfo.m_Controller.Find(pm => pm.m_Model == group.m_GlobalController.m_strModelCustomer && pm.m_Describe == LanguageHelper.GetControlLanguage("UD004") && describe == pm.m_Remark).m_CountInt++;
          }
          else
          {
            // Priced with SelectorType.VRF regardless of which selector types the selected systems
            // use.
            double price = this.dbDevicePriceHelper.GetPriceOfDevice(SelectorType.VRF, DevicePriceType.CentralController, group.m_GlobalController.m_strModel);

            // The row has no guid; repeats across groups are found only by model, description and
            // remark.
            projectInfo.m_Controller.Add(new ProposalBasicInfo(group.m_GlobalController.m_strModelCustomer, LanguageHelper.GetControlLanguage("UD004"), describe, ProposalType.Controller, price, DevicePriceType.CentralController));
          }
        }
        // SortUnits returns the list that replaces m_DictODAC, which sets the final unit order
        // after any per-system ordering done in the VRF branch.
        projectInfo.m_DictODAC = SortUnits(projectInfo.m_DictODAC);
        return projectInfo;
      }
      catch (Exception ex)
      {
        // The exception is logged, then the bare throw rethrows it, so the caller still sees the
        // original stack trace.
        VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
        throw;
      }
    }
  }
}
