/*
 * Sizes the refrigerant pipes of a heat-pump piping system and picks the joints and reducers
 * between them by walking its device tree. MainPipeSelect, or UMatchMainPipeSelect for UmatchODU
 * systems, sizes the main pipe and, through recursion, the pipes and joints between outdoor units.
 * InoodrPipingSelect walks the indoor tree depth first, summing unit capacities upward and sizing
 * each pipe and joint from that sum. BranchDiaAndVariablePipeSelect then walks down again, reading
 * the joint models those steps wrote, to match port diameters and pick reducers. One shared
 * instance carries the length limit and system type set by InoodrPipingSelect into per-pipe
 * sizing.
 */
using FileUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFDataBase;
using VRFModel;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFModel.Piping.PipeDevice;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.Helper
{
    [System.Serializable]
    public class HP_PipingSelectHelper
    {
        /// <summary>
        /// Single shared instance handed out by GetInstance. Branch_To_IDU and m_PipingSysType live
        /// on it, so every caller sees the values left by the last InoodrPipingSelect call.
        /// </summary>
        private static HP_PipingSelectHelper Instance;

        public HeatPumpPipingSys hppipsys;

        /// <summary>
        /// Private so that GetInstance is the only way to get an object, which keeps the shared
        /// fields in one place.
        /// </summary>
        private HP_PipingSelectHelper()
        { }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static HP_PipingSelectHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new HP_PipingSelectHelper();
            }
            return Instance;
        }

        /// <summary>
        /// U match主管选型
        /// </summary>
        /// <param name="PipingSys"></param>
        public void UMatchMainPipeSelect(HeatPumpPipingSys PipingSys)
        {
            // Main pipe sizing for U-match systems. The diameters come straight from one table row
            // chosen by the outdoor unit's diameter type, capacity switch and metric flag, not
            // from summed indoor capacity. The system's outdoor unit must be a UmatchODU:
            // otherwise the as-cast yields null and the member access on the next lines throws.
            DBPipingDiameterHelper dbHelper = DBPipingDiameterHelper.GetInstance();
            UmatchODU systemODU = PipingSys.m_OutdoorPipingSys.m_SysODU as UmatchODU;
            PipeInfoUmatch objPipe;
            objPipe = dbHelper.GetUmatchPipes(systemODU.m_PipingDiaType, systemODU.m_CapSwitch, systemODU.IsMetric);
            // Only liquid and low-pressure gas are written, and the main pipe's high-pressure gas
            // value is left as it was. Both sizes are built through ToString, so the text form of
            // the row's numbers becomes the PipeDimension value.
            PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid = new PipeDimension() { Value = objPipe.m_Liquid.ToString() };
            PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow = new PipeDimension() { Value = objPipe.m_Gas.ToString() };
        }
        /// <summary>
        /// G轴承和PK主管选型
        /// </summary>
        /// <param name="PipingSys"></param>
        public void MainPipeSelect(HeatPumpPipingSys PipingSys)
        {
            //判断管道加大
            HP_PipingCheckHelper hppipingcheck = HP_PipingCheckHelper.GetInstance();
            
            // Inscrease drives liquid upsizing and Inscrease1 drives gas upsizing. Both start from
            // the check result. The G/H/I/J block below can only raise them, and every other
            // system type clears both.
            bool Inscrease = hppipingcheck.IsIncreaseMainPipe(PipingSys); //判断管道加大
            bool Inscrease1 = Inscrease; //气管判断管道加大
            // For these four types, liquid upsizing is forced by any of four conditions: an
            // above-unit fall over 50, a below-unit fall over 40 (with its sign dropped by
            // Math.Abs), a fall between indoor units over 15, or a main pipe length over 90. Only
            // a length over 90 forces gas upsizing. Example: length 60 and a below fall of -45
            // give 45 > 40, so liquid is upsized and gas keeps the check result. A length of 95
            // upsizes both.
            if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == VRFModel.Enum.PipingSysType.HP_G||
                PipingSys.m_OutdoorPipingSys.m_PipingSysType == VRFModel.Enum.PipingSysType.HP_H||
                PipingSys.m_OutdoorPipingSys.m_PipingSysType == VRFModel.Enum.PipingSysType.HP_I||
                PipingSys.m_OutdoorPipingSys.m_PipingSysType == VRFModel.Enum.PipingSysType.HP_J)
            {
                //满足下面任意一条即为一般项目，
                //1、最远管长<=50m且最大高差<=40m且IDU间最大高差<=15m；
                //2、最远管长<=90m且最大高差<=50m且IDU间最大高差<=15m。
                List<BaseConnDev> fallExceptIDU = new List<BaseConnDev>();
                // An empty exclusion list is passed, so no device is left out of the three fall
                // measurements.
                double fDisALLOver50 = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(fallExceptIDU);
                double fDisALLOver40 = Math.Abs(PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(fallExceptIDU));
                double fDisIDUOver15 = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(fallExceptIDU);
                //最远距离判断
                double distance = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                if (fDisALLOver50 > 50 || fDisALLOver40 > 40 || fDisIDUOver15 > 15 || distance > 90)
                {
                    //液管判断管道加大
                    Inscrease = true;
                }
                if (distance > 90)
                {
                    //气管判断管道加大
                    Inscrease1 = true;
                }
            }
            else
            {
                // Other system types never upsize the main pipe, whatever IsIncreaseMainPipe
                // returned.
                Inscrease = false;
                Inscrease1 = false;
            }

            bool IsU;
            DBPipingDiameterHelper DBHelper = DBPipingDiameterHelper.GetInstance();
            // Imperial tables are chosen when the first outdoor unit is not metric. IsU and that
            // unit's refrigerant type are passed to every diameter lookup below.
            if (PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.IsMetric) IsU = false; else IsU = true;
            // Walks the outdoor side above the main pipe. A single outdoor unit only yields its
            // capacity. A joint also sizes the pipes and joint between units and yields their
            // summed capacity, which then sizes the main pipe.
            Energy capa = OutdoorUnitPipingSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, IsU, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType, Inscrease, Inscrease1);
            PipeInfo pipeInfo = DBHelper.GetPipeInfo(capa, IsU, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);
            PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid = pipeInfo.GetValue(DiaType.Liquid, Inscrease);
            // When the main pipe feeds a combined kit or an AHU kit, the gas size moves off the
            // main pipe onto the kit. The main pipe's gas values are replaced with new default
            // PipeDimension objects. The kit's liquid pipe to the AHU is sized from the total
            // capacity without upsizing. The kit's gas pipe to the AHU gets the main gas size,
            // upsized if Inscrease1 is set.
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev is BranchYCombinedKIT)
            {
                PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow = new PipeDimension();
                PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseHigh = new PipeDimension();
                BranchYCombinedKIT kit = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev as BranchYCombinedKIT;
                kit.m_PipeLiquidToAHU = BranchToAHUKIT_LiquidPipeSelect(kit.m_PipeLiquidToAHU, IsU, capa, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);
                kit.m_PipeGaseLowToAHU.m_douGaseLow = pipeInfo.GetValue(DiaType.GasLow, Inscrease1);
            }
            else if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev is P_AHUKIT)
            {
                PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow = new PipeDimension();
                PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseHigh = new PipeDimension();
                P_AHUKIT AHUKIT = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev as P_AHUKIT;
                AHUKIT.m_PipeLiquidToAHU = BranchToAHUKIT_LiquidPipeSelect(AHUKIT.m_PipeLiquidToAHU, IsU, capa, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);
                AHUKIT.m_PipeGaseLowToAHU.m_douGaseLow = pipeInfo.GetValue(DiaType.GasLow, Inscrease1);
            }
            else
            {
                // In the usual case the main pipe carries both sizes, and the gas size is upsized
                // when Inscrease1 is set.
                PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow = pipeInfo.GetValue(DiaType.GasLow, Inscrease1);
            }
        }
        /// <summary>
        /// 室外机管段选型
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="IsU"></param>
        /// <returns></returns>
        private Energy OutdoorUnitPipingSelect(BaseConnDev Dev, bool IsU, RefrigerantType refType, bool Inscrease, bool Inscrease1)
        {
            // Returns the capacity fed through Dev. A device that is neither an outdoor unit nor a
            // BranchY falls through the switch and returns a new default Energy.
            Energy CapaReturn = new Energy();
            switch (Dev.m_DevType)
            {
                case DevType.ODU:
                    P_ODU rODU = Dev as P_ODU;
                    // A single outdoor unit contributes its basic unit capacity.
                    CapaReturn = rODU.m_BasicUnit.m_douUnitCapa;
                    break;
                case DevType.BranchY: //子管路还要继续从下一个开始节点查上去
                    {
                        //计算分歧管下方的能力
                        BranchY branch = Dev as BranchY;

                        // Both sides are resolved first, so inner joints are sized before this
                        // one, and capa_1 and capa_2 are the totals of each sub-tree. Each side
                        // pipe is then sized from its own side's capacity, with the same upsizing
                        // flags as the main pipe.
                        Energy capa_1 = OutdoorUnitPipingSelect(branch.m_Pipe1.m_NextDev, IsU, refType, Inscrease, Inscrease1);
                        Energy capa_2 = OutdoorUnitPipingSelect(branch.m_Pipe2.m_NextDev, IsU, refType, Inscrease, Inscrease1);

                        DBPipingDiameterHelper DBHelper = DBPipingDiameterHelper.GetInstance();
                        PipeInfo pipeInfo1 = DBHelper.GetPipeInfo(capa_1, IsU, refType);
                        PipeInfo pipeInfo2 = DBHelper.GetPipeInfo(capa_2, IsU, refType);
                        branch.m_Pipe1.m_douLiquid = pipeInfo1.GetValue(DiaType.Liquid, Inscrease);
                        branch.m_Pipe1.m_douGaseLow = pipeInfo1.GetValue(DiaType.GasLow, Inscrease1);
                        branch.m_Pipe2.m_douLiquid = pipeInfo2.GetValue(DiaType.Liquid, Inscrease);
                        branch.m_Pipe2.m_douGaseLow = pipeInfo2.GetValue(DiaType.GasLow, Inscrease1);
                        // Example: units of 50 and 68 under this joint give 118, which is returned
                        // upward to the next joint or the main pipe.
                        CapaReturn = new Energy() { CalcValue = capa_1.CalcValue + capa_2.CalcValue };

                        DBPipingBranchHelper db = DBPipingBranchHelper.GetInstance();
                        Energy CapaTemp = CapaReturn;
                        double totalEnergy = 0;
                        // The joint model does not follow the summed capacity. The sub-tree is
                        // scanned for its total basic capacity and for any unit at or below 68.5.
                        // The lookup value is 68 when the total is at most 186 and such a unit
                        // exists, and 73 otherwise. Example: units of 60 and 80 give a total of
                        // 140, and 60 ≤ 68.5, so 68 is used. Units of 80 and 90 give 73. Three
                        // units of 68 total 204, which also gives 73.
                        bool isLessThan68_5 = CheckODUBasicUnitLessThan68_5(branch, ref totalEnergy);
                        if (totalEnergy <= 186 && isLessThan68_5)
                        {
                            CapaTemp.CalcValue = 68;
                        }
                        else
                        {
                            CapaTemp.CalcValue = 73;
                        }
                        // The second argument is 2 here. The row found supplies the joint's model,
                        // customer model, average length and width, and description, all copied
                        // onto the BranchY.
                        PipingBranch objBranch = db.GetPipingBranch(IsU, 2, CapaTemp);
                        branch.m_strModel = objBranch.m_BranchModel;
                        branch.m_strModelCustomer = objBranch.m_BranchModelCustomer;
                        branch.m_Length = objBranch.BranchAverageLength;
                        branch.m_Width = objBranch.BranchAverageWidth;
                        branch.m_Describe = objBranch.m_describe;
                    }
                    break;


            }
            return CapaReturn;
        }
        /// <summary>
        /// 检查ODU的基本未是否大于70
        /// </summary>
        /// <param name="branch"></param>
        /// <returns></returns>
        private bool CheckODUBasicUnitMoreThan70(BaseConnDev Dev)
        {
            // True when any outdoor unit in the sub-tree under Dev has a basic capacity above 70.
            // The BranchY case ORs both sides, and any other device type gives false.
            bool IsODUBasicUnitMoreThan70 = false;
            switch (Dev.m_DevType)
            {
                case DevType.ODU:
                    P_ODU rODU = Dev as P_ODU;
                    if (rODU.m_BasicUnit.m_douUnitCapa.CalcValue > 70)
                    {
                        IsODUBasicUnitMoreThan70 = true;
                    }
                    break;
                case DevType.BranchY:
                    BranchY branch1 = Dev as BranchY;
                    IsODUBasicUnitMoreThan70 = CheckODUBasicUnitMoreThan70(branch1.m_Pipe1.m_NextDev) ||
                        CheckODUBasicUnitMoreThan70(branch1.m_Pipe2.m_NextDev);
                    break;
            }
            return IsODUBasicUnitMoreThan70;
        }
        /// <summary>
        /// 检查所有ODU的基本容量是否小于68.5
        /// </summary>
        /// <param name="branch"></param>
        /// <returns></returns>
        private bool CheckODUBasicUnitLessThan68_5(BaseConnDev Dev,ref double totalEnergy)
        {
            // Reports whether any outdoor unit under Dev has a basic capacity of 68.5 or less. It
            // also adds every unit's basic capacity to totalEnergy, so the caller must start
            // totalEnergy at zero to get a sub-tree total.
            bool IsODUBasicUnitLessThan68_5 = false;
            switch (Dev.m_DevType)
            {
                case DevType.ODU:
                    P_ODU rODU = Dev as P_ODU;
                    totalEnergy = totalEnergy + rODU.m_BasicUnit.m_douUnitCapa.CalcValue;
                    if (rODU.m_BasicUnit.m_douUnitCapa.CalcValue <= 68.5)
                    {
                        IsODUBasicUnitLessThan68_5= true;
                    }
                    break;
                case DevType.BranchY:
                    BranchY branch1 = Dev as BranchY;
                    // Both sides are called in separate statements before being ORed. This way the
                    // right side still adds to totalEnergy when the left side already returned
                    // true. Folding the two calls into one || would short-circuit and undercount
                    // the total.
                    bool isLessThan68LeftODU = CheckODUBasicUnitLessThan68_5(branch1.m_Pipe1.m_NextDev,ref totalEnergy);
                    bool isLessThan68RightODU = CheckODUBasicUnitLessThan68_5(branch1.m_Pipe2.m_NextDev,ref totalEnergy);
                    IsODUBasicUnitLessThan68_5 = isLessThan68LeftODU|| isLessThan68RightODU;
                    break;
            }
            return IsODUBasicUnitLessThan68_5;
        }
        /// <summary>
        /// Length limit for a pipe that ends at an indoor unit. Pipes longer than this get their
        /// small sizes raised in BranchToIDUPipeSelect. InoodrPipingSelect sets it to 15 for HP_K
        /// systems or projects in the Europe area, and to 10 otherwise. The value stays on the
        /// shared instance between calls.
        /// </summary>
        int Branch_To_IDU = 10;
        /// <summary>
        /// System type copied from the last system passed to InoodrPipingSelect.
        /// BranchToIDUPipeSelect reads it to decide whether gas pipes to indoor units are upsized.
        /// </summary>
        private VRFModel.Enum.PipingSysType m_PipingSysType = new VRFModel.Enum.PipingSysType();
        /// <summary>
        /// 室内机选型
        /// </summary>
        /// <param name="PipingSys"></param>
        public void InoodrPipingSelect(HeatPumpPipingSys PipingSys)
        {
            // Imperial or metric is decided from the indoor system here, while the refrigerant
            // type comes from the first outdoor unit.
            bool IsU = PipingHelper.IsUsedImperial(PipingSys.m_IndoorPipingSys);//检查单位
            BaseBranch IndoorFirsBranch = PipingSys.m_IndoorPipingSys.GetIndoorFirstBranch();
            ProjectContainerHelpr projectContainer = ProjectContainerHelpr.GetInstance();
            // Both shared fields must be set before the recursion starts, because
            // BranchToIDUPipeSelect reads them deep inside it.
            m_PipingSysType = PipingSys.m_OutdoorPipingSys.m_PipingSysType;
            if (m_PipingSysType == VRFModel.Enum.PipingSysType.HP_K)
            {
                Branch_To_IDU = 15;
            }
            else if (projectContainer.GetCurrProject().m_ProjectContext.m_Area == VRFModel.Enum.Area.Europe)
            {
                Branch_To_IDU = 15;
            }
            else
            {
                Branch_To_IDU = 10;
            }
            // Without a first indoor branch nothing is sized, and the shared fields keep the
            // values just set.
            if (IndoorFirsBranch != null)
            {
                IndoorPipingSelect(IndoorFirsBranch, IsU, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);
            }
            else
            { }
        }
        /// <summary>
        /// 室内机管段
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="IsU"></param>
        /// <returns></returns>
        private Energy IndoorPipingSelect(BaseConnDev Dev, bool IsU, RefrigerantType refType)
        {
            // Post-order walk of the indoor tree. It returns the capacity fed through Dev and, on
            // the way back up, sizes each outgoing pipe from its downstream capacity and picks
            // each joint model. Device types without a case return a new default Energy and
            // contribute nothing.
            Energy CapaReturn = new Energy();
            switch (Dev.m_DevType)
            {
                case DevType.P_KIT:
                    P_KIT pkit = Dev as P_KIT;
                    CapaReturn = pkit.m_douUnitCapa;
                    break;
                case DevType.AHUKIT:
                    P_AHUKIT ahuKit = Dev as P_AHUKIT;
                    // An AHU kit counts its indoor unit's capacity. Its own liquid and gas pipes
                    // to the AHU are sized separately, and each call replaces the other sizes on
                    // its pipe with new default PipeDimension objects.
                    CapaReturn = ahuKit.m_IDU.m_IDUInfo.m_douUnitCapa;
                    ahuKit.m_PipeLiquidToAHU = BranchToAHUKIT_LiquidPipeSelect(ahuKit.m_PipeLiquidToAHU, IsU, CapaReturn, refType);
                    ahuKit.m_PipeGaseLowToAHU = BranchToAHUKIT_GaseLowPipeSelect(ahuKit.m_PipeGaseLowToAHU, IsU, CapaReturn, refType);
                    break;
                case DevType.IDU:
                    P_IDU idu = Dev as P_IDU;
                    CapaReturn = idu.m_IDU.m_IDUInfo.m_douUnitCapa;
                    // An XRZ indoor unit is counted as 5 whatever its listed capacity, and that
                    // value flows into the sizes and sums above it.
                    if (idu.m_IDU.m_IDUInfo.m_IDUType == VRFModel.Enum.IDUType.XRZ) { CapaReturn.CalcValue = 5; }
                    break;
                case DevType.BranchY:
                case DevType.BranchA:
                    // BranchA shares this case and is read through the BranchY cast, so it must be
                    // usable as a BranchY or the next lines throw. Both sides recurse before any
                    // pipe here is sized, so everything below this joint is finished first.
                    BranchY branch = Dev as BranchY;
                    Energy capa_1 = IndoorPipingSelect(branch.m_Pipe1.m_NextDev, IsU, refType);
                    Energy capa_2 = IndoorPipingSelect(branch.m_Pipe2.m_NextDev, IsU, refType);
                    // The pipe to each side is sized by what it feeds. Kits get liquid only,
                    // through BranchToAHUKIT_LiquidPipeSelect, which also resets that pipe's gas
                    // values. Indoor units go through BranchToIDUPipeSelect for length-based
                    // upsizing. Anything else, such as another joint, gets both liquid and low
                    // gas.
                    switch (branch.m_Pipe1.m_NextDev.m_DevType)
                    {
                        case DevType.BranchYCombinedKIT:
                            {
                                // For a combined kit downstream, three pipes are sized from the
                                // same side capacity capa_1: the side pipe, and the kit's own
                                // liquid and gas pipes to the AHU.
                                branch.m_Pipe1 = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe1, IsU, capa_1, refType);
                                BranchYCombinedKIT test = branch.m_Pipe1.m_NextDev as BranchYCombinedKIT;
                                if (test != null)
                                {
                                    test.m_PipeLiquidToAHU = BranchToAHUKIT_LiquidPipeSelect(test.m_PipeLiquidToAHU, IsU, capa_1, refType);
                                    test.m_PipeGaseLowToAHU = BranchToAHUKIT_GaseLowPipeSelect(test.m_PipeGaseLowToAHU, IsU, capa_1, refType);
                                } 
                                break;
                            }
                        case DevType.CombineKIT:
                        case DevType.P_KIT:
                            {
                                branch.m_Pipe1 = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe1, IsU, capa_1, refType);
                                // A branch under a combined kit also owns a symmetric partner pipe
                                // for each side, which gets the same liquid size as the side pipe.
                                if (branch.m_UpstreamDev is BranchYCombinedKIT)
                                {
                                    branch.m_Pipe1Symmetry = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe1Symmetry, IsU, capa_1, refType);
                                }
                                break;
                            }
                        case DevType.AHUKIT:
                            {
                                branch.m_Pipe1 = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe1, IsU, capa_1, refType);
                                break;
                            }
                        case DevType.IDU:
                            {
                                branch.m_Pipe1 = BranchToIDUPipeSelect(branch.m_Pipe1, IsU, capa_1, refType);
                                break;
                            }
                        default:
                            {
                                branch.m_Pipe1 = BranchToBranchPipeSelect(branch.m_Pipe1, IsU, capa_1, refType);
                                break;
                            }
                    }
                    // The second side repeats the first side's rules with capa_2 and the Pipe2
                    // fields.
                    switch (branch.m_Pipe2.m_NextDev.m_DevType)
                    {
                        case DevType.BranchYCombinedKIT:
                            {
                                branch.m_Pipe2 = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe2, IsU, capa_2, refType);
                                BranchYCombinedKIT test = branch.m_Pipe2.m_NextDev as BranchYCombinedKIT;
                                if (test != null)
                                {
                                    test.m_PipeLiquidToAHU = BranchToAHUKIT_LiquidPipeSelect(test.m_PipeLiquidToAHU, IsU, capa_2, refType);
                                    test.m_PipeGaseLowToAHU = BranchToAHUKIT_GaseLowPipeSelect(test.m_PipeGaseLowToAHU, IsU, capa_2, refType);
                                }
                                break;
                            }
                        case DevType.CombineKIT:
                        case DevType.P_KIT:
                            {
                                branch.m_Pipe2 = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe2, IsU, capa_2, refType);
                                if (branch.m_UpstreamDev is BranchYCombinedKIT)
                                {
                                    branch.m_Pipe2Symmetry = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe2Symmetry, IsU, capa_2, refType);
                                }
                                break;
                            }
                        case DevType.AHUKIT:
                            {
                                branch.m_Pipe2 = BranchToAHUKIT_LiquidPipeSelect(branch.m_Pipe2, IsU, capa_2, refType);
                                break;
                            }
                        case DevType.IDU:
                            {
                                branch.m_Pipe2 = BranchToIDUPipeSelect(branch.m_Pipe2, IsU, capa_2, refType);
                                break;
                            }
                        default:
                            {
                                branch.m_Pipe2 = BranchToBranchPipeSelect(branch.m_Pipe2, IsU, capa_2, refType);
                                break;
                            }
                    }

                    // The branch returns the sum of both sides. Example: sides of 7.1 and 5.6 give
                    // 12.7, which selects this joint through BranchSelect and is returned to the
                    // parent.
                    CapaReturn = new Energy() { CalcValue = capa_1.CalcValue + capa_2.CalcValue };
                    switch (branch.m_Pipe1.m_NextDev.m_DevType)
                    {
                        // A P_KIT on the first side under a BranchYCombinedKIT means this branch
                        // hangs under a combined kit holding an AHU kit. Otherwise the joint is
                        // chosen from the summed capacity.
                        case DevType.P_KIT:
                            BranchYCombinedKIT combinedKIT = branch.m_UpstreamDev as BranchYCombinedKIT;
                            if (combinedKIT == null)
                            {
                                BranchSelect(branch, IsU, CapaReturn);
                                break;
                            }
                            // Here the joint is chosen from the AHU kit's capacity switch string
                            // instead of the summed capacity. The combined kit must hold a
                            // P_CombineKIT whose indoor info is an AHUKIT, or the member access
                            // throws.
                            P_CombineKIT kitcombine = combinedKIT.m_CombinedKIT as P_CombineKIT;
                            AHUKIT ahuKIT = kitcombine.m_IDU.m_IDUInfo as AHUKIT;
                            BranchYCombinedKITSelect(branch, IsU, ahuKIT.m_strCapaSwitch);
                            break;
                        default:
                            BranchSelect(branch, IsU, CapaReturn);
                            break;
                    }
                    break;
                case DevType.BranchYCombinedKIT:
                    BranchYCombinedKIT combinedkit = Dev as BranchYCombinedKIT;
                    // When both sides of a combined kit end at P_KITs, each side pipe and its
                    // symmetric partner get a liquid size from that side's kit capacity. The joint
                    // is chosen from the AHU kit's capacity switch, and the two kit capacities are
                    // summed for the parent.
                    if (combinedkit.m_Pipe1.m_NextDev is P_KIT && combinedkit.m_Pipe2.m_NextDev is P_KIT)
                    {
                        P_KIT pKIT1 = combinedkit.m_Pipe1.m_NextDev as P_KIT;
                        P_KIT pKIT2 = combinedkit.m_Pipe2.m_NextDev as P_KIT;
                        Energy CapaLeft = pKIT1.m_douUnitCapa;
                        Energy CapaRight = pKIT2.m_douUnitCapa;

                        combinedkit.m_Pipe1 = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe1, IsU, CapaLeft, refType);
                        combinedkit.m_Pipe1Symmetry = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe1Symmetry, IsU, CapaLeft, refType);

                        combinedkit.m_Pipe2 = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe2, IsU, CapaRight, refType);
                        combinedkit.m_Pipe2Symmetry = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe2Symmetry, IsU, CapaRight, refType);

                        P_CombineKIT pCkit = combinedkit.m_CombinedKIT as P_CombineKIT;
                        AHUKIT ahuKIT = pCkit.m_IDU.m_IDUInfo as AHUKIT;

                        BranchYCombinedKITSelect(combinedkit, IsU, ahuKIT.m_strCapaSwitch);
                        CapaReturn = new Energy() { CalcValue = CapaLeft.CalcValue + CapaRight.CalcValue };
                    }
                    else
                    {
                        //右边的支管只有一侧是分歧91分歧鼓包的情况
                        P_KIT pKIT1 = combinedkit.m_Pipe1.m_NextDev as P_KIT;

                        Energy CapaLeft = pKIT1.m_douUnitCapa;
                        Energy CapaRight = IndoorPipingSelect(combinedkit.m_Pipe2.m_NextDev, IsU, refType);

                        // The kit's inner branch must have P_KITs on both of its sides, because
                        // their capacities are read here without a check.
                        P_KIT branchP_KIT1 = combinedkit.m_branch.m_Pipe1.m_NextDev as P_KIT;
                        P_KIT branchP_KIT2 = combinedkit.m_branch.m_Pipe2.m_NextDev as P_KIT;

                        Energy CapaBranchleft = branchP_KIT1.m_douUnitCapa;
                        Energy CapaBranchRight = branchP_KIT2.m_douUnitCapa;

                        if (combinedkit.m_Pipe1.m_NextDev is P_KIT)
                        {
                            combinedkit.m_Pipe1 = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe1, IsU, CapaLeft, refType);
                            combinedkit.m_Pipe1Symmetry = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe1Symmetry, IsU, CapaLeft, refType);
                        }
                        else
                        {
                            combinedkit.m_Pipe1 = BranchToBranchP_KITPipeSelect(combinedkit.m_Pipe1, IsU, CapaLeft, refType);
                            combinedkit.m_Pipe1Symmetry = BranchToBranchP_KITPipeSelect(combinedkit.m_Pipe1Symmetry, IsU, CapaLeft, refType);
                        }
                        if (combinedkit.m_Pipe2.m_NextDev is P_KIT)
                        {
                            combinedkit.m_Pipe2 = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe2, IsU, CapaBranchleft, refType);
                            combinedkit.m_Pipe2Symmetry = BranchToAHUKIT_LiquidPipeSelect(combinedkit.m_Pipe2Symmetry, IsU, CapaBranchleft, refType);
                        }
                        else
                        {
                            // When the second side leads to something other than a P_KIT, the side
                            // pipe and its partner get only a liquid size from the recursed
                            // capacity. BranchToBranchP_KITPipeSelect leaves their gas values as
                            // they were.
                            combinedkit.m_Pipe2 = BranchToBranchP_KITPipeSelect(combinedkit.m_Pipe2, IsU, CapaRight, refType);
                            combinedkit.m_Pipe2Symmetry = BranchToBranchP_KITPipeSelect(combinedkit.m_Pipe2Symmetry, IsU, CapaRight, refType);
                        }

                        P_CombineKIT pCkit = combinedkit.m_CombinedKIT as P_CombineKIT;
                        AHUKIT ahuKIT = pCkit.m_IDU.m_IDUInfo as AHUKIT;
                        BranchYCombinedKITSelect(combinedkit, IsU, ahuKIT.m_strCapaSwitch);
                        // The returned capacity is the first kit's capacity plus the recursed
                        // second side, even though the joint itself is chosen from the AHU kit's
                        // capacity switch.
                        CapaReturn = new Energy() { CalcValue = CapaLeft.CalcValue + CapaRight.CalcValue };

                    }
                    break;
                case DevType.BranchT4:
                  
                    BranchT4 brancht4 = Dev as BranchT4;
                    // A four-way joint sizes each outlet that leads directly to an indoor unit or
                    // an AHU kit. An outlet leading to anything else is neither walked nor
                    // counted, so its capacity is missing from the sum. Example: outlets to units
                    // of 2.8, 3.6 and 4.5, plus one outlet to another joint, give 10.9, which
                    // selects the joint.
                    double sumcapa = 0;
                    if (brancht4.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe1.m_NextDev, IsU, refType);
                        brancht4.m_Pipe1 = BranchToIDUPipeSelect(brancht4.m_Pipe1, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht4.m_Pipe1.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe1.m_NextDev, IsU, refType);
                        brancht4.m_Pipe1 = BranchToAHUKIT_LiquidPipeSelect(brancht4.m_Pipe1, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht4.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe2.m_NextDev, IsU, refType);
                        brancht4.m_Pipe2 = BranchToIDUPipeSelect(brancht4.m_Pipe2, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht4.m_Pipe2.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe2.m_NextDev, IsU, refType);
                        brancht4.m_Pipe2 = BranchToAHUKIT_LiquidPipeSelect(brancht4.m_Pipe2, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht4.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe3.m_NextDev, IsU, refType);
                        brancht4.m_Pipe3 = BranchToIDUPipeSelect(brancht4.m_Pipe3, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht4.m_Pipe3.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe3.m_NextDev, IsU, refType);
                        brancht4.m_Pipe3 = BranchToAHUKIT_LiquidPipeSelect(brancht4.m_Pipe3, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht4.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe4.m_NextDev, IsU, refType);
                        brancht4.m_Pipe4 = BranchToIDUPipeSelect(brancht4.m_Pipe4, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht4.m_Pipe4.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht4.m_Pipe4.m_NextDev, IsU, refType);
                        brancht4.m_Pipe4 = BranchToAHUKIT_LiquidPipeSelect(brancht4.m_Pipe4, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    CapaReturn = new Energy() { CalcValue = sumcapa };
                    BranchSelect(brancht4, IsU, CapaReturn);
                    break;
                case DevType.BranchT8:
                   
                    BranchT8 brancht8 = Dev as BranchT8;
                    // sumcapa is declared in the four-way case and shares scope across the switch,
                    // so it is reset here. The eight-way joint applies the same per-outlet rules
                    // to all eight outlets.
                    sumcapa = 0;
                    if (brancht8.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe1.m_NextDev, IsU, refType);
                        brancht8.m_Pipe1 = BranchToIDUPipeSelect(brancht8.m_Pipe1, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe1.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe1.m_NextDev, IsU, refType);
                        brancht8.m_Pipe1 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe1, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht8.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe2.m_NextDev, IsU, refType);
                        brancht8.m_Pipe2 = BranchToIDUPipeSelect(brancht8.m_Pipe2, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe2.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe2.m_NextDev, IsU, refType);
                        brancht8.m_Pipe2 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe2, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht8.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe3.m_NextDev, IsU, refType);
                        brancht8.m_Pipe3 = BranchToIDUPipeSelect(brancht8.m_Pipe3, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe3.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe3.m_NextDev, IsU, refType);
                        brancht8.m_Pipe3 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe3, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht8.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe4.m_NextDev, IsU, refType);
                        brancht8.m_Pipe4 = BranchToIDUPipeSelect(brancht8.m_Pipe4, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe4.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe4.m_NextDev, IsU, refType);
                        brancht8.m_Pipe4 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe4, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht8.m_Pipe5.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe5.m_NextDev, IsU, refType);
                        brancht8.m_Pipe5 = BranchToIDUPipeSelect(brancht8.m_Pipe5, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe5.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe5.m_NextDev, IsU, refType);
                        brancht8.m_Pipe5 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe5, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht8.m_Pipe6.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe6.m_NextDev, IsU, refType);
                        brancht8.m_Pipe6 = BranchToIDUPipeSelect(brancht8.m_Pipe6, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe6.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe6.m_NextDev, IsU, refType);
                        brancht8.m_Pipe6 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe6, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht8.m_Pipe7.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe7.m_NextDev, IsU, refType);
                        brancht8.m_Pipe7 = BranchToIDUPipeSelect(brancht8.m_Pipe7, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe7.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe7.m_NextDev, IsU, refType);
                        brancht8.m_Pipe7 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe7, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    if (brancht8.m_Pipe8.m_NextDev.m_DevType == DevType.IDU)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe8.m_NextDev, IsU, refType);
                        brancht8.m_Pipe8 = BranchToIDUPipeSelect(brancht8.m_Pipe8, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    else if (brancht8.m_Pipe8.m_NextDev.m_DevType == DevType.AHUKIT)
                    {
                        Energy capa = IndoorPipingSelect(brancht8.m_Pipe8.m_NextDev, IsU, refType);
                        brancht8.m_Pipe8 = BranchToAHUKIT_LiquidPipeSelect(brancht8.m_Pipe8, IsU, capa, refType);
                        sumcapa += capa.CalcValue;
                    }
                    CapaReturn = new Energy() { CalcValue = sumcapa };
                    BranchSelect(brancht8, IsU, CapaReturn);
                    break;
            }
            return CapaReturn;
        }

        /// <summary>
        /// 管道，对支管
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        /// <returns></returns>
        private CuPipe BranchToBranchPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            // Sizes a pipe that feeds another joint. Liquid and low gas both come from the
            // capacity row with no upsizing flag, and the same pipe object is changed and
            // returned.
            DBPipingDiameterHelper DBHelper = DBPipingDiameterHelper.GetInstance();
            PipeInfo pipeInfo = DBHelper.GetPipeInfo(Capa, IsU, refType);
            Pipe.m_douLiquid = pipeInfo.GetValue(DiaType.Liquid);
            Pipe.m_douGaseLow = pipeInfo.GetValue(DiaType.GasLow);
            return Pipe;
        }
        /// <summary>
        /// 管道，对KITS组合管路
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        /// <returns></returns>
        private CuPipe BranchToBranchP_KITPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            // Unlike BranchToBranchPipeSelect, this keeps the gas values already on the pipe,
            // whatever an earlier step gave them.
            DBPipingDiameterHelper DBHelper = DBPipingDiameterHelper.GetInstance();
            PipeInfo pipeInfo = DBHelper.GetPipeInfo(Capa, IsU, refType);
            Pipe.m_douLiquid = pipeInfo.GetValue(DiaType.Liquid); //只改变液管，气管不改
            return Pipe;
        }
        /// <summary>
        /// 管道，对内机
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        /// <returns></returns>
        private CuPipe BranchToIDUPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            try
            {
                DBPipingDiameterHelper DBHelper = DBPipingDiameterHelper.GetInstance();
                // Sizes a pipe to an indoor unit from the capacity row, then raises small sizes on
                // long runs.
                PipeInfo pipeInfo = DBHelper.GetPipeInfo(Capa, IsU, refType);
                Pipe.m_douLiquid = pipeInfo.GetValue(DiaType.Liquid);
                Pipe.m_douGaseLow = pipeInfo.GetValue(DiaType.GasLow);
                string LiquidPipe = Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal);
                // Upsizing applies only when the pipe ends at a P_IDU and its length is strictly
                // greater than Branch_To_IDU. Example: with the limit at 10, a run of 12 with a
                // 6.35 liquid size is raised one step by IncreaseSize, while a run of exactly 10
                // is left alone.
                if (Pipe.m_NextDev is P_IDU && Pipe.m_douLength.CalcValue > Branch_To_IDU)
                {
                    // The decimal text is compared in both point and comma forms, so the match
                    // holds whichever decimal separator GetValue writes.
                    if (LiquidPipe == "6.35" || LiquidPipe == "6,35")
                    {
                        Pipe.m_douLiquid = Pipe.m_douLiquid.IncreaseSize();
                    }
                    // The 9.52 gas step applies only to HP_K systems, read from the field that
                    // InoodrPipingSelect set. The liquid step above does not depend on system
                    // type.
                    if (m_PipingSysType == VRFModel.Enum.PipingSysType.HP_K
                        && (Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52"))
                    {
                        Pipe.m_douGaseLow = Pipe.m_douGaseLow.IncreaseSize();
                    }
                }
                return Pipe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// AHUKIT机管路液口
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        /// <returns></returns>
        private CuPipe BranchToAHUKIT_LiquidPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            try
            {
                DBPipingDiameterHelper DBHelper = DBPipingDiameterHelper.GetInstance();
                PipeInfo pipeInfo = DBHelper.GetPipeInfo(Capa, IsU, refType);
                // Used for pipes to kits, which carry only liquid. The liquid size comes from the
                // row, and both gas values are replaced with new default PipeDimension objects, so
                // no gas size from an earlier pass remains.
                Pipe.m_douLiquid = pipeInfo.GetValue(DiaType.Liquid);
                Pipe.m_douGaseLow = new PipeDimension();
                Pipe.m_douGaseHigh = new PipeDimension();
                return Pipe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// AHUKIT机管路气口
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        /// <returns></returns>
        private CuPipe BranchToAHUKIT_GaseLowPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            try
            {
                DBPipingDiameterHelper DBHelper = DBPipingDiameterHelper.GetInstance();
                PipeInfo pipeInfo = DBHelper.GetPipeInfo(Capa, IsU, refType);
                // Mirror of the liquid version, for the AHU gas pipe. Low gas is sized from the
                // row, and liquid and high gas are replaced with new default PipeDimension
                // objects.
                Pipe.m_douGaseLow = pipeInfo.GetValue(DiaType.GasLow);
                Pipe.m_douLiquid = new PipeDimension();
                Pipe.m_douGaseHigh = new PipeDimension();
                return Pipe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 分歧管选型
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        private void BranchSelect(BaseBranch branch, bool IsU, Energy Capa)
        {
            // Looks up a joint model for the given capacity by port count: 2 for BranchY and
            // BranchA, 4 for BranchT4 and 8 for BranchT8. The second lookup argument is 0 for
            // two-way joints and 5 for four- and eight-way joints.
            int BranchPortType = 0;
            DBPipingBranchHelper DBHelper = DBPipingBranchHelper.GetInstance();
            // For any other type the switch leaves this default object, which is not
            // null. Its fields are then copied onto the branch.
            PipingBranch pBranch = new PipingBranch();
            switch (branch.m_DevType)
            {
                case DevType.BranchA:
                case DevType.BranchY:
                    BranchPortType = 2;
                    pBranch = DBHelper.GetPipingBranch(IsU, 0, Capa, BranchPortType);
                    break;
                case DevType.BranchT4:
                    BranchPortType = 4;
                    pBranch = DBHelper.GetPipingBranch(IsU, 5, Capa, BranchPortType);
                    break;
                case DevType.BranchT8:
                    BranchPortType = 8;
                    pBranch = DBHelper.GetPipingBranch(IsU, 5, Capa, BranchPortType);
                    break;
            }
            // A lookup that returns null only logs an error and leaves the branch's model, sizes
            // and description unchanged. A failed selection therefore shows up as stale or unset
            // values, not as an exception.
            if (pBranch != null)
            {
                branch.m_strModel = pBranch.m_BranchModel;
                branch.m_strModelCustomer = pBranch.m_BranchModelCustomer;
                branch.m_Length = pBranch.BranchAverageLength;
                branch.m_Width = pBranch.BranchAverageWidth;
                branch.m_Describe = pBranch.m_describe;
            }
            else
            {
                VRFHelper.Logger.Log(LogType.Error, "BranchSelect()" + "分歧管选型失败");
            }
        }
        /// <summary>
        /// 结合分歧管选型
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="IsU"></param>
        /// <param name="CapSwitch"></param>
        private void BranchYCombinedKITSelect(BaseBranch branch, bool IsU, string CapSwitch)
        {
            // Picks the joint under a combined kit from an AHU capacity switch string made of
            // parts joined by '+'. Each part is parsed as a number, divided by 10 and added.
            // Example: "100+50" gives 10 + 5 = 15, which is passed to
            // GetPipingBranchForCombinedKIT with argument 11 and port count 2.
            int BranchPortType = 2;
            if (CapSwitch.Contains('+'))
            {
                string[] strs = CapSwitch.Split('+');
                Energy CapaReturn = new Energy() { CalcValue = 0 };
                foreach (string str in strs)
                {
                    CapaReturn.CalcValue += Convert.ToDouble(str.Trim()) / 10;
                }
                DBPipingBranchHelper DBHelper = DBPipingBranchHelper.GetInstance();
                PipingBranch objBranch = DBHelper.GetPipingBranchForCombinedKIT(IsU, 11, CapaReturn, BranchPortType);
                if (objBranch != null)
                {
                    branch.m_strModel = objBranch.m_BranchModel;
                    branch.m_strModelCustomer = objBranch.m_BranchModelCustomer;
                    branch.m_Length = objBranch.BranchAverageLength;
                    branch.m_Width = objBranch.BranchAverageWidth;
                    branch.m_Describe = objBranch.m_describe;
                }
                else
                {
                    VRFHelper.Logger.Log(LogType.Error, "BranchYCombinedKITSelect()" + "分歧管选型失败");
                }
            }
            else
            {
                // A switch string without '+' is only logged, and the branch keeps whatever model
                // it had.
                VRFHelper.Logger.Log(LogType.Error, "BranchYCombinedKITSelect()" + "中的CapSwitch不包含‘+’");
            }
        }
        /// <summary>
        /// 分歧管和一下配管选型
        /// </summary>
        /// <param name="PipingSys"></param>
        public void BranchDiaAndVariablePipeSelect(HeatPumpPipingSys PipingSys)
        {
            //分歧管选型
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
            {
                // When the main pipe's upstream device is a joint, that joint's total port is
                // matched against the main pipe and its outlet ports against its side pipes, and
                // the walk continues from there. The indoor side is then walked from the main
                // pipe's downstream device. Both walks read m_strModel, so the joint selection
                // done by MainPipeSelect and InoodrPipingSelect must come first.
                DBPipingBranchHelper DBHelper = DBPipingBranchHelper.GetInstance();
                BaseBranch branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;
                BranchDiameter branchDia = DBHelper.GetBranchDiameter(branch.m_strModel);
                branch.m_branchType = branchDia.BranchDiaType;
                branch.m_branchTotal = BranchDiaSelect(branchDia.BranchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                BranchPipeSelect(branch);
            }
            //分歧管一下配管处理
            BranchTotalPipeSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
        }
        /// <summary>
        /// Matches the ports of the joint fed by Pipe against the pipes around it. It then recurses
        /// through BranchPipeSelect into the joint's outlets, so the two methods together walk the
        /// whole tree below a pipe. A null pipe or next device stops the walk.
        /// </summary>
        public void BranchTotalPipeSelect(CuPipe Pipe)
        {
            if (Pipe == null || Pipe.m_NextDev == null)
            { }
            else
            {
                DBPipingBranchHelper DBHelper = DBPipingBranchHelper.GetInstance();
                switch (Pipe.m_NextDev.m_DevType)
                {
                    case DevType.BranchY:
                    case DevType.BranchA:
                    case DevType.BranchT4:
                    case DevType.BranchT8:
                    case DevType.BranchYCombinedKIT:
                        BaseBranch branch = Pipe.m_NextDev as BaseBranch;
                        BranchDiameter branchDia = DBHelper.GetBranchDiameter(branch.m_strModel);
                        branch.m_branchType = branchDia.BranchDiaType;
                        branch.m_branchTotal = BranchDiaSelect(branchDia.BranchTotal, Pipe);
                        BranchPipeSelect(branch);
                        break;
                    // Mode converters, plain combined joints and generator branches are left as
                    // they are, and the walk goes no further past them. Indoor units and other
                    // types fall through the switch the same way.
                    case DevType.ModeCvert1:
                    case DevType.ModeCvert2:
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:
                    case DevType.BranchYCombined:
                    case DevType.GeneratorBranch:

                        break;
                }
            }
        }
        /// <summary>
        /// 分歧管总管选型
        /// </summary>
        /// <param name="Branch"></param>
        private void BranchPipeSelect(BaseBranch Branch)
        {
            // Sets each outlet's port size and reducer from the joint's diameter table. After each
            // outlet it walks on into the pipe behind that outlet before handling the next one.
            DBPipingBranchHelper DBHelper = DBPipingBranchHelper.GetInstance();
            BranchDiameter branchDia = DBHelper.GetBranchDiameter(Branch.m_strModel);
            switch (Branch.m_DevType)
            {
                case DevType.BranchA:
                case DevType.BranchY:
                    BranchY branch = Branch as BranchY;
                    BranchDiameter ydia = DBHelper.GetBranchDiameter(branch.m_strModel);
                    // Two-way joints use the W range for the first side and the Z range for the
                    // second.
                    branch.m_Branch_W = BranchDiaSelect(ydia.Branch_W, branch.m_Pipe1);
                    BranchTotalPipeSelect(branch.m_Pipe1);
                    branch.m_Branch_Z = BranchDiaSelect(ydia.Branch_Z, branch.m_Pipe2);
                    BranchTotalPipeSelect(branch.m_Pipe2);
                    break;
                case DevType.BranchT4:
                    BranchT4 branch4 = Branch as BranchT4;
                    BranchDiameter branch4Dia = DBHelper.GetBranchDiameter(branch4.m_strModel);
                    // Four- and eight-way joints match every outlet against the Z range.
                    branch4.m_Branch1 = BranchDiaSelect(branch4Dia.Branch_Z, branch4.m_Pipe1);
                    BranchTotalPipeSelect(branch4.m_Pipe1);
                    branch4.m_Branch2 = BranchDiaSelect(branch4Dia.Branch_Z, branch4.m_Pipe2);
                    BranchTotalPipeSelect(branch4.m_Pipe2);
                    branch4.m_Branch3 = BranchDiaSelect(branch4Dia.Branch_Z, branch4.m_Pipe3);
                    BranchTotalPipeSelect(branch4.m_Pipe3);
                    branch4.m_Branch4 = BranchDiaSelect(branch4Dia.Branch_Z, branch4.m_Pipe4);
                    BranchTotalPipeSelect(branch4.m_Pipe4);
                    break;
                case DevType.BranchT8:
                    BranchT8 branch8 = Branch as BranchT8;
                    BranchDiameter branch8Dia = DBHelper.GetBranchDiameter(branch8.m_strModel);
                    branch8.m_Branch1 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe1);
                    BranchTotalPipeSelect(branch8.m_Pipe1);
                    branch8.m_Branch2 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe2);
                    BranchTotalPipeSelect(branch8.m_Pipe2);
                    branch8.m_Branch3 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe3);
                    BranchTotalPipeSelect(branch8.m_Pipe3);
                    branch8.m_Branch4 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe4);
                    BranchTotalPipeSelect(branch8.m_Pipe4);
                    branch8.m_Branch5 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe5);
                    BranchTotalPipeSelect(branch8.m_Pipe5);
                    branch8.m_Branch6 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe6);
                    BranchTotalPipeSelect(branch8.m_Pipe6);
                    branch8.m_Branch7 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe7);
                    BranchTotalPipeSelect(branch8.m_Pipe7);
                    branch8.m_Branch8 = BranchDiaSelect(branch8Dia.Branch_Z, branch8.m_Pipe8);
                    BranchTotalPipeSelect(branch8.m_Pipe8);
                    break;
                case DevType.BranchYCombined:
                    BranchCombined bCombined = Branch as BranchCombined;
                    BranchDiameter combinedMainPipedia = DBHelper.GetBranchDiameter(bCombined.m_strModel);
                    bCombined.m_branchType = combinedMainPipedia.BranchDiaType;
                    // A combined joint only gets its type and total port, matched against its pipe
                    // to the indoor unit, and the walk stops here.
                    bCombined.m_branchTotal = BranchDiaSelect(combinedMainPipedia.BranchTotal, bCombined.m_ToIDU);
                    break;
                case DevType.BranchYCombinedKIT:
                    BranchYCombinedKIT bKit = Branch as BranchYCombinedKIT;
                    BranchDiameter bKYDia = DBHelper.GetBranchDiameter(bKit.m_strModel);
                    bKit.m_Branch_W = BranchDiaSelect(bKYDia.Branch_W, bKit.m_Pipe1);
                    BranchTotalPipeSelect(bKit.m_Pipe1);
                    bKit.m_Branch_Z = BranchDiaSelect(bKYDia.Branch_Z, bKit.m_Pipe2);
                    BranchTotalPipeSelect(bKit.m_Pipe2);
                    break;
            }
        }
        /// <summary>
        /// For each of the pipe's three sizes (high gas, low gas and liquid), picks the joint port
        /// size to record on bPipe.m_Pipe. It also picks any reducer needed between port and pipe,
        /// recorded on the matching m_varPipe field. The "0" starting values are always overwritten
        /// through the out parameters.
        /// </summary>
        private BranchPipe BranchDiaSelect(PipeDiaRange diaRange, CuPipe pipe)
        {
            BranchPipe bPipe = new BranchPipe();
            string dia_GH = "0";
            string dia_GL = "0";
            string dia_L = "0";
            //气高
            bPipe.m_varPipe_GH = GetBranchPipeDiaForeach(diaRange.Gas_High, pipe.m_douGaseHigh, pipe.m_DevName, out dia_GH);
            bPipe.m_Pipe.m_douGaseHigh = new PipeDimension() { Value = dia_GH };
            //气低
            bPipe.m_varPipe_GL = GetBranchPipeDiaForeach(diaRange.Gas_Low, pipe.m_douGaseLow, pipe.m_DevName, out dia_GL);
            bPipe.m_Pipe.m_douGaseLow = new PipeDimension() { Value = dia_GL };
            //液
            bPipe.m_varPipe_L = GetBranchPipeDiaForeach(diaRange.Liquid, pipe.m_douLiquid, pipe.m_DevName, out dia_L);
            bPipe.m_Pipe.m_douLiquid = new PipeDimension() { Value = dia_L };
            return bPipe;
        }
        /// <summary>
        /// 轮询分歧管口的管径，管口选型
        /// </summary>
        /// <param name="DiaList"></param>
        /// <param name="dia"></param>
        /// <returns></returns>
        private VariablePipe GetBranchPipeDiaForeach(List<PipeDimension> DiaList, PipeDimension dia, string pipeName, out string PipeDia)
        {
            // Returns the reducer needed between one joint port and a pipe, and sets PipeDia to
            // the chosen port size. The project's diameter setting decides the mode: NS_RE gives
            // port "0" and no reducer, S_RE searches the reducer table first, and any other
            // setting goes straight to the fallback below.
            VariablePipe VarPipe = new VariablePipe();
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet != RE_Set.NS_RE)
            {
                // A null or empty port list, or a pipe whose size value is "0", also gives port
                // "0" and no reducer.
                if (DiaList != null && DiaList.Count > 0 && dia.Value != "0") //分歧管有管径列表，客户管径不为空
                {
                    // An exact match needs no reducer, and the pipe's own size becomes the port
                    // size. Contains uses PipeDimension's equality, so whether two sizes match
                    // depends on how that type compares.
                    if (DiaList.Contains(dia))
                    {
                        PipeDia = dia.GetValue(PipeDimensionUnit.Decimal);  //直接选择
                    }
                    else
                    {
                        PipeDia = "0";
                        if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.S_RE)
                        {
                            // Tries each listed port in list order and keeps the first one for
                            // which the reducer table has a model, marking it RE_Pipe. When none
                            // has a model, PipeDia is left at the last port tried, but the
                            // fallback below overwrites it.
                            foreach (PipeDimension branchSide in DiaList)
                            {
                                VarPipe = VariablePipeSelect(branchSide, dia, pipeName);
                                PipeDia = branchSide.GetValue(PipeDimensionUnit.Decimal);
                                if (!string.IsNullOrEmpty(VarPipe.m_strModel))
                                {
                                    VarPipe.m_REType = VariablePipeEnum.RE_Pipe;
                                    break;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(VarPipe.m_strModel)) //从管径列表中没有找到可变管，可变管型号为空
                        {
                            PipeDimension temp = new PipeDimension(); //管径列表中接近原口径的一个；原管口能力值小于等于即本次轮询值
                            // Fallback: takes the first listed port whose numeric size is at least
                            // the pipe's, which is the nearest larger port when the list is
                            // ascending. Example: with ports 12.7, 15.88 and 19.05, a 9.52 pipe
                            // gives 12.7, and a 22.22 pipe matches none and gives 19.05 through
                            // the check below.
                            double DiaRIncheOrCM = double.Parse(dia.GetValue(PipeDimensionUnit.Decimal));

                            for (int i = 0; i < (DiaList.Count); i++)
                            {
                                if (DiaRIncheOrCM <= double.Parse(DiaList[i].GetValue(PipeDimensionUnit.Decimal)))
                                {
                                    temp = DiaList[i];
                                    break;
                                }
                            }
                            // When temp's value still reads "0" after the scan, the last listed
                            // port is used.
                            if (temp.Value == "0")
                            {
                                temp = DiaList[DiaList.Count - 1];
                            }
                            PipeDia = temp.GetValue(PipeDimensionUnit.Decimal);

                            // The fallback reducer is informational only. Its model is "RE", then
                            // the port value, "_" and the pipe value. Its diameters are shown as
                            // "-", and it is marked RE_Information.
                            VarPipe.m_strModel = "RE" + temp.Value + "_" + dia.Value;
                            VarPipe.m_strModelCustomer = "RE" + temp.Value + "_" + dia.Value;
                            VarPipe.m_REType = VariablePipeEnum.RE_Information;
                            VarPipe.BranchSide = temp;
                            VarPipe.PipeSide = dia;
                            VarPipe.OutsideDiameter = new VarPipeDimension() { Value = "-" };
                            VarPipe.InsideDiameter = new VarPipeDimension() { Value = "-" };
                            VarPipe.m_Describe = "30013";
                            VarPipe.m_PipeName = pipeName;
                        }
                    }
                }
                else //分歧管没有管径列表，管径为零
                {
                    PipeDia = "0";
                }
            }
            else 
            {
                PipeDia = "0";
            }
            return VarPipe;
        }
        /// <summary>
        /// 可变管管径选型
        /// </summary>
        /// <param name="branchSide"></param>
        /// <param name="pipeSide"></param>
        /// <returns></returns>
        private VariablePipe VariablePipeSelect(PipeDimension branchSide, PipeDimension pipeSide, string pipeName)
        {
            // Looks up the reducer between a port size and a pipe size by their stored Value
            // strings. Equal values need no reducer, so an empty VariablePipe without a model is
            // returned. The search in GetBranchPipeDiaForeach treats that as no match and moves
            // on.
            VariablePipe VarPipe = new VariablePipe();
            if (branchSide.Value != pipeSide.Value)
            {
                DBPipingBranchHelper DBHelper = DBPipingBranchHelper.GetInstance();
                VariablePipeDiameter vDia = DBHelper.GetVariablePipe(branchSide.Value, pipeSide.Value);
                VarPipe.m_strModel = vDia.m_Model;
                VarPipe.m_strModelCustomer = vDia.m_ModelCustomer;
                VarPipe.BranchSide = vDia.BranchSide;
                VarPipe.PipeSide = vDia.PipeSide;
                VarPipe.OutsideDiameter = vDia.OutsideDiameter;
                VarPipe.InsideDiameter = vDia.InsideDiameter;
                VarPipe.m_Describe = vDia.m_Describe;
                VarPipe.m_PipeName = pipeName;
            }
            return VarPipe;
        }
        /// <summary>
        /// 分歧管管口选型
        /// </summary>
        /// <param name="DiaList"></param>
        /// <param name="dia"></param>
        /// <param name="isMiddle">是否介于首位之间</param>
        /// <param name="isNeedVar">是否需要变换管径</param>
        /// <returns></returns>
        private PipeDimension GetBranchPipeDia(List<PipeDimension> DiaList, PipeDimension dia, out bool isMiddle, out bool isNeedVar)
        {
            // Chooses the listed size nearest a pipe size. isMiddle reports whether the pipe lies
            // within the list's range, and isNeedVar whether the sizes differ. The first and last
            // comparisons assume an ascending list.
            PipeDimension temp = new PipeDimension();
            if (DiaList.Count > 0)
            {
                if (DiaList.Contains(dia))
                {
                    isNeedVar = false;
                    isMiddle = true;
                    temp = dia;
                }
                else
                {
                    isNeedVar = true;
                    // A pipe below the first entry takes the first entry, and one above the last
                    // entry takes the last. Both cases set isMiddle false.
                    if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(DiaList[0].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false;
                        temp = DiaList[0];
                    }
                    else if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(DiaList[DiaList.Count - 1].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false;
                        temp = DiaList[DiaList.Count - 1];
                    }
                    else
                    {
                        // Inside the range, the largest entry strictly smaller than the pipe is
                        // taken. Example: list 9.52, 12.7, 15.88 and pipe 14 give 12.7, with
                        // isMiddle and isNeedVar both true.
                        isMiddle = true;
                        temp = GetMiddlePipeDia(DiaList, dia, true);
                    }
                }
            }
            else
            {
                // An empty list returns a new default PipeDimension with both flags false.
                isNeedVar = false;
                isMiddle = false;
            }
            return temp;
        }
        /// <summary>
        /// With pipeMoreThan true, returns the last entry numerically smaller than dia, otherwise
        /// the first entry numerically larger. Enumerable.Last and First throw
        /// InvalidOperationException when no entry qualifies.
        /// </summary>
        private PipeDimension GetMiddlePipeDia(List<PipeDimension> DiaList, PipeDimension dia, bool pipeMoreThan)
        {
            PipeDimension temp = new PipeDimension();
            if (pipeMoreThan)
            {
                temp = DiaList.Last(item => Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal)));
            }
            else
            {
                temp = DiaList.First(item => Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal)));
            }
            return temp;
        }
        #region Tool 找通路

        /// <summary>
        /// Depth-first search from Dev for the Target indoor unit or combined kit, compared with
        /// Equals. It adds to PathPipes the pipe into any child for which the recursive call
        /// returned true.
        /// </summary>
        private bool FindPath_Indoor(BaseConnDev Dev, P_IDU Target, List<CuPipe> PathPipes)
        {
            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    // IDU and AHUKIT devices are both read as P_IDU for the comparison.
                    P_IDU idu = Dev as P_IDU;
                    if (idu.Equals(Target))
                    {
                        return true;
                    }
                    break;
                case DevType.CombineKIT:
                    P_CombineKIT cbKit = Dev as P_CombineKIT;
                    if (cbKit.Equals(Target))
                    {
                        return true;
                    }
                    break;
                case DevType.BranchYCombinedKIT:
                    BranchYCombinedKIT ckit = Dev as BranchYCombinedKIT;
                    // Under a combined kit the first side pipe is always added, and the second
                    // only when the search below it returns true. The kit's own combined unit is
                    // searched too, without adding any pipe.
                    PathPipes.Add(ckit.m_Pipe1);
                    if (FindPath_Indoor(ckit.m_Pipe2.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(ckit.m_Pipe2);
                    }

                    FindPath_Indoor(ckit.m_CombinedKIT, Target, PathPipes);


                    break;
                case DevType.BranchY:
                    BranchY branch = Dev as BranchY;
                    if (FindPath_Indoor(branch.m_Pipe1.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branch.m_Pipe1);
                    }
                    if (FindPath_Indoor(branch.m_Pipe2.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branch.m_Pipe2);
                    }
                    break;
                case DevType.BranchT4:
                    BranchT4 branchT4 = Dev as BranchT4;
                    if (FindPath_Indoor(branchT4.m_Pipe1.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT4.m_Pipe1);
                    }
                    if (FindPath_Indoor(branchT4.m_Pipe2.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT4.m_Pipe2);
                    }
                    if (FindPath_Indoor(branchT4.m_Pipe3.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT4.m_Pipe3);
                    }
                    if (FindPath_Indoor(branchT4.m_Pipe4.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT4.m_Pipe4);
                    }
                    break;
                case DevType.BranchT8:
                    BranchT8 branchT8 = Dev as BranchT8;
                    if (FindPath_Indoor(branchT8.m_Pipe1.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe1);
                    }
                    if (FindPath_Indoor(branchT8.m_Pipe2.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe2);
                    }
                    if (FindPath_Indoor(branchT8.m_Pipe3.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe3);
                    }
                    if (FindPath_Indoor(branchT8.m_Pipe4.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe4);
                    }
                    if (FindPath_Indoor(branchT8.m_Pipe5.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe5);
                    }
                    if (FindPath_Indoor(branchT8.m_Pipe6.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe6);
                    }
                    if (FindPath_Indoor(branchT8.m_Pipe7.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe7);
                    }
                    if (FindPath_Indoor(branchT8.m_Pipe8.m_NextDev, Target, PathPipes))
                    {
                        PathPipes.Add(branchT8.m_Pipe8);
                    }
                    break;
            }
            return false;
        }
        #endregion
    }
}
