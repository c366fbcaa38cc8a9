/*
 * Swaps an XDev node in the piping tree for an indoor unit (P_IDU) or a generator (P_HRGenerator)
 * by relinking the pipe of the XDev's parent to the new device. Each method first copies tempX's
 * parent into the new device's m_UpstreamDev and then calls
 * HR_PipingSelectHelper.FindDevConnModeCvertDirected on that device. It reads the per-branch
 * capacity limit of the mode converter above the device that the search returns. The device's
 * capacity then picks the path: relink a single converter or Y-branch pipe, or take a
 * larger-device path that updates or builds a BranchCombined spanning two converter pipes. Unless
 * the search finds nothing, each method returns PipingHelper.GetRoot(tempX).
 */
using System;
using System.Windows;
using VRFProject.Piping.Helper;

namespace VRFProject.Piping.PipingSys
{
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        #region ReplaceAHUXDev

        /// <summary>
        /// Unlike ReplaceXDev, this method picks the parent pipe by comparing the P_IDU already on
        /// each pipe with IDU through IsPIDUEqual. It updates a pipe that holds an entry with the
        /// same GUID, not one that holds tempX. tempX supplies only the parent and the starting
        /// point for GetRoot, and it is never written to. Returns null when the search finds no
        /// device.
        /// </summary>
        public PipingComponent.BaseConnDev ReplaceAHUXDev(PipingComponent.Device.XDev tempX, PipingComponent.Device.P_IDU IDU)
        {
            // The search below is given IDU, so its parent link is set first. This assignment is
            // not undone when the method returns null.
            IDU.m_UpstreamDev = tempX.m_UpstreamDev;

            /// 设置转换器上游设备，引用关系深度优先搜索
            PipingComponent.BaseConnDev tempDevice = HR_PipingSelectHelper.FindDevConnModeCvertDirected(IDU);
            // Nothing else is rewired on this exit, and the caller gets null instead of a root.
            if (tempDevice == null)
                return null;

            // Precondition: the found device's parent must be a BaseModeCvert. Any other type
            // makes the as-cast yield null, and the next line then throws NullReferenceException.
            PipingComponent.BaseModeCvert tempModeCvert = tempDevice.m_UpstreamDev as PipingComponent.BaseModeCvert;

            // This converter limit is compared with IDU's unit capacity through CalcValue to
            // choose the rewiring path below.
            VRFCommon.Units.Energy maxIDUCapaofBranch = tempModeCvert.m_ModeConverter.m_MaxIDUCapaOfBranch;

            // Example with a limit of 14.0: capacity 9.0 takes this branch, and 20.0 goes to the
            // else-if. Capacity 30.0 is above 28.14 and matches neither, so no pipe changes and
            // only the parent link set above remains.
            if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= maxIDUCapaofBranch.CalcValue)
            {
                // The switch is on the parent's device type. Types not listed fall to default and
                // leave every pipe untouched.
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case Enum.DevType.BranchY:
                        // Both pipes are tested independently, so if both hold a P_IDU with IDU's
                        // GUID, both are replaced. No converter check is made for a Y-branch.
                        PipingComponent.BranchY by = tempX.m_UpstreamDev as PipingComponent.BranchY;
                        if (IsPIDUEqual(by.m_Pipe1.m_NextDev, IDU))
                        {
                            by.m_Pipe1.m_NextDev = IDU;
                        }
                        if (IsPIDUEqual(by.m_Pipe2.m_NextDev, IDU))
                        {
                            by.m_Pipe2.m_NextDev = IDU;
                        }
                        break;
                    case Enum.DevType.ModeCvert1:

                        // A single-pipe converter has its only pipe overwritten without any match
                        // test.
                        PipingComponent.ModeCvert1 mcv1 = tempX.m_UpstreamDev as PipingComponent.ModeCvert1;

                        mcv1.m_Pipe1.m_NextDev = IDU;

                        // Runs after the pipe is rewired, so the check sees the converter with IDU
                        // attached.
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv1);
                        break;
                    case Enum.DevType.ModeCvert2:
                        // The two-pipe converter is tested like the Y-branch, with both pipes
                        // checked, and is then passed to the converter check.
                        PipingComponent.ModeCvert2 mcv2 = tempX.m_UpstreamDev as PipingComponent.ModeCvert2;
                        if (IsPIDUEqual(mcv2.m_Pipe1.m_NextDev, IDU))
                        {
                            mcv2.m_Pipe1.m_NextDev = IDU;
                        }
                        if (IsPIDUEqual(mcv2.m_Pipe2.m_NextDev, IDU))
                        {
                            mcv2.m_Pipe2.m_NextDev = IDU;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv2);
                        break;
                    case Enum.DevType.ModeCvert4:
                        PipingComponent.ModeCvert4 mcv4 = tempX.m_UpstreamDev as PipingComponent.ModeCvert4;
                        // The first matching pipe wins. When none of pipes 1 to 3 match, pipe 4 is
                        // overwritten whatever it holds.
                        if (IsPIDUEqual(mcv4.m_Pipe1.m_NextDev, IDU))
                        {
                            mcv4.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv4.m_Pipe2.m_NextDev, IDU))
                        {
                            mcv4.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv4.m_Pipe3.m_NextDev, IDU))
                        {
                            mcv4.m_Pipe3.m_NextDev = IDU;
                        }
                        else
                        {
                            mcv4.m_Pipe4.m_NextDev = IDU;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv4);
                        break;
                    case Enum.DevType.ModeCvert8:
                        PipingComponent.ModeCvert8 mcv8 = tempX.m_UpstreamDev as PipingComponent.ModeCvert8;
                        // This is the same first-match chain for eight pipes, with pipe 8 as the
                        // unconditional fallback.
                        if (IsPIDUEqual(mcv8.m_Pipe1.m_NextDev, IDU))
                        {
                            mcv8.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv8.m_Pipe2.m_NextDev, IDU))
                        {
                            mcv8.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv8.m_Pipe3.m_NextDev, IDU))
                        {
                            mcv8.m_Pipe3.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv8.m_Pipe4.m_NextDev, IDU))
                        {
                            mcv8.m_Pipe4.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv8.m_Pipe5.m_NextDev, IDU))
                        {
                            mcv8.m_Pipe5.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv8.m_Pipe6.m_NextDev, IDU))
                        {
                            mcv8.m_Pipe6.m_NextDev = IDU;
                        }
                        else if (IsPIDUEqual(mcv8.m_Pipe7.m_NextDev, IDU))
                        {
                            mcv8.m_Pipe7.m_NextDev = IDU;
                        }
                        else
                        {
                            mcv8.m_Pipe8.m_NextDev = IDU;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv8);
                        break;
                    default:
                        break;
                }
            }
            else if (maxIDUCapaofBranch.CalcValue < IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
            {
                // Capacity above the limit but at most 28.14: only an existing combined branch is
                // updated, and no new branch is created here.
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case Enum.DevType.BranchYCombined:
                        // The case matches on tempX's parent type but reads the BranchCombined
                        // from tempDevice, the device the search returned. If tempDevice is not a
                        // BranchCombined, the as-cast yields null and the next test throws.
                        PipingComponent.BranchCombined bc = tempDevice as PipingComponent.BranchCombined;
                        // Only the combined branch's m_ToIDU outlet is checked, by GUID as above,
                        // and no converter check follows.
                        if (IsPIDUEqual(bc.m_ToIDU.m_NextDev, IDU))
                        {
                            bc.m_ToIDU.m_NextDev = IDU;
                        }
                        break;
                    default:
                        break;
                }
            }


            // tempX is not modified anywhere in this method, so its m_UpstreamDev still names the
            // original parent when it is passed to GetRoot.
            return PipingHelper.GetRoot(tempX);
        }

        /// <summary>
        /// Returns true only when p_IDU is a P_IDU whose m_IDU.m_GuidSelf equals that of iDU. A
        /// null or non-P_IDU argument fails the is-test and gives false. Because the comparison is
        /// by GUID, two distinct P_IDU instances wrapping the same indoor unit count as equal.
        /// </summary>
        private bool IsPIDUEqual(object p_IDU, PipingComponent.Device.P_IDU iDU)
        {
            if (p_IDU is PipingComponent.Device.P_IDU)
            {
                if ((p_IDU as PipingComponent.Device.P_IDU).m_IDU.m_GuidSelf == iDU.m_IDU.m_GuidSelf)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region ReplaceXDev

        /// <summary>
        /// This overload replaces tempX with IDU by reference, comparing each pipe with tempX
        /// itself instead of using ReplaceAXHUDev's GUID match. Units within the converter limit
        /// take the matching single pipe. Units over the limit but at most 28.14 get a new
        /// BranchCombined over a pair of converter pipes, handled with
        /// HR_PipingSelectHelper.FindCombineBranch.
        /// </summary>
        public PipingComponent.BaseConnDev ReplaceXDev(PipingComponent.Device.XDev tempX, PipingComponent.Device.P_IDU IDU)
        {
            // As in ReplaceAHUXDev, the parent link is set before the search and kept on a null
            // return. The ModeCvert2 combined case below later overwrites it.
            IDU.m_UpstreamDev = tempX.m_UpstreamDev;

            /// 设置转换器上游设备，引用关系深度优先搜索
            PipingComponent.BaseConnDev tempDevice = HR_PipingSelectHelper.FindDevConnModeCvertDirected(IDU);
            if (tempDevice == null)
                return null;

            // The same precondition applies here: a parent that is not a BaseModeCvert makes the
            // next line throw.
            PipingComponent.BaseModeCvert tempModeCvert = tempDevice.m_UpstreamDev as PipingComponent.BaseModeCvert;

            VRFCommon.Units.Energy maxIDUCapaofBranch = tempModeCvert.m_ModeConverter.m_MaxIDUCapaOfBranch;

            // Example with a limit of 14.0: capacity 12.0 relinks one pipe, and 20.0 builds a
            // combined branch. Capacity 30.0 exceeds 28.14 and falls through with only the parent
            // link changed.
            if (IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= maxIDUCapaofBranch.CalcValue)
            {
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case Enum.DevType.BranchY:
                        PipingComponent.BranchY by = tempX.m_UpstreamDev as PipingComponent.BranchY;
                        // This is a reference test against tempX, and both pipes are checked, so a
                        // tempX on both pipes is replaced on both.
                        if (by.m_Pipe1.m_NextDev == tempX)
                        {
                            by.m_Pipe1.m_NextDev = IDU;
                        }
                        if (by.m_Pipe2.m_NextDev == tempX)
                        {
                            by.m_Pipe2.m_NextDev = IDU;
                        }
                        break;
                    case Enum.DevType.ModeCvert1:

                        PipingComponent.ModeCvert1 mcv1 = tempX.m_UpstreamDev as PipingComponent.ModeCvert1;

                        // There is no match test here; the single pipe is overwritten with IDU.
                        mcv1.m_Pipe1.m_NextDev = IDU;

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv1);
                        break;
                    case Enum.DevType.ModeCvert2:
                        PipingComponent.ModeCvert2 mcv2 = tempX.m_UpstreamDev as PipingComponent.ModeCvert2;
                        if (mcv2.m_Pipe1.m_NextDev == tempX)
                        {
                            mcv2.m_Pipe1.m_NextDev = IDU;
                        }
                        if (mcv2.m_Pipe2.m_NextDev == tempX)
                        {
                            mcv2.m_Pipe2.m_NextDev = IDU;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv2);
                        break;
                    case Enum.DevType.ModeCvert4:
                        PipingComponent.ModeCvert4 mcv4 = tempX.m_UpstreamDev as PipingComponent.ModeCvert4;
                        // Pipe 4 is the fallback when pipes 1 to 3 don't hold tempX, even if pipe
                        // 4 doesn't hold it either.
                        if (mcv4.m_Pipe1.m_NextDev == tempX)
                        {
                            mcv4.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (mcv4.m_Pipe2.m_NextDev == tempX)
                        {
                            mcv4.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (mcv4.m_Pipe3.m_NextDev == tempX)
                        {
                            mcv4.m_Pipe3.m_NextDev = IDU;
                        }
                        else
                        {
                            mcv4.m_Pipe4.m_NextDev = IDU;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv4);
                        break;
                    case Enum.DevType.ModeCvert8:
                        PipingComponent.ModeCvert8 mcv8 = tempX.m_UpstreamDev as PipingComponent.ModeCvert8;
                        // This is the same first-match chain over eight pipes, with pipe 8 written
                        // when no earlier pipe holds tempX.
                        if (mcv8.m_Pipe1.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe1.m_NextDev = IDU;
                        }
                        else if (mcv8.m_Pipe2.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe2.m_NextDev = IDU;
                        }
                        else if (mcv8.m_Pipe3.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe3.m_NextDev = IDU;
                        }
                        else if (mcv8.m_Pipe4.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe4.m_NextDev = IDU;
                        }
                        else if (mcv8.m_Pipe5.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe5.m_NextDev = IDU;
                        }
                        else if (mcv8.m_Pipe6.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe6.m_NextDev = IDU;
                        }
                        else if (mcv8.m_Pipe7.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe7.m_NextDev = IDU;
                        }
                        else
                        {
                            mcv8.m_Pipe8.m_NextDev = IDU;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv8);
                        break;
                    default:
                        break;
                }
            }
            else if (maxIDUCapaofBranch.CalcValue < IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue && IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue <= 28.14)
            {
                // The same local serves the three converter cases that create a combined branch.
                PipingComponent.BranchCombined combinedBranch;
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    // Nothing is relinked for a Y-branch parent in this range. tempX stays on its
                    // pipe, and IDU keeps only the parent pointer set at the top.
                    case Enum.DevType.BranchY:

                        break;
                    case Enum.DevType.ModeCvert2:
                        PipingComponent.ModeCvert2 mcv2 = tempX.m_UpstreamDev as PipingComponent.ModeCvert2;

                        // A two-pipe converter has both of its pipes merged into one combined
                        // branch, so no pair choice or position is needed.
                        combinedBranch = new PipingComponent.BranchCombined();

                        // IDU's parent becomes the combined branch, replacing the mcv2 link set at
                        // the top. The branch then feeds IDU through m_ToIDU and hangs under mcv2,
                        // and both converter pipes stop pointing at tempX.
                        IDU.m_UpstreamDev = combinedBranch;
                        combinedBranch.m_ToIDU.m_NextDev = IDU;
                        combinedBranch.m_UpstreamDev = mcv2;
                        mcv2.m_Pipe1.m_NextDev = combinedBranch;
                        mcv2.m_Pipe2.m_NextDev = combinedBranch;

                        // Runs after both pipes are repointed, so the converter is checked with
                        // the merged branch in place.
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv2);

                        // 添加到管道集合中
                        m_obBranch.Add(combinedBranch);
                        break;
                    case Enum.DevType.ModeCvert4:
                        PipingComponent.ModeCvert4 mcv4 = tempX.m_UpstreamDev as PipingComponent.ModeCvert4;

                        // Pipes are merged in fixed pairs, 1+2 and 3+4, chosen by which pipe holds
                        // tempX. A reference position is set on the new branch only for the first
                        // pair.
                        combinedBranch = new PipingComponent.BranchCombined();

                        if (mcv4.m_Pipe1.m_NextDev == tempX)
                        {
                            // The branch is placed one unit right of tempX with the same Y, using
                            // System.Windows.Point. Example: tempX at (5, 3) gives (6, 3).
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y
                                };
                            // This case sets no links in the method itself. The converter, the
                            // pipe pair, IDU and combinedBranch are all handed to
                            // FindCombineBranch.
                            HR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe1, mcv4.m_Pipe2, IDU, combinedBranch);
                        }
                        else if (mcv4.m_Pipe2.m_NextDev == tempX)
                        {
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y
                                };
                            HR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe1, mcv4.m_Pipe2, IDU, combinedBranch);
                        }
                        else if (mcv4.m_Pipe3.m_NextDev == tempX)
                        {
                            // For the second pair, no reference position is assigned to
                            // combinedBranch before the call.
                            HR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe3, mcv4.m_Pipe4, IDU, combinedBranch);
                        }
                        else
                        {
                            // Pipe 4, or a converter where no earlier pipe holds tempX, also uses
                            // the 3+4 pair.
                            HR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe3, mcv4.m_Pipe4, IDU, combinedBranch);
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv4);

                        // 添加到管道集合中
                        m_obBranch.Add(combinedBranch);
                        break;
                    case Enum.DevType.ModeCvert8:
                        PipingComponent.ModeCvert8 mcv8 = tempX.m_UpstreamDev as PipingComponent.ModeCvert8;

                        // The eight-pipe pairing is 1+2, 3+4, 5+6 and 7+8, with a position set
                        // only for the first pair.
                        combinedBranch = new PipingComponent.BranchCombined();

                        if (mcv8.m_Pipe1.m_NextDev == tempX)
                        {
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y
                                };
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe1, mcv8.m_Pipe2, IDU, combinedBranch);
                        }
                        else if (mcv8.m_Pipe2.m_NextDev == tempX)
                        {
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y
                                };
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe1, mcv8.m_Pipe2, IDU, combinedBranch);
                        }
                        else if (mcv8.m_Pipe3.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe3, mcv8.m_Pipe4, IDU, combinedBranch);
                        }
                        else if (mcv8.m_Pipe4.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe3, mcv8.m_Pipe4, IDU, combinedBranch);
                        }
                        else if (mcv8.m_Pipe5.m_NextDev == tempX)
                        {
                            // Pair 5+6 gets no reference position, like every pair after the
                            // first.
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe5, mcv8.m_Pipe6, IDU, combinedBranch);
                        }
                        else if (mcv8.m_Pipe6.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe5, mcv8.m_Pipe6, IDU, combinedBranch);
                        }
                        else if (mcv8.m_Pipe7.m_NextDev == tempX)
                        {
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe7, mcv8.m_Pipe8, IDU, combinedBranch);
                        }
                        else
                        {
                            // This is the fallback when none of pipes 1 to 7 holds tempX, and it
                            // reuses the 7+8 pair.
                            HR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe7, mcv8.m_Pipe8, IDU, combinedBranch);
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv8);

                        // 添加到管道集合中
                        m_obBranch.Add(combinedBranch);
                        break;
                    default:
                        break;
                }
            }


            // Reached for every capacity outcome, including the Y-branch and out-of-range cases
            // that changed no pipe.
            return PipingHelper.GetRoot(tempX);
        }
        #endregion
     
        #region ReplaceXDev (HRGenerator)

        /// <summary>
        /// The generator overload compares the generator's m_power with the converter's
        /// m_MaxGeneratorCapaOfBranch. For the combined path, its upper bound is twice that limit
        /// instead of a fixed number. Combined branches are handled with
        /// HWHR_PipingSelectHelper.FindCombineBranch rather than the HR_ helper used for indoor
        /// units.
        /// </summary>
        public PipingComponent.BaseConnDev ReplaceXDev(PipingComponent.Device.XDev tempX, PipingComponent.Device.P_HRGenerator HRGenerator)
        {
            // The parent link is set before the search and is not undone on the null return, as in
            // the indoor-unit overloads.
            HRGenerator.m_UpstreamDev = tempX.m_UpstreamDev;

            /// 设置转换器上游设备，引用关系深度优先搜索
            PipingComponent.BaseConnDev tempDevice = HR_PipingSelectHelper.FindDevConnModeCvertDirected(HRGenerator);
            if (tempDevice == null)
                return null;

            // Must be a BaseModeCvert, or the limit read on the next line throws.
            PipingComponent.BaseModeCvert tempModeCvert = tempDevice.m_UpstreamDev as PipingComponent.BaseModeCvert;

            VRFCommon.Units.Energy maxGeneratorCapaofBranch = tempModeCvert.m_ModeConverter.m_MaxGeneratorCapaOfBranch;

            // Example with a limit of 10.0: power 8.0 relinks one pipe, and 15.0 takes the second
            // range, which ends at 20.0. Power 25.0 matches neither range, so only the parent link
            // changes.
            if (HRGenerator.m_Generator.m_power.CalcValue <= maxGeneratorCapaofBranch.CalcValue)
            {
                // This range has no BranchY case, so a generator under a Y-branch falls to default
                // and no pipe is pointed at it.
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case Enum.DevType.ModeCvert1:

                        PipingComponent.ModeCvert1 mcv1 = tempX.m_UpstreamDev as PipingComponent.ModeCvert1;

                        // The single pipe is overwritten without checking that it holds tempX.
                        mcv1.m_Pipe1.m_NextDev = HRGenerator;

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv1);
                        break;
                    case Enum.DevType.ModeCvert2:
                        PipingComponent.ModeCvert2 mcv2 = tempX.m_UpstreamDev as PipingComponent.ModeCvert2;
                        if (mcv2.m_Pipe1.m_NextDev == tempX)
                        {
                            mcv2.m_Pipe1.m_NextDev = HRGenerator;
                        }
                        if (mcv2.m_Pipe2.m_NextDev == tempX)
                        {
                            mcv2.m_Pipe2.m_NextDev = HRGenerator;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv2);
                        break;
                    case Enum.DevType.ModeCvert4:
                        PipingComponent.ModeCvert4 mcv4 = tempX.m_UpstreamDev as PipingComponent.ModeCvert4;
                        // The first pipe holding tempX wins, and pipe 4 is written when none of
                        // pipes 1 to 3 does.
                        if (mcv4.m_Pipe1.m_NextDev == tempX)
                        {
                            mcv4.m_Pipe1.m_NextDev = HRGenerator;
                        }
                        else if (mcv4.m_Pipe2.m_NextDev == tempX)
                        {
                            mcv4.m_Pipe2.m_NextDev = HRGenerator;
                        }
                        else if (mcv4.m_Pipe3.m_NextDev == tempX)
                        {
                            mcv4.m_Pipe3.m_NextDev = HRGenerator;
                        }
                        else
                        {
                            mcv4.m_Pipe4.m_NextDev = HRGenerator;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv4);
                        break;
                    case Enum.DevType.ModeCvert8:
                        PipingComponent.ModeCvert8 mcv8 = tempX.m_UpstreamDev as PipingComponent.ModeCvert8;
                        // This is the same chain over eight pipes, ending with pipe 8 as the
                        // unconditional fallback.
                        if (mcv8.m_Pipe1.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe1.m_NextDev = HRGenerator;
                        }
                        else if (mcv8.m_Pipe2.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe2.m_NextDev = HRGenerator;
                        }
                        else if (mcv8.m_Pipe3.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe3.m_NextDev = HRGenerator;
                        }
                        else if (mcv8.m_Pipe4.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe4.m_NextDev = HRGenerator;
                        }
                        else if (mcv8.m_Pipe5.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe5.m_NextDev = HRGenerator;
                        }
                        else if (mcv8.m_Pipe6.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe6.m_NextDev = HRGenerator;
                        }
                        else if (mcv8.m_Pipe7.m_NextDev == tempX)
                        {
                            mcv8.m_Pipe7.m_NextDev = HRGenerator;
                        }
                        else
                        {
                            mcv8.m_Pipe8.m_NextDev = HRGenerator;
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv8);
                        break;
                    default:
                        break;
                }
            }
            else if (maxGeneratorCapaofBranch.CalcValue < HRGenerator.m_Generator.m_power.CalcValue && HRGenerator.m_Generator.m_power.CalcValue <= maxGeneratorCapaofBranch.CalcValue * 2)
            {
                // In the second range, Y-branch parents are relinked directly while converters get
                // a new combined branch.
                PipingComponent.BranchCombined combinedBranch;
                PipingComponent.BranchY branchY;

                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case Enum.DevType.BranchY:
                        // Each Y-branch pipe holding tempX is pointed at the generator, with no
                        // combined branch and no converter check.
                        branchY = tempX.m_UpstreamDev as PipingComponent.BranchY;

                        if (branchY.m_Pipe1.m_NextDev == tempX)
                        {
                            branchY.m_Pipe1.m_NextDev = HRGenerator;
                        }
                        if (branchY.m_Pipe2.m_NextDev == tempX)
                        {
                            branchY.m_Pipe2.m_NextDev = HRGenerator;
                        }

                        // This repeats the parent link made at the top, since branchY is tempX's
                        // parent.
                        HRGenerator.m_UpstreamDev = branchY;
                        break;
                    case Enum.DevType.ModeCvert2:
                        PipingComponent.ModeCvert2 mcv2 = tempX.m_UpstreamDev as PipingComponent.ModeCvert2;

                        // This is the same two-pipe merge as for indoor units, with the generator
                        // on the m_ToIDU outlet.
                        combinedBranch = new PipingComponent.BranchCombined();

                        // The generator's parent moves from mcv2 to the combined branch, which
                        // hangs under mcv2 and takes both of its pipes.
                        HRGenerator.m_UpstreamDev = combinedBranch;
                        combinedBranch.m_ToIDU.m_NextDev = HRGenerator;
                        combinedBranch.m_UpstreamDev = mcv2;
                        mcv2.m_Pipe1.m_NextDev = combinedBranch;
                        mcv2.m_Pipe2.m_NextDev = combinedBranch;

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv2);

                        // 添加到管道集合中
                        m_obBranch.Add(combinedBranch);
                        break;
                    case Enum.DevType.ModeCvert4:
                        PipingComponent.ModeCvert4 mcv4 = tempX.m_UpstreamDev as PipingComponent.ModeCvert4;

                        // Pairs 1+2 and 3+4 are chosen by which pipe holds tempX, and only the
                        // first pair gets a position.
                        combinedBranch = new PipingComponent.BranchCombined();

                        if (mcv4.m_Pipe1.m_NextDev == tempX)
                        {
                            // The position is one unit right of tempX with the same Y, matching
                            // the indoor-unit case.
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y
                                };
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe1, mcv4.m_Pipe2, HRGenerator, combinedBranch);
                        }
                        else if (mcv4.m_Pipe2.m_NextDev == tempX)
                        {
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y
                                };
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe1, mcv4.m_Pipe2, HRGenerator, combinedBranch);
                        }
                        else if (mcv4.m_Pipe3.m_NextDev == tempX)
                        {
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe3, mcv4.m_Pipe4, HRGenerator, combinedBranch);
                        }
                        else
                        {
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv4, mcv4.m_Pipe3, mcv4.m_Pipe4, HRGenerator, combinedBranch);
                        }

                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv4);

                        // 添加到管道集合中
                        m_obBranch.Add(combinedBranch);
                        break;
                    case Enum.DevType.ModeCvert8:
                        PipingComponent.ModeCvert8 mcv8 = tempX.m_UpstreamDev as PipingComponent.ModeCvert8;

                        combinedBranch = new PipingComponent.BranchCombined();

                        if (mcv8.m_Pipe1.m_NextDev == tempX)
                        {
                            // For eight-pipe converters the position also subtracts 1 from Y.
                            // Example: tempX at (5, 3) gives (6, 2), unlike the indoor-unit
                            // overload, which keeps Y.
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y - 1
                                };
                            // The 1+2 pair is handed to HWHR_PipingSelectHelper together with the
                            // generator and the new branch.
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe1, mcv8.m_Pipe2, HRGenerator, combinedBranch);
                        }
                        else if (mcv8.m_Pipe2.m_NextDev == tempX)
                        {
                            combinedBranch.m_ReferPoisiton = new Point()
                                {
                                    X = tempX.m_ReferPoisiton.X + 1,
                                    Y = tempX.m_ReferPoisiton.Y - 1
                                };
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe1, mcv8.m_Pipe2, HRGenerator, combinedBranch);
                        }
                        else if (mcv8.m_Pipe3.m_NextDev == tempX)
                        {
                            // Later pairs get no reference position before the call.
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe3, mcv8.m_Pipe4, HRGenerator, combinedBranch);
                        }
                        else if (mcv8.m_Pipe4.m_NextDev == tempX)
                        {
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe3, mcv8.m_Pipe4, HRGenerator, combinedBranch);
                        }
                        else if (mcv8.m_Pipe5.m_NextDev == tempX)
                        {
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe5, mcv8.m_Pipe6, HRGenerator, combinedBranch);
                        }
                        else if (mcv8.m_Pipe6.m_NextDev == tempX)
                        {
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe5, mcv8.m_Pipe6, HRGenerator, combinedBranch);
                        }
                        else if (mcv8.m_Pipe7.m_NextDev == tempX)
                        {
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe7, mcv8.m_Pipe8, HRGenerator, combinedBranch);
                        }
                        else
                        {
                            // This is the fallback when no earlier pipe holds tempX, and it reuses
                            // the 7+8 pair.
                            HWHR_PipingSelectHelper.FindCombineBranch(mcv8, mcv8.m_Pipe7, mcv8.m_Pipe8, HRGenerator, combinedBranch);
                        }

                        // Runs after the FindCombineBranch call for the chosen pair.
                        PipingHelper.CheckModeCvertBranchUsedLessLimit(mcv8);

                        // 添加到管道集合中
                        m_obBranch.Add(combinedBranch);
                        break;
                    default:
                        break;
                }
            }


            // This line is reached for every power outcome, including the above-double case where
            // no pipe changed.
            return PipingHelper.GetRoot(tempX);
        }
        #endregion
    }
}
