/*
 * Estimates the drawing size of a heat-recovery piping layout by walking the device tree downward
 * from a starting connection device. The width routine gives each device type a fixed amount and,
 * at a split, takes the wider of the two branches, so width grows along the widest path. The
 * height routine adds the heights of sibling branches so they stack, gives fixed heights to end
 * devices, and sends each outlet of a parallel ModeCvert4 or ModeCvert8 through
 * CalculateModeCvertPipe. That helper shares two BranchCombined references across the outlets, so
 * a combined branch reached by consecutive outlets is counted once. Each single-argument overload
 * starts its recursion with a previous value of zero.
 */
using System;
using VRFProject.Piping;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFSelector.Common
{
    public partial class OutPutHWHeatRecovery
    {
        #region 双向回收计算尺寸

        /// <summary>
        /// Width entry point: starts the recursive width walk at baseConnDev with a previous width
        /// of zero.
        /// </summary>
        private int CalculatePipingWidth_HeatRec(BaseConnDev baseConnDev)
        {
            try
            {
                return CalculatePipingWidth_HeatRec(baseConnDev, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the width of the subtree rooted at baseConnDev. The width is the amount the
        /// device's own type adds, plus the larger child width when the device splits. Example: a
        /// BranchY whose two pipes each end at an IDU gives 100 + max(50, 50) = 150, because an IDU
        /// under a BranchY adds 50.
        /// </summary>
        private int CalculatePipingWidth_HeatRec(BaseConnDev baseConnDev, int preWidth)
        {
            try
            {
                int width = 0;
                BranchY branchY;
                P_HRGenerator heatRecovery;
                int width1;
                int width2;
                SanTong santong;
                // Device types with no case here, such as ODU or BranchT4, add nothing and end the
                // walk.
                switch (baseConnDev.m_DevType)
                {
                    case DevType.IDU:
                        // An IDU's width depends only on the type of its upstream device, so
                        // m_UpstreamDev must be set. Only a BranchY parent adds 50, and every
                        // other listed parent leaves the IDU at zero width.
                        switch (baseConnDev.m_UpstreamDev.m_DevType)
                        {
                            case DevType.IDU:
                            case DevType.BranchT4:
                                break;
                            case DevType.BranchY:
                                width += 50;
                                break;
                            case DevType.BranchYCombined:
                            case DevType.WaterTank:
                            case DevType.ModeCvert1:
                            case DevType.ModeCvert2:
                            case DevType.ModeCvert4:
                            case DevType.ModeCvert8:
                            case DevType.HRGenerator:
                            case DevType.SanTong:
                            case DevType.HeatingRoom:
                            case DevType.XDev:
                                break;
                        }
                        break;
                    case DevType.BranchY:
                        // A BranchY adds 100 for itself plus the wider of its two downstream
                        // subtrees. The subtree widths are not added together.
                        width += 100;
                        branchY = (BranchY)baseConnDev;
                        width1 = CalculatePipingWidth_HeatRec(branchY.m_Pipe1.m_NextDev, 0);
                        width2 = CalculatePipingWidth_HeatRec(branchY.m_Pipe2.m_NextDev, 0);
                        width += width1 > width2 ? width1 : width2;
                        break;
                    case DevType.BranchYCombined:
                        BranchCombined branchCombined;
                        branchCombined = (BranchCombined)baseConnDev;
                        // A combined branch adds no width of its own and passes straight through
                        // to the device on its m_ToIDU pipe.
                        width += CalculatePipingWidth_HeatRec(branchCombined.m_ToIDU.m_NextDev, 0);
                        break;
                    case DevType.HRGenerator:
                        // A heat-recovery generator adds 150 plus the width of whatever hangs off
                        // its water pipe.
                        width += 150;
                        heatRecovery = (P_HRGenerator)baseConnDev;
                        width += CalculatePipingWidth_HeatRec(heatRecovery.m_WaterPipe.m_NextDev, 0);
                        break;
                    case DevType.SanTong:
                        // A SanTong uses the same rule as BranchY on its two water pipes: 100 plus
                        // the larger subtree width.
                        width += 100;
                        santong = (SanTong)baseConnDev;
                        width1 = CalculatePipingWidth_HeatRec(santong.m_WaterPipe1.m_NextDev, 0);
                        width2 = CalculatePipingWidth_HeatRec(santong.m_WaterPipe2.m_NextDev, 0);
                        width += width1 > width2 ? width1 : width2;
                        break;
                    case DevType.WaterTank:
                    case DevType.HeatingRoom:
                        // Water tanks and heating rooms are end devices here: they add a fixed 50
                        // and nothing below them is visited.
                        width += 50;
                        break;
                    case DevType.XDev:
                        break;
                }
                return width;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Height entry point: starts the recursive height walk at baseConnDev with a previous
        /// height of zero.
        /// </summary>
        private int CalculatePipingHeight_HeatRec(BaseConnDev baseConnDev)
        {
            try
            {
                return CalculatePipingHeight_HeatRec(baseConnDev, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the height of the subtree rooted at baseConnDev. Unlike width, the heights of
        /// sibling subtrees are added, so branches stack. preHeight is the height the caller has
        /// already counted, and it changes the result for IDUs under parallel ModeCvert4 or
        /// ModeCvert8 and for combined branches under those converters.
        /// </summary>
        private int CalculatePipingHeight_HeatRec(BaseConnDev baseConnDev, int preHeight)
        {
            try
            {
                int height = 0;
                BranchY branchY;
                BranchCombined branchCombined;
                ModeCvert1 modeCvert1;
                ModeCvert2 modeCvert2;
                ModeCvert4 modeCvert4;
                ModeCvert8 modeCvert8;
                P_HRGenerator heatRecovery;
                int height1;
                SanTong santong;

                switch (baseConnDev.m_DevType)
                {
                    case DevType.IDU:
                        // As in the width walk, an IDU's height is chosen by the type of its
                        // upstream device. Parents not listed, and the listed ones that only
                        // break, give zero.
                        switch (baseConnDev.m_UpstreamDev.m_DevType)
                        {
                            case DevType.IDU:
                            case DevType.ODU:
                                break;
                            case DevType.BranchY:
                                height += 50;
                                break;
                            case DevType.BranchT4:
                                break;
                            case DevType.BranchT8:
                                break;
                            case DevType.BranchYCombined:
                                height += 100;
                                break;

                            // ModeCvert1 and ModeCvert2 parents give an IDU 50 in both series and
                            // parallel mode.
                            case DevType.ModeCvert1:
                                ModeCvert1 modeCvert11 = (ModeCvert1)baseConnDev.m_UpstreamDev;
                                if (modeCvert11.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    height += 50;
                                }
                                else
                                {
                                    height += 50;
                                }

                                break;
                            case DevType.ModeCvert2:
                                ModeCvert2 modeCvert21 = (ModeCvert2)baseConnDev.m_UpstreamDev;
                                if (modeCvert21.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    height += 50;
                                }
                                else
                                {
                                    height += 50;
                                }

                                break;
                            case DevType.ModeCvert4:
                                ModeCvert4 modeCvert41 = (ModeCvert4)baseConnDev.m_UpstreamDev;
                                if (modeCvert41.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    // Under a parallel ModeCvert4 or ModeCvert8, the IDU height is
                                    // assigned rather than added. It is 150 while preHeight is
                                    // below 150 and 100 after that. Example: preHeight 0 gives
                                    // 150, and preHeight 200 gives 100.
                                    if (preHeight < 150)
                                    {
                                        height = 150;
                                    }
                                    else
                                    {
                                        height = 100;
                                    }
                                }
                                else
                                {
                                    height += 50;
                                }

                                break;
                            case DevType.ModeCvert8:
                                ModeCvert8 modeCvert81 = (ModeCvert8)baseConnDev.m_UpstreamDev;
                                if (modeCvert81.m_ModeCvertType == ModeCvertType.Parallel)
                                {
                                    if (preHeight < 150)
                                    {
                                        height = 150;
                                    }
                                    else
                                    {
                                        height = 100;
                                    }
                                }
                                else
                                {
                                    height += 50;
                                }

                                break;
                            case DevType.WaterTank:
                                height += 100;
                                break;
                            case DevType.HeatingRoom:
                                height += 100;
                                break;
                            case DevType.HRGenerator:
                                heatRecovery = (P_HRGenerator)baseConnDev;
                                height1 = CalculatePipingHeight_HeatRec(heatRecovery.m_WaterPipe.m_NextDev);
                                height += height1 <= 100 ? 100 : height1;
                                break;

                            case DevType.Generator:
                            case DevType.Translator:
                                break;
                            case DevType.SanTong:
                                santong = (SanTong)baseConnDev;
                                int upSanTongHeight = 0;
                                upSanTongHeight += CalculatePipingHeight_HeatRec(santong.m_WaterPipe1.m_NextDev);
                                upSanTongHeight += CalculatePipingHeight_HeatRec(santong.m_WaterPipe2.m_NextDev);
                                height += upSanTongHeight <= 50 ? 50 : upSanTongHeight;
                                break;
                            case DevType.XDev:
                                break;
                        }
                        break;
                    case DevType.ODU:
                        break;
                    case DevType.BranchY:
                        branchY = (BranchY)baseConnDev;
                        // A BranchY adds no height of its own. Its two subtrees are added, and the
                        // second call receives the running height after the first. Example: two
                        // IDUs under the BranchY give 50 + 50 = 100.
                        height += CalculatePipingHeight_HeatRec(branchY.m_Pipe1.m_NextDev, height);
                        height += CalculatePipingHeight_HeatRec(branchY.m_Pipe2.m_NextDev, height);
                        break;
                    case DevType.BranchT4:
                        // Four-way and eight-way branches take a fixed 200 and their children are
                        // not visited.
                        height += 200;
                        break;
                    case DevType.BranchT8:
                        height += 200;
                        break;
                    case DevType.BranchYCombined:
                        branchCombined = (BranchCombined)baseConnDev;
                        // A combined branch gets height only when its upstream device is
                        // ModeCvert2, ModeCvert4 or ModeCvert8. Under any other parent it returns
                        // 0.
                        switch (baseConnDev.m_UpstreamDev.m_DevType)
                        {
                            case DevType.ModeCvert2:
                                height += CalculatePipingHeight_HeatRec(branchCombined.m_ToIDU.m_NextDev, height);
                                // Under a ModeCvert2, a combined branch is never shorter than 100.
                                if (height <= 100)
                                {
                                    height = 100;
                                }

                                break;
                            case DevType.ModeCvert4:
                            case DevType.ModeCvert8:
                                // Under ModeCvert4 or ModeCvert8, the branch adds 50 plus its
                                // subtree. If that subtree is a single IDU and the total does not
                                // exceed preHeight, the whole result becomes 0. Example: preHeight
                                // 200, and the IDU adds 100 under a combined parent, so the total
                                // is 150, which is at most 200 and becomes 0.
                                height += 50;
                                height += CalculatePipingHeight_HeatRec(branchCombined.m_ToIDU.m_NextDev, height);
                                if (branchCombined.m_ToIDU.m_NextDev.m_DevType == DevType.IDU)
                                {
                                    if (height <= preHeight)
                                    {
                                        height = 0;
                                    }
                                }

                                break;
                        }
                        break;
                    case DevType.ModeCvert1:
                        modeCvert1 = (ModeCvert1)baseConnDev;
                        // A ModeCvert1 counts the subtree on its first pipe. In series mode it
                        // also stacks the subtree on m_Pipe_Next, which is the next converter in
                        // the chain.
                        height += CalculatePipingHeight_HeatRec(modeCvert1.m_Pipe1.m_NextDev);
                        if (modeCvert1.m_ModeCvertType == ModeCvertType.Series)
                        {
                            height += CalculatePipingHeight_HeatRec(modeCvert1.m_Pipe_Next.m_NextDev);
                        }

                        break;
                    case DevType.ModeCvert2:
                        modeCvert2 = (ModeCvert2)baseConnDev;
                        // A ModeCvert2 counts only its first pipe when that pipe reaches a
                        // combined branch, and otherwise adds both outlet subtrees. Series mode
                        // then also adds the subtrees of pipe 2 and of m_Pipe_Next.
                        if (modeCvert2.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined)
                        {
                            height += CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe1.m_NextDev);
                        }
                        else
                        {
                            height += CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe1.m_NextDev);
                            height += CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe2.m_NextDev);
                        }

                        if (modeCvert2.m_ModeCvertType == ModeCvertType.Series)
                        {
                            height += CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe2.m_NextDev);
                            height += CalculatePipingHeight_HeatRec(modeCvert2.m_Pipe_Next.m_NextDev);
                        }

                        break;
                    case DevType.ModeCvert4:
                        modeCvert4 = (ModeCvert4)baseConnDev;
                        // A series ModeCvert4 takes a fixed 150 and stacks only its last outlet
                        // (pipe 4) and the next converter. A parallel one walks all four outlets
                        // in order and adds 50 at the end.
                        if (modeCvert4.m_ModeCvertType == ModeCvertType.Series)
                        {
                            height += 150;
                            height += CalculatePipingHeight_HeatRec(modeCvert4.m_Pipe4.m_NextDev);
                            height += CalculatePipingHeight_HeatRec(modeCvert4.m_Pipe_Next.m_NextDev);
                        }
                        else
                        {
                            // These two references are shared by reference across all outlet
                            // calls. The first records the last combined branch already counted,
                            // and the second the one the current outlet reached.
                            BranchCombined preCombined1 = null;
                            BranchCombined preCombined2 = null;

                            // Each outlet receives the running height as preHeight, so an IDU
                            // outlet that fits within the height already counted adds nothing.
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe1, ref preCombined1, ref preCombined2, height,
                                1);
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe2, ref preCombined1, ref preCombined2, height,
                                2);
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe3, ref preCombined1, ref preCombined2, height,
                                3);
                            height += CalculateModeCvertPipe(modeCvert4.m_Pipe4, ref preCombined1, ref preCombined2, height,
                                4);

                            height += 50;
                        }

                        break;
                    case DevType.ModeCvert8:
                        modeCvert8 = (ModeCvert8)baseConnDev;
                        if (modeCvert8.m_ModeCvertType == ModeCvertType.Series)
                        {
                            // A series ModeCvert8 takes a fixed 350 and stacks its last outlet
                            // (pipe 8) plus the next converter. Parallel mode walks all eight
                            // outlets the same way as ModeCvert4.
                            height += 350;
                            height += CalculatePipingHeight_HeatRec(modeCvert8.m_Pipe8.m_NextDev);
                            height += CalculatePipingHeight_HeatRec(modeCvert8.m_Pipe_Next.m_NextDev);
                        }
                        else
                        {
                            BranchCombined preCombined1 = null;
                            BranchCombined preCombined2 = null;

                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe1, ref preCombined1, ref preCombined2, height,
                                1);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe2, ref preCombined1, ref preCombined2, height,
                                2);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe3, ref preCombined1, ref preCombined2, height,
                                3);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe4, ref preCombined1, ref preCombined2, height,
                                4);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe5, ref preCombined1, ref preCombined2, height,
                                5);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe6, ref preCombined1, ref preCombined2, height,
                                6);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe7, ref preCombined1, ref preCombined2, height,
                                7);
                            height += CalculateModeCvertPipe(modeCvert8.m_Pipe8, ref preCombined1, ref preCombined2, height,
                                8);

                            height += 50;
                        }

                        break;
                    case DevType.WaterTank:
                        // Water tanks and heating rooms take a fixed 100 and end the walk.
                        height += 100;
                        break;
                    case DevType.HeatingRoom:
                        height += 100;
                        break;
                    case DevType.HRGenerator:
                        heatRecovery = (P_HRGenerator)baseConnDev;
                        // A generator is at least 100 high: the result is its water-pipe subtree
                        // height or 100, whichever is larger. Example: a subtree of 150 gives 150,
                        // and a subtree of 50 gives 100.
                        height1 = CalculatePipingHeight_HeatRec(heatRecovery.m_WaterPipe.m_NextDev);
                        height += height1 <= 100 ? 100 : height1;
                        break;
                    case DevType.Generator:
                    case DevType.Translator:
                        break;
                    case DevType.SanTong:
                        santong = (SanTong)baseConnDev;
                        int curSanTongHeight = 0;
                        // A SanTong adds its two water-pipe subtrees and keeps a floor of 50.
                        // Example: 0 and 0 gives 50, and 100 and 50 gives 150.
                        curSanTongHeight += CalculatePipingHeight_HeatRec(santong.m_WaterPipe1.m_NextDev);
                        curSanTongHeight += CalculatePipingHeight_HeatRec(santong.m_WaterPipe2.m_NextDev);
                        height += curSanTongHeight <= 50 ? 50 : curSanTongHeight;
                        break;
                    case DevType.XDev:
                        // An XDev takes 50 in height, although it adds no width in the width walk.
                        height += 50;
                        break;
                }
                return height;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the height added by one outlet pipe of a parallel ModeCvert4 or ModeCvert8.
        /// cupeNum is the 1-based outlet number, and preHeight is the converter's running height.
        /// The two ref arguments carry the last counted combined branch from one outlet call to the
        /// next, so the caller must pass the same variables to every outlet in order.
        /// </summary>
        private int CalculateModeCvertPipe(CuPipe cuPipe, ref BranchCombined modeCver4_Combined_Pre, ref BranchCombined modeCver4_Combined_Cur,
            int preHeight,
            int cupeNum)
        {
            int height = 0;
            if (cuPipe.m_NextDev.m_DevType == DevType.BranchYCombined)
            {
                BranchCombined branch_Combined = (BranchCombined)cuPipe.m_NextDev;
                // When a combined branch leads to a generator, only odd outlets (1, 3, 5, 7) get
                // height and even outlets get 0. Outlet 1 gets 350 and other odd outlets get 150.
                // Both values rise by 50 when the generator's water pipe leads to a SanTong.
                if (branch_Combined.m_ToIDU.m_NextDev.m_DevType == DevType.HRGenerator)
                {
                    if ((cupeNum == 1 || cupeNum == 3 || cupeNum == 5 || cupeNum == 7))
                    {
                        P_HRGenerator hrGenerrator = (P_HRGenerator)branch_Combined.m_ToIDU.m_NextDev;
                        if (cupeNum == 1)
                        {
                            if (hrGenerrator.m_WaterPipe.m_NextDev.m_DevType == DevType.SanTong)
                            {
                                height = 400;
                            }
                            else
                            {
                                height = 350;
                            }
                        }
                        else
                        {
                            if (hrGenerrator.m_WaterPipe.m_NextDev.m_DevType == DevType.SanTong)
                            {
                                height = 200;
                            }
                            else
                            {
                                height = 150;
                            }
                        }
                    }
                    else
                    {
                        height = 0;
                    }
                }
                else
                {
                    // Any other combined branch is walked only when it is not the branch recorded
                    // by the previous outlet call, compared by m_GuidSelf. Example: outlets 1 and
                    // 2 both reach combined branch G; outlet 1 walks G and outlet 2 returns 0. The
                    // comparison is with the most recently recorded branch only.
                    modeCver4_Combined_Cur = branch_Combined;

                    if (modeCver4_Combined_Pre == null || modeCver4_Combined_Cur.m_GuidSelf != modeCver4_Combined_Pre.m_GuidSelf)
                    {
                        modeCver4_Combined_Pre = modeCver4_Combined_Cur;
                        height += CalculatePipingHeight_HeatRec(cuPipe.m_NextDev, preHeight);
                    }
                }
            }
            else if (cuPipe.m_NextDev.m_DevType == DevType.HRGenerator)
            {
                // A generator reached directly uses the same 350/400 and 150/200 values, but every
                // outlet number gets them, not only odd ones.
                P_HRGenerator hrGenerrator = (P_HRGenerator)cuPipe.m_NextDev;
                if (cupeNum == 1)
                {
                    if (hrGenerrator.m_WaterPipe.m_NextDev.m_DevType == DevType.SanTong)
                    {
                        height = 400;
                    }
                    else
                    {
                        height = 350;
                    }
                }
                else
                {
                    if (hrGenerrator.m_WaterPipe.m_NextDev.m_DevType == DevType.SanTong)
                    {
                        height = 200;
                    }
                    else
                    {
                        height = 150;
                    }
                }
            }
            else
            {
                // XDev outlets add 0. An IDU outlet whose height does not exceed preHeight also
                // adds 0. Example: on a parallel ModeCvert4 with preHeight 0, outlet 1's IDU gives
                // 150. On the next outlet, preHeight is 150, so the IDU gives 100, which is at
                // most 150 and returns 0.
                if (cuPipe.m_NextDev.m_DevType != DevType.XDev)
                {
                    height += CalculatePipingHeight_HeatRec(cuPipe.m_NextDev, preHeight);
                    if (cuPipe.m_NextDev.m_DevType == DevType.IDU)
                    {
                        if (height <= preHeight)
                        {
                            height = 0;
                        }
                    }
                }
            }

            return height;
        }

        #endregion
    }
}
