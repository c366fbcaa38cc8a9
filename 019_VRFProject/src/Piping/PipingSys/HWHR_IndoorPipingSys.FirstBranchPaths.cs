/*
 * Keeps the indoor piping tree of a heat-recovery system linked, and records for each terminal
 * unit the ordered devices and pipes on its path from the first split after the main pipe. The two
 * ReplaceXDev overloads put a new branch or mode converter into the slot an XDev held in its
 * upstream device. Each re-points that device's outlet pipe and the new part's m_UpstreamDev, then
 * returns the root found from the XDev. GetIndoorFirstBranch picks the start device for the two
 * public walks. Their recursive helpers copy the path list at every split, so each outlet ends
 * with its own list. GetFarthestOrNearestIDULength then scores each IDU path with CalcTotalLength
 * and keeps the longest or the shortest.
 */
using System.Collections.Generic;
using System.Linq;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.PipingSys
{
    public partial class HWHR_IndoorPipingSys : BaseIndoorPipingSys
    {
        #region Method
        /// <summary>
        /// 替换X型元素
        /// </summary>
        /// <param name="tempX"></param>
        /// <param name="branch"></param>
        public BaseConnDev ReplaceXDev(XDev tempX, BranchY branch)
        {
            // Only the outlet of the upstream device that points at tempX is re-pointed. tempX
            // keeps its own m_UpstreamDev. An upstream type not listed in this switch leaves the
            // tree unchanged.
            switch (tempX.m_UpstreamDev.m_DevType)
            {
                // Both BranchY pipes are tested with separate ifs rather than else-if, so any pipe
                // that leads to tempX is moved to branch.
                case Enum.DevType.BranchY:
                    var temp = tempX.m_UpstreamDev as BranchY;
                    if (temp.m_Pipe1.m_NextDev == tempX)
                    {
                        temp.m_Pipe1.m_NextDev = branch;
                    }

                    if (temp.m_Pipe2.m_NextDev == tempX)
                    {
                        temp.m_Pipe2.m_NextDev = branch;
                    }
                    // Example: if B1.m_Pipe2 led to tempX, then after this case
                    // B1.m_Pipe2.m_NextDev is branch and branch.m_UpstreamDev is B1. B1.m_Pipe1
                    // keeps its old target.
                    branch.m_UpstreamDev = tempX.m_UpstreamDev;
                    break;

                // A ModeCvert1 is relinked through m_Pipe1 without first checking that m_Pipe1 led
                // to tempX, so whatever m_Pipe1 held is replaced.
                case Enum.DevType.ModeCvert1:

                    var modeCvert1 = tempX.m_UpstreamDev as ModeCvert1;
                    branch.m_UpstreamDev = tempX.m_UpstreamDev;
                    modeCvert1.m_Pipe1.m_NextDev = branch;
                    break;

                // If neither ModeCvert2 outlet pointed at tempX, nothing is linked and branch
                // keeps its previous upstream, but the limit check below still runs on the
                // converter.
                case Enum.DevType.ModeCvert2:

                    var modeCvert2 = tempX.m_UpstreamDev as ModeCvert2;
                    if (modeCvert2.m_Pipe1.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert2.m_Pipe1.m_NextDev = branch;
                    }
                    else if (modeCvert2.m_Pipe2.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert2.m_Pipe2.m_NextDev = branch;
                    }
                    // The usage-limit check runs after the relink, so it sees the converter with
                    // branch in the slot tempX used to hold.
                    PipingHelper.CheckModeCvertBranchUsedLessLimit(modeCvert2);

                    break;
                // The last outlet is the fallback. When m_Pipe1 to m_Pipe3 do not lead to tempX,
                // m_Pipe4 is re-pointed without a test and its previous target is dropped.
                case Enum.DevType.ModeCvert4:

                    var modeCvert4 = tempX.m_UpstreamDev as ModeCvert4;
                    if (modeCvert4.m_Pipe1.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert4.m_Pipe1.m_NextDev = branch;
                    }
                    else if (modeCvert4.m_Pipe2.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert4.m_Pipe2.m_NextDev = branch;
                    }
                    else if (modeCvert4.m_Pipe3.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert4.m_Pipe3.m_NextDev = branch;
                    }
                    else
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert4.m_Pipe4.m_NextDev = branch;
                    }
                    PipingHelper.CheckModeCvertBranchUsedLessLimit(modeCvert4);

                    break;

                // This is the same search as for ModeCvert4, but over eight outlets tested in
                // order, with m_Pipe8 as the untested fallback.
                case Enum.DevType.ModeCvert8:

                    var modeCvert8 = tempX.m_UpstreamDev as ModeCvert8;

                    if (modeCvert8.m_Pipe1.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe1.m_NextDev = branch;
                    }
                    else if (modeCvert8.m_Pipe2.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe2.m_NextDev = branch;
                    }
                    else if (modeCvert8.m_Pipe3.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe3.m_NextDev = branch;
                    }
                    else if (modeCvert8.m_Pipe4.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe4.m_NextDev = branch;
                    }
                    else if (modeCvert8.m_Pipe5.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe5.m_NextDev = branch;
                    }
                    else if (modeCvert8.m_Pipe6.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe6.m_NextDev = branch;
                    }
                    else if (modeCvert8.m_Pipe7.m_NextDev == tempX)
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe7.m_NextDev = branch;
                    }
                    else
                    {
                        branch.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe8.m_NextDev = branch;
                    }
                    PipingHelper.CheckModeCvertBranchUsedLessLimit(modeCvert8);

                    break;
            }
            // tempX is no longer reachable from upstream, but it is still passed to GetRoot; its
            // own m_UpstreamDev still names the device that now holds branch.
            return PipingHelper.GetRoot(tempX);
        }

        /// <summary>
        /// 替换X型元素
        /// </summary>
        /// <param name="tempX"></param>
        /// <param name="baseCvert"></param>
        public BaseConnDev ReplaceXDev(XDev tempX, BaseModeCvert baseCvert)
        {
            // With a BranchY upstream, the converter takes over one of the branch outlets, in the
            // same way as in the BranchY overload above.
            if (tempX.m_UpstreamDev is BranchY)
            {
                var temp = tempX.m_UpstreamDev as BranchY;
                if (temp.m_Pipe1.m_NextDev == tempX)
                {
                    temp.m_Pipe1.m_NextDev = baseCvert;
                }

                if (temp.m_Pipe2.m_NextDev == tempX)
                {
                    temp.m_Pipe2.m_NextDev = baseCvert;
                }

                baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
            }
            else if (tempX.m_UpstreamDev is BaseModeCvert)
            {
                // With a converter upstream, the new converter is chained through m_Pipe_Next
                // rather than through a numbered outlet pipe. Only the converter types below are
                // handled.
                switch (tempX.m_UpstreamDev.m_DevType)
                {
                    case Enum.DevType.BranchY:
                        var temp = tempX.m_UpstreamDev as BranchY;
                        if (temp.m_Pipe1.m_NextDev == tempX)
                        {
                            temp.m_Pipe1.m_NextDev = baseCvert;
                        }

                        if (temp.m_Pipe2.m_NextDev == tempX)
                        {
                            temp.m_Pipe2.m_NextDev = baseCvert;
                        }

                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;

                        break;

                    // m_Pipe_Next is set without checking that it led to tempX, so anything
                    // chained there before is replaced by baseCvert.
                    case Enum.DevType.ModeCvert1:

                        var modeCvert1 = tempX.m_UpstreamDev as ModeCvert1;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert1.m_Pipe_Next.m_NextDev = baseCvert;
                        // The series-connection limit is checked right after the link is made, so
                        // the check sees the new converter already chained behind modeCvert1.
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(modeCvert1);

                        break;

                    case Enum.DevType.ModeCvert2:

                        var modeCvert2 = tempX.m_UpstreamDev as ModeCvert2;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert2.m_Pipe_Next.m_NextDev = baseCvert;
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(modeCvert2);

                        break;
                    // The larger converters use the same m_Pipe_Next chaining and series check as
                    // ModeCvert1 and ModeCvert2; the number of outlets does not change which pipe
                    // is used.
                    case Enum.DevType.ModeCvert4:

                        var modeCvert4 = tempX.m_UpstreamDev as ModeCvert4;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert4.m_Pipe_Next.m_NextDev = baseCvert;
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(modeCvert4);

                        break;

                    case Enum.DevType.ModeCvert8:

                        var modeCvert8 = tempX.m_UpstreamDev as ModeCvert8;
                        baseCvert.m_UpstreamDev = tempX.m_UpstreamDev;
                        modeCvert8.m_Pipe_Next.m_NextDev = baseCvert;
                        PipingHelper.CheckModeCvertSeriesConnectionLimit(modeCvert8);

                        break;
                }
            }

            // If the upstream is neither a BranchY nor a BaseModeCvert, both blocks are skipped
            // and only the root lookup runs.
            return PipingHelper.GetRoot(tempX);
        }

        /// <summary>
        /// 获得最远室内机分歧管
        /// </summary>
        /// <returns></returns>
        public BaseConnDev GetIndoorFirstBranch()
        {
            BaseConnDev connDev = null;
            // Every path starts at the device fed directly by the main pipe. m_obBranch is
            // searched first, so a branch there wins over a converter. FirstOrDefault returns the
            // first match in collection order.
            connDev = this.m_obBranch.FirstOrDefault(item => item.m_UpstreamDev is P_MainPipe);
            if (connDev == null)
            {
                // The converter list is searched only when no branch sits on the main pipe. If
                // neither list has a match, the result is null.
                connDev = this.m_obModeCvert.FirstOrDefault(item => item.m_UpstreamDev is P_MainPipe);
            }

            return connDev;
        }

        /// <summary>
        /// 遍历室内机，计算室内机到第一分歧管的总长
        /// </summary>
        /// <param name="dicIDUs"></param>
        public void GetFirstBranchToAllIDUTotalLength(Dictionary<P_IDU, List<object>> dicIDUs)
        {
            // The walk dereferences this device at once, so a tree with no branch or converter on
            // the main pipe is not walked and yields no paths.
            BaseConnDev dev = GetIndoorFirstBranch();
            if (dev == null)
            {
                return;
            }
            // The path list starts empty, and the first branch becomes its first entry. Example:
            // first branch B1 with m_Pipe1 to IDU A gives A the path [B1, B1.m_Pipe1].
            GetFirstBranchToAllIDUTotalLength(dev, new List<object>(), dicIDUs);
        }

        /// <summary>
        /// 遍历加热模块，计算加热模块到第一分歧管的总长
        /// </summary>
        /// <param name="dicHRGenerators"></param>
        public void GetFirstBranchToAllHRGeneratorTotalLength(Dictionary<P_HRGenerator, List<object>> dicHRGenerators)
        {
            // This walk starts from the same first device as the IDU walk, so both produce paths
            // of the same shape.
            BaseConnDev dev = GetIndoorFirstBranch();
            GetFirstBranchToAllHRGeneratorTotalLength(dev, new List<object>(), dicHRGenerators);
        }

        /// <summary>
        /// Depth-first walk that builds each path as device, outlet pipe, device, outlet pipe, and
        /// so on. Example: B1.m_Pipe2 leads to B2, whose pipes lead to IDUs C and D. C gets [B1,
        /// B1.m_Pipe2, B2, B2.m_Pipe1] and D gets [B1, B1.m_Pipe2, B2, B2.m_Pipe2].
        /// </summary>
        private void GetFirstBranchToAllIDUTotalLength(BaseConnDev Dev, List<object> ltDevs, Dictionary<P_IDU, List<object>> dicIDUs)
        {
            // Each case adds the current device before its outlet pipe, so CalcTotalLength later
            // receives devices and pipes in flow order.
            switch (Dev.m_DevType)
            {
                case Enum.DevType.IDU:
                case Enum.DevType.AHUKIT:
                    // AHUKIT is handled as an IDU and cast to P_IDU. The list is stored by
                    // reference, not copied. Dictionary.Add throws if the same unit is reached
                    // twice or the dictionary already holds it.
                    P_IDU idu = Dev as P_IDU;
                    dicIDUs.Add(idu, ltDevs);
                    return;

                case Enum.DevType.BranchY:

                    BranchY branchY = Dev as BranchY;
                    // The copy for the second outlet is taken after Dev is added but before either
                    // pipe is added. The two paths therefore share the prefix up to this branch
                    // and differ from the outlet pipe onward.
                    ltDevs.Add(Dev);
                    List<object> ltDevs1 = new List<object>(ltDevs);

                    ltDevs.Add(branchY.m_Pipe1);
                    ltDevs1.Add(branchY.m_Pipe2);

                    // m_Pipe1 continues on the caller's list and m_Pipe2 on the copy. No list is
                    // added to after a deeper call returns, so each list stored at a leaf stays
                    // exactly as built.
                    GetFirstBranchToAllIDUTotalLength(branchY.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    GetFirstBranchToAllIDUTotalLength(branchY.m_Pipe2.m_NextDev, ltDevs1, dicIDUs);

                    break;

                case Enum.DevType.BranchYCombined:
                    // A combined branch has one way onward, through m_ToIDU. The path records the
                    // combined device and that pipe, but not the converter outlet pipe that led
                    // into it.
                    BranchCombined branchYCombined = Dev as BranchCombined;
                    ltDevs.Add(Dev);
                    ltDevs.Add(branchYCombined.m_ToIDU);
                    GetFirstBranchToAllIDUTotalLength(branchYCombined.m_ToIDU.m_NextDev, ltDevs, dicIDUs);
                    break;

                case Enum.DevType.ModeCvert1:

                    // ModeCvert1 does not split, so the path continues on the same list through
                    // m_Pipe1.
                    ModeCvert1 modeCvert1 = Dev as ModeCvert1;
                    ltDevs.Add(Dev);
                    ltDevs.Add(modeCvert1.m_Pipe1);

                    GetFirstBranchToAllIDUTotalLength(modeCvert1.m_Pipe1.m_NextDev, ltDevs, dicIDUs);

                    break;

                case Enum.DevType.ModeCvert2:

                    ModeCvert2 modeCvert2 = Dev as ModeCvert2;
                    ltDevs.Add(Dev);

                    // When m_Pipe1 leads to a combined branch, m_Pipe2 is not walked. The pair of
                    // outlets is treated as feeding that one combined device.
                    if (modeCvert2.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(modeCvert2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        List<object> ltDevs2 = new List<object>(ltDevs);
                        ltDevs.Add(modeCvert2.m_Pipe1);
                        ltDevs2.Add(modeCvert2.m_Pipe2);

                        GetFirstBranchToAllIDUTotalLength(modeCvert2.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(modeCvert2.m_Pipe2.m_NextDev, ltDevs2, dicIDUs);
                    }

                    break;

                case Enum.DevType.ModeCvert4:

                    ModeCvert4 modeCvert4 = Dev as ModeCvert4;
                    ltDevs.Add(Dev);

                    // One copy is made for each outlet after the first, before any pipe is added.
                    // Outlets are handled in pairs 1-2 and 3-4. Example: m_Pipe1 leads to a
                    // combined branch, and m_Pipe3 and m_Pipe4 lead to IDUs X and Y. Then m_Pipe2
                    // is skipped and ltDevs3 goes unused, X gets the prefix plus m_Pipe3, and Y
                    // gets the prefix plus m_Pipe4.
                    List<object> ltDevs3 = new List<object>(ltDevs), ltDevs4 = new List<object>(ltDevs), ltDevs5 = new List<object>(ltDevs);
                    if (modeCvert4.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(modeCvert4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(modeCvert4.m_Pipe1);
                        ltDevs3.Add(modeCvert4.m_Pipe2);

                        GetFirstBranchToAllIDUTotalLength(modeCvert4.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(modeCvert4.m_Pipe2.m_NextDev, ltDevs3, dicIDUs);
                    }

                    // The second pair starts from its own copy ltDevs4, so it is unaffected by
                    // what the first pair added to ltDevs.
                    if (modeCvert4.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(modeCvert4.m_Pipe3.m_NextDev, ltDevs4, dicIDUs);
                    }
                    else
                    {
                        ltDevs4.Add(modeCvert4.m_Pipe3);
                        ltDevs5.Add(modeCvert4.m_Pipe4);

                        GetFirstBranchToAllIDUTotalLength(modeCvert4.m_Pipe3.m_NextDev, ltDevs4, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(modeCvert4.m_Pipe4.m_NextDev, ltDevs5, dicIDUs);
                    }
                    break;

                case Enum.DevType.ModeCvert8:

                    ModeCvert8 modeCvert8 = Dev as ModeCvert8;
                    ltDevs.Add(Dev);

                    // Seven copies cover eight outlets. They are handled in pairs 1-2, 3-4, 5-6
                    // and 7-8, with the same combined-branch rule as ModeCvert4.
                    List<object> ltDevs6 = new List<object>(ltDevs), ltDevs7 = new List<object>(ltDevs),
                        ltDevs8 = new List<object>(ltDevs), ltDevs9 = new List<object>(ltDevs),
                        ltDevs10 = new List<object>(ltDevs), ltDevs11 = new List<object>(ltDevs),
                        ltDevs12 = new List<object>(ltDevs);
                    if (modeCvert8.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                    }
                    else
                    {
                        ltDevs.Add(modeCvert8.m_Pipe1);
                        ltDevs6.Add(modeCvert8.m_Pipe2);

                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe1.m_NextDev, ltDevs, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe2.m_NextDev, ltDevs6, dicIDUs);
                    }

                    if (modeCvert8.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe3.m_NextDev, ltDevs7, dicIDUs);
                    }
                    else
                    {
                        ltDevs7.Add(modeCvert8.m_Pipe3);
                        ltDevs8.Add(modeCvert8.m_Pipe4);

                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe3.m_NextDev, ltDevs7, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe4.m_NextDev, ltDevs8, dicIDUs);
                    }

                    if (modeCvert8.m_Pipe5.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe5.m_NextDev, ltDevs9, dicIDUs);
                    }
                    else
                    {
                        ltDevs9.Add(modeCvert8.m_Pipe5);
                        ltDevs10.Add(modeCvert8.m_Pipe6);
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe5.m_NextDev, ltDevs9, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe6.m_NextDev, ltDevs10, dicIDUs);
                    }

                    if (modeCvert8.m_Pipe7.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe7.m_NextDev, ltDevs11, dicIDUs);
                    }
                    else
                    {
                        ltDevs11.Add(modeCvert8.m_Pipe7);
                        ltDevs12.Add(modeCvert8.m_Pipe8);
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe7.m_NextDev, ltDevs11, dicIDUs);
                        GetFirstBranchToAllIDUTotalLength(modeCvert8.m_Pipe8.m_NextDev, ltDevs12, dicIDUs);
                    }

                    break;

                // The outdoor unit, the other branch types and every unlisted type end the walk
                // without recording a path. Units below them get no entry.
                case Enum.DevType.ODU:
                    return;

                case Enum.DevType.BranchA:
                    return;

                case Enum.DevType.BranchT4:
                    return;

                case Enum.DevType.BranchT8:
                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// Same walk as the IDU version, with the same list copying and pairing rules, but it
        /// collects paths for HRGenerator devices.
        /// </summary>
        private void GetFirstBranchToAllHRGeneratorTotalLength(BaseConnDev Dev, List<object> ltDevs, Dictionary<P_HRGenerator, List<object>> dicHRGenerators)
        {
            switch (Dev.m_DevType)
            {
                case Enum.DevType.HRGenerator:
                    P_HRGenerator hrGenerator = Dev as P_HRGenerator;
                    // As in the IDU walk, the list is stored by reference, and reaching the same
                    // generator twice makes Dictionary.Add throw.
                    dicHRGenerators.Add(hrGenerator, ltDevs);
                    return;

                case Enum.DevType.BranchY:

                    BranchY branchY = Dev as BranchY;
                    ltDevs.Add(Dev);
                    List<object> ltDevs1 = new List<object>(ltDevs);

                    ltDevs.Add(branchY.m_Pipe1);
                    ltDevs1.Add(branchY.m_Pipe2);

                    GetFirstBranchToAllHRGeneratorTotalLength(branchY.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);
                    GetFirstBranchToAllHRGeneratorTotalLength(branchY.m_Pipe2.m_NextDev, ltDevs1, dicHRGenerators);

                    break;

                // A combined branch is again followed only through m_ToIDU, adding the device and
                // that pipe to the path.
                case Enum.DevType.BranchYCombined:
                    BranchCombined branchYCombined = Dev as BranchCombined;
                    ltDevs.Add(Dev);
                    ltDevs.Add(branchYCombined.m_ToIDU);
                    GetFirstBranchToAllHRGeneratorTotalLength(branchYCombined.m_ToIDU.m_NextDev, ltDevs, dicHRGenerators);
                    break;

                case Enum.DevType.ModeCvert1:

                    ModeCvert1 modeCvert1 = Dev as ModeCvert1;
                    ltDevs.Add(Dev);
                    // There is no split at a ModeCvert1, so no copy is made.
                    ltDevs.Add(modeCvert1.m_Pipe1);

                    GetFirstBranchToAllHRGeneratorTotalLength(modeCvert1.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);

                    break;

                case Enum.DevType.ModeCvert2:

                    ModeCvert2 modeCvert2 = Dev as ModeCvert2;
                    ltDevs.Add(Dev);

                    // A combined branch on m_Pipe1 again suppresses the walk of m_Pipe2.
                    if (modeCvert2.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert2.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);
                    }
                    else
                    {
                        List<object> ltDevs2 = new List<object>(ltDevs);
                        ltDevs.Add(modeCvert2.m_Pipe1);
                        ltDevs2.Add(modeCvert2.m_Pipe2);

                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert2.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert2.m_Pipe2.m_NextDev, ltDevs2, dicHRGenerators);
                    }

                    break;

                case Enum.DevType.ModeCvert4:

                    ModeCvert4 modeCvert4 = Dev as ModeCvert4;
                    ltDevs.Add(Dev);

                    // The copies are taken before any pipe is added, so each outlet pair builds on
                    // the same prefix ending at this converter.
                    List<object> ltDevs3 = new List<object>(ltDevs), ltDevs4 = new List<object>(ltDevs), ltDevs5 = new List<object>(ltDevs);
                    if (modeCvert4.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert4.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);
                    }
                    else
                    {
                        ltDevs.Add(modeCvert4.m_Pipe1);
                        ltDevs3.Add(modeCvert4.m_Pipe2);

                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert4.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert4.m_Pipe2.m_NextDev, ltDevs3, dicHRGenerators);
                    }

                    if (modeCvert4.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert4.m_Pipe3.m_NextDev, ltDevs4, dicHRGenerators);
                    }
                    else
                    {
                        ltDevs4.Add(modeCvert4.m_Pipe3);
                        ltDevs5.Add(modeCvert4.m_Pipe4);

                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert4.m_Pipe3.m_NextDev, ltDevs4, dicHRGenerators);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert4.m_Pipe4.m_NextDev, ltDevs5, dicHRGenerators);
                    }
                    break;

                case Enum.DevType.ModeCvert8:

                    ModeCvert8 modeCvert8 = Dev as ModeCvert8;
                    ltDevs.Add(Dev);

                    // Outlets are again handled in four pairs, each pair starting from its own
                    // copy of the prefix.
                    List<object> ltDevs6 = new List<object>(ltDevs), ltDevs7 = new List<object>(ltDevs),
                        ltDevs8 = new List<object>(ltDevs), ltDevs9 = new List<object>(ltDevs),
                        ltDevs10 = new List<object>(ltDevs), ltDevs11 = new List<object>(ltDevs),
                        ltDevs12 = new List<object>(ltDevs);
                    if (modeCvert8.m_Pipe1.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);
                    }
                    else
                    {
                        ltDevs.Add(modeCvert8.m_Pipe1);
                        ltDevs6.Add(modeCvert8.m_Pipe2);

                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe1.m_NextDev, ltDevs, dicHRGenerators);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe2.m_NextDev, ltDevs6, dicHRGenerators);
                    }

                    if (modeCvert8.m_Pipe3.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe3.m_NextDev, ltDevs7, dicHRGenerators);
                    }
                    else
                    {
                        ltDevs7.Add(modeCvert8.m_Pipe3);
                        ltDevs8.Add(modeCvert8.m_Pipe4);

                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe3.m_NextDev, ltDevs7, dicHRGenerators);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe4.m_NextDev, ltDevs8, dicHRGenerators);
                    }

                    if (modeCvert8.m_Pipe5.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe5.m_NextDev, ltDevs9, dicHRGenerators);
                    }
                    else
                    {
                        ltDevs9.Add(modeCvert8.m_Pipe5);
                        ltDevs10.Add(modeCvert8.m_Pipe6);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe5.m_NextDev, ltDevs9, dicHRGenerators);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe6.m_NextDev, ltDevs10, dicHRGenerators);
                    }

                    if (modeCvert8.m_Pipe7.m_NextDev is BranchCombined)
                    {
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe7.m_NextDev, ltDevs11, dicHRGenerators);
                    }
                    else
                    {
                        ltDevs11.Add(modeCvert8.m_Pipe7);
                        ltDevs12.Add(modeCvert8.m_Pipe8);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe7.m_NextDev, ltDevs11, dicHRGenerators);
                        GetFirstBranchToAllHRGeneratorTotalLength(modeCvert8.m_Pipe8.m_NextDev, ltDevs12, dicHRGenerators);
                    }

                    break;

                // IDU and AHUKIT are not listed in this walk, so they fall to the default case and
                // record nothing.
                case Enum.DevType.ODU:
                    return;

                case Enum.DevType.BranchA:
                    return;

                case Enum.DevType.BranchT4:
                    return;

                case Enum.DevType.BranchT8:
                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// 获得最远室内机或者最近室内机等效管长
        /// </summary>
        /// <param name="dicIDUs"></param>
        /// <param name="ltPipes"></param>
        /// <param name="LengthFlag">等效管长类型判别标记</param>
        /// <param name="Flag">判断最远还是最近标记，0：最近，1：最远</param>
        /// <returns></returns>
        public double GetFarthestOrNearestIDULength(Dictionary<P_IDU, List<object>> dicIDUs, ref List<BasePipe> ltPipes, int LengthFlag, int Flag)
        {
            // Flag 1 selects the farthest path. Every other value, not only 0, selects the
            // nearest. LengthFlag is passed unchanged to CalcTotalLength.
            double TotalLength = 0.0d;

            if (Flag == 1)
            {
                //最远
                TotalLength = double.MinValue;
                // Because the running value starts at double.MinValue, the first path always
                // replaces it. The comparison is strict, so on a tie the path met first in
                // dictionary enumeration order is kept.
                foreach (P_IDU idu in dicIDUs.Keys)
                {
                    List<object> ltDevs = dicIDUs[idu];
                    List<BasePipe> tempPipes = new List<BasePipe>();
                    // Each path gets a fresh pipe list. ltPipes is then pointed at the list of the
                    // winning path, so the caller's variable is replaced rather than filled.
                    double CaclTotalLength = this.CalcTotalLength(ltDevs, tempPipes, LengthFlag);
                    if (CaclTotalLength > TotalLength)
                    {
                        TotalLength = CaclTotalLength;
                        ltPipes = tempPipes;
                    }
                }
            }
            else
            {
                // Example: path lengths 12.5, 30.0 and 30.0 with Flag 1 return 30.0 and the pipes
                // of the first 30.0 path. With Flag 0, the same paths return 12.5.
                TotalLength = double.MaxValue;
                foreach (P_IDU idu in dicIDUs.Keys)
                {
                    List<object> ltDevs = dicIDUs[idu];
                    List<BasePipe> tempPipes = new List<BasePipe>();
                    double CaclTotalLength = this.CalcTotalLength(ltDevs, tempPipes, LengthFlag);
                    if (CaclTotalLength < TotalLength)
                    {
                        TotalLength = CaclTotalLength;
                        ltPipes = tempPipes;
                    }
                }
            }

            // With an empty dictionary, no path is scored. The result is then double.MinValue when
            // farthest or double.MaxValue when nearest, and ltPipes keeps the value passed in.
            return TotalLength;
        }

        #endregion Method
    }
}
