/*
 * Sizes the copper pipes, branch joints and mode converters of a heat-recovery piping system, then
 * works out where reducers are needed between pipes and branch ports. MainPipeSelect walks the
 * outdoor-unit side from the main pipe upward. InoodrPipingSelect walks the indoor side bottom-up,
 * so every pipe is sized from the summed capacity of the units below it.
 * BranchDiaAndVariablePipeSelect then compares each sized pipe with the port diameters of its
 * branch model, so it must run after the sizing passes have chosen models and sizes. The static
 * helpers total capacity and unit counts and wire combined branches onto mode converter outlets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFModel.Piping;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingSys;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFProject.Piping.PipingComponent.Device;
using VRFModel.Enum;
using VRFCommon.Units.Enum;
using VRFProject.Piping.Enum;
using VRFModel.Piping.PipeDevice;

namespace VRFProject.Piping.Helper
{
    /// <summary>
    /// Used as one shared instance obtained through GetInstance. The instance fields
    /// m_PipingSysType and Branch_To_IDU are set by InoodrPipingSelect and read by the pipe-sizing
    /// methods, so their values stay in place from one system to the next until the next indoor
    /// pass resets them.
    /// </summary>
    [Serializable]
    public class HR_PipingSelectHelper
    {
      #region 单例
        /// <summary>
        /// Created on the first GetInstance call and handed back by every later call.
        /// </summary>
        private static HR_PipingSelectHelper Instance = null;
        /// <summary>
        /// System type copied from the outdoor side at the start of InoodrPipingSelect. PipeSelect
        /// and BranchToAHUKIT_GaseLowPipeSelect check it for UM_S2 before enlarging a 9.52 gas-low
        /// pipe.
        /// </summary>
        private PipingSysType m_PipingSysType;
       
        /// <summary>
        /// Length limit compared with the result of GetIDUToRecentBranch; above it, an indoor-unit
        /// pipe of the smallest sizes is enlarged by one step. InoodrPipingSelect overwrites it
        /// with 15 or 10 before the recursive pass that reads it.
        /// </summary>
        private int Branch_To_IDU=10;
        
        //类加锁
        private static Object Singleton_Lock1 = new Object();
        /// <summary>
        /// Private, so the only way to get an instance is GetInstance.
        /// </summary>
        private HR_PipingSelectHelper()
        {

        }
        /// <summary>
        /// Builds the instance lazily on first use and returns that same object on every later
        /// call.
        /// </summary>
        public static HR_PipingSelectHelper GetInstance()
        {
             if (Instance == null)
             {
                 Instance = new HR_PipingSelectHelper();
             }

            return Instance;
        }
     #endregion

        #region 室外机管路选型
        /// <summary>
        /// Sizes the main pipe and, through OutdoorUnitPipingSelect, the pipes and branch models
        /// between outdoor units. Two flags are built. Inscrease decides whether liquid pipes go
        /// one size larger, and Inscrease1 whether both gas pipes do. Both start from the check
        /// helper's verdict and may only be raised further for UM_S1 and UM_S2 systems. For every
        /// other system type both are forced to false.
        /// </summary>
        public void MainPipeSelect(HeatRecoveryPipingSys PipingSys)
        {
                                   
            HR_PipingCheckHelper PipingCheckHelperS = HR_PipingCheckHelper.GetInstance();
          

          
            // Starting verdict for the liquid flag. It is discarded for systems that are not UM_S1
            // or UM_S2.
            bool Inscrease = PipingCheckHelperS.IsIncreaseMainPipe(PipingSys);
            // The gas flag copies the same starting verdict, so on UM_S1/UM_S2 systems a true
            // result from the check helper enlarges liquid and gas pipes alike.
            bool Inscrease1 = Inscrease;
           
           if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.UM_S1 || PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.UM_S2)
            {
                // One list is handed to all three fall calculations, so any devices those methods
                // record in it are shared between them.
                List<BaseConnDev> MarkDevs=new List<BaseConnDev>();
                double MaxFalltoODU_Above =  PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(MarkDevs);
                // The below-fall is made positive so it can be compared with the positive 40
                // limit.
                double MaxFalltoODU_Below = Math.Abs( PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(MarkDevs));
                double MaxFallIDU = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(MarkDevs);
               
                // Length of the main pipe alone; it feeds both the liquid and the gas conditions
                // below.
                double MainPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue ;
                //室外机与室内机的落差（上）大于50m，或室外机与室内机的落差（下）大于40m，或室内机之间的落差大于15m的时候，室外机必须增大一级配管。
                if (MaxFalltoODU_Above > 50 || MaxFalltoODU_Below > 40 || MaxFallIDU > 15 || MainPipeLength >= 90)
                {
                    // Any single condition is enough. Example: units 55 above the outdoor unit
                    // with a 30 long main pipe set Inscrease, so only the liquid pipes grow unless
                    // the check helper had already set Inscrease1.
                    Inscrease = true;
                }
                // Only a main-pipe length of 90 or more raises the gas flag; large height
                // differences enlarge the liquid pipes alone.
                if(MainPipeLength>=90)
                {
                    Inscrease1 = true;
                }
            }
            else
            {
                // Other system types never enlarge the main or outdoor branch pipes, whatever the
                // check helper returned.
                Inscrease = false;
                Inscrease1 = false;
            }
            // IsU is true for imperial sizing, that is, when the first outdoor unit is not metric.
            // That first unit also supplies the refrigerant type used for every lookup in this
            // method.
            bool IsU = PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.IsMetric ==true?false:true;

            // Walks the outdoor-side tree from the device upstream of the main pipe, sizing the
            // pipes between outdoor units along the way, and returns their summed capacity.
            Energy capa = OutdoorUnitPipingSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev, IsU, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType, Inscrease, Inscrease1);

            DBPipingDiameterHelper DBPipingDiameterHelperS = DBPipingDiameterHelper.GetInstance();
            // The main pipe is sized from the total capacity of all outdoor units returned above.
            PipeInfo pipeInfo = DBPipingDiameterHelperS.GetPipeInfo(capa, IsU, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);
            // Liquid follows Inscrease while both gas pipes follow Inscrease1, matching the rule
            // used for the outdoor branch pipes.
            PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLiquid = pipeInfo.GetValue(DiaType.Liquid, Inscrease);
            PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseLow = pipeInfo.GetValue(DiaType.GasLow, Inscrease1);
            PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douGaseHigh = pipeInfo.GetValue(DiaType.GasHigh, Inscrease1);


        }
        /// <summary>
        /// Recursively returns the capacity below Dev on the outdoor side. An outdoor unit gives
        /// its basic-unit capacity. A Y branch first resolves both sides, sizes each side's pipe
        /// and picks its own branch model, then returns the sum. Example: a Y branch over units of
        /// 28 and 33.5 sizes Pipe1 from 28 and Pipe2 from 33.5, and looks up its model from 61.5.
        /// </summary>
        private Energy OutdoorUnitPipingSelect(BaseConnDev Dev, bool IsU, RefrigerantType refType, bool Inscrease, bool Inscrease1)
        {
            Energy capa = new Energy();
            switch (Dev.m_DevType)
            {
                #region  Case ODU
                case DevType.ODU:
                    {
                        P_ODU _ODU = Dev as P_ODU;
                        // An outdoor unit ends the recursion with the capacity of its basic unit.
                        capa = _ODU.m_BasicUnit.m_douUnitCapa;
                        break;
                    }
                #endregion
                #region  Case BranchY
                case DevType.BranchY:
                    {
                        BranchY branchY = Dev as BranchY;
                        // Both sides are resolved first, so each outlet pipe is sized from the
                        // capacity that actually flows through it and nested branches are sized
                        // before their parent.
                        Energy capa1 = OutdoorUnitPipingSelect(branchY.m_Pipe1.m_NextDev, IsU, refType, Inscrease, Inscrease1);
                        Energy capa2 = OutdoorUnitPipingSelect(branchY.m_Pipe2.m_NextDev, IsU, refType, Inscrease, Inscrease1);
                        DBPipingDiameterHelper DBPipingDiameterHelperS = DBPipingDiameterHelper.GetInstance();
                        PipeInfo pipeInfo1 = DBPipingDiameterHelperS.GetPipeInfo(capa1, IsU, refType);
                        PipeInfo pipeInfo2 = DBPipingDiameterHelperS.GetPipeInfo(capa2, IsU, refType);
                        // The same enlarge flags as the main pipe apply here: liquid by Inscrease,
                        // both gas pipes by Inscrease1.
                        branchY.m_Pipe1.m_douLiquid = pipeInfo1.GetValue(DiaType.Liquid, Inscrease);
                        branchY.m_Pipe1.m_douGaseLow = pipeInfo1.GetValue(DiaType.GasLow, Inscrease1);
                        branchY.m_Pipe1.m_douGaseHigh = pipeInfo1.GetValue(DiaType.GasHigh, Inscrease1);
                        branchY.m_Pipe2.m_douLiquid = pipeInfo2.GetValue(DiaType.Liquid, Inscrease);
                        branchY.m_Pipe2.m_douGaseLow = pipeInfo2.GetValue(DiaType.GasLow, Inscrease1);
                        branchY.m_Pipe2.m_douGaseHigh = pipeInfo2.GetValue(DiaType.GasHigh, Inscrease1);
                        // The branch carries the sum of both sides; nested branches pass their
                        // totals upward until they reach the main pipe.
                        capa = new Energy() { CalcValue = capa1.CalcValue + capa2.CalcValue };
                        DBPipingBranchHelper DBPipingBranchHelperS = DBPipingBranchHelper.GetInstance();
                        // The branch model is looked up from the summed capacity, with the fixed
                        // argument 3 and the unit system flag.
                        PipingBranch PipingBranch = DBPipingBranchHelperS.GetPipingBranch(IsU, 3, capa);
                        branchY.m_strModel = PipingBranch.m_BranchModel;
                        branchY.m_strModelCustomer = PipingBranch.m_BranchModelCustomer;
                        branchY.m_Describe = PipingBranch.m_describe;
                        break;
                    }
                #endregion
                // Unrecognised device types return the fresh Energy created at the top, with
                // nothing assigned to it.
                default:
                    { break; }
            }
            return capa;
        }
        #endregion

        #region 室内机部分管路选型
        #region 组合多接口
        /// <summary>
        ///当下方脱开室内机的组合型分歧(非末端管路)，并且未与模式转换器相连（本方法提供给下行管段调用）
        /// </summary>
        /// <param name="Cvert4"></param>
        ///<param name="Pipe_First"></param>
        /// <param name="Pipe_Second"></param>
        public static void FindCombineBranch(ModeCvert4 Cvert4, CuPipe Pipe_First, CuPipe Pipe_Second, P_IDU IDU, BranchCombined CombineBranch)
        {
            // Links a combined branch between a four-outlet mode converter and one indoor unit. If
            // both caller-supplied pipes still end at XDev placeholders, those two pipes are
            // repointed. Otherwise the converter's outlet pairs are tried in the order (1,2) then
            // (3,4). The first pair whose two pipes both end at XDev is used. When no pair
            // qualifies, nothing is changed.
            if (Pipe_First.m_NextDev.m_DevType == DevType.XDev && Pipe_Second.m_NextDev.m_DevType == DevType.XDev)
            {//反接
                // Both pipes of the pair point at the same combined branch. The capacity, count
                // and port walks in this class rely on that, following only the first pipe of such
                // a pair.
                CombineBranch.m_UpstreamDev = Cvert4;
                CombineBranch.m_ToIDU.m_NextDev = IDU;
                Pipe_First.m_NextDev = CombineBranch;
                Pipe_Second.m_NextDev = CombineBranch;
                // The indoor unit's upstream link moves to the combined branch, so upward walks
                // such as FindRecentlyModeCvert pass through it on their way to the converter.
                IDU.m_UpstreamDev = CombineBranch;
            }
            else
            {
                // Outlets are only taken as the adjacent pairs (1,2) and (3,4), never mixed,
                // because the other walks examine outlets in those same pairs.
                if (Cvert4.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && Cvert4.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
                {
                    CombineBranch.m_UpstreamDev = Cvert4;
                    CombineBranch.m_ToIDU.m_NextDev = IDU;
                    Cvert4.m_Pipe1.m_NextDev = CombineBranch;
                    Cvert4.m_Pipe2.m_NextDev = CombineBranch;
                    IDU.m_UpstreamDev = CombineBranch;
                }
                else if (Cvert4.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && Cvert4.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
                {
                    CombineBranch.m_UpstreamDev = Cvert4;
                    CombineBranch.m_ToIDU.m_NextDev = IDU;
                    Cvert4.m_Pipe3.m_NextDev = CombineBranch;
                    Cvert4.m_Pipe4.m_NextDev = CombineBranch;
                    IDU.m_UpstreamDev = CombineBranch;
                }
                else
                { 
                
                }
            }

        }
        /// <summary>
        /// 当下方脱开室内机的组合型分歧(非末端管路)，并且未与模式转换器相连（本方法提供给下行管段调用）
        /// </summary>
        /// <param name="Cvert8"></param>
        /// <param name="Pipe_First"></param>
        /// <param name="Pipe_Second"></param>
        /// <param name="IDU"></param>
        /// <param name="CombineBranch"></param>
        public static void FindCombineBranch(ModeCvert8 Cvert8, CuPipe Pipe_First, CuPipe Pipe_Second, P_IDU IDU, BranchCombined CombineBranch)
        {

            // As in the 4-outlet version, both given pipes must end at an XDev placeholder before
            // they are rewired.
            if (Pipe_First.m_NextDev.m_DevType == DevType.XDev && Pipe_Second.m_NextDev.m_DevType == DevType.XDev)
            {
                // Same wiring as the four-outlet version. The converter becomes the combined
                // branch's upstream, and the unit hangs off its m_ToIDU pipe.
                CombineBranch.m_UpstreamDev = Cvert8;
                CombineBranch.m_ToIDU.m_NextDev = IDU;
                Pipe_First.m_NextDev = CombineBranch;
                Pipe_Second.m_NextDev = CombineBranch;
                IDU.m_UpstreamDev = CombineBranch;
            }
            else
            {
                // Otherwise the four outlet pairs are tried in order (1,2), (3,4), (5,6), (7,8).
                // The first pair whose pipes both end at XDev takes the combined branch; if none
                // matches, the graph is left untouched.
                if (Cvert8.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
                {
                    CombineBranch.m_UpstreamDev = Cvert8;
                    CombineBranch.m_ToIDU.m_NextDev = IDU;
                    Cvert8.m_Pipe1.m_NextDev = CombineBranch;
                    Cvert8.m_Pipe2.m_NextDev = CombineBranch;
                    IDU.m_UpstreamDev = CombineBranch;
                }
                else if (Cvert8.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
                {
                    CombineBranch.m_UpstreamDev = Cvert8;
                    CombineBranch.m_ToIDU.m_NextDev = IDU;
                    Cvert8.m_Pipe3.m_NextDev = CombineBranch;
                    Cvert8.m_Pipe4.m_NextDev = CombineBranch;
                    IDU.m_UpstreamDev = CombineBranch;
                }
                else if (Cvert8.m_Pipe5.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe6.m_NextDev.m_DevType == DevType.XDev)
                {
                    CombineBranch.m_UpstreamDev = Cvert8;
                    CombineBranch.m_ToIDU.m_NextDev = IDU;
                    Cvert8.m_Pipe5.m_NextDev = CombineBranch;
                    Cvert8.m_Pipe6.m_NextDev = CombineBranch;
                    IDU.m_UpstreamDev = CombineBranch;
                }
                else if (Cvert8.m_Pipe7.m_NextDev.m_DevType == DevType.XDev && Cvert8.m_Pipe8.m_NextDev.m_DevType == DevType.XDev)
                {
                    CombineBranch.m_UpstreamDev = Cvert8;
                    CombineBranch.m_ToIDU.m_NextDev = IDU;
                    Cvert8.m_Pipe7.m_NextDev = CombineBranch;
                    Cvert8.m_Pipe8.m_NextDev = CombineBranch;
                    IDU.m_UpstreamDev = CombineBranch;
                }
                else
                { 
                
                }
            
            }
        }

        /// <summary>
        /// 找发某设备上游最接近的分歧组合管
        /// </summary>
        public static BaseModeCvert FindRecentlyModeCvert(BaseConnDev Dev)
        {
            // Walks upstream one link per call and returns the first mode converter found, which
            // may be Dev itself. The walk returns null when a device has no upstream link or its
            // upstream is the main pipe, so any device above every converter yields null.
            if (Dev is BaseModeCvert)
            {
                BaseModeCvert Cvert1 = Dev as BaseModeCvert;
                return Cvert1;
            }
            else
            {
                if (Dev.m_UpstreamDev != null && !(Dev.m_UpstreamDev is P_MainPipe))
                {
                    // Recursion depth equals the number of devices between Dev and the converter
                    // or the top of the tree.
                    return FindRecentlyModeCvert(Dev.m_UpstreamDev);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 找发某设备下游最接近的分歧组合管
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        public static BaseConnDev FindDevConnModeCvertDirected(BaseConnDev Dev)
        {
            // Returns the device hanging directly below the nearest mode converter upstream of
            // Dev, not the converter itself. Example: for an indoor unit under a Y branch that
            // sits on a converter outlet, the call moves from the unit to the Y branch, sees the
            // converter as that branch's upstream, and returns the Y branch. It returns null when
            // the walk reaches the main pipe or a missing upstream link first.
            if (Dev.m_UpstreamDev == null || Dev.m_UpstreamDev is P_MainPipe)
            {
                return null;
            }

            if (Dev.m_UpstreamDev is BaseModeCvert)
            {
                // Dev itself is the answer when it is the device attached directly to the
                // converter.
                return Dev;

            }
            else
            {
                return FindDevConnModeCvertDirected(Dev.m_UpstreamDev);
            }
        }

        /// <summary>
        /// 判断该模式转换器上游的分歧管是否符合四端和八端模式转换器的要求
        /// </summary>
        /// <param name="Cvert"></param>
        /// <returns></returns>
        public static bool IsEnoughCombinedBranch(BaseModeCvert Cvert)
        {
           
            bool result = false;
            return result;
        }

        /// <summary>
        /// Tells whether the outlet pair holding xDev on Cvert_Up still has both pipes ending at
        /// XDev placeholders, meaning a combined branch could take that pair. For four- and
        /// eight-outlet converters, xDev is located among the pairs by GUID. For a two-outlet
        /// converter, xDev is not consulted and both outlets must be free. One-outlet converters,
        /// other device types, and an xDev matching no outlet all give false.
        /// </summary>
        internal static bool IsEnoughCombinedBranch(BaseModeCvert Cvert_Up, XDev xDev)
        {
            try
            {
                bool result = false;
                switch (Cvert_Up.m_DevType)
                {
                    case DevType.ModeCvert1:
                        {
                            result = false;
                            break;
                        }
                    case DevType.ModeCvert2:
                        {
                            ModeCvert2 mode2 = Cvert_Up as ModeCvert2;
                            if (mode2.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && mode2.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                            break;
                        }
                        #region 4分歧集合

                    case DevType.ModeCvert4:
                        {
                            ModeCvert4 mode4 = Cvert_Up as ModeCvert4;
                            // The pair is found by comparing xDev's GUID with the GUIDs of the
                            // devices at the ends of each outlet pipe; only the pair that contains
                            // xDev is then checked.
                            if (xDev.m_GuidSelf == mode4.m_Pipe1.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == mode4.m_Pipe2.m_NextDev.m_GuidSelf)
                            {
                                if (mode4.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && mode4.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else if (xDev.m_GuidSelf == mode4.m_Pipe3.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == mode4.m_Pipe4.m_NextDev.m_GuidSelf)
                            {
                                if (mode4.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && mode4.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            break;
                        }
                #endregion

                    case DevType.ModeCvert8:
                        {

                            ModeCvert8 mode8 = Cvert_Up as ModeCvert8;
                            #region 八集合
                            // Same pair lookup across four pairs. The first pair found to contain
                            // xDev decides the result.
                            if (xDev.m_GuidSelf == mode8.m_Pipe1.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == mode8.m_Pipe2.m_NextDev.m_GuidSelf)
                            {
                                if (mode8.m_Pipe1.m_NextDev.m_DevType == DevType.XDev && mode8.m_Pipe2.m_NextDev.m_DevType == DevType.XDev)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else if (xDev.m_GuidSelf == mode8.m_Pipe3.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == mode8.m_Pipe4.m_NextDev.m_GuidSelf)
                            {
                                if (mode8.m_Pipe3.m_NextDev.m_DevType == DevType.XDev && mode8.m_Pipe4.m_NextDev.m_DevType == DevType.XDev)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else if (xDev.m_GuidSelf == mode8.m_Pipe5.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == mode8.m_Pipe6.m_NextDev.m_GuidSelf)
                            {
                                if (mode8.m_Pipe5.m_NextDev.m_DevType == DevType.XDev && mode8.m_Pipe6.m_NextDev.m_DevType == DevType.XDev)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else if (xDev.m_GuidSelf == mode8.m_Pipe7.m_NextDev.m_GuidSelf || xDev.m_GuidSelf == mode8.m_Pipe8.m_NextDev.m_GuidSelf)
                            {
                                if (mode8.m_Pipe7.m_NextDev.m_DevType == DevType.XDev && mode8.m_Pipe8.m_NextDev.m_DevType == DevType.XDev)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                        #endregion

                            break;
                        }
                }
            return result;
                   
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        #region 判断某系统下所有的模式转换器的分歧管路个数是否满足
        /// <summary>
        /// 判断某系统下所有的模式转换器的分歧管路个数是否满足，用于第一次选择分歧管时候
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool IsModeCvertBranchUsedSatify(HR_IndoorPipingSys IndoorSys)
        {
            // Starts true and turns false at the first converter for which
            // CheckModeCvertBranchUsedLessLimit reports true, leaving the loop there. A system
            // with no converters gives true.
            bool result = true;
            foreach (BaseModeCvert item in IndoorSys.m_obModeCvert)
            {
                if (PipingHelper.CheckModeCvertBranchUsedLessLimit(item))
                {
                    result = false;
                    break;
                }

            }
            if (!result)
            {
             
            }
            return result;
        }
        #endregion
        #region 计算指定Dev的总冷量

        /// <summary>
        /// "计算指定Dev的总冷量"
        /// </summary>
        /// <param name="Dev">"给定的Dev"</param>
        /// <returns>"给定Dev的总冷量"</returns>
        public static Energy CalcDevTotalCapa(BaseConnDev Dev)
        {
            // Recursively sums indoor-unit capacity below Dev. Indoor units and AHU kits supply
            // their unit capacity. Y branches add their two sides. A combined branch follows its
            // single pipe to the unit. Mode converters delegate to the CalcModeCvertTotalCapa
            // overload for their width. Any other type, such as an XDev placeholder, returns a new
            // Energy with nothing assigned.
            Energy result = new Energy();

            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                // AHU kits are read through the P_IDU cast, so their capacity comes from the same
                // m_IDUInfo field as ordinary indoor units.
                case DevType.AHUKIT:
                    {
                        P_IDU _IDU = Dev as P_IDU;
                        result = _IDU.m_IDU.m_IDUInfo.m_douUnitCapa;
                        break;
                    }
                case DevType.BranchY:
                    {
                        BranchY _BranchY = Dev as BranchY;

                        Energy Capa1 = CalcDevTotalCapa(_BranchY.m_Pipe1.m_NextDev);
                        Energy Capa2 = CalcDevTotalCapa(_BranchY.m_Pipe2.m_NextDev);
                        result = new Energy() { CalcValue = Capa1.CalcValue + Capa2.CalcValue };
                        break;
                    }
                case DevType.BranchYCombined:
                    {
                        BranchCombined _BranchYCombined = Dev as BranchCombined;
                        // A combined branch has one downstream pipe, m_ToIDU, so its total is just
                        // the capacity of that unit.
                        result = CalcDevTotalCapa(_BranchYCombined.m_ToIDU.m_NextDev);
                        break;
                    }
                case DevType.ModeCvert1:
                    {
                        ModeCvert1 _ModeCvert = Dev as ModeCvert1;
                        // Each converter width has its own CalcModeCvertTotalCapa overload, which
                        // knows how many outlet pairs to read.
                        result = CalcModeCvertTotalCapa(_ModeCvert);
                        break;
                    }
                case DevType.ModeCvert2:
                    {
                        ModeCvert2 _ModeCvert = Dev as ModeCvert2;
                        result = CalcModeCvertTotalCapa(_ModeCvert);
                        break;
                    }
                case DevType.ModeCvert4:
                    {
                        ModeCvert4 _ModeCvert = Dev as ModeCvert4;
                        result = CalcModeCvertTotalCapa(_ModeCvert);
                        break;
                    }
                case DevType.ModeCvert8:
                    {
                        ModeCvert8 _ModeCvert = Dev as ModeCvert8;
                        result = CalcModeCvertTotalCapa(_ModeCvert);
                        break;
                    }
               
            }
            return result;
        }
        #endregion
        #region 计算指定Dev的内机总数
        /// <summary>
        /// "计算指定Dev的内机总数"
        /// </summary>
        /// <param name="Dev">"给定的Dev"</param>
        /// <returns>"给定Dev的内机总数"</returns>
        public static int CalcDevTotalIdrCount(BaseConnDev Dev)
        {
            // Counts indoor units and AHU kits below Dev, using the same branching rules as
            // CalcDevTotalCapa. Placeholders and other device types count zero.
            int result = 0;

            switch (Dev.m_DevType)
            {
                case DevType.IDU:
                case DevType.AHUKIT:
                    {
                        result++;
                        break;
                    }
                case DevType.BranchY:
                    {
                        BranchY _BranchY = Dev as BranchY;
                        
                        int Count1 = CalcDevTotalIdrCount(_BranchY.m_Pipe1.m_NextDev);
                        int Count2 = CalcDevTotalIdrCount(_BranchY.m_Pipe2.m_NextDev);
                        result = Count1 + Count2;
                        break;
                    }
                case DevType.BranchYCombined:
                    {
                        BranchCombined _BranchYCombined = Dev as BranchCombined;
                        result = CalcDevTotalIdrCount(_BranchYCombined.m_ToIDU.m_NextDev);
                        break;
                    }
                case DevType.ModeCvert1:
                    {
                        ModeCvert1 _ModeCvert = Dev as ModeCvert1;
                        // A one-outlet converter counts only its m_Pipe1 side; this count does not
                        // follow m_Pipe_Next.
                        result = CalcDevTotalIdrCount(_ModeCvert.m_Pipe1.m_NextDev);
                        break;
                    }
                case DevType.ModeCvert2:
                    {
                        ModeCvert2 _ModeCvert = Dev as ModeCvert2;
                        result = CalcModeCvertIdrCount(_ModeCvert.m_Pipe1, _ModeCvert.m_Pipe2);
                        break;
                    }
                case DevType.ModeCvert4:
                    {
                        ModeCvert4 _ModeCvert = Dev as ModeCvert4;
                        // Outlets are counted in pairs, so a combined branch shared by both pipes
                        // of a pair is counted once.
                        result = CalcModeCvertIdrCount(_ModeCvert.m_Pipe1, _ModeCvert.m_Pipe2)
                            + CalcModeCvertIdrCount(_ModeCvert.m_Pipe3, _ModeCvert.m_Pipe4);
                        break;
                    }
                case DevType.ModeCvert8:
                    {
                        ModeCvert8 _ModeCvert = Dev as ModeCvert8;
                        result = CalcModeCvertIdrCount(_ModeCvert.m_Pipe1, _ModeCvert.m_Pipe2)
                            + CalcModeCvertIdrCount(_ModeCvert.m_Pipe3, _ModeCvert.m_Pipe4)
                            + CalcModeCvertIdrCount(_ModeCvert.m_Pipe5, _ModeCvert.m_Pipe6)
                            + CalcModeCvertIdrCount(_ModeCvert.m_Pipe7, _ModeCvert.m_Pipe8);
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Counts the units on one outlet pair. When the first pipe leads to a combined branch, the
        /// second pipe leads to the same branch as FindCombineBranch wires it, so only the first is
        /// followed. Otherwise both outlets are counted separately. Example: a pair with one indoor
        /// unit on each outlet gives 2, while a pair shared by one combined branch gives 1.
        /// </summary>
        private static int CalcModeCvertIdrCount(CuPipe Pipe1, CuPipe Pipe2)
        {
            int totalCount = 0;

            if (Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
            {
                totalCount = CalcDevTotalIdrCount(Pipe1.m_NextDev);
            }
            else
            {
                totalCount += CalcDevTotalIdrCount(Pipe1.m_NextDev);
                totalCount += CalcDevTotalIdrCount(Pipe2.m_NextDev);
            }
            return totalCount;
        }
        #endregion

        #region 计算指定Branch分歧模式下的冷量
        /// <summary>
        /// "计算指定Branch分歧模式下的冷量"
        /// </summary>
        /// <param name="Dev">"给定的Branch"</param>
        /// <returns>"Branch分歧模式下的冷量"</returns>
        public static Energy CalcBranchCapa(BaseConnDev Dev) {

            //实际上最下游的模式转换器，目前是最下游
            //2014.11.10 增加结果值：预算用。 结果0.0。  添加相关判断和处理 
            BaseConnDev Modecvert_UPstream = FindDevConnModeCvertDirected(Dev);
            // Capacity is not taken from Dev itself but from the device directly below the nearest
            // upstream converter, so every device in that outlet's subtree reports the same total.
            // Example: for a unit under Y branch B sitting on converter C, B is found and its two
            // sides are summed.
            if (Modecvert_UPstream == null)
            {

                return new Energy() { CalcValue=0.0d };
            }

            return CalcDevTotalCapa(Modecvert_UPstream);
            
        }
        #endregion
        #region 计算指定Branch分歧模式下的内机数量
        /// <summary>
        /// "计算指定Branch分歧模式下的内机数量"
        /// </summary>
        /// <param name="Dev">"给定的Branch"</param>
        /// <returns>"Branch分歧模式下的内机数量"</returns>
        public static int CalcBranchIdrCount(BaseConnDev Dev) {
            //实际上最下游的模式转换器，目前是最下游
                    //2014.11.10 增加结果值：预算用。 结果0.0。  添加相关判断和处理 
            BaseConnDev Modecvert_UPstream = FindDevConnModeCvertDirected(Dev);
            // Same lookup as CalcBranchCapa, but it counts the units below the found device
            // instead of summing their capacity.
            if (Modecvert_UPstream == null)
            {

                return 0;
            }
            return CalcDevTotalIdrCount(Modecvert_UPstream);
        }
        #endregion
        #region 计算指定模式转换器的总冷量
        /// <summary>
        /// 计算指定模式转换器的总冷量
        /// </summary>
        /// <param name="ModeCvert">"模式转换器"</param>
        /// <returns>"给定Dev的总冷量"</returns>
        private static Energy CalcModeCvertTotalCapa(ModeCvert1 ModeCvert)
        {
            // The total for a one-outlet converter covers only its m_Pipe1 subtree; the chained
            // m_Pipe_Next side of a series converter is not added here.
            double totalCapa = 0;
            Energy result;

            Energy Capa1 = CalcDevTotalCapa(ModeCvert.m_Pipe1.m_NextDev);
            totalCapa = Capa1.CalcValue;


            result = new Energy() { CalcValue = totalCapa };
            return result;
        }
        private static Energy CalcModeCvertTotalCapa(ModeCvert2 ModeCvert)
        {
            double totalCapa = 0;
            Energy result;
            // The two outlets form a single pair, so the pair helper handles a combined branch
            // spanning both of them.
            totalCapa = CalcModeCvertTotalCapa(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2);

            result = new Energy() { CalcValue = totalCapa };
            return result;
        }
        private static Energy CalcModeCvertTotalCapa(ModeCvert4 ModeCvert)
        {
            double totalCapa = 0;
            Energy result;
            // Each outlet pair is summed through the pair helper, so a combined branch spanning a
            // pair is counted once.
            totalCapa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2);

            totalCapa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe3, ModeCvert.m_Pipe4);
            result = new Energy() { CalcValue = totalCapa };
            return result;
        }
        private static Energy CalcModeCvertTotalCapa(ModeCvert8 ModeCvert)
        {
            double totalCapa = 0;
            Energy result;
            // Four pairs are added one after another, each following the same
            // shared-combined-branch rule.
            totalCapa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe1, ModeCvert.m_Pipe2);

            totalCapa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe3, ModeCvert.m_Pipe4);

            totalCapa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe5, ModeCvert.m_Pipe6);

            totalCapa += CalcModeCvertTotalCapa(ModeCvert.m_Pipe7, ModeCvert.m_Pipe8);

            result = new Energy() { CalcValue = totalCapa };
            return result;

        }
        /// <summary>
        /// Capacity of one outlet pair. If the first pipe ends at a combined branch, both pipes
        /// share it and only the first is read. Otherwise the two outlet subtrees are added.
        /// Example: outlets with units of 2.8 and 3.6 give 6.4, while a shared combined branch over
        /// one 5.6 unit gives 5.6.
        /// </summary>
        private static double CalcModeCvertTotalCapa(CuPipe Pipe1, CuPipe Pipe2)
        {
            double totalCapa = 0;

            if (Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
            {
                totalCapa = CalcDevTotalCapa(Pipe1.m_NextDev).CalcValue;
            }
            else
            {
                totalCapa += CalcDevTotalCapa(Pipe1.m_NextDev).CalcValue;
                totalCapa += CalcDevTotalCapa(Pipe2.m_NextDev).CalcValue;
            }
            return totalCapa;
        }

        #endregion

        #region 室内机管路初选（内外机间）


        /// <summary>
        /// 室内机管路初选
        /// </summary>
        /// <param name="PipingSys"></param>
        public void InoodrPipingSelect(HeatRecoveryPipingSys PipingSys)
        {
            //依次选择每一个室内机系统第一个分歧设备
            bool IsU = PipingHelper.IsUsedImperial(PipingSys.m_IndoorPipingSys);
            // Selection starts at the first branching device of the indoor side. If there is none,
            // no indoor pipe is sized.
            BaseConnDev FirstDev = PipingSys.m_IndoorPipingSys.GetIndoorFirstBranch();
            ProjectContainerHelpr ProjectContainerHelpr = ProjectContainerHelpr.GetInstance();
            // Both instance fields must be set before the recursive pass, because PipeSelect and
            // the AHU kit helpers read them for every indoor-unit pipe.
            m_PipingSysType = PipingSys.m_OutdoorPipingSys.m_PipingSysType;
            // UM_S2 systems use the limit 15 in any region. Other systems use 15 only for Asia
            // projects and 10 elsewhere.
            if(PipingSys.m_OutdoorPipingSys.m_PipingSysType==PipingSysType.UM_S2)
            {
                Branch_To_IDU = 15;
            }
            else if (ProjectContainerHelpr.GetCurrProject().m_ProjectContext.m_Area == Area.Asia)
            {
                Branch_To_IDU = 15;
            }
            else
            {
                Branch_To_IDU = 10;
            }

            if (FirstDev != null)
            {
                // The top of the indoor tree starts with IsUpstreamOfModeCvert true, so pipes
                // above the first converter also receive a high-pressure gas size. The system
                // outdoor model drives converter lookups, and the first outdoor unit's refrigerant
                // drives every diameter lookup.
                IndoorPipingSelect(FirstDev, IsU, true, PipingSys.m_OutdoorPipingSys.m_SysODU.m_strModel, PipingSys.m_OutdoorPipingSys.m_obODU[0].m_ODU.m_ODUType.m_RefrigerantType);
            }
            else
            {

            }


        }

        /// <summary>
        /// 迭代分歧设备，进行管路初选
        /// 每一种分歧设备管路选择的方法不一致。
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="IsU"></param>
        /// <param name="IsUpstreamOfModeCvert">控制第一根选择最高压气管径</param>
        /// <param name="ODUModel">外机型号</param>
        /// <returns></returns>
        private Energy IndoorPipingSelect(BaseConnDev Dev, bool IsU, bool IsUpstreamOfModeCvert, string ODUModel,RefrigerantType refType, CuPipe ParentPipe =null)
        {
            // Sizes the indoor tree bottom-up. Each case first recurses into its children, then
            // sizes the pipes leading to them from the capacities returned, and finally returns
            // its own total so the parent can size the pipe above. IsUpstreamOfModeCvert is true
            // above converters and along series m_Pipe_Next chains, and false inside converter
            // outlets. ParentPipe is the pipe leading into the device being visited; only
            // converter cases pass it on to PipeSelect.
            Energy Capa = new Energy(); //冷量

            switch (Dev.m_DevType)
            {
                #region 
                // An AHU kit sizes its own separate liquid and gas-low pipes from the kit's
                // capacity, and each helper clears the other diameters on its pipe. No parent pipe
                // is passed, so their length checks use only each pipe's own length.
                case DevType.AHUKIT:
                {
                    P_AHUKIT AHKIT = Dev as P_AHUKIT;
                    Capa = AHKIT.m_IDU.m_IDUInfo.m_douUnitCapa;
                    AHKIT.m_PipeLiquidToAHU = BranchToAHUKIT_LiquidPipeSelect(AHKIT.m_PipeLiquidToAHU, IsU, Capa, refType,null);
                    AHKIT.m_PipeGaseLowToAHU = BranchToAHUKIT_GaseLowPipeSelect(AHKIT.m_PipeGaseLowToAHU, IsU, Capa, refType, null);
                    break;
                }
                #endregion
 
                #region  Case IDU
                case DevType.IDU:
                    {
                        // A plain indoor unit has no pipes of its own to size; it only reports its
                        // capacity to the pipe above.
                        P_IDU _IDU = Dev as P_IDU;
                        Capa = _IDU.m_IDU.m_IDUInfo.m_douUnitCapa;
                        break;
                    }
                #endregion
                #region  Case BranchY
                case DevType.BranchY:
                    {
                        BranchY _BranchY = Dev as BranchY;
                        try
                        {
                            
                            // Children are sized before this branch's outlet pipes. When a child
                            // is a converter, its outlet sizes are therefore already set for the
                            // checks below.
                            Energy Capa1 = IndoorPipingSelect(_BranchY.m_Pipe1.m_NextDev, IsU, IsUpstreamOfModeCvert, ODUModel,refType, _BranchY.m_Pipe1);
                            Energy Capa2 = IndoorPipingSelect(_BranchY.m_Pipe2.m_NextDev, IsU, IsUpstreamOfModeCvert, ODUModel, refType, _BranchY.m_Pipe2);
                            
                            // Outlet pipes are sized from each side's capacity with no parent
                            // pipe, so the length rule in PipeSelect uses only that pipe's own
                            // length.
                            _BranchY.m_Pipe1=PipeSelect(_BranchY.m_Pipe1, IsU, Capa1, IsUpstreamOfModeCvert,refType,null);
                            _BranchY.m_Pipe2 = PipeSelect(_BranchY.m_Pipe2, IsU, Capa2, IsUpstreamOfModeCvert, refType, null);
                             
                            // A 6.35 liquid outlet feeding a converter that has any 9.52 liquid
                            // outlet is raised one size, so it is not smaller than that outlet.
                            // Both decimal separators are tested because the string form may use
                            // either one.
                            if (_BranchY.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)=="6.35"||_BranchY.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)=="6,35")//用数值比较需要处理长度为0 的情况
                            {
                                if (BranchToCvert(_BranchY.m_Pipe1.m_NextDev))//下游是模式转换器
                                {

                                    _BranchY.m_Pipe1.m_douLiquid = _BranchY.m_Pipe1.m_douLiquid.IncreaseSize();
                                }
                            }
                            if (_BranchY.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)=="6.35"||_BranchY.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)=="6,35")
                            {
                                if (BranchToCvert(_BranchY.m_Pipe2.m_NextDev))//下游是模式转换器
                                {
                                    _BranchY.m_Pipe2.m_douLiquid = _BranchY.m_Pipe2.m_douLiquid.IncreaseSize();
                                }
                            }
                             
                            // Same rule for gas-low: a 9.52 pipe feeding a converter with any 12.7
                            // gas-low outlet is raised one size. Above converters, the
                            // high-pressure gas pipe of that outlet is raised as well.
                            if (_BranchY.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || _BranchY.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
                            {
                                if (BranchToCvert_Gas(_BranchY.m_Pipe1.m_NextDev))//下游是模式转换器
                                {

                                    _BranchY.m_Pipe1.m_douGaseLow = _BranchY.m_Pipe1.m_douGaseLow.IncreaseSize();
                                    if (IsUpstreamOfModeCvert)//对于接模式转换器的需要特殊处理高压气管
                                    {

                                        _BranchY.m_Pipe1.m_douGaseHigh = _BranchY.m_Pipe1.m_douGaseHigh.IncreaseSize();
                                    }
                                }
                            }
                            if (_BranchY.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || _BranchY.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
                            {
                                if (BranchToCvert_Gas(_BranchY.m_Pipe2.m_NextDev))//下游是模式转换器
                                {

                                    _BranchY.m_Pipe2.m_douGaseLow = _BranchY.m_Pipe2.m_douGaseLow.IncreaseSize();
                                    if (IsUpstreamOfModeCvert)//对于接模式转换器的需要特殊处理高压气管
                                    {

                                        _BranchY.m_Pipe2.m_douGaseHigh = _BranchY.m_Pipe2.m_douGaseHigh.IncreaseSize();
                                    }
                                }
                            }


                            // The branch model is chosen from the combined capacity of both sides,
                            // after the outlet pipes are final.
                            Capa = new Energy() { CalcValue = Capa1.CalcValue + Capa2.CalcValue };
                            BranchSelect(_BranchY, IsU, Capa, IsUpstreamOfModeCvert);
                        }
                        catch (Exception ex)
                        {
                            
                            throw ex;
                        }


                        break;
                    }
                #endregion
                #region  Case BranchYCombined
                case DevType.BranchYCombined:
                    {
                        BranchCombined _BranchCombined = Dev as BranchCombined;
                        // A combined branch has a single unit below it, visited without a parent
                        // pipe. Its model and then its m_ToIDU pipe are chosen from that unit's
                        // capacity.
                        Capa = IndoorPipingSelect(_BranchCombined.m_ToIDU.m_NextDev, IsU, IsUpstreamOfModeCvert, ODUModel,refType);
                        BranchSelect(_BranchCombined, IsU, Capa, IsUpstreamOfModeCvert);
                        _BranchCombined.m_ToIDU = PipeSelect(_BranchCombined.m_ToIDU, IsU, Capa, IsUpstreamOfModeCvert, refType, null);
                        break;
                    }
                #endregion

                #region  Case ModeCvert1
                case DevType.ModeCvert1:
                    {
                        ModeCvert1 _ModeCvert = Dev as ModeCvert1;
                        // Converter outlets are sized with IsUpstreamOfModeCvert false, so
                        // PipeSelect leaves their existing high-pressure gas value untouched.
                        // ParentPipe, the pipe feeding this converter, lets the outlet length rule
                        // add both lengths.
                        Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel,refType, _ModeCvert.m_Pipe1);
                        _ModeCvert.m_Pipe1 = PipeSelect(_ModeCvert.m_Pipe1, IsU, Capa1, false, refType, ParentPipe);
                        
                        // A series converter passes on to the next converter through m_Pipe_Next.
                        // That chain is treated as upstream of a converter again, and its capacity
                        // is added to this converter's total.
                        if (_ModeCvert.m_ModeCvertType == ModeCvertType.Series)
                        {
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, _ModeCvert.m_Pipe_Next);
                            _ModeCvert.m_Pipe_Next = PipeSelect(_ModeCvert.m_Pipe_Next, IsU, Capa2, true, refType, ParentPipe);
                            Capa = new Energy() { CalcValue = Capa1.CalcValue + Capa2.CalcValue };
                        }
                        else
                        {
                            // Non-series converters get a fresh empty m_Pipe_Next, which discards
                            // anything set on it before.
                            _ModeCvert.m_Pipe_Next = new CuPipe();
                            Capa = new Energy() { CalcValue = Capa1.CalcValue };
                        }
                        // The converter model is looked up from the outlet count 1, the outdoor
                        // model and the IsU flag.
                        _ModeCvert.m_ModeConverter = ModeConverterSelect(1, ODUModel, IsU);
                        break;
                    }
                #endregion
                #region  Case ModeCvert2
                case DevType.ModeCvert2:
                    {
                        ModeCvert2 _ModeCvert = Dev as ModeCvert2;
                        // When the first outlet leads to a combined branch, both outlets share it.
                        // Only m_Pipe1 is sized, and m_Pipe2 keeps its previous diameters.
                        if (_ModeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            Capa = IndoorPipingSelect(_ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, null);
                            _ModeCvert.m_Pipe1 = PipeSelect(_ModeCvert.m_Pipe1, IsU, Capa, false,refType, null);
                        }
                        else
                        {
                            Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe1);
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe2.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe2);
                            _ModeCvert.m_Pipe1 = PipeSelect(_ModeCvert.m_Pipe1, IsU, Capa1, false, refType,ParentPipe);
                            _ModeCvert.m_Pipe2 = PipeSelect(_ModeCvert.m_Pipe2, IsU, Capa2, false, refType,ParentPipe);
                            Capa = new Energy() { CalcValue = Capa1.CalcValue + Capa2.CalcValue };
                        }
                        // Series chaining works as in the one-outlet case; the chained capacity is
                        // added to the outlets' total.
                        if (_ModeCvert.m_ModeCvertType == ModeCvertType.Series)
                        {
                            double totalCapa = Capa.CalcValue;
                            Energy Capa3 = IndoorPipingSelect(_ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, _ModeCvert.m_Pipe_Next);
                            _ModeCvert.m_Pipe_Next = PipeSelect(_ModeCvert.m_Pipe_Next, IsU, Capa3, true, refType, ParentPipe);
                            totalCapa += Capa3.CalcValue;
                            Capa = new Energy() { CalcValue = totalCapa };
                        }
                        else
                        {
                            _ModeCvert.m_Pipe_Next = new CuPipe();
                        }
                        _ModeCvert.m_ModeConverter = ModeConverterSelect(2, ODUModel, IsU);
                        break;
                    }
                #endregion
                #region  Case ModeCvert4
                case DevType.ModeCvert4:
                    {
                        ModeCvert4 _ModeCvert = Dev as ModeCvert4;
                        // Outlet pairs are handled one at a time, each either as one shared
                        // combined branch or as two separate outlets, and their capacities build
                        // up in totalCapa.
                        double totalCapa = 0;
                        if (_ModeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            totalCapa += IndoorPipingSelect(_ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, null).CalcValue;
                            Capa = new Energy() { CalcValue = totalCapa };
                            _ModeCvert.m_Pipe1 = PipeSelect(_ModeCvert.m_Pipe1, IsU, Capa, false, refType, null);

                        }
                        else
                        {
                             
                            Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe1);
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe2.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe2);
                            _ModeCvert.m_Pipe1 = PipeSelect(_ModeCvert.m_Pipe1, IsU, Capa1, false, refType, ParentPipe);
                            _ModeCvert.m_Pipe2 = PipeSelect(_ModeCvert.m_Pipe2, IsU, Capa2, false, refType, ParentPipe);
                            totalCapa += Capa1.CalcValue + Capa2.CalcValue;
                        }
                        if (_ModeCvert.m_Pipe3.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            // Capa is reused as scratch space for this pair; the value returned is
                            // rebuilt from totalCapa at the end.
                            Capa = IndoorPipingSelect(_ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType, null);
                            totalCapa += Capa.CalcValue;
                            _ModeCvert.m_Pipe3 = PipeSelect(_ModeCvert.m_Pipe3, IsU, Capa, false, refType, null);

                        }
                        else
                        {
                            Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe3);
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe4.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe4);
                            _ModeCvert.m_Pipe3 = PipeSelect(_ModeCvert.m_Pipe3, IsU, Capa1, false, refType, ParentPipe);
                            _ModeCvert.m_Pipe4 = PipeSelect(_ModeCvert.m_Pipe4, IsU, Capa2, false, refType, ParentPipe);
                            totalCapa += Capa1.CalcValue + Capa2.CalcValue;
                        }
                        if (_ModeCvert.m_ModeCvertType == ModeCvertType.Series)
                        {
                            Energy Capa3 = IndoorPipingSelect(_ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, _ModeCvert.m_Pipe_Next);
                            _ModeCvert.m_Pipe_Next = PipeSelect(_ModeCvert.m_Pipe_Next, IsU, Capa3, true, refType, ParentPipe);
                            totalCapa += Capa3.CalcValue;
                        }
                        else
                        {
                            _ModeCvert.m_Pipe_Next = new CuPipe();
                        }
                        // The final total covers every pair plus any series chain, and it is what
                        // the parent uses to size the pipe into this converter.
                        Capa = new Energy() { CalcValue = totalCapa };
                        _ModeCvert.m_ModeConverter = ModeConverterSelect(4, ODUModel, IsU);
                        break;
                    }
                #endregion
                #region  Case ModeCvert8
                case DevType.ModeCvert8:
                    {
                        ModeCvert8 _ModeCvert = Dev as ModeCvert8;
                        double totalCapa = 0;
                        // Same per-pair handling as the four-outlet case, repeated for all four
                        // pairs in order.
                        if (_ModeCvert.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            totalCapa += IndoorPipingSelect(_ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, null).CalcValue;
                            Capa = new Energy() { CalcValue = totalCapa };
                            _ModeCvert.m_Pipe1 = PipeSelect(_ModeCvert.m_Pipe1, IsU, Capa, false, refType, null);

                        }
                        else
                        {
                            Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe1.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe1);
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe2.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe2);
                            _ModeCvert.m_Pipe1 = PipeSelect(_ModeCvert.m_Pipe1, IsU, Capa1, false, refType, ParentPipe);
                            _ModeCvert.m_Pipe2 = PipeSelect(_ModeCvert.m_Pipe2, IsU, Capa2, false, refType, ParentPipe);
                            totalCapa += Capa1.CalcValue + Capa2.CalcValue;
                        }
                        if (_ModeCvert.m_Pipe3.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            Capa = IndoorPipingSelect(_ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType, null);
                            totalCapa += Capa.CalcValue;
                            _ModeCvert.m_Pipe3 = PipeSelect(_ModeCvert.m_Pipe3, IsU, Capa, false, refType, null);

                        }
                        else
                        {

                            Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe3.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe3);
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe4.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe4);
                            _ModeCvert.m_Pipe3 = PipeSelect(_ModeCvert.m_Pipe3, IsU, Capa1, false, refType, ParentPipe);
                            _ModeCvert.m_Pipe4 = PipeSelect(_ModeCvert.m_Pipe4, IsU, Capa2, false, refType, ParentPipe);
                            totalCapa += Capa1.CalcValue + Capa2.CalcValue;
                        }
                        if (_ModeCvert.m_Pipe5.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            Capa = IndoorPipingSelect(_ModeCvert.m_Pipe5.m_NextDev, IsU, false, ODUModel, refType, null);
                            totalCapa += Capa.CalcValue;
                            _ModeCvert.m_Pipe5 = PipeSelect(_ModeCvert.m_Pipe5, IsU, Capa, false, refType, null);

                        }
                        else
                        {

                            Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe5.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe5);
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe6.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe6);
                            _ModeCvert.m_Pipe5 = PipeSelect(_ModeCvert.m_Pipe5, IsU, Capa1, false, refType, ParentPipe);
                            _ModeCvert.m_Pipe6 = PipeSelect(_ModeCvert.m_Pipe6, IsU, Capa2, false, refType, ParentPipe);
                            totalCapa += Capa1.CalcValue + Capa2.CalcValue;
                        }
                        if (_ModeCvert.m_Pipe7.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            Capa = IndoorPipingSelect(_ModeCvert.m_Pipe7.m_NextDev, IsU, false, ODUModel, refType, null);
                            totalCapa += Capa.CalcValue;
                            _ModeCvert.m_Pipe7 = PipeSelect(_ModeCvert.m_Pipe7, IsU, Capa, false, refType, null);

                        }
                        else
                        {

                            Energy Capa1 = IndoorPipingSelect(_ModeCvert.m_Pipe7.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe7);
                            Energy Capa2 = IndoorPipingSelect(_ModeCvert.m_Pipe8.m_NextDev, IsU, false, ODUModel, refType, _ModeCvert.m_Pipe8);
                            _ModeCvert.m_Pipe7 = PipeSelect(_ModeCvert.m_Pipe7, IsU, Capa1, false, refType, ParentPipe);
                            _ModeCvert.m_Pipe8 = PipeSelect(_ModeCvert.m_Pipe8, IsU, Capa2, false, refType, ParentPipe);
                            totalCapa += Capa1.CalcValue + Capa2.CalcValue;
                        }
                        if (_ModeCvert.m_ModeCvertType == ModeCvertType.Series)
                        {
                            Energy Capa3 = IndoorPipingSelect(_ModeCvert.m_Pipe_Next.m_NextDev, IsU, true, ODUModel, refType, _ModeCvert.m_Pipe_Next);
                            _ModeCvert.m_Pipe_Next = PipeSelect(_ModeCvert.m_Pipe_Next, IsU, Capa3, true, refType, ParentPipe);
                            totalCapa += Capa3.CalcValue;
                        }
                        else
                        {
                            _ModeCvert.m_Pipe_Next = new CuPipe();
                        }
                        Capa = new Energy() { CalcValue = totalCapa };
                        _ModeCvert.m_ModeConverter = ModeConverterSelect(8, ODUModel, IsU);
                        break;
                    }
                #endregion
                // Any other device type, such as an XDev placeholder, returns the new Energy
                // created at the top with nothing assigned.
                default:
                    { break; }
            }
            return Capa;
        }

        /// <summary>
        /// Reports whether Dev is a mode converter with at least one outlet whose liquid size is
        /// 9.52, written with either decimal separator. Devices that are not converters give false.
        /// It reads sizes already chosen, so it only gives a meaningful answer after the
        /// converter's outlets have been sized.
        /// </summary>
        private bool BranchToCvert(BaseConnDev Dev)
        {
            bool result=false;
            switch (Dev.m_DevType)
            {
                case DevType.ModeCvert1:
                    {
                        ModeCvert1 Cvert = Dev as ModeCvert1;
                        if(Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)=="9.52"||Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal)=="9,52")
                        {
                            result = true;
                        }
                        break;
                    }
                case DevType.ModeCvert2:
                    {
                        ModeCvert2 Cvert = Dev as ModeCvert2;
                        if (Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Cvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52"
                            ||Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || Cvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52")
                        {
                            result = true;
                        }
                        break;
                    }
                case DevType.ModeCvert4:
                    {
                        ModeCvert4 Cvert = Dev as ModeCvert4;
                        if (Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Cvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52"
                            || Cvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Cvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52"
                            ||Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || Cvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" 
                             || Cvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || Cvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52")
                        {
                            result = true;
                        }
                        break;
                    }
                case DevType.ModeCvert8:
                    {
                        ModeCvert8 Cvert = Dev as ModeCvert8;
                        if (Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Cvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52"
                            || Cvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Cvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52"
                            || Cvert.m_Pipe5.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Cvert.m_Pipe6.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52"
                            || Cvert.m_Pipe7.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Cvert.m_Pipe8.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9.52"
                            ||Cvert.m_Pipe1.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || Cvert.m_Pipe2.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52"
                            || Cvert.m_Pipe3.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || Cvert.m_Pipe4.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52"
                            || Cvert.m_Pipe5.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || Cvert.m_Pipe6.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52"
                            || Cvert.m_Pipe7.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52" || Cvert.m_Pipe8.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "9,52")
                        {
                            result = true;
                        }
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// Same test on the converter outlets' gas-low size of 12.7. It decides whether a 9.52
        /// gas-low pipe above the converter is enlarged.
        /// </summary>
        private bool BranchToCvert_Gas(BaseConnDev Dev)
        {
            bool result = false;
            switch (Dev.m_DevType)
            {
                case DevType.ModeCvert1:
                    {
                        ModeCvert1 Cvert = Dev as ModeCvert1;
                        if (Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7")
                        {
                            result = true;
                        }
                        break;
                    }
                case DevType.ModeCvert2:
                    {
                        ModeCvert2 Cvert = Dev as ModeCvert2;
                        if (Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7"
                            || Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || Cvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7")
                        {
                            result = true;
                        }
                        break;
                    }
                case DevType.ModeCvert4:
                    {
                        ModeCvert4 Cvert = Dev as ModeCvert4;
                        if (Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7"
                            || Cvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7"
                            ||Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || Cvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" 
                             || Cvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || Cvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7")
                        {
                            result = true;
                        }
                        break;
                    }
                case DevType.ModeCvert8:
                    {
                        ModeCvert8 Cvert = Dev as ModeCvert8;
                        if (Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7"
                            || Cvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7"
                            || Cvert.m_Pipe5.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe6.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7"
                            || Cvert.m_Pipe7.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7" || Cvert.m_Pipe8.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12.7"
                            ||Cvert.m_Pipe1.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || Cvert.m_Pipe2.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7"
                            || Cvert.m_Pipe3.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || Cvert.m_Pipe4.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7"
                            || Cvert.m_Pipe5.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || Cvert.m_Pipe6.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7"
                            || Cvert.m_Pipe7.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7" || Cvert.m_Pipe8.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "12,7")
                        {
                            result = true;
                        }
                        break;
                    }
            }
            return result;
        }
        /// <summary>
        /// 根据外机型号、分歧数选择模式转换器
        /// </summary>
        /// <param name="SpiltCount"></param>
        /// <param name="ODUModel"></param>
        /// <param name="IsMetric"></param>
        /// <returns></returns>
        public PipingModeConverter ModeConverterSelect(int SpiltCount, string ODUModel, bool IsMetric)
        {
            // The new object created first is replaced by whatever the database helper returns for
            // this outlet count, outdoor model and flag.
            PipingModeConverter _PipingModeConverter = new PipingModeConverter();
            DBPipingModeConverterHelper _DBPipingModeConverterHelper = DBPipingModeConverterHelper.GetInstance();
            _PipingModeConverter = _DBPipingModeConverterHelper.GetPipingModeConverter(SpiltCount, ODUModel, IsMetric);
            return _PipingModeConverter;
        }
        /// <summary>
        /// 内外机间管路初选
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        /// <param name="IsUpstreamOfModeCvert">控制第一根选择最高压气管径</param>
        /// <returns></returns>
        private CuPipe PipeSelect(CuPipe Pipe, bool IsU, Energy Capa, bool IsUpstreamOfModeCvert, RefrigerantType refType,CuPipe ParentPipe =null)
        {
            // Pipes ending at an AHU kit are sent to the liquid-only helper, which clears both gas
            // sizes. Every other pipe gets liquid and gas-low sizes from the diameter table.
            if(Pipe.m_NextDev is P_AHUKIT)
            {
                Pipe=BranchToAHUKIT_LiquidPipeSelect(Pipe, IsU, Capa, refType,ParentPipe);
            }
            else
            {
                DBPipingDiameterHelper DBPipingDiameterHelperS = DBPipingDiameterHelper.GetInstance();
                PipeInfo pipeinfo = DBPipingDiameterHelperS.GetPipeInfo(Capa, IsU, refType);
                Pipe.m_douLiquid = pipeinfo.GetValue(DiaType.Liquid, false);
                Pipe.m_douGaseLow = pipeinfo.GetValue(DiaType.GasLow, false);
                // High-pressure gas is set only above converters; pipes inside converter outlets
                // keep whatever gas-high value they already had.
                if(IsUpstreamOfModeCvert)
                {
                    Pipe.m_douGaseHigh = pipeinfo.GetValue(DiaType.GasHigh, false);
                }

                //如果接入分歧管路的管段末端是室内机，则根据DBPPipingSizeArray表中的规格判定是否需要变径
                double IDUToRecentBranch = GetIDUToRecentBranch(ParentPipe, Pipe);
                // Enlarging applies only to pipes ending at an indoor unit whose distance from the
                // nearest branch exceeds Branch_To_IDU. Example with limit 10: an 8 long pipe into
                // a converter plus a 5 long outlet gives 13, so a 6.35 liquid pipe grows one size.
                // With limit 15 it stays.
                if (Pipe.m_NextDev.m_DevType == DevType.IDU && IDUToRecentBranch > Branch_To_IDU)
                {
                    if (Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6.35" || Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6,35")
                    {
                        Pipe.m_douLiquid = Pipe.m_douLiquid.IncreaseSize();
                        // Each enlargement writes the new size to the console.
                        System.Console.WriteLine(Pipe.m_douLiquid.Value + "增大管径");
                    }
                    else
                    { 
                        
                    }
                    // Gas-low enlarging of 9.52 pipes applies only to UM_S2 systems, while the
                    // liquid rule above applies to every system type.
                    if (m_PipingSysType == PipingSysType.UM_S2)
                    {
                        if (Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
                        {
                            Pipe.m_douGaseLow = Pipe.m_douGaseLow.IncreaseSize();
                            System.Console.WriteLine(Pipe.m_douGaseLow.Value + "增大管径");
                        }
                        else
                        { 
                        
                        }
                    }
                }
            }

            return Pipe;
        }

        /// <summary>
        /// Liquid line to an AHU kit. Only the liquid size is taken from the table, and both gas
        /// sizes are replaced with empty dimensions. A 6.35 liquid pipe is raised one size when the
        /// pipe ends at an AHU kit and its distance exceeds Branch_To_IDU. GetIDUToRecentBranch
        /// adds a parent length only for indoor units, so here the pipe's own length is what gets
        /// compared.
        /// </summary>
        private CuPipe BranchToAHUKIT_LiquidPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType, CuPipe ParentPipe =null)
        {

            DBPipingDiameterHelper DBPipingDiameterHelperS = DBPipingDiameterHelper.GetInstance();
            PipeInfo pipeinfo = DBPipingDiameterHelperS.GetPipeInfo(Capa, IsU, refType);
            Pipe.m_douLiquid = pipeinfo.GetValue(DiaType.Liquid, false);
            Pipe.m_douGaseLow = new PipeDimension();
            Pipe.m_douGaseHigh = new PipeDimension();
            double IDUToRecentBranch = GetIDUToRecentBranch(ParentPipe, Pipe);
            // A pipe with no downstream device keeps its table size and skips the length rule.
            if (Pipe.m_NextDev != null)
            {
                if (Pipe.m_NextDev.m_DevType == DevType.AHUKIT && IDUToRecentBranch > Branch_To_IDU)
                {
                    if (Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6.35" || Pipe.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == "6,35")
                    {
                        Pipe.m_douLiquid = Pipe.m_douLiquid.IncreaseSize();
                        System.Console.WriteLine(Pipe.m_douLiquid.Value + "增大管径");
                    }
                }
            }
            return Pipe;
        }

        /// <summary>
        /// Gas-low line to an AHU kit. Only gas-low is sized, and liquid and gas-high are cleared.
        /// The 9.52 enlarging rule applies only on UM_S2 systems, and only when the pipe's length
        /// exceeds Branch_To_IDU.
        /// </summary>
        private CuPipe BranchToAHUKIT_GaseLowPipeSelect(CuPipe Pipe, bool IsU, Energy Capa, RefrigerantType refType, CuPipe ParentPipe = null)
        {

            DBPipingDiameterHelper DBPipingDiameterHelperS = DBPipingDiameterHelper.GetInstance();
            PipeInfo pipeinfo = DBPipingDiameterHelperS.GetPipeInfo(Capa, IsU, refType);
            Pipe.m_douGaseLow = pipeinfo.GetValue(DiaType.GasLow, false);
            Pipe.m_douLiquid = new PipeDimension();
            Pipe.m_douGaseHigh = new PipeDimension();
            double IDUToRecentBranch = GetIDUToRecentBranch(ParentPipe, Pipe);
            if (Pipe.m_NextDev != null)
            {
                if (Pipe.m_NextDev.m_DevType == DevType.AHUKIT && IDUToRecentBranch > Branch_To_IDU)
                {
                    if (m_PipingSysType == PipingSysType.UM_S2)
                    {
                        if (Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9.52" || Pipe.m_douGaseLow.GetValue(PipeDimensionUnit.Decimal) == "9,52")
                        {
                            Pipe.m_douGaseLow = Pipe.m_douGaseLow.IncreaseSize();
                            System.Console.WriteLine(Pipe.m_douGaseLow.Value + "增大管径");
                        }
                    }
                }
            }
            return Pipe;
        }

        /// <summary>
        /// Distance used by the enlarge rules. When the parent pipe feeds a mode converter and this
        /// pipe ends at an indoor unit, both lengths are added; otherwise only this pipe's length
        /// counts. Example: 6 into the converter and 7 on the outlet give 13.
        /// </summary>
        private double GetIDUToRecentBranch(CuPipe ParentPipe, CuPipe Pipe)
        {
            double IDUToRecentBranch = 0;
            if (ParentPipe != null && ParentPipe.m_NextDev is BaseModeCvert && Pipe.m_NextDev.m_DevType == DevType.IDU)
            {
                IDUToRecentBranch = ParentPipe.m_douLength.CalcValue + Pipe.m_douLength.CalcValue;
            }
            else
            {
                IDUToRecentBranch = Pipe.m_douLength.CalcValue;
            }
            return IDUToRecentBranch;
        }

        /// <summary>
        /// 分歧管初选
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="IsU"></param>
        /// <param name="Capa"></param>
        /// <param name="IsUpstreamOfModeCvert">是否处于模式转换器上游</param>
        private void BranchSelect(BaseBranch branch, bool IsU, Energy Capa, bool IsUpstreamOfModeCvert)
        {
            // Y branches and combined branches both look up their model from capacity with model
            // 2. A Y branch above converters passes code 1, one below converters passes 6, and
            // combined branches always pass 6.
            int model = 2;
            DBPipingBranchHelper DBPipingBranchHelperS = DBPipingBranchHelper.GetInstance();
            PipingBranch PipingBranch = new PipingBranch();
            switch(branch.m_DevType)
            { 
                case DevType.BranchY:
               
                    if (IsUpstreamOfModeCvert)
                    {
                        PipingBranch = DBPipingBranchHelperS.GetPipingBranch(IsU, 1, Capa, model);
                    }
                    else
                    {
                        PipingBranch = DBPipingBranchHelperS.GetPipingBranch(IsU, 6, Capa, model);
                    }
                    break;
                case DevType.BranchYCombined:
                    PipingBranch = DBPipingBranchHelperS.GetPipingBranch(IsU, 6, Capa, model);
                    break;
      
            }
            // A null lookup result leaves the branch's previous model, customer model and
            // description in place.
            if (PipingBranch != null)
            {
                branch.m_strModel = PipingBranch.m_BranchModel;
                branch.m_strModelCustomer = PipingBranch.m_BranchModelCustomer;
                branch.m_Describe = PipingBranch.m_describe;
               

            }
            else
            {
                //执行查询失败的时候运行这里

            }
        }
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// 分歧管路选型保存差径信息
        /// </summary>
        /// <param name="PipingSys"></param>
        public void BranchDiaAndVariablePipeSelect(HeatRecoveryPipingSys PipingSys)
        {
            // Works out branch port and reducer data once models are chosen. When the main pipe's
            // upstream is a branch joining outdoor units, its main port is checked against the
            // main pipe and its outlet ports against its own pipes. The indoor side is then walked
            // from the main pipe downward.
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
            {
                DBPipingBranchHelper helper = DBPipingBranchHelper.GetInstance();
                BaseBranch branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;
                // Port diameters are looked up by the model string chosen earlier, so branch
                // selection must already have run.
                BranchDiameter branchDia = helper.GetBranchDiameter(branch.m_strModel);
               
                //branch分歧主管管径管种
                branch.m_branchType = branchDia.BranchDiaType;
                //branch分歧主管管径判断
                branch.m_branchTotal = BranchDiaSelect(branchDia.BranchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                //branch分支管管径判断

                BranchPipeSelect(branch);

            }

            // The indoor walk starts from whatever device the main pipe feeds.
            BranchTotalPipeSelect(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
           
        
        }

        /// <summary>
        /// 计算总分配管、组合管、分歧管、模式转换器管差管信息
        /// </summary>
        /// <param name="Pipe"></param>
        public void BranchTotalPipeSelect(CuPipe Pipe)
        {
            // Dispatches on the device the pipe feeds and, together with BranchPipeSelect,
            // recurses over the indoor tree. For a Y or A branch, the incoming pipe is matched
            // against the branch's main-port range and then each outlet is handled. Converters
            // pass straight through to their outlets. A combined branch only records its port
            // data. Indoor units and the listed kit and T types end the walk.
            DBPipingBranchHelper helper = DBPipingBranchHelper.GetInstance();
            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BaseBranch branch = Pipe.m_NextDev as BaseBranch;

                    // The branch's port ranges come from its chosen model string.
                    BranchDiameter branchDia = helper.GetBranchDiameter(branch.m_strModel);
                    //branch分歧主管管径管种
                    branch.m_branchType = branchDia.BranchDiaType;
                    //branch分歧主管管径判断
                    branch.m_branchTotal = BranchDiaSelect(branchDia.BranchTotal, Pipe);
                    //branch分支管管径判断
                    BranchPipeSelect(branch);
                   
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 ModeCvert1 = Pipe.m_NextDev as ModeCvert1;
                    BranchTotalPipeSelect(ModeCvert1.m_Pipe1);

                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 ModeCvert2 = Pipe.m_NextDev as ModeCvert2;
                    BranchTotalPipeSelect(ModeCvert2.m_Pipe1);
                    // The second outlet is skipped when the first leads to a combined branch,
                    // because both pipes of that pair reach the same branch and it would otherwise
                    // be processed twice.
                    if (ModeCvert2.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        BranchTotalPipeSelect(ModeCvert2.m_Pipe2);
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 ModeCvert4 = Pipe.m_NextDev as ModeCvert4;
                    BranchTotalPipeSelect(ModeCvert4.m_Pipe1);
                    if (ModeCvert4.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        BranchTotalPipeSelect(ModeCvert4.m_Pipe2);
                    }
                    BranchTotalPipeSelect(ModeCvert4.m_Pipe3);
                    if (ModeCvert4.m_Pipe3.m_NextDev.m_DevType != DevType.BranchYCombined)
                    { 
                     BranchTotalPipeSelect(ModeCvert4.m_Pipe4);
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 ModeCvert8 = Pipe.m_NextDev as ModeCvert8;
                    BranchTotalPipeSelect(ModeCvert8.m_Pipe1);
                    if (ModeCvert8.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        BranchTotalPipeSelect(ModeCvert8.m_Pipe2);
                    }
                    BranchTotalPipeSelect(ModeCvert8.m_Pipe3);
                    if (ModeCvert8.m_Pipe3.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        BranchTotalPipeSelect(ModeCvert8.m_Pipe4);
                    }
                    BranchTotalPipeSelect(ModeCvert8.m_Pipe5);
                    if (ModeCvert8.m_Pipe5.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        BranchTotalPipeSelect(ModeCvert8.m_Pipe6);
                    }
                    BranchTotalPipeSelect(ModeCvert8.m_Pipe7);
                    if (ModeCvert8.m_Pipe7.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        BranchTotalPipeSelect(ModeCvert8.m_Pipe8);
                     }
                    break;
                case DevType.BranchYCombined:
                    BaseBranch CombineBranch = Pipe.m_NextDev as BaseBranch;
                    // A combined branch reached from a converter outlet is handled entirely by
                    // BranchPipeSelect, which checks its m_ToIDU pipe.
                    BranchPipeSelect(CombineBranch);
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.GeneratorBranch:
                    break;
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
  
            }
        }

        //此方法只有分歧server model兼顾
        private void BranchPipeSelect(BaseBranch Branch)
        {
            // Checks each outlet port of a branch against the pipe attached to it and continues
            // the walk past that outlet. For Y and A branches, the W port is matched with m_Pipe1
            // and the Z port with m_Pipe2, each followed immediately by the walk below that
            // outlet. For a combined branch, the main-port range is matched with its m_ToIDU pipe.
            DBPipingBranchHelper helper = DBPipingBranchHelper.GetInstance();
            BranchDiameter BranchDia = helper.GetBranchDiameter(Branch.m_strModel);
            switch (Branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BranchY branchY = Branch as BranchY;

                    BranchDiameter branchDIa = helper.GetBranchDiameter(branchY.m_strModel);

                    branchY.m_Branch_W = BranchDiaSelect(branchDIa.Branch_W, branchY.m_Pipe1);
                    // On the outdoor side, an outlet that reaches an outdoor unit ends the walk
                    // here, because BranchTotalPipeSelect has no case for that type.
                    BranchTotalPipeSelect(branchY.m_Pipe1);

                    branchY.m_Branch_Z = BranchDiaSelect(branchDIa.Branch_Z, branchY.m_Pipe2);
                    BranchTotalPipeSelect(branchY.m_Pipe2);
                    break;
                case DevType.BranchYCombined:
                    BranchCombined BranchCombined = Branch as BranchCombined;
                    BranchDiameter BranchCombinedDia = helper.GetBranchDiameter(BranchCombined.m_strModel);
                    //branch分支管管径管种
                    BranchCombined.m_branchType = BranchCombinedDia.BranchDiaType;
                    BranchCombined.m_branchTotal = BranchDiaSelect(BranchCombinedDia.BranchTotal, BranchCombined.m_ToIDU);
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
        /// 管段分歧选择
        /// </summary>
        /// <param name="diaRange"></param>
        /// <param name="pipe"></param>
        /// <returns></returns>
        private BranchPipe BranchDiaSelect(PipeDiaRange diaRange, CuPipe pipe)
        {
            // Builds the branch-side record for one port. For gas-high, gas-low and liquid in
            // turn, the pipe's size is compared with the allowed list for that port. Any reducer
            // found is stored, and the port diameter actually used goes into model.m_Pipe. A port
            // size of "0" means no pipe is fitted on that line.
            BranchPipe model = new BranchPipe();

            // These starting values are overwritten by each out argument before they are read.
            string Gas_High = "0";
            string Gas_Low = "0";
            string Liquid = "0";
            model.m_varPipe_GH = GetBranchPipeDiaForeach(diaRange.Gas_High, pipe.m_douGaseHigh, pipe.m_DevName, out Gas_High);
            model.m_Pipe.m_douGaseHigh = new PipeDimension() { Value = Gas_High };

            model.m_varPipe_GL = GetBranchPipeDiaForeach(diaRange.Gas_Low, pipe.m_douGaseLow, pipe.m_DevName, out Gas_Low);
            model.m_Pipe.m_douGaseLow = new PipeDimension() { Value = Gas_Low };

            model.m_varPipe_L = GetBranchPipeDiaForeach(diaRange.Liquid, pipe.m_douLiquid, pipe.m_DevName, out Liquid);
            model.m_Pipe.m_douLiquid = new PipeDimension() { Value = Liquid };

            return model;
        }
        /// <summary>
        /// 管段分支管和总分配管分歧选择
        /// </summary>
        /// <param name="DiaList"></param>
        /// <param name="dia"></param>
        /// <returns></returns>
        private VariablePipe GetBranchPipeDiaForeach(List<PipeDimension> DiaList, PipeDimension dia, string pipeName, out string PipeDia)
        { 
            // Returns the reducer between a branch port and a pipe, and outputs the port diameter
            // chosen. Nothing is fitted when the reducer setting is NS_RE, the allowed list is
            // null or empty, or the pipe size is "0". A size already in the list needs no reducer.
            // Otherwise, in S_RE mode, each listed port is tried in list order against the reducer
            // table, and the first one with a model wins.
            VariablePipe Variablem_obModeConverter = new VariablePipe();
            //如果为0，不配管
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet != RE_Set.NS_RE
                && DiaList != null && DiaList.Count > 0&& dia.Value !="0")
            {
                // Contains uses PipeDimension's own equality. A match returns an empty
                // VariablePipe with the port equal to the pipe.
                if (DiaList.Contains(dia))
                {
                    PipeDia=dia.GetValue(PipeDimensionUnit.Decimal);
                }
                else
                {
                    PipeDia = "0";
                    // The reducer table is consulted only in S_RE mode; other modes go straight to
                    // the generated fallback below.
                    if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.S_RE)
                    {
                        foreach (var item in DiaList)
                        {
                            Variablem_obModeConverter = VariablePipeSelect(item, dia, pipeName);
                            // PipeDia follows the port being tried, so after a hit it holds that
                            // port. When no port hits, the fallback replaces it.
                            PipeDia = item.GetValue(PipeDimensionUnit.Decimal);
                            if (!string.IsNullOrEmpty(Variablem_obModeConverter.m_strModel))
                            {
                                Variablem_obModeConverter.m_REType = VariablePipeEnum.RE_Pipe;
                                break;
                            }
                        }
                    }
                    // Fallback when no table reducer applies: take the first listed port at least
                    // as large as the pipe, in list order. Example: with the list 9.52, 12.7,
                    // 15.88, a 6.35 pipe picks 9.52, and a 19.05 pipe matches none and falls back
                    // to the last entry, 15.88.
                    if (string.IsNullOrEmpty(Variablem_obModeConverter.m_strModel))
                    {
                        PipeDimension UpInfoPipeDimension = new PipeDimension();
                       
                        double  PipeDouble = double.Parse(dia.GetValue(PipeDimensionUnit.Decimal));

                        foreach (var item in DiaList)
                        {
                            if (PipeDouble <= double.Parse(item.GetValue(PipeDimensionUnit.Decimal)))
                            {

                                UpInfoPipeDimension = item;
                                break;
                            }

                            continue;
                        }

                        // A Value of "0" here means the loop found no port large enough, so the
                        // last list entry is used instead.
                        if (UpInfoPipeDimension.Value == "0")
                        {
                            UpInfoPipeDimension = DiaList[DiaList.Count - 1];
                        }

                        PipeDia = UpInfoPipeDimension.GetValue(PipeDimensionUnit.Decimal);

                        // The generated model name joins RE, the port Value, an underscore and the
                        // pipe Value. It is marked RE_Information rather than RE_Pipe, and its
                        // diameters are set to dashes because no table row stands behind it.
                        Variablem_obModeConverter.m_strModel = "RE" + UpInfoPipeDimension.Value + "_" + dia.Value;
                        Variablem_obModeConverter.m_strModelCustomer = "RE" + UpInfoPipeDimension.Value + "_" + dia.Value;
                        Variablem_obModeConverter.m_REType = VariablePipeEnum.RE_Information;
                        Variablem_obModeConverter.BranchSide = UpInfoPipeDimension;
                        Variablem_obModeConverter.PipeSide = dia;
                        Variablem_obModeConverter.OutsideDiameter = new VarPipeDimension() { Value = "-" };
                        Variablem_obModeConverter.InsideDiameter = new VarPipeDimension() { Value = "-" };
                        Variablem_obModeConverter.m_Describe = "30013";

                        Variablem_obModeConverter.m_PipeName = pipeName;
                       

                    }

                }
            }
            else
            {
                PipeDia = "0";
            }

            return Variablem_obModeConverter;
        }
        /// <summary>
        /// 区分使用型变径管型号信息
        /// </summary>
        /// <param name="branchSide"></param>
        /// <param name="pipeSide"></param>
        /// <returns></returns>
        private VariablePipe VariablePipeSelect(PipeDimension branchSide, PipeDimension pipeSide, string pipeName)
        {
            // Looks up a reducer only when the port and pipe Value strings differ. Equal sizes
            // return an empty VariablePipe, whose blank model tells the caller to try the next
            // port. When a lookup happens, every descriptive field is copied from the table row,
            // along with the pipe name.
            VariablePipe variablePipe = new VariablePipe();
             
                if (branchSide.Value != pipeSide.Value)
                {
                     
                    DBPipingBranchHelper helper = DBPipingBranchHelper.GetInstance(); 
                    // The table is keyed by the branch-side size first and the pipe-side size
                    // second.
                    VariablePipeDiameter Pipe = helper.GetVariablePipe( branchSide.Value,pipeSide.Value);
                     
                    variablePipe.m_strModel = Pipe.m_Model; 
                    variablePipe.m_strModelCustomer = Pipe.m_ModelCustomer;
                    variablePipe.BranchSide = Pipe.BranchSide;
                    variablePipe.PipeSide = Pipe.PipeSide;
                    variablePipe.OutsideDiameter = Pipe.OutsideDiameter;
                    variablePipe.InsideDiameter = Pipe.InsideDiameter;
                    variablePipe.m_Describe = Pipe.m_Describe;
                    variablePipe.m_PipeName = pipeName;
                }
             
            return variablePipe;
        }
        /// <summary>
        /// 管段分支管和总分配管分歧选择
        /// </summary>
        /// <param name="DiaList"></param>
        /// <param name="dia"></param>
        /// <returns></returns>
        private PipeDimension GetBranchPipeDia(List<PipeDimension> DiaList, PipeDimension dia, out bool isMiddle, out bool isNeedVar)
        {
            // Maps a pipe size onto a branch's allowed list, using the first and last entries as
            // lower and upper bounds, so the list is read as ascending. A size in the list is
            // returned unchanged with no reducer and isMiddle true. A size below the first entry
            // or above the last is clamped to that end, needs a reducer and has isMiddle false. A
            // size between entries gets the largest listed size below it. Example: the list 9.52,
            // 12.7, 15.88 with 11.1 gives 9.52.
            PipeDimension Result = new PipeDimension();
            if (DiaList.Count > 0)
            {
                if (DiaList.Contains(dia))
                {
                    isNeedVar = false; isMiddle = true; Result = dia;
                }
                else
                {
                    isNeedVar = true;
                    if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(DiaList[0].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false; Result = DiaList[0];
                    }
                    else if (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(DiaList[DiaList.Count - 1].GetValue(PipeDimensionUnit.Decimal)))
                    {
                        isMiddle = false; Result = DiaList[DiaList.Count - 1];
                    }
                    else
                    {
                        isMiddle = true; Result = GetMiddlePipeDia(DiaList, dia, true);
                    }
                }
            }
            else
            {
                // An empty list sets both flags false and returns the new PipeDimension created
                // above.
                isNeedVar = false; isMiddle = false;
            }

            return Result;
        }
        /// <summary>
        /// 提供总分配管和分支管的中间项
        /// </summary>
        /// <param name="DiaList"></param>
        /// <param name="dia"></param>
        /// <param name="pipeMoreThan"></param>
        /// <returns></returns>
        private PipeDimension GetMiddlePipeDia(List<PipeDimension> DiaList, PipeDimension dia, bool pipeMoreThan)
        {
            // With pipeMoreThan true, returns the last list entry strictly smaller than dia;
            // otherwise, the first entry strictly larger. Last and First throw
            // InvalidOperationException when no entry qualifies. GetBranchPipeDia calls this only
            // after ruling out sizes below the first entry or above the last.
            PipeDimension MiddliePipeDia = new PipeDimension();
            if (pipeMoreThan)
            {
                MiddliePipeDia = DiaList.Last(item => (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) > Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal))));
            }
            else
            {
                MiddliePipeDia = DiaList.First(item => (Convert.ToDouble(dia.GetValue(PipeDimensionUnit.Decimal)) < Convert.ToDouble(item.GetValue(PipeDimensionUnit.Decimal))));
            }
            return MiddliePipeDia;
        }
    }
}
