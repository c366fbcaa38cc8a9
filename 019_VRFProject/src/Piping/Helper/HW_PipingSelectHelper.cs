/*
 * Sizes the refrigerant and water piping of heat-water systems in which one outdoor unit feeds
 * either generators or a hot-water heat exchanger, and picks the branch fittings and reducers that
 * join them. The outdoor sizing methods read diameters from DBPipingDiameterHelper tables, keyed
 * by pipe type, refrigerant and the outdoor unit's cooling capacity, and read fitting models from
 * DBPipingBranchHelper. Indoor sizing walks the branch tree recursively from the first branch. On
 * the way back up it adds up indoor-unit capacities and sizes each outlet pipe from the sum below
 * it. When the longest path from the first branch exceeds 30, the low-pressure gas line of each
 * copper pipe on that path is raised one size. BranchDiaAndVariablePipeSelect then walks
 * downstream from the main pipe, compares each diameter with the diameters the fitting accepts and
 * records a reducer where they differ, using the models and diameters the sizing methods wrote
 * into the same objects.
 */
namespace VRFProject.Piping.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VRFCommon;
    using VRFCommon.Units;
    using VRFCommon.Units.Enum;
    using VRFDataBase;
    using VRFModel;
    using VRFModel.Enum;
    using VRFModel.Piping.PipeDevice;
    using VRFProject.Piping.Enum;
    using VRFProject.Piping.PipingComponent;
    using VRFProject.Piping.PipingComponent.Device;
    using VRFProject.Piping.PipingSys;
    /// <summary>
    /// 设备定位和管径的选择
    /// </summary>
    [Serializable]
    public class HW_PipingSelectHelper
    {
        /// <summary>
        /// Helper的实例
        /// </summary>
        private static HW_PipingSelectHelper Instance = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        private HW_PipingSelectHelper()
        {

        }

        /// <summary>
        /// 返回本Helper的实例
        /// </summary>
        public static HW_PipingSelectHelper GetInstance()
        {
            try
            {
                // The single instance is created on the first call and returned on every later
                // call. The class has no instance fields, so all callers share a stateless object.
                if (Instance == null)
                {
                    Instance = new HW_PipingSelectHelper();
                }
                return Instance;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// 带发生器的地下室机形的配管选型
        /// </summary>
        public void PipingWithGeneratorSelect(HW_GeneratorOutdoorPipingSys PipingSys)
        {
            // Every lookup below uses the first outdoor unit's refrigerant type, and the main pipe
            // also uses its capacity.
            DBPipingDiameterHelper PipeDia = DBPipingDiameterHelper.GetInstance();
            P_ODU ODU = PipingSys.m_obODU[0];

             #region 室外机到发生器之间的配管方式选择和管径选择

            // The outdoor branch model is looked up from the outdoor unit's model string and unit
            // system. It is written onto the fitting that directly follows the main pipe.
            PipingBranch OBranch = OutdoorBranchASelect(ODU.m_BasicUnit.m_strModel, ODU.m_ODU.IsMetric);
            // The main pipe must lead straight into a BranchY. Any other device makes the as-cast
            // yield null, and the next assignment throws NullReferenceException.
            BranchY ODUBranch = PipingSys.m_MainPipe.m_Pipe.m_NextDev as BranchY;
            ODUBranch.m_strModel = OBranch.m_BranchModel;
            ODUBranch.m_strModelCustomer = OBranch.m_BranchModelCustomer;
            ODUBranch.m_Describe = OBranch.m_describe;

            // Exactly one generator uses the _1 pipe-type rows and sets the generator's own
            // outdoor connection. Any other count, including zero, takes the else path with the _2
            // rows, which also sizes the shared generator branch and picks its model.
            if (PipingSys.m_obGenerator.Count == 1)
            {
                #region 地暖室外机管径表示例
                //地暖，单个发生器，根据室外机制冷量(不是额定能力)，输入冷媒类型，得到管径
                Energy CoolCapa = ODU.m_BasicUnit.m_douUnitCapa;
                // Only the main pipe passes the outdoor unit's capacity. The generator-side
                // lookups pass an empty Energy, so their diameters depend only on pipe type and
                // refrigerant.
                PipeInfo mainPipe = PipeDia.GetOutdoor_HW(PipeType.OutdoorUnit_BranchOrTranslator, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, CoolCapa);
                //气液 液体管
                PipingSys.m_MainPipe.m_Pipe.m_douLiquid = mainPipe.GetValue(DiaType.Liquid);
                //主配管低压气管
                PipingSys.m_MainPipe.m_Pipe.m_douGaseLow = mainPipe.GetValue(DiaType.GasLow);
                //发生器从属于ODUBranch连接到ODU,此处管径可由发生器连接的ODU配管确定
                PipeInfo omagepipe = PipeDia.GetOutdoor_HW(PipeType.Branch_BranchGenerator_Or_OutdoorUnit_BranchGenerator_1, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, new Energy());
                // The first outlet of the first entry in m_obBranch receives the
                // generator-connection liquid and low-gas sizes from the lookup just above.
                if (PipingSys.m_obBranch[0].m_Pipe1.m_NextDev.m_DevType==DevType.Generator)
                {
                    //气液 液体管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douLiquid = omagepipe.GetValue(DiaType.Liquid);
                    //主配管低压气管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douGaseLow = omagepipe.GetValue(DiaType.GasLow);
                }
                else
                {
                    //气液 液体管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douLiquid = omagepipe.GetValue(DiaType.Liquid);
                    //主配管低压气管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douGaseLow = omagepipe.GetValue(DiaType.GasLow);
                }

                PipeInfo generatorpipe = PipeDia.GetOutdoor_HW(PipeType.Branch_BranchGenerator_Or_OutdoorUnit_BranchGenerator_1, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, new Energy());
                // Only the high-pressure gas line of the generator's outdoor connection is set
                // here. Its liquid and low-gas values stay as they were.
                PipingSys.m_obGenerator[0].m_ToOutdoorUnit.m_douGaseHigh = generatorpipe.GetValue(DiaType.GasHigh);
                #endregion
            }
            else
            {
                #region 制热室外机管径表示例
                //制热，双发生器，根据室外机制冷量(不是额定能力)，输入冷媒类型，得到管径
                Energy CoolCapa = ODU.m_BasicUnit.m_douUnitCapa;
                PipeInfo mainPipe = PipeDia.GetOutdoor_HW(PipeType.OutdoorUnit_BranchOrTranslator, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, CoolCapa);
                //气液 液体管
                PipingSys.m_MainPipe.m_Pipe.m_douLiquid = mainPipe.GetValue(DiaType.Liquid);
                //主配管低压气管
                PipingSys.m_MainPipe.m_Pipe.m_douGaseLow = mainPipe.GetValue(DiaType.GasLow);

                //发生器从属于ODUBranch连接到ODU,此处管径可由发生器连接的ODU配管确定
                PipeInfo omagepipe = PipeDia.GetOutdoor_HW(PipeType.Branch_BranchGenerator_Or_OutdoorUnit_BranchGenerator_2, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, new Energy());
                if (PipingSys.m_obBranch[0].m_Pipe1.m_NextDev.m_DevType == DevType.Generator)
                {
                    //气液 液体管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douLiquid = omagepipe.GetValue(DiaType.Liquid);
                    //主配管低压气管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douGaseLow = omagepipe.GetValue(DiaType.GasLow);
                }
                else
                {
                    //气液 液体管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douLiquid = omagepipe.GetValue(DiaType.Liquid);
                    //主配管低压气管
                    PipingSys.m_obBranch[0].m_Pipe1.m_douGaseLow = omagepipe.GetValue(DiaType.GasLow);
                }

                // The _2 row is read again here for the high-pressure gas size of the combined
                // generator branch on its outdoor-unit side.
                PipeInfo generatorpipe = PipeDia.GetOutdoor_HW(PipeType.Branch_BranchGenerator_Or_OutdoorUnit_BranchGenerator_2, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, new Energy());
                //发生器连接ODU的组合管
                PipingSys.m_GeneratorBranch.m_ToOutdoorUnit.m_douGaseHigh = generatorpipe.GetValue(DiaType.GasHigh);

                // A single BranchGenerator_Generator lookup gives both generator outlets of the
                // combined branch the same liquid, low-gas and high-gas sizes.
                PipeInfo Generator_BranchtToGenerator = PipeDia.GetOutdoor_HW(PipeType.BranchGenerator_Generator, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, new Energy());
                //发生器连接发生器的配管
                PipingSys.m_GeneratorBranch.m_ToGenerator1.m_douLiquid = Generator_BranchtToGenerator.GetValue(DiaType.Liquid);
                PipingSys.m_GeneratorBranch.m_ToGenerator1.m_douGaseLow = Generator_BranchtToGenerator.GetValue(DiaType.GasLow);
                PipingSys.m_GeneratorBranch.m_ToGenerator1.m_douGaseHigh = Generator_BranchtToGenerator.GetValue(DiaType.GasHigh);
                PipingSys.m_GeneratorBranch.m_ToGenerator2.m_douLiquid = Generator_BranchtToGenerator.GetValue(DiaType.Liquid);
                PipingSys.m_GeneratorBranch.m_ToGenerator2.m_douGaseLow = Generator_BranchtToGenerator.GetValue(DiaType.GasLow);
                PipingSys.m_GeneratorBranch.m_ToGenerator2.m_douGaseHigh = Generator_BranchtToGenerator.GetValue(DiaType.GasHigh);

                // The combined generator branch model takes no input from the system. Unlike the
                // outdoor branch above, only the model and customer model are copied, not the
                // description.
                PipingBranch CombinedBranch = OutdoorBranchGeneratorASelect();
                PipingSys.m_GeneratorBranch.m_strModel = CombinedBranch.m_BranchModel;
                PipingSys.m_GeneratorBranch.m_strModelCustomer = CombinedBranch.m_BranchModelCustomer;
                #endregion
            }
            
            #endregion

            #region 发生器分支下给水管的管径（直接设置为DN25）
            // Water pipes are set last, and nothing in them depends on the refrigerant sizes
            // chosen above.
            this.WaterPipeSelect(PipingSys);
            #endregion

        }

        /// <summary>
        /// 发生器分支下给水管选型
        /// </summary>
        private void WaterPipeSelect(HW_GeneratorOutdoorPipingSys PipingSys)
        {
            foreach (P_Generator item in PipingSys.m_obGenerator)
            {
                // Every generator's water pipe and both water pipes of every tee get the fixed
                // size DN25, whatever the capacity or length.
                item.m_WaterPipe.m_strDiameter = "DN25";
            }
            foreach (SanTong item in PipingSys.m_SanTong)
            {
                item.m_WaterPipe1.m_strDiameter = "DN25";
                item.m_WaterPipe2.m_strDiameter = "DN25";
            }
        }

        /// <summary>
        /// 室外机分歧器的选择
        /// </summary>
        /// <param name="OUDModel">室外机型号</param>
        /// <param name="IsMetric">是否使用公制单位</param>
        private PipingBranch OutdoorBranchASelect(string OUDModel, bool IsMetric)
        {
            DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
            // The lookup takes an imperial flag, so the outdoor unit's metric flag is inverted
            // before the call.
            bool IsU = !IsMetric;
            PipingBranch BranchInfo = DB.GetPipingBranch(IsU, 7, OUDModel);
            return BranchInfo;
        }

        /// <summary>
        /// 发生器分支器的选择
        /// </summary>
        private PipingBranch OutdoorBranchGeneratorASelect()
        {
            DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
            // Only a fixed table code is passed, so the chosen model does not depend on the
            // capacity or model of the system.
            PipingBranch BranchInfo = DB.GetPipingBranch(9);
            return BranchInfo;
        }

        /// <summary>
        /// 带热水换热器的地下室机形的配管选型
        /// </summary>
        public void PipingWithTranslatorSelect(HW_TranslatorOutdoorPipingSys PipingSys)
        {
            DBPipingDiameterHelper PipeDia = DBPipingDiameterHelper.GetInstance();
            // As in the generator layout, only the first outdoor unit drives the lookups.
            P_ODU ODU = PipingSys.m_obODU[0];
            #region 室外机到换热器管径选择

            // The heat-exchanger-to-tank line is sized from an empty capacity, so only the
            // refrigerant type selects its row. Only its liquid and low-gas lines are set.
            PipeInfo TranslatorPipe = PipeDia.GetOutdoor_HW(PipeType.Translator_Wanter, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, new Energy());
            //换热器液体管
            PipingSys.m_Translator.m_ToWaterTank.m_douLiquid = TranslatorPipe.GetValue(DiaType.Liquid);
            //换热器低压气管
            PipingSys.m_Translator.m_ToWaterTank.m_douGaseLow = TranslatorPipe.GetValue(DiaType.GasLow);

            Energy CoolCapa = ODU.m_BasicUnit.m_douUnitCapa;
            // Unlike the generator layout, the main pipe here also gets its high-pressure gas
            // size. All three sizes come from the outdoor unit's cooling capacity.
            PipeInfo mainPipe = PipeDia.GetOutdoor_HW(PipeType.OutdoorUnit_BranchOrTranslator, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType, CoolCapa);

            //气液 液体管
            PipingSys.m_MainPipe.m_Pipe.m_douLiquid = mainPipe.GetValue(DiaType.Liquid);
            //主配管低压气管
            PipingSys.m_MainPipe.m_Pipe.m_douGaseLow = mainPipe.GetValue(DiaType.GasLow);
            //主配管高压气管
            PipingSys.m_MainPipe.m_Pipe.m_douGaseHigh = mainPipe.GetValue(DiaType.GasHigh);
            #endregion 室外机到换热器管径选择
        }

        #region 地下室管径选择

        /// <summary>
        /// 带发生器的地下室,室内段的配管器分支类型和管径选择
        /// </summary>
        /// <param name="OutdoorPipingSys">室外配管系统对象</param>
        /// <param name="IndoorPipingSys">室内配管系统对象</param>
        public void InoodrPipingSelect_Generator(HW_GeneratorOutdoorPipingSys OutdoorPipingSys, HP_IndoorPipingSys IndoorPipingSys)
        {
            try
            {
                P_ODU ODU = OutdoorPipingSys.m_obODU[0];

                // The length check fills this list with the pipe objects on the longest path or
                // paths. Sizing later changes those same objects in place, so the size increase at
                // the end acts on the final diameters. The check runs first because it reads only
                // lengths, which sizing does not set.
                List<BasePipe> PathPipes = new List<BasePipe>();
                //如果首分歧到末端室内机的配管总长超过30米返回true若没超过返回false
                bool isOver30 = this.IsFirstBranchToAnyIDUOver30(OutdoorPipingSys, IndoorPipingSys, ref PathPipes);
                //是否使用英制
                bool IsUsedImperial = PipingHelper.IsUsedImperial(IndoorPipingSys);
                //获取首分歧
                BaseBranch FirstBranch = IndoorPipingSys.GetIndoorFirstBranch(OutdoorPipingSys);
                //获取首分歧下的分歧，对主干管的管径进行选择
                BranchY MainPipe = (FirstBranch.m_UpstreamDev.m_DevType == DevType.BranchY ? FirstBranch : FirstBranch.m_UpstreamDev) as BranchY;
                // The first branch is used when it hangs below another BranchY; otherwise sizing
                // starts at the device above it. If that device is not a BranchY instance, the
                // cast yields null and the recursive sizing returns an empty Energy without
                // touching any pipe.
                Energy MainPipeINCapa = InoodrPipingSelect(MainPipe, IsUsedImperial, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType);

                // The increase runs after sizing so the table's low-gas diameter does not
                // overwrite it. Only CuPipe entries change, each raised one step per occurrence in
                // the list, and other pipe kinds are skipped.
                if (isOver30)
                {
                    ///路径上有超过30米的,增大一档管径
                    foreach (BasePipe item in PathPipes)
                    {
                        if (item is CuPipe)
                        {
                            CuPipe pipe = item as CuPipe;
                            pipe.m_douGaseLow = pipe.m_douGaseLow.IncreaseSize();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 带热水换热器的地下室机形，室内程的配管分支类型和管径选择
        /// </summary>
        /// <param name="IndoorPipingSys">室内配管系统对象</param>
        /// <param name="refType">冷媒类型</param>
        public void InoodrPipingSelect_Translator(HP_IndoorPipingSys IndoorPipingSys, RefrigerantType refType)
        {
            //是否使用英制
            bool IsUsedImperial = PipingHelper.IsUsedImperial(IndoorPipingSys);
            //获取首分歧
            BaseBranch FirstBranch = IndoorPipingSys.GetIndoorFirstBranch();

            Energy MainPipeINCapa = new Energy();
            // Without a first branch, the capacity stays empty and the translator pipe is sized
            // from a zero capacity; the translator is then the upstream of the single indoor unit.
            if (FirstBranch != null)
            {
                //对主干管的管径进行选择
                MainPipeINCapa = InoodrPipingSelect(FirstBranch, IsUsedImperial, refType);
            }

            //对换热器到首分歧的配管的管径进行选择
            P_Translator Translator = (FirstBranch == null ? IndoorPipingSys.m_obIDU[0].m_UpstreamDev : FirstBranch.m_UpstreamDev) as P_Translator;
            // The heat exchanger must be the first branch's upstream device, or the first indoor
            // unit's upstream device when there is no branch; otherwise the cast gives null and
            // this line throws. Its indoor pipe is sized from the whole tree's capacity, and this
            // overload applies no length-based increase.
            Translator.m_ToIndoor = PipeSelect(Translator.m_ToIndoor, IsUsedImperial, MainPipeINCapa, refType);
        }

        /// <summary>
        /// 带热水换热器的分体机里面的IntoodrPipingSelect_Translator
        /// </summary>
        internal void InoodrPipingSelect_Translator(HW_TranslatorOutdoorPipingSys OutdoorPipingSys, HP_IndoorPipingSys IndoorPipingSys)
        {
            try
            {
                // Only the first outdoor unit's refrigerant type is used for sizing here.
                P_ODU ODU = OutdoorPipingSys.m_obODU[0];

                List<BasePipe> PathPipes = new List<BasePipe>();
                //如果首分歧到末端室内机的配管总长超过30米返回true若没超过返回false
                bool isOver30 = this.IsFirstBranchToAnyIDUOver30(OutdoorPipingSys, IndoorPipingSys, ref PathPipes);
                //是否使用英制
                bool IsUsedImperial = PipingHelper.IsUsedImperial(IndoorPipingSys);
                //获取首分歧
                BaseBranch FirstBranch = IndoorPipingSys.GetIndoorFirstBranch(OutdoorPipingSys);
                ///对主干管的管径进行选择
                Energy MainPipeINCapa = new Energy();
                // With no first branch, the heat exchanger is taken from the main pipe's next
                // device, because nothing lies between them.
                P_Translator Translator = FirstBranch == null ? (OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev as P_Translator) : (FirstBranch.m_UpstreamDev as P_Translator);
                // Without a branch, the Translator case returns the capacity of the single indoor
                // unit on the heat exchanger's indoor pipe. With a branch, the recursion returns
                // the summed capacity below it and sizes every outlet on the way.
                MainPipeINCapa = FirstBranch == null ? InoodrPipingSelect(Translator, IsUsedImperial, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType) : InoodrPipingSelect(FirstBranch, IsUsedImperial, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType);
                ///对换热器到首分歧的配管的管径进行选择
                Translator.m_ToIndoor = PipeSelect(Translator.m_ToIndoor, IsUsedImperial, MainPipeINCapa, ODU.m_BasicUnit.m_ODUType.m_RefrigerantType);
                // As in the generator overload, the one-step low-gas increase on the longest path
                // runs only after every diameter has been set.
                if (isOver30)
                {
                    ///路径上有超过30米的,增大一档管径
                    foreach (BasePipe item in PathPipes)
                    {
                        if (item is CuPipe)
                        {
                            CuPipe pipe = item as CuPipe;
                            pipe.m_douGaseLow = pipe.m_douGaseLow.IncreaseSize();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 室内段分支器的管径选择
        /// </summary>
        /// <param name="Dev">设备</param>
        /// <param name="IsU">是否使用英制单位</param>
        /// <param name="refType">冷媒类型</param>
        private Energy InoodrPipingSelect(BaseConnDev Dev, bool IsU, RefrigerantType refType)
        {
            // Returns the total capacity below Dev and sizes every outlet pipe on the way. A null
            // Dev or a device type without a case returns an empty Energy and changes nothing.
            Energy Capa = new Energy();
            if (Dev != null)
            {
                switch (Dev.m_DevType)
                {
                    // A heat exchanger reports only the capacity of an indoor unit sitting
                    // directly on its indoor pipe. If a fitting sits there, this case returns an
                    // empty capacity and does not size that subtree.
                    case DevType.Translator:
                        P_Translator Translator = Dev as P_Translator;
                        P_IDU LatestIDU1 = Translator.m_ToIndoor.m_NextDev as P_IDU;
                        if (LatestIDU1 != null)
                        {
                            Capa = LatestIDU1.m_IDU.m_IDUInfo.m_douUnitCapa;
                        }
                        break;
                    case DevType.IDU:
                    case DevType.AHUKIT:
                        P_IDU Dev1 = Dev as P_IDU;
                        Capa = Dev1.m_IDU.m_IDUInfo.m_douUnitCapa;
                        break;
                    case DevType.BranchY:
                        BranchY YBranch = Dev as BranchY;
                        // Both subtrees are sized first, so each outlet pipe is chosen from the
                        // capacity below it. An outlet to an indoor unit or AHU kit uses the
                        // terminal table; an outlet to another fitting uses the branch-to-branch
                        // table.
                        Energy Capa1 = InoodrPipingSelect(YBranch.m_Pipe1.m_NextDev, IsU, refType);
                        Energy Capa2 = InoodrPipingSelect(YBranch.m_Pipe2.m_NextDev, IsU, refType);
                        // This switch reads the outlet's device type directly, so a null device on
                        // either outlet throws NullReferenceException here, even though the
                        // recursive call above returned an empty capacity for it.
                        switch (YBranch.m_Pipe1.m_NextDev.m_DevType)
                        {
                            case DevType.IDU:
                            case DevType.AHUKIT:
                                YBranch.m_Pipe1 = PipeSelect(YBranch.m_Pipe1, IsU, Capa1, refType);
                                break;
                            default:
                                YBranch.m_Pipe1 = PipeSelectBranchToBranch(YBranch.m_Pipe1, IsU, Capa1, refType);
                                break;
                        }
                        switch (YBranch.m_Pipe2.m_NextDev.m_DevType)
                        {
                            case DevType.IDU:
                            case DevType.AHUKIT:
                                YBranch.m_Pipe2 = PipeSelect(YBranch.m_Pipe2, IsU, Capa2, refType);
                                break;
                            default:
                                YBranch.m_Pipe2 = PipeSelectBranchToBranch(YBranch.m_Pipe2, IsU, Capa2, refType);
                                break;
                        }
                        // The fitting's capacity is the plain sum of its two subtrees; for
                        // example, 2.8 below Pipe1 and 3.6 below Pipe2 give 6.4. That sum selects
                        // the BranchY model and is returned upward.
                        Capa = new Energy() { CalcValue = Capa1.CalcValue + Capa2.CalcValue };
                        BranchSelect(YBranch, IsU, Capa);
                        break;
                    case DevType.BranchA:
                        // A BranchA is read through the BranchY type, and only its second outlet
                        // is sized. Capa is not assigned in this case, so an A-branch returns an
                        // empty Energy and adds nothing to the sum above it.
                        BranchY ABranch = Dev as BranchY;
                        Energy Capa3 = InoodrPipingSelect(ABranch.m_Pipe2.m_NextDev, IsU, refType);
                        switch (ABranch.m_Pipe2.m_NextDev.m_DevType)
                        {
                            case DevType.IDU:
                            case DevType.AHUKIT:
                                ABranch.m_Pipe2 = PipeSelect(ABranch.m_Pipe2, IsU, Capa3, refType);
                                break;
                            default:
                                ABranch.m_Pipe2 = PipeSelectBranchToBranch(ABranch.m_Pipe2, IsU, Capa3, refType);
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            return Capa;
        }

        /// <summary>
        /// 室内段配管管径选择
        /// </summary>
        /// <param name="Pipe">配管</param>
        /// <param name="IsU">是否使用英制单位</param>
        /// <param name="Capa">配管后的能力之和</param>
        private CuPipe PipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            DBPipingDiameterHelper PipeDia = DBPipingDiameterHelper.GetInstance();

            // The indoor table is keyed only by the capacity below the pipe and the refrigerant.
            PipeInfo info = PipeDia.GetIndoor_HW(Capa, refType);
            Pipe.m_douLiquid = info.GetValue(DiaType.Liquid);
            // Both "6.35" and "6,35" match, so the rule holds with either decimal separator in the
            // formatted value. A 6.35 liquid line that leads to an indoor unit, not an AHU kit,
            // and is longer than PipingHelper.Branch_to_IDU_Length is raised one size.
            if ((Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6.35" || Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)=="6,35") && (Pipe.m_NextDev.m_DevType == DevType.IDU && Pipe.m_douLength.CalcValue > PipingHelper.Branch_to_IDU_Length))
            {
                Pipe.m_douLiquid = Pipe.m_douLiquid.IncreaseSize();
            }
            // The low-pressure gas line always takes the table value. Any length-based increase
            // for it is applied later by the path-length check.
            Pipe.m_douGaseLow = info.GetValue(DiaType.GasLow);

            // The same CuPipe instance comes back after being changed in place, so references held
            // elsewhere, such as the path-length list, see the new sizes.
            return Pipe;
        }

        /// <summary>
        /// 室内段分歧管径选择
        /// </summary>
        private CuPipe PipeSelectBranchToBranch(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            DBPipingDiameterHelper PipeDia = DBPipingDiameterHelper.GetInstance();
            // This uses the branch-to-branch table and applies no length rule, unlike PipeSelect.
            PipeInfo info = PipeDia.GetIndoor_Branch_To_Branch_HW(Capa, refType);
            Pipe.m_douLiquid = info.GetValue(DiaType.Liquid);
            Pipe.m_douGaseLow = info.GetValue(DiaType.GasLow);
            return Pipe;
        }

        /// <summary>
        /// 分歧器到AHU KIT的配管管径选择
        /// </summary>
        /// <param name="Pipe">配管</param>
        /// <param name="IsU">是否使用英制单位</param>
        /// <param name="Capa">配管后的能力之和</param>
        private CuPipe BranchToAHUKITPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType)
        {
            try
            {
                DBPipingDiameterHelper PipeDia = DBPipingDiameterHelper.GetInstance();

                // Only the liquid line is set. This table lookup also takes the imperial flag,
                // unlike the indoor tables above.
                PipeInfo info = PipeDia.GetPipeInfo(Capa, IsU, refType);
                Pipe.m_douLiquid = info.GetValue(DiaType.Liquid);

                return Pipe;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 分支器分歧的选择
        /// </summary>
        /// <param name="branch">分支器</param>
        private void BranchSelect(BaseBranch branch, bool IsU, Energy Capa)
        {
            // Each fitting kind maps to an outlet count and a table code. For any kind not listed,
            // BranchInfo stays the fresh PipingBranch, which is not null, so its values are still
            // copied onto the branch below.
            int Branchnum = 0;
            DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
            PipingBranch BranchInfo = new PipingBranch();
            switch (branch.m_DevType)
            {
                case DevType.BranchY:
                    Branchnum = 2; //分2
                    BranchInfo = DB.GetPipingBranch(IsU, 10, Capa, Branchnum);
                    break;
                case DevType.BranchT4:
                    Branchnum = 4;//分4
                    BranchInfo = DB.GetPipingBranch(IsU, 5, Capa, Branchnum);
                    break;
                case DevType.BranchT8:
                    Branchnum = 8;//分8
                    BranchInfo = DB.GetPipingBranch(IsU, 5, Capa, Branchnum);
                    break;
            }
            // A null lookup result leaves the branch's model, customer model and description
            // unchanged.
            if (BranchInfo != null)
            {
                branch.m_strModel = BranchInfo.m_BranchModel;
                branch.m_strModelCustomer = BranchInfo.m_BranchModelCustomer;
                branch.m_Describe = BranchInfo.m_describe;
            }
        }

        #endregion 地下室管径选择

        #region 室外段配管
        /// <summary>
        /// 分支器的分歧管径和变径管选择
        /// </summary>
        public void BranchDiaAndVariablePipeSelect(HeatWater_GeneratorPipingSys PipingSys)
        {
            // The fitting's own reducers are selected here only when the main pipe's upstream
            // device is a fitting. The downstream walk from the main pipe runs in both cases.
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
            {
                DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
                BaseBranch Branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;
                
                //分歧器的选型（如何分歧）
                BranchDiameter BD = DB.GetBranchDiameter(Branch.m_strModel);
                // The diameter record, found by the model set during sizing, gives the fitting
                // type and the allowed inlet and outlet diameters. The inlet is compared with the
                // main pipe's three lines.
                Branch.m_branchType = BD.BranchDiaType;
                //分歧器本身管径
                Branch.m_branchTotal = BranchDiaSelect(BD.BranchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);

                // Branch is typed BaseBranch, so the BaseBranch overload runs and walks on through
                // both outlets.
                BranchPipeSelect(Branch);
            }

            // Selects reducers for every fitting reached downstream of the main pipe's next
            // device.
            BranchTotalPipeSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
        }

        /// <summary>
        /// 分支器的分歧管径和变径管选择
        /// </summary>
        public void BranchDiaAndVariablePipeSelect(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Same two steps as the generator overload: the main pipe's upstream fitting when
            // there is one, then the downstream walk.
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
            {
                DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
                BaseBranch Branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;

                //分歧器的选型（如何分歧）
                BranchDiameter BD = DB.GetBranchDiameter(Branch.m_strModel);
                Branch.m_branchType = BD.BranchDiaType;
                //分歧器本身管径
                Branch.m_branchTotal = BranchDiaSelect(BD.BranchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);

                BranchPipeSelect(Branch);
            }

            BranchTotalPipeSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
        }


        /// <summary>
        /// 根据分支器的管径和电热器的连接管管径，比较下一个设备的接管管径，决定电热器的连接管管径和变径管
        /// 递归
        /// </summary>
        public void BranchTotalPipeSelect(CuPipe Pipe)
        {
            DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
            // Mutually recursive with BranchPipeSelect. Each fitting reached gets its inlet
            // reducers, then its outlets are walked in turn. Device types without a case,
            // including indoor units, end the walk.
            switch (Pipe.m_NextDev.m_DevType)
            {
                // A heat exchanger gets no reducer of its own; the walk continues along its indoor
                // pipe.
                case DevType.Translator:
                    P_Translator Translator = Pipe.m_NextDev as P_Translator;
                    BranchTotalPipeSelect(Translator.m_ToIndoor);
                    break;
                case DevType.GeneratorBranch:
                    BranchGenerator BrancH = Pipe.m_NextDev as BranchGenerator;
                    BranchDiameter BD1 = DB.GetBranchDiameter(BrancH.m_strModel);
                    BrancH.m_branchType = BD1.BranchDiaType;
                    // The generator branch's inlet is compared with a merged pipe. High gas comes
                    // from the branch's own outdoor connection, while low gas and liquid come from
                    // the pipe that reaches it.
                    CuPipe tmppipe = new CuPipe()
                    {
                        m_douGaseHigh = BrancH.m_ToOutdoorUnit.m_douGaseHigh,
                        m_douGaseLow = Pipe.m_douGaseLow,
                        m_douLiquid = Pipe.m_douLiquid,
                    };
                    BrancH.m_branchTotal = BranchDiaSelect(BD1.BranchTotal, tmppipe);
                    // BrancH is typed BranchGenerator, so overload resolution picks the generator
                    // overload. That overload sets both outlet reducers but does not walk past the
                    // generators.
                    BranchPipeSelect(BrancH);
                    break;
                case DevType.BranchY:
                case DevType.BranchA:
                    BaseBranch MBranch = Pipe.m_NextDev as BaseBranch;
                    BranchDiameter BD2 = DB.GetBranchDiameter(MBranch.m_strModel);
                    MBranch.m_branchType = BD2.BranchDiaType;
                    // For Y and A fittings, the incoming pipe itself is compared with the inlet
                    // diameters.
                    MBranch.m_branchTotal = BranchDiaSelect(BD2.BranchTotal, Pipe);
                    BranchPipeSelect(MBranch);
                    break;
                // These fitting and mode-converter types get no reducers, and the walk stops at
                // them.
                case DevType.BranchYCombined:
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
                case DevType.ModeCvert1:
                    break;
                case DevType.ModeCvert2:
                    break;
                case DevType.ModeCvert4:
                    break;
                case DevType.ModeCvert8:
                    break;
            }
        }

        /// <summary>
        /// 根据分支器上的管径来完成，分支器右侧的连接配管变径管选择
        /// </summary>
        /// <param name="Branch">分支器</param>
        private void BranchPipeSelect(BaseBranch Branch)
        {
            DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
            BranchDiameter BD = DB.GetBranchDiameter(Branch.m_strModel);
            switch (Branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BranchY YBranch = Branch as BranchY;
                    // Outlet W is matched against Pipe1 and outlet Z against Pipe2, each followed
                    // by a walk of that outlet's downstream devices. The tree is therefore
                    // processed depth first, Pipe1 before Pipe2.
                    BranchDiameter BD1 = DB.GetBranchDiameter(YBranch.m_strModel);
                    YBranch.m_Branch_W = BranchDiaSelect(BD1.Branch_W, YBranch.m_Pipe1);
                    BranchTotalPipeSelect(YBranch.m_Pipe1);
                    YBranch.m_Branch_Z = BranchDiaSelect(BD1.Branch_Z, YBranch.m_Pipe2);
                    BranchTotalPipeSelect(YBranch.m_Pipe2);
                    break;
                case DevType.BranchYCombined:
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
            }
        }

        /// <summary>
        /// 根据分支器上的管径来完成，分支器右侧的连接配管变径管选择
        /// </summary>
        /// <param name="BranchG">分支器</param>
        private void BranchPipeSelect(BranchGenerator BranchG)
        {
            // The allowed outlet diameters come from the generator branch's model set in
            // PipingWithGeneratorSelect.
            DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
            BranchDiameter BD = DB.GetBranchDiameter(BranchG.m_strModel);

            #region 带发生器和热水换热器分支器的处理，发生器分支器只要分2个管，并且也不需要第3个管的对接

            BranchDiameter BD1 = DB.GetBranchDiameter(BranchG.m_strModel);
            // The two generator pipes sized in PipingWithGeneratorSelect are matched against
            // outlets W and Z.
            BranchG.m_Branch_W = BranchDiaSelect(BD1.Branch_W, BranchG.m_ToGenerator1);
            BranchG.m_Branch_Z = BranchDiaSelect(BD1.Branch_Z, BranchG.m_ToGenerator2);

            #endregion 带发生器和热水换热器分支器的处理，发生器分支器只要分2个管，并且也不需要第3个管的对接
        }

        /// <summary>
        /// Matches the high-gas, low-gas and liquid lines of the pipe against the fitting's allowed
        /// diameters for each line. It returns a BranchPipe with one reducer per line and the
        /// fitting-side diameter of each.
        /// </summary>
        private BranchPipe BranchDiaSelect(PipeDiaRange diaRange, CuPipe pipe)
        {
            BranchPipe BP = new BranchPipe();
            // These starting values are always replaced, since GetBranchPipeDiaForeach assigns its
            // out value on every path.
            string diaGH = "0";
            string diaGL = "0";
            string diaL = "0";

            BP.m_varPipe_GH = this.GetBranchPipeDiaForeach(diaRange.Gas_High, pipe.m_douGaseHigh, pipe.m_DevName, out diaGH);
            BP.m_Pipe.m_douGaseHigh = new PipeDimension() { Value = diaGH };
            BP.m_varPipe_GL = this.GetBranchPipeDiaForeach(diaRange.Gas_Low, pipe.m_douGaseLow, pipe.m_DevName, out diaGL);
            BP.m_Pipe.m_douGaseLow = new PipeDimension() { Value = diaGL };
            BP.m_varPipe_L = this.GetBranchPipeDiaForeach(diaRange.Liquid, pipe.m_douLiquid, pipe.m_DevName, out diaL);
            BP.m_Pipe.m_douLiquid = new PipeDimension() { Value = diaL };

            return BP;
        }    
        
        /// <summary>
        /// 获取变径管
        /// </summary>
        /// <param name="DiaList">分歧器侧该气液管上分歧器可以进出的设备的气液管径</param>
        /// <param name="dia">计算出的气液管管径</param>
        /// <param name="PipeDia">带取出来的管径</param>
        private VariablePipe GetBranchPipeDiaForeach(List<PipeDimension> DiaList, PipeDimension dia, string pipeName, out string PipeDia)
        {
            VariablePipe pipe = new VariablePipe();

            // Matching is skipped when the reducer setting is NS_RE, when the fitting lists no
            // diameters for this line, or when the computed diameter is "0". The result is then
            // diameter "0" and an empty reducer.
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet != RE_Set.NS_RE && DiaList != null && DiaList.Count > 0 && dia.Value != "0")
            {
                // An exact match, by PipeDimension equality, needs no reducer, and the fitting
                // side takes the computed diameter.
                if (DiaList.Contains(dia))
                {
                    PipeDia = dia.GetValue(PipeDimensionUnit.Decimal);
                }
                else
                {
                    PipeDia = "0";
                    // Under S_RE, each allowed diameter is tried in list order, and the first one
                    // the database gives a reducer model for is kept. PipeDia follows the last
                    // candidate tried.
                    if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.S_RE)
                    {
                        foreach (PipeDimension item in DiaList)
                        {
                            // An empty model means no stocked reducer for this pair, so the loop
                            // goes on to the next allowed diameter.
                            pipe = VariablePipeSelect(item, dia, pipeName);
                            PipeDia = item.GetValue(PipeDimensionUnit.Decimal);
                            if (!string.IsNullOrEmpty(pipe.m_strModel))
                            {
                                pipe.m_REType = VariablePipeEnum.RE_Pipe;
                                break;
                            }
                        }
                    }
                    // A reducer is built here when no database model was found, or when the
                    // setting is neither S_RE nor NS_RE. Its fitting side is the first listed
                    // diameter not below the computed one; for example, a list of 9.52, 12.7,
                    // 15.88 and a computed 14 give 15.88.
                    if (string.IsNullOrEmpty(pipe.m_strModel))
                    {
                        PipeDimension pip = new PipeDimension();

                        // Both values are parsed from their decimal form so they can be compared
                        // as numbers.
                        double fdia = Double.Parse(dia.GetValue(PipeDimensionUnit.Decimal));
                        foreach (PipeDimension item in DiaList)
                        {
                            if (fdia > Double.Parse(item.GetValue(PipeDimensionUnit.Decimal)))
                            {
                                continue;
                            }
                            else
                            {
                                pip = item;
                                break;
                            }
                        }

                        // A pip Value of "0" means the loop picked nothing, because the computed
                        // diameter is larger than every entry, so the last entry is used.
                        if (pip.Value == "0")
                        {
                            pip = DiaList[DiaList.Count - 1];
                        }

                        PipeDia = pip.GetValue(PipeDimensionUnit.Decimal);
                        // The model joins the fitting-side and pipe-side values as "RE" + fitting
                        // value + "_" + pipe value. The RE_Information type, the fixed description
                        // code and "-" diameters mark it as built here rather than read from the
                        // database.
                        pipe.m_strModel = "RE" + pip.Value + "_" + dia.Value;
                        pipe.m_strModelCustomer = "RE" + pip.Value + "_" + dia.Value;
                        pipe.m_REType = VariablePipeEnum.RE_Information;
                        pipe.BranchSide = pip;
                        pipe.PipeSide = dia; ;
                        pipe.OutsideDiameter = new VarPipeDimension() { Value = "-" };
                        pipe.InsideDiameter = new VarPipeDimension() { Value = "-" };
                        pipe.m_Describe = "30013";
                        pipe.m_PipeName = pipeName;
                    }
                }
            }
            else
            {
                PipeDia = "0";
            }
            return pipe;
        }

        private VariablePipe VariablePipeSelect(PipeDimension branchSide, PipeDimension pipeSide, string pipeName)
        {
            VariablePipe pipe = new VariablePipe();

            // Equal diameters need no reducer and return an empty model, which makes the caller
            // try the next allowed diameter.
            if (branchSide.Value != pipeSide.Value)
            {
                DBPipingBranchHelper DB = DBPipingBranchHelper.GetInstance();
                // Whatever the lookup returns for this pair is copied field by field onto a new
                // VariablePipe labelled with the pipe's name.
                VariablePipeDiameter pip = DB.GetVariablePipe(branchSide.Value, pipeSide.Value);

                pipe.m_strModel = pip.m_Model;
                pipe.m_strModelCustomer = pip.m_ModelCustomer;
                pipe.BranchSide = pip.BranchSide;
                pipe.PipeSide = pip.PipeSide;
                pipe.OutsideDiameter = pip.OutsideDiameter;
                pipe.InsideDiameter = pip.InsideDiameter;
                pipe.m_Describe = pip.m_Describe;
                pipe.m_PipeName = pipeName;
            }
            return pipe;
        }

        /// <summary>
        /// 获取分支器分歧的管径和变径管,到时候应该会换成  VariablePipe类的方式
        /// </summary>
        /// <param name="DiaList">分歧器侧该气液管上分歧器可以进出的设备的气液管径</param>
        /// <param name="dia">计算出的气液管管径</param>
        /// <param name="isMiddle">计算出的管径是否是在DiaList中</param>
        /// <param name="isNeedVar">是否需要变径管</param>
        private PipeDimension GetBranchPipeDia(List<PipeDimension> DiaList, PipeDimension dia, out bool isMiddle, out bool isNeedVar)
        {
            PipeDimension pip = new PipeDimension();
            // Clamps the computed diameter to the list. Below the first entry gives the first,
            // above the last gives the last, and in between gives the largest entry smaller than
            // it. isNeedVar is true whenever the value is not in the list.
            if (DiaList.Count > 0)
            {
                if (DiaList.Contains(dia))
                {
                    isNeedVar = false;
                    isMiddle = true;
                    pip = dia;
                }
                else
                {
                    isNeedVar = true;
                    if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(DiaList[0].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false;
                        pip = DiaList[0];
                    }
                    else if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(DiaList[DiaList.Count - 1].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false;
                        pip = DiaList[DiaList.Count - 1];
                    }
                    else
                    {
                        isMiddle = true;
                        // For example, a list of 6.35, 9.52, 12.7 and a computed 11 give 9.52.
                        // Since dia is not below the first entry, at least that entry qualifies
                        // and Last finds a match.
                        pip = GetMiddlePipeDia(DiaList, dia, true);
                    }
                }
            }
            else
            {
                // An empty list reports no reducer and returns a fresh PipeDimension.
                isNeedVar = false;
                isMiddle = false;
            }

            return pip;
        }

        /// <summary>
        /// 如果分歧器侧气管和液管需要变径,应该变径到哪一级
        /// </summary>
        /// <param name="DiaList">分歧器侧该气液管上分歧器可以进出的设备的气液管径</param>
        /// <param name="dia">计算出的气液管管径</param>
        /// <param name="pipeMoreThan">计算出来的管径与后面相比比较小,取true,管径与后面相比比较大,取false</param>
        private PipeDimension GetMiddlePipeDia(List<PipeDimension> DiaList, PipeDimension dia, bool pipeMoreThan)
        {
            PipeDimension pipe = new PipeDimension();
            // With pipeMoreThan true, this takes the last list entry smaller than dia; otherwise
            // it takes the first entry larger than dia. Enumerable.Last and First throw
            // InvalidOperationException when no entry qualifies.
            if (pipeMoreThan)
            {
                pipe = DiaList.Last(item => Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal)));
            }
            else
            {
                pipe = DiaList.First(item => Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal)));
            }
            return pipe;
        }
        #endregion 室外段配管

        #region 公用的函数
        /// <summary>
        /// 首分歧到最远的室内机之间的配管总长度是否大于30米
        /// </summary>
        /// <returns>大于30返回true,小于等于30返回false</returns>
        private bool IsFirstBranchToAnyIDUOver30(HW_GeneratorOutdoorPipingSys OutdoorPipingSys, HP_IndoorPipingSys IndoorPipingSys, ref List<BasePipe> PathPipes)
        {
            try
            {
                List<BasePipe> Pipes = new List<BasePipe>();
                List<BasePipe> Pipes2 = new List<BasePipe>();

                // The outdoor length from branch 0 down to the indoor side is added to the longest
                // indoor path. For example, 12 + 20 = 32 exceeds 30, while 10 + 20 = 30 does not.
                Length Length1 = OutdoorPipingSys.GetLengthBetweenBranchAndIndoor(0, ref Pipes);
                Length Length2 = MaxLengthBetweenFirstAndAnyIDU(OutdoorPipingSys, IndoorPipingSys, ref Pipes2);
                // Pipes from both parts are appended to the caller's list only when the limit is
                // exceeded; otherwise the list is left as passed.
                if ((Length1.CalcValue + Length2.CalcValue) > 30)
                {
                    ///路径上有超过30米的,增大一档管径
                    PathPipes.AddRange(Pipes);
                    PathPipes.AddRange(Pipes2);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// 首分歧到最远的室内机之间的配管总长度是否大于30米
        /// </summary>
        /// <returns>大于30返回true,小于等于30返回false</returns>
        private bool IsFirstBranchToAnyIDUOver30(HW_TranslatorOutdoorPipingSys OutdoorPipingSys, HP_IndoorPipingSys IndoorPipingSys, ref List<BasePipe> PathPipes)
        {
            try
            {
                List<BasePipe> Pipes2 = new List<BasePipe>();

                // Without generators, only the indoor path from the first branch counts against
                // the limit.
                if (MaxLengthBetweenFirstAndAnyIDU(OutdoorPipingSys, IndoorPipingSys, ref Pipes2).CalcValue > 30)
                {
                    PathPipes.AddRange(Pipes2);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// 首分歧到距离最远的室内机的总的配管长度
        /// </summary>
        /// <param name="OutdoorPipingSys">室外机配管</param>
        /// <param name="IndoorPipingSys">室内机配管</param>
        /// <param name="PathPipes">首分歧到最远室内机的管路上的配管</param>
        /// <returns>配管总长</returns>
        private Length MaxLengthBetweenFirstAndAnyIDU(HW_GeneratorOutdoorPipingSys OutdoorPipingSys, HP_IndoorPipingSys IndoorPipingSys, ref List<BasePipe> PathPipes)
        {
            try
            {
                Length MaxLength = new Length();
                BaseBranch FirstBranch = IndoorPipingSys.GetIndoorFirstBranch(OutdoorPipingSys);
                // Each indoor unit's path is measured. A strictly longer path replaces the result
                // list, and an equally long one is merged into it without duplicates. For example,
                // paths of 12, 18 and 18 leave MaxLength at 18 with the pipes of both 18 paths.
                foreach (P_IDU idu in IndoorPipingSys.m_obIDU)
                {
                    List<BasePipe> Pipes = new List<BasePipe>();
                    // An indoor unit not found through BranchY outlets below the first branch
                    // leaves Pipes empty.
                    FindPath_Indoor(FirstBranch, idu, Pipes);

                    Length Length1 = PipingHelper.CalcTotalLength(0, Pipes);
                    if (MaxLength.CalcValue < Length1.CalcValue)
                    {
                        MaxLength = Length1;
                        // Assigning to the ref parameter hands the caller this list object itself
                        // rather than filling its old list.
                        PathPipes = Pipes;
                    }
                    else if (MaxLength.CalcValue == Length1.CalcValue)
                    {
                        PathPipes.AddRange(Pipes);
                        // Distinct removes repeated entries by Equals, so a pipe shared by two
                        // equally long paths appears once.
                        PathPipes = PathPipes.Distinct().ToList();
                    }
                }
                return MaxLength;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 首分歧到距离最远的室内机的总的配管长度
        /// </summary>
        /// <param name="OutdoorPipingSys">室外机配管</param>
        /// <param name="IndoorPipingSys">室内机配管</param>
        /// <param name="PathPipes">首分歧到最远室内机的管路上的配管</param>
        /// <returns>配管总长</returns>
        private Length MaxLengthBetweenFirstAndAnyIDU(HW_TranslatorOutdoorPipingSys OutdoorPipingSys, HP_IndoorPipingSys IndoorPipingSys, ref List<BasePipe> PathPipes)
        {
            try
            {
                Length MaxLength = new Length();
                BaseBranch FirstBranch = IndoorPipingSys.GetIndoorFirstBranch(OutdoorPipingSys);
                // Same longest-path search as the generator overload, starting from the first
                // branch found through the heat-exchanger system.
                foreach (P_IDU idu in IndoorPipingSys.m_obIDU)
                {
                    List<BasePipe> Pipes = new List<BasePipe>();
                    FindPath_Indoor(FirstBranch, idu, Pipes);

                    Length Length1 = PipingHelper.CalcTotalLength(0, Pipes);
                    if (MaxLength.CalcValue < Length1.CalcValue)
                    {
                        MaxLength = Length1;
                        PathPipes = Pipes;
                    }
                    else if (MaxLength.CalcValue == Length1.CalcValue)
                    {
                        PathPipes.AddRange(Pipes);
                        PathPipes = PathPipes.Distinct().ToList();
                    }
                }
                return MaxLength;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 从开始设备到目标室内机的路径
        /// </summary>
        /// <param name="Dev">开始设备</param>
        /// <param name="Target">配管的目标设备</param>
        /// <param name="PathPipes">配管路径上所有的配管</param>
        private bool FindPath_Indoor(BaseConnDev Dev, P_IDU Target, List<BasePipe> PathPipes)
        {
            try
            {
                bool isFind = false;
                // Depth-first search that passes only through BranchY outlets; any other fitting
                // type ends the search along that way. A pipe is added as the recursion unwinds,
                // so the list runs from the pipe at the target back up to the start device's
                // outlet.
                if (Dev != null)
                {
                    switch (Dev.m_DevType)
                    {
                        case DevType.IDU:
                        case DevType.AHUKIT:
                            P_IDU Dev1 = Dev as P_IDU;
                            // The target is matched by Equals, not by type or name.
                            if (Dev.Equals(Target))
                            {
                                isFind = true;
                            }
                            break;
                        case DevType.BranchY:
                            BranchY YBranch = Dev as BranchY;
                            // Pipe1 is searched before Pipe2, and a subtree that misses the target
                            // adds nothing to the list.
                            if (FindPath_Indoor(YBranch.m_Pipe1.m_NextDev, Target, PathPipes))
                            {
                                PathPipes.Add(YBranch.m_Pipe1);
                                isFind = true;
                            }
                            else if (FindPath_Indoor(YBranch.m_Pipe2.m_NextDev, Target, PathPipes))
                            {
                                PathPipes.Add(YBranch.m_Pipe2);
                                isFind = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
                return isFind;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        #endregion 公用的函数
    }
}
