/*
 * Computes height differences between mode converters and between indoor units and the outdoor
 * unit, gathers copper pipe segments for length totals, and sums pipe length from an indoor unit
 * upstream through branches and mode converters. All of these read collections shared by the class
 * (m_obModeCvert, m_obIDU, m_obBranch, m_obBlockValve) and follow the links each device holds:
 * m_UpstreamDev toward the outdoor side and each pipe's m_NextDev away from it. Each fall method
 * returns the extreme value and writes the devices that produced it into a list the caller
 * supplies. The length calculation moves one device at a time along m_UpstreamDev and stops at the
 * main pipe, at a null upstream device, or at any device type it does not handle. InitCollection
 * rebuilds the water tank, heating room and generator wrapper collections from a hot water system
 * model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VRFModel;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFModel.HotWater;

namespace VRFProject.Piping.PipingSys
{
    /// <summary>
    /// 热回收室内机配管系统
    /// </summary>
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        #region 计算模式转换落差长度

        /// <summary>
        /// 模式转换集合最大落差计算
        /// </summary>
        public double ModeCvertSeriesMaxFall(List<BaseConnDev> ModeCverts = null)
        {
            // When no list is passed, a local list is made, so the matching converters are thrown
            // away and only the number reaches the caller.
            if (ModeCverts == null)
            {
                ModeCverts = new List<BaseConnDev>();
            }

            // MaxFall starts at 0 and the list is only cleared when a strictly larger fall is
            // found, so if every fall is 0 (or there are no series converters) the method returns
            // 0 and a caller's list keeps whatever it already held.
            double MaxFall = 0;//最大落差
            double Fall = 0;//临时落差


            foreach (BaseModeCvert ModeCvert in m_obModeCvert)
            {
                // A converter whose upstream device is not itself a mode converter is treated as
                // the head of a series chain, so each chain is examined once, from its head. From
                // there the code follows m_Pipe_Next to at most two more converters, so only the
                // first three converters of a chain are compared.
                if (ModeCvert.m_UpstreamDev as BaseModeCvert is null)
                {
                    if (ModeCvert.m_Pipe_Next.m_NextDev as BaseModeCvert != null)
                    {
                        BaseModeCvert NextModeCvert = ModeCvert.m_Pipe_Next.m_NextDev as BaseModeCvert;
                        // The fall between two converters is the absolute difference of their
                        // m_douFailToODU values, so the sign of each height does not matter; for
                        // example 3.0 and -2.0 give 5.0.
                        Fall = Math.Abs(ModeCvert.m_douFailToODU.CalcValue - NextModeCvert.m_douFailToODU.CalcValue);
                        // The comparison is strict, so when two pairs have the same fall the pair
                        // found first is kept.
                        if (Fall > MaxFall)
                        {
                            MaxFall = Fall;
                            ModeCverts.Clear();
                            ModeCverts.Add(ModeCvert);
                            ModeCverts.Add(NextModeCvert);
                        }

                        //判断末端是否存在模式转换
                        if (NextModeCvert.m_Pipe_Next.m_NextDev as BaseModeCvert != null)
                        {
                            // Here the chain has a third converter, so the two pairs it forms with
                            // the head and the middle converter are also checked.
                            BaseModeCvert LastModeCvert = NextModeCvert.m_Pipe_Next.m_NextDev as BaseModeCvert;
                            Fall = Math.Abs(NextModeCvert.m_douFailToODU.CalcValue - LastModeCvert.m_douFailToODU.CalcValue);
                            if (Fall > MaxFall)
                            {
                                MaxFall = Fall;
                                ModeCverts.Clear();
                                ModeCverts.Add(NextModeCvert);
                                ModeCverts.Add(LastModeCvert);
                            }

                            // Comparing head to last covers the third pair of a three-converter
                            // chain; with heights 0, 2 and 5 the pairs give 2, 3 and 5, so head
                            // and last are reported with 5.
                            Fall = Math.Abs(ModeCvert.m_douFailToODU.CalcValue - LastModeCvert.m_douFailToODU.CalcValue);
                            if (Fall > MaxFall)
                            {
                                MaxFall = Fall;
                                ModeCverts.Clear();
                                ModeCverts.Add(ModeCvert);
                                ModeCverts.Add(LastModeCvert);
                            }
                        }
                    }
                }
            }



            return MaxFall;
        }

        #endregion



        #region 计算室内机最大落差计算

        /// <summary>
        /// 室内机 - 室外机最大高落差
        /// </summary>
        public double MaxFall_IDU_ODU_Above(List<BaseConnDev> IDUs = null)
        {
            // As in the converter version, a null argument leaves the result unseen by the caller.
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }


            double MaxFall = 0;//最大落差
            double Fall = 0;//临时落差
            // Keeps the largest positive m_douFailToODU among all indoor units. Because MaxFall
            // starts at 0, units at or below the outdoor unit never win; values 4, -6 and 7 return
            // 7 with the third unit in the list, while values that are all 0 or below return 0 and
            // leave the list unchanged.
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                // Each element of m_obIDU reaches its height through m_IDU.m_IDUDgnContext, so
                // every unit in the collection must have that model and design context set.
                Fall = m_obIDU[i].m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue;
                if (Fall > MaxFall)
                {
                    MaxFall = Fall;
                    IDUs.Clear();
                    IDUs.Add(m_obIDU[i]);
                }
            }

            return MaxFall;
        }

        /// <summary>
        /// 室内机 - 室外机最大低落差
        /// </summary>
        public double MaxFall_IDU_ODU_Below(List<BaseConnDev> IDUs = null)
        {
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }


            double MaxFall = 0;//最大落差
            double Fall = 0;//临时落差
            // Mirror of the Above method: keeps the most negative value. Values 4, -6 and -2
            // return -6 with the second unit in the list. The result keeps its sign, and if no
            // unit is below 0 it is 0.
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                Fall = m_obIDU[i].m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue;
                if (Fall < MaxFall)
                {
                    MaxFall = Fall;
                    IDUs.Clear();
                    IDUs.Add(m_obIDU[i]);
                }
            }

            return MaxFall;
        }

        /// <summary>
        /// 室内机- 室内机最大落差
        /// </summary>
        public double MaxFall_IDUs(List<BaseConnDev> IDUs)
        {
            // The parameter has no default here, but a null argument is still accepted and the
            // pair found is then lost.
            if (IDUs == null)
            {
                IDUs = new List<BaseConnDev>();
            }


            double MaxFall = 0; //  最大落差
            // Every unordered pair i < j is compared once, n(n-1)/2 comparisons in all; with
            // heights 4, -6 and 7 the pairs give 10, 3 and 13, so the second and third units are
            // reported with 13.
            for (int i = 0; i < m_obIDU.Count; i++)
            {
                for (int j = i + 1; j < m_obIDU.Count; j++)
                {
                    var IDU1 = m_obIDU[i];
                    var IDU2 = m_obIDU[j];
                    double Fall = Math.Abs(IDU1.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue - IDU2.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue);

                    // Strict comparison keeps the earliest pair on ties; with fewer than two units
                    // the loop does nothing and 0 is returned.
                    if (MaxFall < Fall)
                    {
                        MaxFall = Fall;
                        IDUs.Clear();
                        IDUs.Add(IDU1);
                        IDUs.Add(IDU2);
                    }

                }
            }

            return MaxFall;
        }

        #endregion

        #region 管长计算

        /// <summary>
        /// 连接室内机 - Pipe
        /// </summary>
        public List<CuPipe> GetConnIDUPipe()
        {
            // Gathers the pipes that end directly at an indoor unit or at a mode converter,
            // reading the outlets of branches first and then those of mode converters. Branch
            // types other than the four handled below fall through the switch and add nothing.
            List<CuPipe> cuPipes = new List<CuPipe>();

            foreach (var item in m_obBranch)
            {
                switch (item.m_DevType)
                {


                    // Branch outlets are kept only when CheckNextDev accepts their downstream
                    // device, so outlets that lead to another branch or to nothing are skipped.
                    case DevType.BranchY:
                        BranchY y = item as BranchY;
                        if (CheckNextDev(y.m_Pipe1))
                        {
                            cuPipes.Add(y.m_Pipe1);
                        }
                        if (CheckNextDev(y.m_Pipe2))
                        {
                            cuPipes.Add(y.m_Pipe2);
                        }
                        break;
                    // A combined branch adds its m_ToIDU pipe with no check of what lies below it.
                    case DevType.BranchYCombined:
                        BranchCombined Combined = item as BranchCombined;
                        cuPipes.Add(Combined.m_ToIDU);
                        break;
                    case DevType.BranchT4:
                        BranchT4 T4 = item as BranchT4;
                        if (CheckNextDev(T4.m_Pipe1))
                        {
                            cuPipes.Add(T4.m_Pipe1);
                        }
                        if (CheckNextDev(T4.m_Pipe2))
                        {
                            cuPipes.Add(T4.m_Pipe2);
                        }
                        if (CheckNextDev(T4.m_Pipe3))
                        {
                            cuPipes.Add(T4.m_Pipe3);
                        }
                        if (CheckNextDev(T4.m_Pipe4))
                        {
                            cuPipes.Add(T4.m_Pipe4);
                        }
                        break;
                    case DevType.BranchT8:
                        BranchT8 T8 = item as BranchT8;
                        if (CheckNextDev(T8.m_Pipe1))
                        {
                            cuPipes.Add(T8.m_Pipe1);
                        }
                        if (CheckNextDev(T8.m_Pipe2))
                        {
                            cuPipes.Add(T8.m_Pipe2);
                        }
                        if (CheckNextDev(T8.m_Pipe3))
                        {
                            cuPipes.Add(T8.m_Pipe3);
                        }
                        if (CheckNextDev(T8.m_Pipe4))
                        {
                            cuPipes.Add(T8.m_Pipe4);
                        }
                        if (CheckNextDev(T8.m_Pipe5))
                        {
                            cuPipes.Add(T8.m_Pipe5);
                        }
                        if (CheckNextDev(T8.m_Pipe6))
                        {
                            cuPipes.Add(T8.m_Pipe6);
                        }
                        if (CheckNextDev(T8.m_Pipe7))
                        {
                            cuPipes.Add(T8.m_Pipe7);
                        }
                        if (CheckNextDev(T8.m_Pipe8))
                        {
                            cuPipes.Add(T8.m_Pipe8);
                        }
                        break;


                }

            }

            foreach (var item in m_obModeCvert)
            {
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = item as ModeCvert1;
                        // Converter outlets m_Pipe1..m_PipeN are kept only when they lead directly
                        // to an indoor unit, while the onward m_Pipe_Next is kept when it leads to
                        // an indoor unit or to another converter.
                        if (ModeCvert1.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert1.m_Pipe1);
                        }
                        if (CheckNextDev(ModeCvert1.m_Pipe_Next))
                        {
                            cuPipes.Add(ModeCvert1.m_Pipe_Next);
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = item as ModeCvert2;
                        if (ModeCvert2.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert2.m_Pipe1);
                        }
                        if (ModeCvert2.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert2.m_Pipe2);
                        }
                        if (CheckNextDev(ModeCvert2.m_Pipe_Next))
                        {
                            cuPipes.Add(ModeCvert2.m_Pipe_Next);
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = item as ModeCvert4;
                        if (ModeCvert4.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert4.m_Pipe1);
                        }
                        if (ModeCvert4.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert4.m_Pipe2);
                        }
                        if (ModeCvert4.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert4.m_Pipe3);
                        }
                        if (ModeCvert4.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert4.m_Pipe4);
                        }
                        if (CheckNextDev(ModeCvert4.m_Pipe_Next))
                        {
                            cuPipes.Add(ModeCvert4.m_Pipe_Next);
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = item as ModeCvert8;
                        if (ModeCvert8.m_Pipe1.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe1);
                        }
                        if (ModeCvert8.m_Pipe2.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe2);
                        }
                        if (ModeCvert8.m_Pipe3.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe3);
                        }
                        if (ModeCvert8.m_Pipe4.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe4);
                        }
                        if (ModeCvert8.m_Pipe5.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe5);
                        }
                        if (ModeCvert8.m_Pipe6.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe6);
                        }
                        if (ModeCvert8.m_Pipe7.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe7);
                        }
                        if (ModeCvert8.m_Pipe8.m_NextDev.m_DevType == DevType.IDU)
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe8);
                        }
                        if (CheckNextDev(ModeCvert8.m_Pipe_Next))
                        {
                            cuPipes.Add(ModeCvert8.m_Pipe_Next);
                        }
                        break;

                }
            }

            // The list can be empty when no branch or converter feeds an indoor unit.
            return cuPipes;
        }

        /// <summary>
        /// Accepts a pipe only when its downstream device is an indoor unit or one of the four mode
        /// converter types; a null m_NextDev or any other device type (a branch, for example) gives
        /// false.
        /// </summary>
        private bool CheckNextDev(CuPipe cupie)
        {
            if (cupie.m_NextDev is null)
            {
                return false;
            }
            else
            {
                if (cupie.m_NextDev.m_DevType == DevType.IDU ||
                    cupie.m_NextDev.m_DevType == DevType.ModeCvert1 ||
                    cupie.m_NextDev.m_DevType == DevType.ModeCvert2 ||
                    cupie.m_NextDev.m_DevType == DevType.ModeCvert4 ||
                    cupie.m_NextDev.m_DevType == DevType.ModeCvert8)
                {
                    return true;

                }
            }
            return false;
        }
        /// <summary>
        /// 连接室内机 - 所有管路管长计算
        /// </summary>
        public List<CuPipe> GetAllPipes()
        {
            // Builds the list of pipe segments whose lengths are totalled: both outlets of every
            // plain Y branch, converter pipes, the outlet of single-outlet block valves, and the
            // two pipes of each AHU kit unit. The order of the list follows the order of these
            // loops.
            List<CuPipe> cuPipes = new List<CuPipe>();

            //计算分歧管管长
            foreach (var item in m_obBranch)
            {
                switch (item.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY y = item as BranchY;
                        cuPipes.Add(y.m_Pipe1);
                        cuPipes.Add(y.m_Pipe2);
                        break;
                    // A combined branch adds nothing here; its m_ToIDU pipe is collected through
                    // AddPipe_ModeCvert when a converter outlet leads to it.
                    case DevType.BranchYCombined:
                        BranchCombined Combined = item as BranchCombined;
                        break;
                }
            }

            //计算模式转换管管长
            foreach (var item in m_obModeCvert)
            {
                // The onward pipe m_Pipe_Next is counted only for converters of Series type;
                // converters of other types contribute only their outlets below.
                switch (item.m_ModeCvertType)
                {
                    case ModeCvertType.Series:
                        cuPipes.Add(item.m_Pipe_Next);
                        break;
                }
                switch (item.m_DevType)
                {

                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = item as ModeCvert1;
                        // A single-outlet converter adds m_Pipe1 without looking at its downstream
                        // device, unlike the paired outlets below, which pass through
                        // AddPipe_ModeCvert.
                        cuPipes.Add(ModeCvert1.m_Pipe1);
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = item as ModeCvert2;

                        // Outlets are handled in fixed pairs (1 and 2, 3 and 4, and so on),
                        // because AddPipe_ModeCvert treats a pair whose first outlet feeds a
                        // combined branch as one connection.
                        AddPipe_ModeCvert(cuPipes, ModeCvert2.m_Pipe1, ModeCvert2.m_Pipe2);
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = item as ModeCvert4;
                        AddPipe_ModeCvert(cuPipes, ModeCvert4.m_Pipe1, ModeCvert4.m_Pipe2);
                        AddPipe_ModeCvert(cuPipes, ModeCvert4.m_Pipe3, ModeCvert4.m_Pipe4);
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = item as ModeCvert8;
                        AddPipe_ModeCvert(cuPipes, ModeCvert8.m_Pipe1, ModeCvert8.m_Pipe2);
                        AddPipe_ModeCvert(cuPipes, ModeCvert8.m_Pipe3, ModeCvert8.m_Pipe4);
                        AddPipe_ModeCvert(cuPipes, ModeCvert8.m_Pipe5, ModeCvert8.m_Pipe6);
                        AddPipe_ModeCvert(cuPipes, ModeCvert8.m_Pipe7, ModeCvert8.m_Pipe8);

                        break;
                }
            }

            //计算主管管长
            foreach (var item in m_obBlockValve)
            {
                // Only BlockValve1 contributes, with its m_Pipe1; the standard, 2, 4 and 8 valve
                // types are skipped and any other type falls through the switch, so their pipes
                // never enter the total.
                switch (item.m_DevType)
                {
                    case DevType.BlockValveStandard:
                        continue;
                    case DevType.BlockValve1:
                        var blockValve1 = item as BlockValve1;
                        cuPipes.Add(blockValve1.m_Pipe1);
                        continue;

                    case DevType.BlockValve2:
                        continue;
                    case DevType.BlockValve4:
                        continue;
                    case DevType.BlockValve8:
                        continue;
                }
            }

            //计算新风管管长
            foreach (var item in m_obIDU)
            {
                // Only indoor units of type AHUKIT add pipes here: the liquid pipe and the
                // low-pressure gas pipe to the AHU.
                if (item.m_DevType != DevType.AHUKIT)
                {
                    continue;
                }
                else
                {
                    var AHU = item as P_AHUKIT;
                    cuPipes.Add(AHU.m_PipeLiquidToAHU);
                    cuPipes.Add(AHU.m_PipeGaseLowToAHU);
                }
            }

            return cuPipes;
        }

        /// <summary>
        /// Adds the pipes of one pair of converter outlets to the list.
        /// </summary>
        private void AddPipe_ModeCvert(List<CuPipe> Pipes, CuPipe Pipe1, CuPipe Pipe2)
        {
            //ecoFlex片边输出，如果管段的下一个路管是热回收BranchYCombined，管长为之与室内机的管段
            if (Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
            {
                // When the first outlet leads to a combined branch, only that branch's m_ToIDU is
                // added and the second outlet is not inspected, so the pair counts as one pipe to
                // the indoor unit.
                BranchCombined branchCombined = Pipe1.m_NextDev as BranchCombined;
                Pipes.Add(branchCombined.m_ToIDU);
            }
            else
            {
                // Otherwise each outlet is added unless its downstream device is an XDev; with
                // Pipe1 to an indoor unit and Pipe2 to an XDev, only Pipe1 is added.
                if (Pipe1.m_NextDev.m_DevType != DevType.XDev)
                {
                    Pipes.Add(Pipe1);
                }

                if (Pipe2.m_NextDev.m_DevType != DevType.XDev)
                {
                    Pipes.Add(Pipe2);
                }
            }

        }

        #endregion

        #region 空调管路长度计算



        /// <summary>
        /// 计算IDU到其他设备的管长
        /// </summary>
        /// <param name="IDU">内机</param>
        /// <param name="IsNearestBranch">true: 考虑到分流器为止  false:考虑到主机为止</param>
        /// <param name="IsIncludeMainPipe">是否包含主管长计算</param>
        /// <param name="IsEquiveLength">true: 计算当量管长   false:不计算当量管长</param>
        /// <returns></returns>
        public double GetLengthFromIDUToOtherUnit(P_IDU IDU, bool IsNearestBranch, bool IsIncludeMainPipe, bool IsEquiveLength)
        {

            // Starts the walk with the indoor unit as the current device and its own upstream
            // device as the first hop.
            return GetLengthFromIDUToOtherUnit(IDU, IDU.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);

        }

        /// <summary>
        /// 计算IDU到其他设备的管长
        /// </summary>
        /// <param name="Dev">当前设备</param>
        /// <param name="UpstreamDev">上游设备</param>
        /// <param name="IsNearestBranch">true: 考虑到分流器为止  false:考虑到主机为止</param>
        /// <param name="IsIncludeMainPipe">是否包含主管长计算</param>
        /// <param name="IsEquiveLength">true: 计算当量管长   false:不计算当量管长</param>
        /// <returns></returns>
        private double GetLengthFromIDUToOtherUnit(BaseConnDev Dev, BaseConnDev UpstreamDev, bool IsNearestBranch, bool IsIncludeMainPipe, bool IsEquiveLength)
        {
            // Each call adds the pipe from UpstreamDev to Dev, then, unless IsNearestBranch is
            // set, moves one step further upstream. Equivalent length adds 0.5 per elbow and, for
            // a Y or combined branch, 0.5 for the fitting itself. Example with equivalent length
            // and main pipe: an indoor unit on a Y outlet of 2 m with 1 elbow gives 2 + 0.5 + 0.5
            // = 3.0; a main pipe of 5 m with 2 elbows adds 6.0, for 9.0 in all.
            double Length = 0;

            if (UpstreamDev is null)
            {
                // A device with no upstream link ends the walk and contributes 0.
                return 0;
            }
            switch (UpstreamDev.m_DevType)
            {
                // For a combined branch the m_ToIDU pipe is used whichever device the walk came
                // from, and it carries the fixed 0.5 fitting allowance as well as the elbows.
                case DevType.BranchYCombined:
                    //热回收BranchY
                    var branchCombined = UpstreamDev as BranchCombined;
                    Length += branchCombined.m_ToIDU.m_douLength.CalcValue;
                    if (IsEquiveLength)
                    {
                        Length += 0.5;
                        Length += branchCombined.m_ToIDU.m_iElbows * 0.5;
                    }
                    if (!IsNearestBranch)
                    {
                        Length += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.BranchY:
                    //常规BranchY
                    var branchY = UpstreamDev as BranchY;
                    // The outlet is found by reference equality with Dev; if neither outlet points
                    // back to Dev, no pipe length is added but the 0.5 fitting allowance still is
                    // under equivalent length.
                    if (branchY.m_Pipe1.m_NextDev == Dev)
                    {
                        Length += branchY.m_Pipe1.m_douLength.CalcValue;
                        if (IsEquiveLength)
                        {
                            Length += branchY.m_Pipe1.m_iElbows * 0.5;
                        }
                    }
                    if (branchY.m_Pipe2.m_NextDev == Dev)
                    {
                        Length += branchY.m_Pipe2.m_douLength.CalcValue;
                        if (IsEquiveLength)
                        {
                            Length += branchY.m_Pipe2.m_iElbows * 0.5;
                        }
                    }
                    if (IsEquiveLength)
                    {
                        Length += 0.5;
                    }
                    // With IsNearestBranch set, the walk stops after the first upstream device of
                    // any kind, converter or branch, and not only at a Y branch.
                    if (!IsNearestBranch)
                    {
                        Length += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert1:
                    var ModeCvert1 = UpstreamDev as ModeCvert1;
                    // A single-outlet converter has two candidate pipes: m_Pipe_Next when it
                    // points to Dev, otherwise m_Pipe1 with no check.
                    var ModeCvert1Pipe = ModeCvert1.m_Pipe_Next.m_NextDev == Dev ? ModeCvert1.m_Pipe_Next : ModeCvert1.m_Pipe1;
                    Length += ModeCvert1Pipe.m_douLength.CalcValue;
                    if (IsEquiveLength)
                    {
                        Length += ModeCvert1Pipe.m_iElbows * 0.5;
                        // The converter's own equivalent allowance comes from
                        // CalcModeCvertEquivalLength and is added only in equivalent-length mode.
                        Length += CalcModeCvertEquivalLength(ModeCvert1);
                    }
                    if (!IsNearestBranch)
                    {
                        Length += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert2:
                    var ModeCvert2 = UpstreamDev as ModeCvert2;

                    //BranchYCombined不是设备端的配管
                    if (Dev as BranchCombined is null)
                    {
                        // The pipe lengths are skipped when the walk came from a combined branch,
                        // because that hop has already counted the combined branch's m_ToIDU pipe;
                        // this matches AddPipe_ModeCvert, which lists m_ToIDU in place of the
                        // converter outlet.
                        if (ModeCvert2.m_Pipe_Next.m_NextDev == Dev)
                        {
                            Length += ModeCvert2.m_Pipe_Next.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert2.m_Pipe_Next.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert2.m_Pipe1.m_NextDev == Dev)
                        {
                            Length += ModeCvert2.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert2.m_Pipe1.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert2.m_Pipe2.m_NextDev == Dev)
                        {
                            Length += ModeCvert2.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert2.m_Pipe2.m_iElbows * 0.5;
                            }
                        }
                    }
                    // The converter's equivalent allowance is added even when the walk came from a
                    // combined branch and no pipe length was added in this step.
                    if (IsEquiveLength)
                    {
                        Length += CalcModeCvertEquivalLength(ModeCvert2);
                    }
                    if (!IsNearestBranch)
                    {
                        Length += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert4:
                    var ModeCvert4 = UpstreamDev as ModeCvert4;
                    //BranchYCombined不是设备端的配管
                    if (Dev as BranchCombined is null)
                    {
                        // Same matching as the 2-outlet converter, extended to four outlets; at
                        // most one of the checks is expected to match Dev, but any that do are all
                        // summed.
                        if (ModeCvert4.m_Pipe_Next.m_NextDev == Dev)
                        {
                            Length += ModeCvert4.m_Pipe_Next.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert4.m_Pipe_Next.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert4.m_Pipe1.m_NextDev == Dev)
                        {
                            Length += ModeCvert4.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert4.m_Pipe1.m_iElbows * 0.5;
                            }

                        }
                        if (ModeCvert4.m_Pipe2.m_NextDev == Dev)
                        {
                            Length += ModeCvert4.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert4.m_Pipe2.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert4.m_Pipe3.m_NextDev == Dev)
                        {
                            Length += ModeCvert4.m_Pipe3.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert4.m_Pipe3.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert4.m_Pipe4.m_NextDev == Dev)
                        {
                            Length += ModeCvert4.m_Pipe4.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert4.m_Pipe4.m_iElbows * 0.5;
                            }
                        }
                    }
                    if (IsEquiveLength)
                    {
                        Length += CalcModeCvertEquivalLength(ModeCvert4);
                    }
                    if (!IsNearestBranch)
                    {
                        Length += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                case DevType.ModeCvert8:
                    var ModeCvert8 = UpstreamDev as ModeCvert8;
                    //BranchYCombined不是设备端的配管
                    if (Dev as BranchCombined is null)
                    {
                        // Same matching again across m_Pipe_Next and eight outlets, skipped when
                        // Dev is a combined branch.
                        if (ModeCvert8.m_Pipe_Next.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe_Next.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe_Next.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe1.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe1.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe1.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe2.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe2.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe2.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe3.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe3.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe3.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe4.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe4.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe4.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe5.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe5.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe5.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe6.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe6.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe6.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe7.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe7.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe7.m_iElbows * 0.5;
                            }
                        }
                        if (ModeCvert8.m_Pipe8.m_NextDev == Dev)
                        {
                            Length += ModeCvert8.m_Pipe8.m_douLength.CalcValue;
                            if (IsEquiveLength)
                            {
                                Length += ModeCvert8.m_Pipe8.m_iElbows * 0.5;
                            }
                        }
                    }
                    if (IsEquiveLength)
                    {
                        Length += CalcModeCvertEquivalLength(ModeCvert8);
                    }
                    if (!IsNearestBranch)
                    {
                        Length += GetLengthFromIDUToOtherUnit(UpstreamDev, UpstreamDev.m_UpstreamDev, IsNearestBranch, IsIncludeMainPipe, IsEquiveLength);
                    }
                    break;
                // The main pipe ends the walk: there is no further recursive call. Length is
                // assigned rather than added, which gives the same result because Length is still
                // 0 in this call. With IsIncludeMainPipe false this step contributes 0.
                case DevType.MainPipe:
                    if (IsIncludeMainPipe)
                    {
                        var MainPipe = UpstreamDev as P_MainPipe;
                        Length = MainPipe.m_Pipe.m_douLength.CalcValue;
                        if (IsEquiveLength)
                        {
                            Length += MainPipe.m_Pipe.m_iElbows * 0.5;
                        }
                    }
                    break;


            }

            // Any upstream type not listed in the switch, such as a block valve, contributes 0 and
            // also ends the walk.
            return Length;
        }


        #endregion

        #region 热水设备属性

        /// <summary>
        /// InitCollection clears and refills _obWaterTank in place, so the setter and its
        /// UpdateProper call are not used there; only replacing the whole collection goes through
        /// it.
        /// </summary>
        public ObservableCollection<P_WaterTank> m_obWaterTank
        {
            get
            {
                return _obWaterTank;
            }
            set
            {
                UpdateProper(ref _obWaterTank, value);
            }
        }

        /// <summary>
        /// Heating room wrappers, rebuilt by InitCollection only when the hot water system has
        /// heating turned on.
        /// </summary>
        public ObservableCollection<P_HeatingRoom> m_obHeatingRoom
        {
            get { return _obHeatingRoom; }
            set
            {
                UpdateProper(ref _obHeatingRoom, value);
            }
        }
        /// <summary>
        /// Generator wrappers, rebuilt by InitCollection for every generator, with no flag to
        /// check.
        /// </summary>
        public ObservableCollection<P_HRGenerator> m_obGenerator
        {
            get { return _obGenerator; }
            set
            {
                UpdateProper(ref _obGenerator, value);
            }
        }
        /// <summary>
        /// The branch for generators is stored here; InitCollection does not set it.
        /// </summary>
        public BranchGenerator m_GeneratorBranch
        {
            get { return _GeneratorBranch; }
            set
            {
                UpdateProper(ref _GeneratorBranch, value);
            }
        }


        /// <summary>
        /// 三通阀
        /// </summary>
        public ObservableCollection<SanTong> m_SanTong
        {
            get
            {
                return _obSanTong;
            }
            set
            {
                UpdateProper(ref _obSanTong, value);
            }
        }
        #endregion

        #region 配置连接室内机

        /// <summary>
        /// 连接室内机
        /// </summary>
        /// <param name="Dev"></param>
        public void ConnIdrToBranchA(BaseConnDev Dev)
        {
            // Takes the first entry of m_obBranch as a plain Y branch; if that entry is not a
            // BranchY, the as cast gives null and the next line throws, so a BranchY must sit
            // first in the collection.
            BranchY Branch = m_obBranch[0] as BranchY;

            // Both directions of the link are set because the fall and length code reads
            // downstream through m_NextDev and upstream through m_UpstreamDev. An existing device
            // on m_Pipe2 is replaced without changing its own upstream link.
            Branch.m_Pipe2.m_NextDev = Dev;
            Dev.m_UpstreamDev = Branch;

            // Positioning runs after the link exists and starts from the branch's m_ReferPoisiton.
            PipingHelper.SetPosition_Idr(Branch, Branch.m_ReferPoisiton, true);

        }

        #endregion


        /// <summary>
        /// 初始化设备
        /// </summary>
        private void InitCollection(HRHotWaterSystem HWSys)
        {
            // Branches are cleared along with the rebuilt collections, so any piping built earlier
            // must be recreated after this call.
            m_obBranch.Clear();

            //实例化储水容器
            _obWaterTank.Clear();

            //遍历储水容器，转化为配管的实例化类
            if (HWSys.m_bHotWater)
            {
                // The tank collection is cleared before the flag check, so with hot water off it
                // ends empty rather than keeping older tanks.
                foreach (var item in HWSys.m_obWaterTanks)
                {
                    P_WaterTank p_WaterTank = new P_WaterTank();
                    // The wrapper keeps the source tank from the hot water model in m_WaterTank.
                    p_WaterTank.m_WaterTank = item;
                    _obWaterTank.Add(p_WaterTank);
                }
            }

            //实例化制暖换热设置
            _obHeatingRoom.Clear();
            if (HWSys.m_bHeating)
            {
                foreach (var item in HWSys.m_obHeatingRooms)
                {
                    // Heating room wrappers are built from the source room's m_heatroomEnergy
                    // alone, not from the room object.
                    P_HeatingRoom p_HeatingRoom = new P_HeatingRoom(item.m_heatroomEnergy);
                    _obHeatingRoom.Add(p_HeatingRoom);
                }
            }

            //实例化发电热回收单元
            _obGenerator.Clear();
            // Generators are converted with no flag check, so every generator in the model gets a
            // wrapper.
            foreach (var item in HWSys.m_obGenerator)
            {
                P_HRGenerator p_HRGenerator = new P_HRGenerator();
                p_HRGenerator.m_Generator = item;
                _obGenerator.Add(p_HRGenerator);
            }


        }
    }


}
