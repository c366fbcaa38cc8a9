/*
 * Removes junction devices from the indoor piping tree and swaps XDev placeholder nodes for real
 * devices. Devices are linked both ways: a parent's pipe holds m_NextDev and each child holds
 * m_UpstreamDev. Where the parent stays in the tree, the edits here keep both links in step.
 * Deleting a device puts a fresh XDev into the parent's freed slot, cuts the children loose as
 * separate trees, drops the device from m_obBranch or m_obModeCvert, and lays positions out again
 * through PipingHelper.GetRoot and SetPosition_Idr. IsXDevCanBeReplace tests a proposed swap and
 * gathers error codes in a Mes. ReplaceXDev and ReplaceAHUKIT carry out the swap at the
 * placeholder's point.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingSys
{
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        //删除选中的中间设备　接入式删除设备要重新计算所有要付配管接头的位置 
        private void DelBranch(BaseBranch DelBranch)
        {
            // Only a BranchY is handled here. Any other BaseBranch falls through unchanged and is
            // not removed from m_obBranch.
            if (DelBranch is BranchY)
            {
                BranchY DelBranchY = DelBranch as BranchY;

                if (DelBranchY != null)
                {
                    // The children are read and cut loose before the parent is touched, so each
                    // one becomes the top of its own tree. They then take no part in the layout of
                    // the tree that gets the placeholder.
                    BaseConnDev UpstreamDev = DelBranchY.m_UpstreamDev;
                    BaseConnDev PipeDev1 = DelBranchY.m_Pipe1.m_NextDev;
                    BaseConnDev PipeDev2 = DelBranchY.m_Pipe2.m_NextDev;
                    if (PipeDev1 != null) PipeDev1.m_UpstreamDev = null;
                    if (PipeDev2 != null) PipeDev2.m_UpstreamDev = null;

                    if (UpstreamDev != null)
                    {
                        // The XDev placeholder keeps the freed slot open, so a device can later be
                        // put back at that spot through ReplaceXDev.
                        XDev newDev = new XDev();

                        // Each parent type names its outlets differently, so there is one case per
                        // type. Multi-outlet parents find the slot by comparing each outlet with
                        // the deleted branch. The final else takes the last outlet, so if no
                        // earlier outlet matched, the last one is the one overwritten.
                        switch (UpstreamDev.m_DevType)
                        {
                            case DevType.MainPipe:
                                P_MainPipe pPipe = UpstreamDev as P_MainPipe;
                                pPipe.m_Pipe.m_NextDev = newDev;
                                newDev.m_UpstreamDev = pPipe;
                                break;
                            case DevType.BranchY:
                                BranchY uy = UpstreamDev as BranchY;

                                if (uy.m_Pipe1.m_NextDev.Equals(DelBranchY))
                                {
                                    uy.m_Pipe1.m_NextDev = newDev;
                                }
                                else
                                {
                                    uy.m_Pipe2.m_NextDev = newDev;
                                }

                                newDev.m_UpstreamDev = uy;
                                break;
                            case DevType.ModeCvert1:
                                ModeCvert1 um = UpstreamDev as ModeCvert1;
                                um.m_Pipe1.m_NextDev = newDev;
                                newDev.m_UpstreamDev = um;
                                break;
                            case DevType.ModeCvert2:
                                ModeCvert2 um2 = UpstreamDev as ModeCvert2;
                                if (um2.m_Pipe1.m_NextDev.Equals(DelBranchY))
                                {
                                    um2.m_Pipe1.m_NextDev = newDev;
                                }
                                else
                                {
                                    um2.m_Pipe2.m_NextDev = newDev;
                                }
                                newDev.m_UpstreamDev = um2;
                                break;
                            case DevType.ModeCvert4:
                                ModeCvert4 um4 = UpstreamDev as ModeCvert4;
                                if (um4.m_Pipe1.m_NextDev.Equals(DelBranchY))
                                {
                                    // The placeholder inherits the deleted branch's reference
                                    // position only when the branch sat on the first outlet of a
                                    // four- or eight-outlet converter. Every other placeholder
                                    // keeps the position a new XDev starts with.
                                    newDev.m_ReferPoisiton = DelBranchY.m_ReferPoisiton;
                                    um4.m_Pipe1.m_NextDev = newDev;
                                }
                                else if (um4.m_Pipe2.m_NextDev.Equals(DelBranchY))
                                {
                                    um4.m_Pipe2.m_NextDev = newDev;
                                }
                                else if (um4.m_Pipe3.m_NextDev.Equals(DelBranchY))
                                {
                                    um4.m_Pipe3.m_NextDev = newDev;
                                }
                                else
                                {
                                    um4.m_Pipe4.m_NextDev = newDev;
                                }
                                newDev.m_UpstreamDev = um4;
                                break;
                            case DevType.ModeCvert8:
                                ModeCvert8 um8 = UpstreamDev as ModeCvert8;
                                if (um8.m_Pipe1.m_NextDev.Equals(DelBranchY))
                                {
                                    newDev.m_ReferPoisiton = DelBranchY.m_ReferPoisiton;
                                    um8.m_Pipe1.m_NextDev = newDev;
                                }
                                else if (um8.m_Pipe2.m_NextDev.Equals(DelBranchY))
                                {
                                    um8.m_Pipe2.m_NextDev = newDev;
                                }
                                else if (um8.m_Pipe3.m_NextDev.Equals(DelBranchY))
                                {
                                    um8.m_Pipe3.m_NextDev = newDev;
                                }
                                else if (um8.m_Pipe4.m_NextDev.Equals(DelBranchY))
                                {
                                    um8.m_Pipe4.m_NextDev = newDev;
                                }
                                else if (um8.m_Pipe5.m_NextDev.Equals(DelBranchY))
                                {
                                    um8.m_Pipe5.m_NextDev = newDev;
                                }
                                else if (um8.m_Pipe6.m_NextDev.Equals(DelBranchY))
                                {
                                    um8.m_Pipe6.m_NextDev = newDev;
                                }
                                else if (um8.m_Pipe7.m_NextDev.Equals(DelBranchY))
                                {
                                    um8.m_Pipe7.m_NextDev = newDev;
                                }
                                else
                                {
                                    um8.m_Pipe8.m_NextDev = newDev;
                                }
                                newDev.m_UpstreamDev = um8;
                                break;
                            // For these parent types the placeholder is never linked. It stays a
                            // lone node, and the parent keeps its pointer to the deleted branch.
                            case DevType.BranchA:
                                break;
                            case DevType.BranchT4:
                                break;
                            case DevType.BranchT8:
                                break;
                            case DevType.BranchYCombined:
                                break;
                        }

                        // Layout reruns from the top of the tree that holds the placeholder. Every
                        // device under that root is placed again, with the placeholder standing in
                        // the deleted branch's slot.
                        BaseConnDev rootDev = PipingHelper.GetRoot(newDev);
                        PipingHelper.SetPosition_Idr(rootDev, rootDev.m_ReferPoisiton, true);
                    }

                    // These two calls run even when there is no upstream device. They use the
                    // detached children; a child that is null is skipped.
                    if (PipeDev1 != null)
                    {
                        // Each detached child's tree is laid out again from its own root, at that
                        // root's current reference position.
                        BaseConnDev Root1 = PipingHelper.GetRoot(PipeDev1);
                        PipingHelper.SetPosition_Idr(Root1, Root1.m_ReferPoisiton, true);
                    }
                    if (PipeDev2 != null)
                    {
                        BaseConnDev Root2 = PipingHelper.GetRoot(PipeDev2);
                        PipingHelper.SetPosition_Idr(Root2, Root2.m_ReferPoisiton, true);
                    }

                    // Removal from m_obBranch comes last. The branch object itself still holds its
                    // old outlet and upstream links.
                    m_obBranch.Remove(DelBranch);
                }
            }
        }
             
        //删除选中的中间设备　接入式删除设备要重新计算所有要付配管接头的位置 
        private void DelModeCvert(BaseModeCvert DelModeCvert)
        {
            // The placeholder is made up front because the upstream rewiring below hands it to
            // whichever parent held the converter. The final layout also starts from it.
            XDev UpStreamDev = new XDev();

            // The device chained on m_Pipe_Next is detached and its tree re-laid right away,
            // before the outlet ports are handled. It is the only downstream tree this method lays
            // out again.
            BaseConnDev src = DelModeCvert.m_Pipe_Next.m_NextDev;

            if (src != null)
            {
                //删除下游设备连接
                src.m_UpstreamDev = null;

                //重新计算
                BaseConnDev butt = PipingHelper.GetRoot(src);
                PipingHelper.SetPosition_Idr(butt, butt.m_ReferPoisiton, true);
            }

            // The per-type blocks cut the converter's outlet ports, taken in adjacent pairs (1-2,
            // 3-4, 5-6, 7-8). When both ports of a pair point to the same BranchCombined, that
            // combined branch is removed from m_obBranch. The device beyond its m_ToIDU is then
            // detached in place of the branch itself.
            if (DelModeCvert.m_DevType == DevType.ModeCvert1)
            {
                ModeCvert1 modecvert1 = DelModeCvert as ModeCvert1;

                BaseConnDev Pipe1 = modecvert1.m_Pipe1.m_NextDev;

                if (Pipe1 != null)
                    Pipe1.m_UpstreamDev = null;

            }
            else if (DelModeCvert.m_DevType == DevType.ModeCvert2)
            {
                ModeCvert2 modecvert2 = DelModeCvert as ModeCvert2;

                BaseConnDev Pipe1 = modecvert2.m_Pipe1.m_NextDev;
                BaseConnDev Pipe2 = modecvert2.m_Pipe2.m_NextDev;

                // Two empty ports compare equal as null, but null is not a BranchCombined. They go
                // to the else branch, where both null checks skip them.
                if (Pipe1 == Pipe2 && Pipe1 is BranchCombined)
                {
                    BranchCombined CommonPipe = Pipe1 as BranchCombined;
                    if (CommonPipe != null)
                    {
                        // The combined branch is dropped, so it is its downstream device that must
                        // lose its upstream link, not the branch.
                        CommonPipe.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(CommonPipe);
                    }
                }
                else
                {
                    if (Pipe1 != null) { Pipe1.m_UpstreamDev = null; }
                    if (Pipe2 != null) { Pipe2.m_UpstreamDev = null; }
                }
            }
            else if (DelModeCvert.m_DevType == DevType.ModeCvert4)
            {
                ModeCvert4 modecvert4 = DelModeCvert as ModeCvert4;
                BaseConnDev Pipe1 = modecvert4.m_Pipe1.m_NextDev;
                BaseConnDev Pipe2 = modecvert4.m_Pipe2.m_NextDev;
                BaseConnDev Pipe3 = modecvert4.m_Pipe3.m_NextDev;
                BaseConnDev Pipe4 = modecvert4.m_Pipe4.m_NextDev;

                if (Pipe1 == Pipe2 && Pipe1 is BranchCombined)
                {
                    BranchCombined CommonPipe = Pipe1 as BranchCombined;
                    if (CommonPipe != null)
                    {
                        CommonPipe.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(CommonPipe);
                    }
                }
                else
                {
                    if (Pipe1 != null) { Pipe1.m_UpstreamDev = null; }
                    if (Pipe2 != null) { Pipe2.m_UpstreamDev = null; }
                }

                // The second pair is tested on its own, so one converter can have a combined pair
                // on ports 1-2 and two separate devices on ports 3-4.
                if (Pipe3 == Pipe4 && Pipe3 is BranchCombined)
                {
                    BranchCombined CommonPipe = Pipe3 as BranchCombined;
                    if (CommonPipe != null)
                    {
                        CommonPipe.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(CommonPipe);
                    }
                }
                else
                {
                    if (Pipe3 != null) { Pipe3.m_UpstreamDev = null; }
                    if (Pipe4 != null) { Pipe4.m_UpstreamDev = null; }
                }

            }
            else if (DelModeCvert.m_DevType == DevType.ModeCvert8)
            {
                ModeCvert8 modecvert8 = DelModeCvert as ModeCvert8;
                BaseConnDev Pipe1 = modecvert8.m_Pipe1.m_NextDev;
                BaseConnDev Pipe2 = modecvert8.m_Pipe2.m_NextDev;
                BaseConnDev Pipe3 = modecvert8.m_Pipe3.m_NextDev;
                BaseConnDev Pipe4 = modecvert8.m_Pipe4.m_NextDev;
                BaseConnDev Pipe5 = modecvert8.m_Pipe5.m_NextDev;
                BaseConnDev Pipe6 = modecvert8.m_Pipe6.m_NextDev;
                BaseConnDev Pipe7 = modecvert8.m_Pipe7.m_NextDev;
                BaseConnDev Pipe8 = modecvert8.m_Pipe8.m_NextDev;

                // The eight-port converter repeats the same pair test four times, once for each
                // adjacent pair of ports.
                if (Pipe1 == Pipe2 && Pipe1 is BranchCombined)
                {
                    BranchCombined CommonPipe = Pipe1 as BranchCombined;
                    if (CommonPipe != null)
                    {
                        CommonPipe.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(CommonPipe);
                    }
                }
                else
                {
                    if (Pipe1 != null) { Pipe1.m_UpstreamDev = null; }
                    if (Pipe2 != null) { Pipe2.m_UpstreamDev = null; }
                }

                if (Pipe3 == Pipe4 && Pipe3 is BranchCombined)
                {
                    BranchCombined CommonPipe = Pipe3 as BranchCombined;
                    if (CommonPipe != null)
                    {
                        CommonPipe.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(CommonPipe);
                    }
                }
                else
                {
                    if (Pipe3 != null) { Pipe3.m_UpstreamDev = null; }
                    if (Pipe4 != null) { Pipe4.m_UpstreamDev = null; }
                }

                if (Pipe5 == Pipe6 && Pipe5 is BranchCombined)
                {
                    BranchCombined CommonPipe = Pipe5 as BranchCombined;
                    if (CommonPipe != null)
                    {
                        CommonPipe.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(CommonPipe);
                    }
                }
                else
                {
                    if (Pipe5 != null) { Pipe5.m_UpstreamDev = null; }
                    if (Pipe6 != null) { Pipe6.m_UpstreamDev = null; }
                }

                if (Pipe7 == Pipe8 && Pipe7 is BranchCombined)
                {
                    BranchCombined CommonPipe = Pipe7 as BranchCombined;
                    if (CommonPipe != null)
                    {
                        CommonPipe.m_ToIDU.m_NextDev.m_UpstreamDev = null;
                        m_obBranch.Remove(CommonPipe);
                    }
                }
                else
                {
                    if (Pipe7 != null) { Pipe7.m_UpstreamDev = null; }
                    if (Pipe8 != null) { Pipe8.m_UpstreamDev = null; }
                }
            }

            // The parent is rewired next. A BranchY gets the placeholder on whichever of its two
            // outlets held the converter, and a parent converter gets it on m_Pipe_Next. Any other
            // parent type is left pointing at the deleted converter.
            if (DelModeCvert.m_UpstreamDev is BranchY)
            {
                BranchY upstreamDev = DelModeCvert.m_UpstreamDev as BranchY;

                if (upstreamDev.m_Pipe1.m_NextDev == DelModeCvert)
                {
                    upstreamDev.m_Pipe1.m_NextDev = UpStreamDev;
                }
                else
                {
                    upstreamDev.m_Pipe2.m_NextDev = UpStreamDev;
                }

                UpStreamDev.m_UpstreamDev = upstreamDev;
            }
            else if (DelModeCvert.m_UpstreamDev is BaseModeCvert)
            {
                BaseModeCvert CommonPipe = DelModeCvert.m_UpstreamDev as BaseModeCvert;

                CommonPipe.m_Pipe_Next.m_NextDev = UpStreamDev;
                UpStreamDev.m_UpstreamDev = CommonPipe;
            }
            else if (DelModeCvert.m_UpstreamDev is P_MainPipe)
            {
                // The main-pipe case links its own new XDev, DirectXDev, to the pipe. UpStreamDev
                // is not linked on this path, and the final layout starts from that lone
                // placeholder.
                P_MainPipe CommonPipe = DelModeCvert.m_UpstreamDev as P_MainPipe;
                XDev DirectXDev = new XDev();
                CommonPipe.m_Pipe.m_NextDev = DirectXDev;
                DirectXDev.m_UpstreamDev = CommonPipe;
            }

            // The converter leaves m_obModeCvert before layout runs. Its own port and upstream
            // fields are not cleared.
            m_obModeCvert.Remove(DelModeCvert);

            //重新计算
            BaseConnDev buts = PipingHelper.GetRoot(UpStreamDev);
            // Layout reruns from the root found above the placeholder, which places the
            // placeholder in the freed slot.
            PipingHelper.SetPosition_Idr(buts, buts.m_ReferPoisiton, true);
        }

        /// <summary>
        /// 判断X设备是否能够被替换
        /// </summary>
        public bool IsXDevCanBeReplace(XDev xDev, BaseConnDev ReplacedDev, Mes mes)
        {
            // mes is cleared first, so only codes from this call remain. Not every rejection adds
            // a code, so a false result can come back with an empty mes.
            mes.Clear();

            // The flag starts true, and each failed check sets it false. Checks within a case are
            // not cut short, so one call can collect several error codes.
            bool IsCanBeReplace = true;

            //首先判断是否是与主配管和切换器相连
            if (!(xDev.m_UpstreamDev is P_MainPipe))
            {
                // A placeholder fed straight from a main pipe accepts any device without checks.
                // This switch runs only for other upstream devices.
                switch (ReplacedDev.m_DevType)
                {
                    case DevType.ModeCvert1:
                    case DevType.ModeCvert2:
                    case DevType.ModeCvert4:
                    case DevType.ModeCvert8:

                        // For a converter target, four things are tested: the converter rule, the
                        // series count, the series branch count and the series capacity. Each
                        // failure rejects the swap. P20025, P20026 and P20027 are added for the
                        // count, branch-count and capacity checks. The converter rule and the
                        // upstream-converter test reject without adding a code.
                        BaseModeCvert DestModecvert = ReplacedDev as BaseModeCvert;

                        //新切换器非直接接室内机， 不允许折现器级联.
                        if (!PipingHelper.IsModeCvertCanReplace(xDev))
                        { IsCanBeReplace = false; }

                        //是否超过从机串联最大个数
                        if (PipingHelper.IsOverModeCvertSeriesCounts(xDev, DestModecvert))
                        {
                            mes.Add(MesType.Error, "P20025");
                            IsCanBeReplace = false;
                        }

                        //是否超过从机串联最大分支数
                        if (PipingHelper.IsOverModeCvertSeriesBranchCount(xDev, DestModecvert))
                        {
                            mes.Add(MesType.Error, "P20026");
                            IsCanBeReplace = false;
                        }

                        //是否存在切换器上游设备
                        if (PipingHelper.IsExistModeCvertUpstream(xDev))
                        {
                            IsCanBeReplace = false;
                        }

                        //是否超过从机串联最大能力
                        if (PipingHelper.IsOverModeCvertSeriesCapaLimit(this, xDev, ReplacedDev))
                        {
                            mes.Add(MesType.Error, "P20027");
                            IsCanBeReplace = false;
                        }

                        break;

                    //替换为分歧
                    case DevType.BranchY:

                        // A placeholder sitting straight on a converter's pipe cannot become a
                        // BranchY, IDU, AHU kit or generator. Each of those cases opens with this
                        // same test.
                        if (PipingHelper.IsModeCvertPipeNextDev(xDev))
                        {
                            IsCanBeReplace = false;
                        }
                        else
                        {
                            BranchY destY = ReplacedDev as BranchY;

                            /*现在的判断只是针对目前的只有二级切换器存在
                             * 未来有可能会在一级切换器后直接接HR替换分歧器*/

                            //检验接入分歧之后所在切换器能力是否超过
                            if (PipingHelper.IsExistModeCvertUpstream(xDev))
                            {
                                //下游如果存在切换器 
                                if (PipingHelper.IsExistModeCvertDownstream(destY))
                                {
                                    // The branch is refused here only when a converter lies both
                                    // above the placeholder and below the new BranchY.
                                    IsCanBeReplace = false;
                                }
                            }

                            // TotalCapa sums the capacity under the new BranchY. That sum is
                            // checked against the upstream converter's IDU total limit, its
                            // generator limit and the branch limit at xDev. UpCvert is taken from
                            // xDev's direct upstream only.
                            Energy TotalCapa = HR_PipingSelectHelper.CalcDevTotalCapa(destY);
                            BaseModeCvert UpCvert = xDev.m_UpstreamDev as BaseModeCvert;

                            //切换器的总能力是否超过切换器能够实际安装的IDU总能力
                            if (HWHR_PipingCheckHelper.CheckModeCvertTotalCapOverLimit(UpCvert, TotalCapa))
                            {
                                IsCanBeReplace = false;
                            }

                            //切换器总的发电机能力是否超过切换器能够实际安装的发电机能力
                            if (HWHR_PipingCheckHelper.CheckModeCvertTotalGeneratorCapOverLimit(UpCvert, TotalCapa))
                            {
                                IsCanBeReplace = false;
                            }

                            //是否超过分支能力上限
                            if (HWHR_PipingCheckHelper.CheckModeCvertBranchCapOverLimit(xDev, TotalCapa))
                            {
                                IsCanBeReplace = false;
                            }
                        }

                        break;

                    case DevType.IDU:
                    case DevType.AHUKIT:

                        if (PipingHelper.IsModeCvertPipeNextDev(xDev))
                        {
                            IsCanBeReplace = false;
                        }
                        else
                        {
                            //IDU可以接入任意X设备处 Update by 20170816
                            P_IDU Dest_IDU = ReplacedDev as P_IDU;
                            // The lookup finds the device joined straight to a converter on the
                            // way up from xDev. If none is found, the method returns false at once
                            // and adds no code.
                            BaseConnDev _ModecvertDev = HWHR_PipingSelectHelper.FindDevConnModeCvertDirected(xDev);

                            if (_ModecvertDev == null)
                                return false;

                            BaseModeCvert modecvert = _ModecvertDev.m_UpstreamDev as BaseModeCvert;

                            // branchLimit is the converter's per-branch IDU capacity ceiling,
                            // compared below with the new unit's capacity.
                            double branchLimit = modecvert.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;

                            // Units above 28.14 are refused outright. A unit of exactly 28.14
                            // passes this test but also misses the strict range test below, so
                            // only the total, branch and series checks apply to it.
                            if (Dest_IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > 28.14)
                            {
                                IsCanBeReplace = false;
                            }
                            else
                            {
                                // Example: with branchLimit 14 and a unit of 20, 14 < 20 < 28.14,
                                // so the unit exceeds one branch's limit. It is refused if the
                                // device joined to the converter is a BranchY. Otherwise it is
                                // allowed only when the nearest converter above has enough
                                // combined branches. A unit of 10 skips this block.
                                if (branchLimit < Dest_IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue
                                  && Dest_IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue < 28.14)
                                {
                                    if (_ModecvertDev is BranchY)
                                    {
                                        IsCanBeReplace = false;
                                    }
                                    else
                                    {
                                        BaseModeCvert Cvert_RecentlyDn = HWHR_PipingSelectHelper.FindRecentlyModeCvert(xDev.m_UpstreamDev);

                                        //查询聚合枝数是否足够
                                        if (Cvert_RecentlyDn != null)
                                        {
                                            // Nothing earlier in the IDU case has cleared the
                                            // flag, so this assignment alone decides it here. The
                                            // checks after it can only clear it.
                                            IsCanBeReplace = HWHR_PipingSelectHelper.IsEnoughCombinedBranch(Cvert_RecentlyDn, xDev);
                                        }
                                        else
                                        {
                                            IsCanBeReplace = false;
                                        }
                                    }
                                }

                                /*检验接入IDU之后所在切换器能力是否超过切换器总能力, by 20170816*/
                                if (HWHR_PipingCheckHelper.CheckModeCvertTotalCapOverLimit(modecvert, Dest_IDU.m_IDU.m_IDUInfo.m_douUnitCapa))
                                {
                                    IsCanBeReplace = false;
                                }

                                //切换器总的能力是否超过切换器分支能力上限
                                if (HWHR_PipingCheckHelper.CheckModeCvertBranchCapOverLimit(xDev, Dest_IDU.m_IDU.m_IDUInfo.m_douUnitCapa))
                                {
                                    // Going over the branch limit rejects the swap only when xDev
                                    // is not fed directly by a converter. Under a converter, this
                                    // result is ignored.
                                    if (!(xDev.m_UpstreamDev is BaseModeCvert))
                                    { IsCanBeReplace = false; }
                                }

                                //判断串联总能力是否超过制限值
                                if (PipingHelper.IsOverModeCvertSeriesCapaLimit(this, xDev, ReplacedDev))
                                {
                                    // The series capacity check runs for every IDU that passed the
                                    // size test and adds P20027 when the series total is over its
                                    // limit.
                                    mes.Add(MesType.Error, "P20027");
                                    IsCanBeReplace = false;
                                }
                            }
                        }

                        break;

                    case DevType.HRGenerator:

                        if (PipingHelper.IsModeCvertPipeNextDev(xDev))
                        {
                            IsCanBeReplace = false;
                        }
                        else
                        {
                            P_HRGenerator Dest_HRGen = ReplacedDev as P_HRGenerator;

                            BaseConnDev ModecvertDev = HWHR_PipingSelectHelper.FindDevConnModeCvertDirected(xDev);

                            // As in the IDU case, finding no device joined to a converter returns
                            // false at once with no code added.
                            if (ModecvertDev == null) return false;

                            BaseModeCvert _UpCvert = ModecvertDev.m_UpstreamDev as BaseModeCvert;

                            // _branchlimit is the per-branch generator ceiling of the converter
                            // found through the lookup, not of xDev's direct upstream.
                            double _branchlimit = _UpCvert.m_ModeConverter.m_MaxGeneratorCapaOfBranch.CalcValue;

                            // A generator needs xDev fed directly by a converter. Example: with a
                            // limit of 10, power 15 lies in (10, 20] and triggers the
                            // combined-branch check. Power 25 skips that check and is judged only
                            // by the total generator and series checks below. If no nearest
                            // converter is found, the flag is left as it is.
                            if (!(xDev.m_UpstreamDev is BaseModeCvert))
                            {
                                IsCanBeReplace = false;
                            }
                            else if (_branchlimit < Dest_HRGen.m_Generator.m_power.CalcValue
                           && Dest_HRGen.m_Generator.m_power.CalcValue <= _branchlimit * 2)
                            {
                                BaseModeCvert Cvert_RecentlyDn = HWHR_PipingSelectHelper.FindRecentlyModeCvert(xDev.m_UpstreamDev);

                                //查询聚合枝数是否足够
                                if (Cvert_RecentlyDn != null)
                                {
                                    IsCanBeReplace = HWHR_PipingSelectHelper.IsEnoughCombinedBranch(Cvert_RecentlyDn, xDev);
                                }
                            }

                            //切换器总的发电机能力是否超过切换器能够实际安装的发电机能力
                            if (HWHR_PipingCheckHelper.CheckModeCvertTotalGeneratorCapOverLimit(_UpCvert, Dest_HRGen.m_Generator.m_power))
                            {
                                IsCanBeReplace = false;
                            }

                            //判断串联总能力是否超过制限值
                            if (PipingHelper.IsOverModeCvertSeriesCapaLimit(this, xDev, ReplacedDev))
                            {
                                mes.Add(MesType.Error, "P20027");
                                IsCanBeReplace = false;
                            }
                        }

                        break;

                    default:

                        // Target types with no case of their own, BranchA among them, pass without
                        // checks.
                        IsCanBeReplace = true;

                        break;
                }
            }

            return IsCanBeReplace;
        }

        /// <summary>
        /// 替换 X设备 成为 目标设备
        /// </summary>
        public BaseConnDev ReplaceXDev(XDev Dev, BaseConnDev ReplacedDev)
        {
            // A new Point is built from the placeholder's coordinates, so the replacement takes
            // the spot the XDev held.
            ReplacedDev.m_ReferPoisiton = new Point(Dev.m_ReferPoisiton.X, Dev.m_ReferPoisiton.Y);

            BaseConnDev resultDev = null;

            // Each branch casts to the concrete type, so overload resolution binds the call to the
            // ReplaceXDev overload declared for that type rather than to this one.
            if (ReplacedDev is BranchY)
            {
                BranchY destbranchY = ReplacedDev as BranchY;
                if (destbranchY != null)
                {
                    resultDev = ReplaceXDev(Dev, destbranchY);
                }
            }
            else if (ReplacedDev is P_IDU)
            {
                P_IDU destP_IDU = ReplacedDev as P_IDU;
                if (destP_IDU != null)
                {
                    resultDev = ReplaceXDev(Dev, destP_IDU);
                }
            }
            else if (ReplacedDev.m_DevType == DevType.AHUKIT)
            {
                P_AHUKIT destAHUKIT = ReplacedDev as P_AHUKIT;
                if (destAHUKIT != null)
                {
                    // The AHU kit gets new liquid and low-side gas pipes before it is handed on.
                    // ReplaceAHUKIT does the same.
                    destAHUKIT.m_PipeLiquidToAHU = new CuPipe();
                    destAHUKIT.m_PipeGaseLowToAHU = new CuPipe();

                    resultDev = ReplaceXDev(Dev, destAHUKIT);
                }
            }
            else if (ReplacedDev is BaseModeCvert)
            {
                BaseModeCvert destModeCvert = ReplacedDev as BaseModeCvert;

                resultDev = ReplaceXDev(Dev, destModeCvert);
            }
            else if (ReplacedDev is P_HRGenerator)
            {
                P_HRGenerator destGenerator = ReplacedDev as P_HRGenerator;

                if (destGenerator != null)
                {
                    resultDev = ReplaceXDev(Dev, destGenerator);
                }
            }

            // Layout runs from the new device itself, not from the tree root, at the point copied
            // from the placeholder.
            PipingHelper.SetPosition_Idr(resultDev, resultDev.m_ReferPoisiton, true);

            return resultDev;
        }

        /// <summary>
        /// 替换 AHU_KIT
        /// </summary>
        public BaseConnDev ReplaceAHUKIT(BaseConnDev Dev, BaseConnDev ReplacedDev)
        {
            XDev xDev = new XDev();
            xDev.m_UpstreamDev = Dev.m_UpstreamDev;

            ReplacedDev.m_ReferPoisiton = new Point(Dev.m_ReferPoisiton.X, Dev.m_ReferPoisiton.Y);

            BaseConnDev resultDev = null;

            // Only a P_AHUKIT target is replaced. It gets fresh pipes, and the result is laid out
            // from the position copied from Dev.
            P_AHUKIT destAHUKIT = ReplacedDev as P_AHUKIT;
            if (destAHUKIT != null)
            {
                destAHUKIT.m_PipeLiquidToAHU = new CuPipe();
                destAHUKIT.m_PipeGaseLowToAHU = new CuPipe();

                resultDev = ReplaceAHUXDev(xDev, destAHUKIT);
            }

            PipingHelper.SetPosition_Idr(resultDev, resultDev.m_ReferPoisiton, true);

            return resultDev;
        }
    }
}
